/*
 * Page code-behind that keeps the Client given to its constructor and binds an AdminEditProfileVM
 * built from the page's Navigation and that client. Its logout and home buttons each replace the
 * app's main page with a new navigation stack.
 */
using ObvaTia.Models;
using ObvaTia.ViewModels.Admin;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{

    public partial class AdminEditProfile : ContentPage
    {
        Client _client;
        public AdminEditProfile(Client client)
        {
            InitializeComponent();
            _client = client;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // A new view model is built on every appearance, so any state held only by the
            // previous one is lost when the page reappears.
            this.BindingContext = new AdminEditProfileVM(Navigation, _client);

            await Task.CompletedTask;
        }

        void OnLogoutClicked(object sender, EventArgs e)
        {
            // Assigning MainPage discards the whole current stack instead of pushing Login onto
            // it, so Back cannot return here.
            Application.Current.MainPage = new NavigationPage(new Login()) { BarBackgroundColor = Color.FromHex("#00CCD6"), BarTextColor = Color.Black };
        }

        void OnHomeClicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new AdminHome()) { BarBackgroundColor = Color.FromHex("#00CCD6"), BarTextColor = Color.Black };
        }

    }
}
