/*
 * Admin page for approving a referral request: it keeps the request passed to its constructor and
 * binds a new view model over it each time it appears, while toolbar handlers reset the app to
 * login or admin home.
 */
using ObvaTia.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminApproveReferral : ContentPage
    {
        private ViewModels.Admin.ReferralRequest _referralRequest;

        public AdminApproveReferral(ViewModels.Admin.ReferralRequest referralRequest)
        {
            InitializeComponent();
            this._referralRequest = referralRequest;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // A new view model is built on every appearance, so it does not keep state across
            // showings.
            this.BindingContext = new ViewModels.Admin.AdminApproveReferralVM(this.Navigation, _referralRequest);
            await Task.CompletedTask;
        }

        private void OnLogoutClicked(object sender, EventArgs e)
        {
            // Replacing MainPage discards the current navigation stack, so Back cannot return
            // here.
            App.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }

        private void OnHomeClicked(object sender, EventArgs e)
        {
            // Also resets the stack, so AdminHome becomes the new root.
            App.Current.MainPage = new NavigationPage(new AdminHome())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }
    }
}
