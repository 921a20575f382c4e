/*
 * Shows a maturity request to an administrator: the request given to the constructor is kept, and
 * each time the page appears a new AdminApproveMaturityVM is bound, built from this page's
 * Navigation and that request.
 */
using ObvaTia.ViewModels;
using ObvaTia.ViewModels.Admin;
using ObvaTia.Views;
using ObvaTia.Views.Admin;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminApproveMaturity : ContentPage
    {
        MaturityRequest _maturityRequest;
        public AdminApproveMaturity(MaturityRequest maturityRequest)
        {
            InitializeComponent();
            _maturityRequest = maturityRequest;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // A new view model replaces the old one on every appearance, so any state held by the
            // previous one is dropped.
            BindingContext = new AdminApproveMaturityVM(Navigation, _maturityRequest);

            await Task.CompletedTask;
        }

        private void OnLogoutClicked(object sender, EventArgs e)
        {
            // Setting MainPage replaces the whole navigation stack, so Back cannot return to this
            // page.
            Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black,
            };
        }

        private void OnHomeClicked(object sender, EventArgs e)
        {
            // Starts a fresh stack at AdminHome with the same bar colours as the logout path.
            Application.Current.MainPage = new NavigationPage(new AdminHome())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black,
            };
        }
    }
}
