/*
 * Admin page for one investment item's rejected details. The stored item and the page's Navigation
 * go to a new AdminShowRejectedVM whenever the page appears. The logout and home handlers reset
 * the app's root page to a freshly styled NavigationPage.
 */
using System;
using System.Threading.Tasks;
using ObvaTia.ViewModels.Admin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminShowRejected : ContentPage
    {
        AdminInvestmentItem _investmentItem;
        public AdminShowRejected(AdminInvestmentItem investmentItem)
        {
            _investmentItem = investmentItem;
            InitializeComponent();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The binding context is created here rather than in the constructor, so each
            // appearance starts from a new view model.
            this.BindingContext = new AdminShowRejectedVM(this.Navigation, _investmentItem);
            await Task.CompletedTask;
        }
        private void OnLogoutClicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }
        private void OnHomeClicked(object sender, EventArgs e)
        {
            // A new root NavigationPage means AdminHome starts with an empty back stack.
            Application.Current.MainPage = new NavigationPage(new AdminHome())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }
    }
}
