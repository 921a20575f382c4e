/*
 * Shows the add-investment screen. When the page appears it fetches the company record from the
 * shared RestService and binds an AddInvestmentVM built with it. It keeps no state of its own.
 */
using ObvaTia.Models;
using ObvaTia.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObvaTia.Views.User
{
    public partial class AddInvestment : ContentPage
    {
        public AddInvestment()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The company is fetched again on each appearance. The binding context is set only
            // after the fetch completes.
            Company company = await App.RestService.GetCompanyAsync();
            BindingContext = new AddInvestmentVM(Navigation, company);
            await Task.CompletedTask;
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
