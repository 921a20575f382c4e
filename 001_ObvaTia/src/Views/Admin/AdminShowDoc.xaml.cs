/*
 * Admin page that shows one submitted document. The constructor loads the logged-in client, shows
 * only the detail panel that matches the document's type, and sets the document image. Each time
 * the page appears, it builds its view model from the logged-in client's profile name. The logout
 * and home buttons replace the app's main page with a new navigation stack.
 */
using System;
using ObvaTia.Models;
using ObvaTia.ViewModels.Admin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminShowDoc : ContentPage
    {
        /// <summary>
        /// Logged-in user, set in the constructor and read in OnAppearing; separate from the client
        /// whose document is shown.
        /// </summary>
        Client _loginClient;
   

        public AdminShowDoc(Document document, Client client)
        {
            InitializeComponent();
            // Waits on the async call here, so _loginClient is filled before OnAppearing reads
            // ProfileName.
            _loginClient = App.RestService.GetClientAsync().Result;
            SetControlVisibility(document, client);
            DisplayDoc(document);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            BindingContext = new AdminShowDocVM(_loginClient.ProfileName);
            await System.Threading.Tasks.Task.CompletedTask;
        }


        void SetControlVisibility(Document document, Client client)
        {
            // Every panel starts hidden, so at most one is shown; a type that matches no case
            // leaves all of them hidden.
            ProfileStack.IsVisible = false;
            PanNumberStack.IsVisible = false;
            AadharNumberStack.IsVisible = false;
            BankAccountStack.IsVisible = false;

            switch (document.Type)
            {
                case "Profile Pic":
                    ProfileStack.IsVisible = true;                 
                    break;
                case "PAN Card":
                    PanNumberStack.IsVisible = true;
                    PanNumber.Text = document.Number;
                    break;
                case "Aadhar Card":
                    AadharNumberStack.IsVisible = true;
                    AadharNumber.Text = document.Number;
                    break;
                // Bank details come from the client, not the document, so client.BankAccount must
                // be non-null for this type.
                case "Bank Account":
                    BankAccountStack.IsVisible = true;
                    AccountHolderName.Text = client.BankAccount.AccountHolderName;
                    AccountNumber.Text = client.BankAccount.AccountNumber;
                    BankName.Text = client.BankAccount.BankName;
                    IfscCode.Text = client.BankAccount.IfscCode;
                    break;
                default:
                    break;
            }
        }

        void DisplayDoc(Document document)
        {
            // A null, empty or whitespace path shows the bundled placeholder image; any other path
            // is appended to a fixed storage base address.
            if (string.IsNullOrWhiteSpace(document.Path))
            {
                DocImage.Source = ImageSource.FromFile("notavailable.png");              
            }
            else
            {
                var uriString = "https://docstorage.example/documents/" + document.Path;
                DocImage.Source = ImageSource.FromUri(new Uri(uriString));
            }            
        }


        void OnLogoutClicked(object sender, EventArgs e)
        {
            // Replacing MainPage drops the current navigation history, so Back cannot return to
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
