/*
 * Admin settings page that fetches the company record each time it appears and binds it through a
 * view model, with two buttons that replace the app's root page.
 */
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminSetting : ContentPage
    {
        public AdminSetting()
        {            
            InitializeComponent();            
        }

        /// <summary>
        /// The binding context is rebuilt on every appearance, so returning to this page fetches
        /// the company again.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            var company = await App.RestService.GetCompanyAsync();

            this.BindingContext = new ViewModels.Admin.AdminSettingVM(this.Navigation, company);

            await Task.CompletedTask;
        }

        void OnLogoutClicked(object sender, System.EventArgs e)
        {
            // Replacing MainPage discards the current navigation stack, so Back cannot return
            // here.
            Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }

        void OnHomeClicked(object sender, System.EventArgs e)
        {
            // Uses the same bar colors as the logout handler.
            Application.Current.MainPage = new NavigationPage(new AdminHome())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }
    }
}
