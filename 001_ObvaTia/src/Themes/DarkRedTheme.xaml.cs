/*
 * Dark red theme resource dictionary, whose constructor populates its entries through
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Themes
{
    public partial class DarkRedTheme : ResourceDictionary
    {
        public DarkRedTheme()
        {
            InitializeComponent();
        }
    }
}
