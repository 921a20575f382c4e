/*
 * Tabbed root page whose content is set up only by InitializeComponent.
 */
using ObvaTia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.User
{
    public partial class MainPage : TabbedPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
