using ObvaTia.ViewModels;
using System.ComponentModel;
using Xamarin.Forms;

namespace ObvaTia.Views
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [DesignTimeVisible(false)]
    public partial class ResetPassword : ContentPage
    {
        public ResetPassword()
        {
            InitializeComponent();
            // The navigation bar is hidden on this page.
            NavigationPage.SetHasNavigationBar(this, false);
            // The view model gets this page's Navigation to move between pages.
            BindingContext = new ResetPasswordVM(Navigation);
        }
    }
}
