/*
 * Shows withdrawals for one investment. The id from the constructor is kept until the page
 * appears, and then a new ShowWithdrawalVM is built from it. The toolbar handlers log out to a new
 * Login stack, open Profile, or reset the root.
 */
using ObvaTia.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObvaTia.Views.User
{
    public partial class ShowWithdrawal : ContentPage
    {
        string _investmentId;

        public ShowWithdrawal(string investmentId)
        {
            InitializeComponent();
            _investmentId = investmentId;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Built on each appearance, so the view model reloads whenever the page comes back
            // into view.
            BindingContext = new ShowWithdrawalVM(Navigation, _investmentId);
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
