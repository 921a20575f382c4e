/*
 * Shows a cancellation request to an admin. The constructor stores the request, and each time the
 * page appears a view model is built from it and the page's navigation. The logout and home
 * handlers replace the app's root page.
 */
using ObvaTia.ViewModels.Admin;
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminCancelPlan : ContentPage
    {
        private CancellationRequest _cancellationRequest;
        public AdminCancelPlan(CancellationRequest cancellationRequest)
        {
            InitializeComponent();
            _cancellationRequest = cancellationRequest;
           
        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // A new view model is built on every appearance, so state from an earlier visit is not
            // carried over.
            BindingContext = new AdminCancelPlanVM(this.Navigation, _cancellationRequest);
            await Task.CompletedTask;
        }
        void OnLogoutClicked(object sender, EventArgs e)
        {
            // Setting MainPage discards the current navigation stack, so Back cannot return to
            // this page.
            Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }

        void OnHomeClicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new AdminHome())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }

    }
}
