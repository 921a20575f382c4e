/*
 * Shows referral entries for the client list and company given to the constructor, and lets the
 * user ask for a referral payout. Both values are kept until the page appears, and then
 * ManageReferralVM is built from them. A withdraw button reads the ReferralItem bound to it and
 * sends an update with status "Requested" through App.RestService. It then confirms with an alert
 * and pops back. Any exception along the way is shown in an error alert instead.
 */
using ObvaTia.Data;
using ObvaTia.Models;
using ObvaTia.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObvaTia.Views.User
{
    public partial class ManageReferral : ContentPage
    {
        List<Client> _clients;
        Company _company;

        public ManageReferral(List<Client> clients, Company company)
        {
            InitializeComponent();
            _clients = clients;
            _company = company;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            BindingContext = new ManageReferralVM(Navigation, _clients, _company);
            await Task.CompletedTask;
        }

        async void OnWithdrawClicked(object sender, EventArgs e)
        {
            try
            {
                var referralItem = ((Button)sender).BindingContext as ReferralItem;

                // Withdrawal mode and reference are left empty. The request records only the
                // status change, the local time and the item's email as the updater.
                var request = new UpdateReferralRequest()
                {
                    client_id = referralItem.client_id,
                    referral_id = referralItem.referral_id,
                    status = "Requested",
                    withdrawalMode = String.Empty,
                    reference = String.Empty,
                    updatedOn = DateTime.Now,
                    updatedBy = referralItem.email_id
                };

                await App.RestService.UpdateReferral(request);

                await Application.Current.MainPage.DisplayAlert("Success", "Referral benefit is successfully requested.", "Close");

                // Reached only after a successful update, so the page stays open when the request
                // fails.
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }

        void OnLogoutClicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }

        async void OnProfileClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Profile());
        }

        void OnHomeClicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new MainPage();
        }
    }
}
