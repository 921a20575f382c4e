/*
 * Blue theme resource dictionary; its constructor loads entries via InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Themes
{
    public partial class BlueTheme : ResourceDictionary
    {
        public BlueTheme()
        {
            InitializeComponent();
        }
    }
}
