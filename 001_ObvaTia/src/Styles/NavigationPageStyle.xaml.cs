/*
 * Resource dictionary for navigation pages; its constructor loads entries by calling
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Styles
{
    public partial class NavigationPageStyle : ResourceDictionary
    {
        public NavigationPageStyle()
        {
            InitializeComponent();
        }
    }
}
