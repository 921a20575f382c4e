/*
 * Lists pending withdrawal requests for an admin. Each time the page appears it fetches every
 * client from the REST service, flattens the withdrawals marked "Requested" into request records,
 * and binds them through a new view model. Selecting a row opens an approval page for that
 * request. Home and logout each replace the app's main page with a new navigation stack.
 */
using ObvaTia.Models;
using ObvaTia.ViewModels;
using ObvaTia.ViewModels.Admin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;

namespace ObvaTia.Views.Admin
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AdminWithdrawalRequest : ContentPage
	{
        public AdminWithdrawalRequest()
		{
			InitializeComponent();            
        }

		protected override  async void OnAppearing()
		{
            base.OnAppearing();
            // Reloading here also refreshes the list when returning from the approval page, since
            // popping back raises OnAppearing again.
            var requests = await GetRequestedWithdrawalsAsync();
            BindingContext = new AdminWithdrawalRequestVM(Navigation, requests);
            await Task.CompletedTask;           

        }

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var selection = e.SelectedItem as WithdrawalRequest;
            await Navigation.PushAsync(new AdminApproveWithdrawal(selection));
        }
        private void OnLogoutClicked(object sender, EventArgs e)
        {
            // Replacing MainPage drops the whole navigation stack, so the back button cannot
            // return to admin pages.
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
        async Task<List<WithdrawalRequest>> GetRequestedWithdrawalsAsync()
        {
            IEnumerable<Client> clients = await App.RestService.GetClientsAsync();
            List<WithdrawalRequest> requests = new List<WithdrawalRequest>();
            foreach (Client client in clients)
            {
                foreach (Investment investment in client.Investments)
                {
                    // The status check is an exact, case-sensitive string match. For example, an
                    // investment with one "Requested" withdrawal and one withdrawal of any other
                    // status adds one record, carrying its client and investment.
                    foreach (Withdrawal w in investment.Withdrawals.Where(o => o.Status == "Requested"))
                    {
                        requests.Add(new WithdrawalRequest()
                        {
                            Investment = investment,
                            RequestedWithdrawal = w,
                            Client = client
                        });
                    }
                }
            }
            return requests;
        }
    }
}
