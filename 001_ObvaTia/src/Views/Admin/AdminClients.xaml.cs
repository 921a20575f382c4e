/*
 * Admin page listing clients. Each time it appears it fetches the clients from the REST service
 * and binds a view model holding them, most recently updated first. Selecting a row pushes that
 * client's profile, a call button dials the phone of the client bound to that button, and logout
 * or home replaces the app's root page.
 */
using ObvaTia.Models;
using ObvaTia.ViewModels;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Linq;
using System;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    public partial class AdminClients : ContentPage
    {
        public AdminClients()
        {
            InitializeComponent();
        }
        /// <summary>
        /// This runs on every appearance, so coming back from a profile refetches the list and
        /// rebuilds the binding context.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            var dataStore = await App.RestService.GetClientsAsync();
            BindingContext = new AdminClientsVM(Navigation,dataStore.OrderByDescending(o => o.UpdatedOn));
            await Task.CompletedTask;
        }
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var client = e.SelectedItem as Client;
            await Navigation.PushAsync(new AdminProfile(client));
        }
        void OnCallClicked(System.Object sender, System.EventArgs e)
        {
            // This reads the Client from the button's own BindingContext rather than from the list
            // selection.
            var client = (sender as Button).BindingContext as Client;
            DependencyService.Get<ICallService>().CallPhone(client.Phone);
        }
        void OnLogoutClicked(System.Object sender, System.EventArgs e)
        {
            // Assigning MainPage discards the whole navigation stack, so Back cannot return to
            // this page.
            Application.Current.MainPage = new NavigationPage(new Login()) { BarBackgroundColor = Color.FromHex("#00CCD6"), BarTextColor = Color.Black };
        }
        void OnHomeClicked(System.Object sender, System.EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new AdminHome()) { BarBackgroundColor = Color.FromHex("#00CCD6"), BarTextColor = Color.Black };
        }
    }
}
