/*
 * Builds an admin list of active investments whose maturity date has passed, with what is still
 * owed on each. Each time the page appears it loads every client from the REST service, runs a
 * maturity calculation per investment, keeps the overdue active ones and binds them to a new view
 * model. Selecting a row opens the approval page for that request, and the logout and home buttons
 * replace the app's root page.
 */
using ObvaTia.Models;
using ObvaTia.ViewModels.Admin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;

namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminMaturityRequest : ContentPage
    {
        public AdminMaturityRequest()
        {
            InitializeComponent();
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // The list is rebuilt on every appearance, so returning from the approval page shows
            // current data.
            var lstMaturityRequests = await GetMaturityRequestsAsync();
            BindingContext = new AdminMaturityRequestVM(Navigation, lstMaturityRequests);
            await Task.CompletedTask;
        }

        async void OnItemSelected(Object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as MaturityRequest;
            await Navigation.PushAsync(new AdminApproveMaturity(item));
        }

        void OnLogoutClicked(Object sender, EventArgs e)
        {
            // Assigning a new MainPage discards the current navigation stack, so the user cannot
            // go back to this page.
            App.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }

        void OnHomeClicked(Object sender, EventArgs e)
        {
            App.Current.MainPage = new NavigationPage(new AdminHome())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }

        private async Task<List<MaturityRequest>> GetMaturityRequestsAsync()
        {
            var lstClients = await App.RestService.GetClientsAsync();

            var items = new List<MaturityRequest>();
            foreach (var client in lstClients)
            {
                foreach (var investment in client.Investments)
                {
                    // Maturity date and amount come from the calculation service rather than from
                    // stored fields on the investment.
                    var svc = new CalculationService(investment);
                    var calc = svc.Calculate();
                    var maturityDate = calc.MaturityWithdrawal.MaturityDate;
                    var maturityAmount = calc.MaturityWithdrawal.Amount;
                    // Only Paid withdrawals reduce the balance; other statuses are not
                    // subtracted. For example, maturity 10,000 with 3,000 paid and 1,000 rejected
                    // leaves 7,000.
                    var withdrawalAmount = investment.Withdrawals
                        .Where(o => (o.Status == "Paid"))
                        .Sum(o => o.Amount);

                    // Maturity is compared against UTC time, and the comparison is strict, so an
                    // investment maturing exactly now is not listed.
                    if ((investment.Status == "Active") && (maturityDate < DateTime.UtcNow))
                    {
                        items.Add(new MaturityRequest()
                        {
                            Client = client,
                            Investment = investment,
                            MaturityDate = maturityDate,
                            MaturityAmount = maturityAmount,
                            WithdrawalAmount = withdrawalAmount,
                            Balance = maturityAmount - withdrawalAmount
                        });
                    }
                }
            }
            // Sorted newest maturity date first, so the most recently matured investments appear
            // at the top.
            return items
                .OrderByDescending(o => o.MaturityDate)
                .ToList();
        }
    }
}
