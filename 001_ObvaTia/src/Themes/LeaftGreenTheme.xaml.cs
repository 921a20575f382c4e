/*
 * Theme resource dictionary whose constructor fills its entries by calling InitializeComponent
 * once.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Themes
{
    public partial class LeaftGreenTheme : ResourceDictionary
    {
        public LeaftGreenTheme()
        {
            InitializeComponent();
        }
    }
}
