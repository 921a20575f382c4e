/*
 * Shows a client's profile to an admin and opens the edit page for it. The displayed Client comes
 * from the caller, while the logged-in account is loaded only to set ProfileName, and a failure
 * there is shown as an alert.
 */
using System;
using System.Windows.Input;
using ObvaTia.Models;
using ObvaTia.Utilities;
using ObvaTia.Views.Admin;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminProfileVM : BaseVM
    {
        private readonly INavigation _navigation;

        public Client Client { get; set; }

        private ICommand _editProfileCommand;
        public ICommand EditProfileCommand => _editProfileCommand ?? (_editProfileCommand = new Command(EditProfileAction));

        public AdminProfileVM(INavigation navigation, Client client)
        {
            try
            {
                _navigation = navigation;
                Client loginClient = App.RestService.GetClientAsync().Result;
                ProfileName = loginClient.ProfileName;

                Client = client;
            }
            catch (Exception e)
            {
                Application.Current.MainPage.DisplayAlert("Error", e.Message,
                    "Close");
            }
        }

        /// <summary>
        /// The parameter is ignored; the same Client instance shown here is handed to the edit
        /// page.
        /// </summary>
        async void EditProfileAction(object param)
        {
            await _navigation.PushAsync(new AdminEditProfile(Client));
        }
    }
}
