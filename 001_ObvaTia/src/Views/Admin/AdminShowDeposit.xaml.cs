/*
 * Shows the deposit screen for one admin investment item. The constructor stores the item, and
 * each time the page appears a new AdminShowDepositVM is built from that item and the page's
 * navigation and set as the binding context. The logout and home handlers replace the whole main
 * page with a new navigation root, so the current navigation stack is dropped.
 */
using ObvaTia.Models;
using System;
using System.Security.Cryptography.X509Certificates;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObvaTia.ViewModels;
using System.Threading.Tasks;
using ObvaTia.ViewModels.Admin;

namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminShowDeposit : ContentPage
    {
        AdminInvestmentItem _investmentItem;
        public AdminShowDeposit(AdminInvestmentItem investmentItem)
        {
            InitializeComponent();
            _investmentItem = investmentItem;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // This runs on every appearance, so returning to the page gives it a fresh view model
            // instead of the earlier state.
            BindingContext = new AdminShowDepositVM(this.Navigation, _investmentItem);


            await Task.CompletedTask;
        }

        void OnLogoutClicked(Object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Xamarin.Forms.Color.FromHex("#00CCD6"),
                BarTextColor = Xamarin.Forms.Color.Black
            };
        }

        void OnHomeClicked(Object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new AdminHome())
            {
                BarBackgroundColor = Xamarin.Forms.Color.FromHex("#00CCD6"),
                BarTextColor = Xamarin.Forms.Color.Black
            };
        }
    }
}
