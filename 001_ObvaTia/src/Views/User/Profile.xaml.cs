/*
 * Shows the user's profile through a ProfileVM rebuilt on each appearance. An edit button on a
 * document row opens UploadDoc for the Document bound to that row. The profile handler pushes
 * another Profile even from this page.
 */
using ObvaTia.Models;
using ObvaTia.ViewModels;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObvaTia.Views.User
{
    public partial class Profile : ContentPage
    {
        public Profile()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            BindingContext = new ProfileVM(Navigation);
            await Task.CompletedTask;
        }

        async void OnEditDocumentClicked(object sender, System.EventArgs e)
        {
            // A row context that is not a Document reaches UploadDoc as null.
            var item = (sender as Button).BindingContext as Document;
            await Navigation.PushAsync(new UploadDoc(item));
        }

        void OnLogoutClicked(object sender, System.EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }

        async void OnProfileClicked(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new Profile());
        }

        void OnHomeClicked(object sender, System.EventArgs e)
        {
            Application.Current.MainPage = new MainPage();
        }
    }
}
