/*
 * Shows one client's profile to an admin. The constructor stores the client, and each appearance
 * builds a new AdminProfileVM from the page's navigation and that client. Button handlers either
 * open the tapped document or replace the whole navigation stack.
 */
using ObvaTia.Models;
using ObvaTia.ViewModels.Admin;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    public partial class AdminProfile : ContentPage
    {
        // Client info storage
        Client _client;

        public AdminProfile(Client client)
        {
            InitializeComponent();

            _client = client; // Save client info into page value
        }

        // Page busniess tasks
        protected override async void OnAppearing() // load data before rendering the page
        {
            base.OnAppearing();
            // A new view model is made on every appearance, so coming back from AdminShowDoc
            // reloads the data.
            this.BindingContext = new AdminProfileVM(this.Navigation, _client); // entry point to model
            await Task.CompletedTask;
        }

        // Menu navigation

        private async void OnShowDocumentClicked(object sender, EventArgs e)
        {
            // The tapped button inherits its row's Document as binding context.
            Document document = (sender as Button).BindingContext as Document;

            await Navigation.PushAsync(new AdminShowDoc(document, this._client));
        }

        private void OnLogoutClicked(object sender, EventArgs e)
        {
            // Setting MainPage drops the current stack, so Back cannot return here.
            App.Current.MainPage = new NavigationPage(new Login()) { BarBackgroundColor = Color.FromHex("#00CCD6"), BarTextColor = Color.Black };
        }

        private void OnHomeClicked(object sender, EventArgs e)
        {
            App.Current.MainPage = new NavigationPage(new AdminHome()) { BarBackgroundColor = Color.FromHex("#00CCD6"), BarTextColor = Color.Black };
        }
    }
}
