/*
 * Shows the result of a calculation. The CalculationOutput passed to the constructor is held until
 * the page appears, and then a CalculationResultVM is built from it. No data is fetched here.
 */
using ObvaTia.Models;
using ObvaTia.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObvaTia.Views.User
{
    public partial class CalculationResult : ContentPage
    {
        CalculationOutput _calculationOutput;

        public CalculationResult(CalculationOutput calculationOutput)
        {
            InitializeComponent();
            _calculationOutput = calculationOutput;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Rebuilt from the same stored output each time, so returning to the page shows the
            // same result again.
            BindingContext = new CalculationResultVM(Navigation, _calculationOutput);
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
