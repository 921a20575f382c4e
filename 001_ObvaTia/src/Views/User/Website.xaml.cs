/*
 * Page that waits for a company fetch through the shared rest service each time it appears, then
 * binds a fresh WebsiteVM, and offers log-out, profile and home actions.
 */
using ObvaTia.ViewModels.User;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.User
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Website : ContentPage
    {
        public Website()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The view model is created only after this call finishes, on every appearance.
            await App.RestService.GetCompanyAsync();
            BindingContext = new WebsiteVM(Navigation);
            await Task.CompletedTask;
        }

        private void OnLogoutClicked(object sender, EventArgs e)
        {
            // Replacing the root page drops the whole navigation stack, so Back cannot return
            // here.
            App.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };

        }

        private async void OnProfileClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Profile());
        }

        private void OnHomeClicked(object sender, EventArgs e)
        {
            // Swaps the root without a NavigationPage wrapper, unlike log-out.
            App.Current.MainPage = new MainPage();
        }
    }
}
