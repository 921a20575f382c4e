/*
 * Shows withdrawal summaries and lets the user open one or request a withdrawal of its unpaid
 * interest. Each time the page appears, a new WithdrawalsVM becomes its binding context. Selecting
 * a row, or a successful request through App.RestService, pushes ShowWithdrawal for that
 * investment. The remaining handlers switch to login, profile or home.
 */
using ObvaTia.Data;
using ObvaTia.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.User
{
    public partial class Withdrawals : ContentPage
    {
        public Withdrawals()
        {
            InitializeComponent();
        }



        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // A new view model replaces any earlier binding context every time the page appears.
            BindingContext = new WithdrawalsVM(Navigation);

            await Task.CompletedTask;
        }




        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            WithdrawalSummary wds = e.SelectedItem as WithdrawalSummary;
            // The cast gives null when the selection is cleared or the item is not a
            // WithdrawalSummary.
            if (wds == null)
                return;
            await Navigation.PushAsync(new ShowWithdrawal(wds.InvestmentId));
        }


        async void OnWithdrawClicked(object sender, EventArgs e)
        {
            var button = (Button)sender;
            // The summary comes from the button's own binding context, not from the list
            // selection.
            var wds = button.BindingContext as WithdrawalSummary;

            var user = await App.RestService.GetClientAsync();

            // Only the exact status "Active" may request; any other value shows the KYC alert
            // instead.
            if (user.AccountStatus == "Active")
            {



                // The amount is the interest still unpaid; for example, Interest 500 minus Paid
                // 320 requests 180.
                var newWithdrawal = new AddWithdrawalRequest()
                {                   
                     amount = wds.Interest - wds.Paid,
                    withdrawalFor = "Interest",
                    status = "Requested"
                };

             await  App.RestService.AddWithdrawal(wds.InvestmentId, newWithdrawal);

                // The view model is rebuilt only after the request has been awaited.
                BindingContext = new WithdrawalsVM(Navigation);
                await Navigation.PushAsync(new ShowWithdrawal(wds.InvestmentId));
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Your KYC Documents are pending. Please update the documents under Profile section and then Request for withdrawal.", "Close");
            }
        }



#pragma warning disable RECS0165 // Asynchronous methods should return a Task instead of void
        void OnLogoutClicked(object sender, EventArgs e)
        {
            // Replacing MainPage with a new Login navigation page discards the current navigation
            // stack.
            Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }
#pragma warning restore RECS0165 // Asynchronous methods should return a Task instead of void



        async void OnProfileClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Profile());
        }


#pragma warning disable RECS0165 // Asynchronous methods should return a Task instead of void
        void OnHomeClicked(object sender, EventArgs e)
        {
            // This also drops the current navigation stack.
            Application.Current.MainPage = new MainPage();
        }
    }
}
    #pragma warning restore RECS0165 // Asynchronous methods should return a Task instead of void
