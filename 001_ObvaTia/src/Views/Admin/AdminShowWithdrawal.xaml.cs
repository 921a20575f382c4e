/*
 * Admin page for one investment item's withdrawal. It binds an AdminShowWithdrawalVM built from
 * the stored item whenever the page appears. Two tap handlers push the paid or rejected detail
 * pages onto this page's navigation stack, passing on the same item. The logout and home handlers
 * replace the whole root page instead.
 */
using System;
using System.Threading.Tasks;
using ObvaTia.ViewModels.Admin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminShowWithdrawal : ContentPage
    {
        AdminInvestmentItem _investmentItem;
        public AdminShowWithdrawal(AdminInvestmentItem investmentItem)
        {
            InitializeComponent();
            // The field is only read in OnAppearing and the tap handlers, so setting it after
            // InitializeComponent is fine.
            _investmentItem = investmentItem;
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            this.BindingContext = new AdminShowWithdrawalVM(this.Navigation, _investmentItem);
           await Task.CompletedTask;
        }
        async void OnShowPaidTapped(object sender, EventArgs e)
        {
            // Pushing keeps this page on the stack, so Back returns to the withdrawal view, which
            // rebinds on reappearing.
            await Navigation.PushAsync(new AdminShowPaid(_investmentItem));
        }
        async void OnShowRejectedTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new AdminShowRejected(_investmentItem));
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
            // Unlike the tap handlers, this discards the stack rather than pushing onto it.
            Application.Current.MainPage = new NavigationPage(new AdminHome())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }
    }
}
