/*
 * Green theme resource dictionary; construction runs InitializeComponent to load entries.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Themes
{
    public partial class GreenTheme : ResourceDictionary
    {
        public GreenTheme()
        {
            InitializeComponent();
        }
    }
}
