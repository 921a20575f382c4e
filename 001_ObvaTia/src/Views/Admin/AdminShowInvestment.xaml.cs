/*
 * Code-behind for an admin page that shows one investment item. The constructor builds the XAML
 * UI, keeps the item and binds the page to a view model built from this page's Navigation and the
 * item. The logout and home handlers each swap the application's root page for a new styled
 * NavigationPage, which discards the current navigation stack.
 */
using System;
using System.Threading.Tasks;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ObvaTia.ViewModels.Admin;


namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminShowInvestment : ContentPage
    {
        AdminInvestmentItem _investmentItem;
        public AdminShowInvestment(AdminInvestmentItem investmentItem)
        {
            InitializeComponent();
            _investmentItem = investmentItem;
            // The view model gets this page's Navigation object along with the item.
            this.BindingContext = new AdminShowInvestmentVM(Navigation, investmentItem);
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            await Task.CompletedTask;
        }
        void OnLogoutClicked(object sender, EventArgs e)
        {
            // Replacing MainPage rather than pushing means Back cannot return to the admin pages
            // after logout.
            Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }
        void OnHomeClicked(object sender, EventArgs e)
        {
            // Home also replaces the root, so AdminHome starts a fresh stack with the same bar
            // colours.
            Application.Current.MainPage = new NavigationPage(new AdminHome())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }

    }
}
