/*
 * Shows the profile-editing screen. A new EditProfileVM becomes the binding context each time the
 * page appears. The toolbar handlers log out, open Profile, or replace the root with MainPage.
 */
using ObvaTia.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObvaTia.Views.User
{
    public partial class EditProfile : ContentPage
    {
        public EditProfile()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Built on appearance rather than in the constructor, so data is read again whenever
            // the page comes back into view.
            BindingContext = new EditProfileVM(Navigation);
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
