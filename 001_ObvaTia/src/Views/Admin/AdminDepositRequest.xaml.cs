/*
 * Lists every deposit whose status is "Requested" for an admin and opens an approval page for the
 * one tapped. Each time the page appears, GetRequestedDepositsAsync walks all clients, their
 * investments and those investments' deposits, wraps each match with its investment and client,
 * and hands the list to AdminDepositRequestVM as the binding context. The home and logout buttons
 * replace the whole navigation root.
 */
using ObvaTia.Models;
using ObvaTia.ViewModels.Admin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminDepositRequest : ContentPage
    {
        public AdminDepositRequest()
        {
            InitializeComponent();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The list is fetched again on every appearance, so returning from the approval page
            // shows current data.
            List<DepositRequest> _requests = await GetRequestedDepositsAsync();
            BindingContext = new AdminDepositRequestVM(Navigation, _requests);
            await Task.CompletedTask;
        }
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var NewDeposit = e.SelectedItem as DepositRequest;
            await Navigation.PushAsync(new AdminApproveDeposit(NewDeposit));
        }
        void OnLogoutClicked(object sender, EventArgs e)
        {
            // Assigning MainPage drops the existing navigation stack, so back navigation cannot
            // return here.
            Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black,
            };
        }
        void OnHomeClicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new AdminHome())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black,
            };
        }
        async Task<List<DepositRequest>> GetRequestedDepositsAsync()
        {
            IEnumerable<Client> _clients = await App.RestService.GetClientsAsync();
            List<DepositRequest> _deposits = new List<DepositRequest>();
            foreach (var client in _clients)
            {
                foreach (var investment in client.Investments)
                {
                    // Sorting by UpdatedOn, newest first, applies only within one investment;
                    // deposits from different investments or clients stay grouped in client order.
                    foreach (var deposit in investment.Deposits.Where(o => o.Status == "Requested").OrderByDescending(o => o.UpdatedOn))
                    {
                        // Keeping the owning investment and client with the deposit lets the
                        // approval page act without a second lookup.
                        _deposits.Add(new DepositRequest()
                        {
                            RequestedDeposit = deposit,
                            Investment = investment,
                            Client = client
                        });
                    }
                }
            }
            return _deposits;
        }
    }
}
