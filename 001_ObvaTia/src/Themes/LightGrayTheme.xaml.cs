/*
 * Light gray theme resource dictionary; its constructor loads every entry through
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Themes
{
    public partial class LightGrayTheme : ResourceDictionary
    {
        public LightGrayTheme()
        {
            InitializeComponent();
        }
    }
}
