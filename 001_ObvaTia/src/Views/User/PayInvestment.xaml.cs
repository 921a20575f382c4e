/*
 * Shows a payment page for one calculation result. The constructor stores the result, and each
 * time the page appears it builds a new PayInvestmentVM from the page's navigation and that result
 * as its binding context. The menu handlers replace the app's main page for logout or home, or
 * push a profile page.
 */
using ObvaTia.Models;
using ObvaTia.ViewModels;
using ObvaTia.Views.User;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.User
{
    public partial class PayInvestment : ContentPage
    {
        private CalculationOutput _calculationOutput;

        public PayInvestment(CalculationOutput calculationOutput)
        {
            InitializeComponent();
            _calculationOutput = calculationOutput;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, so returning from Profile gets a new view model.
            BindingContext = new PayInvestmentVM(this.Navigation, _calculationOutput);
            await Task.CompletedTask;
        }

        void OnLogoutClicked(object sender, EventArgs e)
        {
            // Replacing MainPage drops the whole navigation stack, so Back cannot return here
            // after logout.
            Application.Current.MainPage = new Xamarin.Forms.NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }

        async void OnProfileClicked(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new Profile());
        }

        void OnHomeClicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new MainPage();
        }

    }
}
