/*
 * Page that, on each appearance, fetches the client list through App.RestService and binds it in a
 * new AdminInvestmentsVM. Selecting a list item, or pressing a row's deposit or withdrawal button,
 * pushes a detail page for that AdminInvestmentItem onto the current stack. Logout and home
 * instead replace the whole main page.
 */
using ObvaTia.ViewModels.Admin;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    public partial class AdminInvestments : ContentPage
    {
        public AdminInvestments()
        {
            InitializeComponent();
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // The fetch is awaited before BindingContext is assigned, so the list is bound only
            // once the call returns, and it is repeated each time the page reappears.
            var result = await App.RestService.GetClientsAsync();

            this.BindingContext = new AdminInvestmentsVM(Navigation, result);

            await Task.CompletedTask;
        }


        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            AdminInvestmentItem item = e.SelectedItem as AdminInvestmentItem;
            await Navigation.PushAsync(new AdminShowInvestment(item));
        }

        async void OnShowDepositClicked(object sender, System.EventArgs e)
        {
            // Inside a list row the button inherits the row's BindingContext, which tells which
            // investment was pressed.
            AdminInvestmentItem item = ((Button)sender).BindingContext as AdminInvestmentItem;
            await Navigation.PushAsync(new AdminShowDeposit(item));
        }

        async void OnShowWithdrawalClicked(object sender, System.EventArgs e)
        {
            AdminInvestmentItem item = ((Button)sender).BindingContext as AdminInvestmentItem;
            await Navigation.PushAsync(new AdminShowWithdrawal(item));
        }


        void OnLogoutClicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new Login()) { BarBackgroundColor = Color.FromHex("#00CCD6"), BarTextColor = Color.Black };
        }

        void OnHomeClicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new AdminHome()) { BarBackgroundColor = Color.FromHex("#00CCD6"), BarTextColor = Color.Black };
        }
    }
}
