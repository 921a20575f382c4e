/*
 * Code-behind for the admin landing page: each appearance binds a new AdminHomeVM over the page's
 * Navigation, and logout resets the app to a Login stack.
 */
using ObvaTia.ViewModels.Admin;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{

    public partial class AdminHome : ContentPage
    {
        public AdminHome()
        {
            InitializeComponent();
        }


        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // The page's own Navigation is passed so the view model can push further pages.
            this.BindingContext = new AdminHomeVM(Navigation);

            await Task.CompletedTask;
        }

        void OnLogoutClicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new Login()) { BarBackgroundColor = Color.FromHex("#00CCD6"), BarTextColor = Color.Black };
        }

    }
}
