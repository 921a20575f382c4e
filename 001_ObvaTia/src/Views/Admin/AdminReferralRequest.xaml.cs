/*
 * Lists referral requests for an admin. On each appearance it fetches all clients from the REST
 * service, pairs each client with those of its referrals that have a withdrawal set, and binds the
 * list through a new view model. Selecting a row pushes the approval page for that pair, while
 * logout and home replace the app's main page with a fresh navigation stack.
 */
using ObvaTia.ViewModels.Admin;

using Xamarin.Forms;

using Xamarin.Forms.Xaml;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObvaTia.Models;

namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminReferralRequest : ContentPage
    {
        public AdminReferralRequest()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Reloaded on every appearance, so returning from the approval page shows current
            // data.
            var thisList = await GetReferralRequestsAsync();
            BindingContext = new AdminReferralRequestVM(Navigation, thisList);
            await Task.CompletedTask;
        }

        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ReferralRequest item = e.SelectedItem as ReferralRequest;
            await Navigation.PushAsync(new AdminApproveReferral(item));
        }

        void OnLogoutClicked(object sender, System.EventArgs e)
        {
            // Replacing MainPage drops the whole navigation history, so Back cannot return to
            // admin pages.
            Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }

        void OnHomeClicked(object sender, System.EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new AdminHome())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }

        async Task<List<ReferralRequest>> GetReferralRequestsAsync()
        {
            IEnumerable<Client> clients = await App.RestService.GetClientsAsync();
            List<ReferralRequest> requestList = new List<ReferralRequest>();

            foreach (var client in clients)
            {
                // Newest updates come first within each client, and clients keep the order the
                // service returned them in.
                foreach (var referral in client.Referrals.OrderByDescending(o => o.UpdatedOn))
                {
                    if (referral.Withdrawal != null)
                        requestList.Add(new ReferralRequest() { Referral = referral, Client = client });
                }
            }
            return requestList;
        }
    }
}
