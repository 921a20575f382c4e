/*
 * Shows one withdrawal request for an admin to approve: the constructor stores the request, and
 * each time the page appears it builds a new AdminApproveWithdrawalVM from that request and the
 * page's Navigation. The logout and home handlers replace the app's root page outright.
 */
using ObvaTia.ViewModels.Admin;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminApproveWithdrawal : ContentPage
    {
        WithdrawalRequest _withdrawalRequest;

        public AdminApproveWithdrawal(WithdrawalRequest withdrawalRequest)
        {
            InitializeComponent();
            _withdrawalRequest = withdrawalRequest;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // A new view model is created on every appearance, so any state it held is lost when
            // the user returns to this page.
            BindingContext = new AdminApproveWithdrawalVM(Navigation, _withdrawalRequest);
            await Task.CompletedTask;
        }

        private void OnLogoutClicked(object sender, EventArgs e)
        {
            // Setting MainPage discards the whole navigation stack, so Back cannot lead back to
            // this admin page after logout.
            Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black,
            };
        }
        private void OnHomeClicked(object sender, EventArgs e)
        {
            Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new AdminHome())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black,
            };
        }
    }
}
