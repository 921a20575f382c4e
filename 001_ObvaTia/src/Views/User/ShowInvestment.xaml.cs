/*
 * Shows one investment. Its id comes from the constructor, which builds the ShowInvestmentVM right
 * away. The toolbar handlers log out, open Profile, or replace the root with MainPage.
 */
using ObvaTia.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObvaTia.Views.User
{
    public partial class ShowInvestment : ContentPage
    {
        string _investmentId;

        public ShowInvestment(string investmentId)
        {
            InitializeComponent();
            _investmentId = investmentId;
            // Unlike the sibling pages, the view model is made once here, so returning to the page
            // keeps the same instance and its data.
            BindingContext = new ShowInvestmentVM(Navigation, _investmentId);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Nothing is refreshed on appearance.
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
