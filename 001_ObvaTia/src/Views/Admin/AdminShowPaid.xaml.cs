/*
 * Admin page for one investment item's paid details. The constructor stores the item. Each time
 * the page appears, the item and the page's Navigation go to a new AdminShowPaidVM. Two handlers
 * replace the app's root page with the login or admin home screen.
 */
using System;
using ObvaTia.ViewModels.Admin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminShowPaid : ContentPage
    {
        AdminInvestmentItem _investmentItem;
        public AdminShowPaid(AdminInvestmentItem investmentItem)
        {
            _investmentItem = investmentItem;
            InitializeComponent();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The view model is rebuilt on every appearance, so returning to this page rebinds it
            // from the stored item.
            this.BindingContext = new AdminShowPaidVM(this.Navigation, _investmentItem);
            await Task.CompletedTask;
        }
        private void OnLogoutClicked(object sender, EventArgs e)
        {
            // Replacing MainPage drops the whole navigation stack, so Back cannot return here.
            Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }
        private void OnHomeClicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new AdminHome())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }
    }
}
