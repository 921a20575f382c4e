/*
 * Shows an admin page for one deposit request, stored by the constructor and handed with the
 * page's navigation to a new view model each time the page appears. Logout and home replace the
 * app's whole main page with a new navigation stack, leaving no back history.
 */
using ObvaTia.ViewModels.Admin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminApproveDeposit : ContentPage
    {
        DepositRequest _depositRequest;

        public AdminApproveDeposit(DepositRequest depositRequest)
        {
            InitializeComponent();
            _depositRequest = depositRequest;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // A new view model on every appearance drops any state from the previous visit.
            BindingContext = new AdminApproveDepositVM(Navigation, _depositRequest);
            await System.Threading.Tasks.Task.CompletedTask;
        }

        private void OnLogoutClicked(object sender, System.EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }

        private void OnHomeClicked(object sender, System.EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new AdminHome())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }
    }
}
