/*
 * Lists the user's investments through an InvestmentsVM rebuilt on each appearance. Selecting a
 * row opens ShowInvestment for that row's id. The add button inside a row opens AddDeposit for the
 * same investment.
 */
using ObvaTia.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObvaTia.Views.User
{
    public partial class Investments : ContentPage
    {
        public Investments()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            BindingContext = new InvestmentsVM(Navigation);
            await Task.CompletedTask;
        }

        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as InvestmentItem;
            // The item is null when the selection is cleared or the item is not an InvestmentItem,
            // and then nothing is opened.
            if (item == null)
                return;
            await Navigation.PushAsync(new ShowInvestment(item.InvestmentId));
        }

        async void OnAddItemClicked(object sender, EventArgs e)
        {
            // The button's context is the row it sits in, so the row's id decides which investment
            // the deposit goes to.
            var item = ((Button)sender).BindingContext as InvestmentItem;
            await Navigation.PushAsync(new AddDeposit(item.InvestmentId));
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
