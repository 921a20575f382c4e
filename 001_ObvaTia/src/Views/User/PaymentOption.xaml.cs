/*
 * Prepares payment for an investment or a deposit. The constructor keeps both request objects. On
 * appearance the page fetches the company record and a Razorpay key, then passes all four to
 * PaymentOptionVM with the navigation. The toolbar handlers log out, open Profile, or reset the
 * root to MainPage.
 */
using ObvaTia.Data;
using ObvaTia.Models;
using ObvaTia.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObvaTia.Views.User
{
    public partial class PaymentOption : ContentPage
    {
        AddInvestmentRequest _addInvestmentRequest;
        AddDepositRequest _addDepositRequest;

        public PaymentOption(AddInvestmentRequest addInvestmentRequest, AddDepositRequest addDepositRequest)
        {
            InitializeComponent();
            _addInvestmentRequest = addInvestmentRequest;
            _addDepositRequest = addDepositRequest;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The two fetches run one after the other. The binding context is set only after both
            // have returned.
            Company company = await App.RestService.GetCompanyAsync();

            string razorpayKey = await App.RestService.GetRazorpayKeyAsync();

            // Both requests are passed unchanged, whether or not either is null.
            BindingContext = new PaymentOptionVM(Navigation, _addInvestmentRequest, _addDepositRequest, company, razorpayKey);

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
