/*
 * Shows the deposit screen for one investment. The id from the constructor is kept until the page
 * appears, and then a new AddDepositVM is built from it. A pay button hands its own string binding
 * context to the view model's PayAsync.
 */
using ObvaTia.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObvaTia.Views.User
{
    public partial class AddDeposit : ContentPage
    {
        string _investmentId;

        public AddDeposit(string investmentId)
        {
            InitializeComponent();
            _investmentId = investmentId;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // A new view model is built on every appearance, so state from an earlier visit is
            // dropped.
            BindingContext = new AddDepositVM(Navigation, _investmentId);
            await Task.CompletedTask;
        }

        async void OnPayClicked(object sender, EventArgs e)
        {
            // Each pay button's BindingContext is expected to be a string. Any other value becomes
            // null and is passed on.
            var item = ((Button)sender).BindingContext as string;
            await (BindingContext as AddDepositVM).PayAsync(item);
        }

        void OnLogoutClicked(object sender, EventArgs e)
        {
            // Replacing MainPage drops the whole navigation stack, so Back cannot return to the
            // signed-in pages.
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
            // Sets the tabbed MainPage as the new root instead of pushing it, so it starts fresh.
            Application.Current.MainPage = new MainPage();
        }
    }
}
