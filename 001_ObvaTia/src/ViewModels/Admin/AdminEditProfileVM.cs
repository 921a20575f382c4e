/*
 * Lets an admin edit another client's profile and save it. The constructor keeps the edited Client
 * and separately loads the logged-in account, whose Email is sent with the update as the editor.
 * SaveCommand validates the fields, calls the service with IsBusy set around the call, then pops
 * back. CancelCommand pops without calling the service.
 */
using ObvaTia.Models;
using ObvaTia.Utilities;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminEditProfileVM : BaseVM
    {
        private readonly INavigation _navigation;
        /// <summary>
        /// Logged-in account, distinct from the Client being edited; only its ProfileName and Email
        /// are used.
        /// </summary>
        Client loginClient;

        public Client Client { get; set; }

        bool _showError;
        public bool ShowError
        {
            get
            {
                return _showError;
            }
            set
            {
                SetPropertyValue(ref _showError, value);
            }
        }

        string _errorMsg;
        public string ErrorMsg
        {
            get
            {
                return _errorMsg;
            }
            set
            {
                SetPropertyValue(ref _errorMsg, value);
            }
        }

        private ICommand _saveCommand;
        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new Command(SaveAction));

        private ICommand _cancelCommand;
        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new Command(CancelAction));
        public AdminEditProfileVM(INavigation navigation, Client client)
        {
            try
            {
                _navigation = navigation;
                // Blocks on .Result. On failure an alert is shown and the page still
                // opens with Client unset.
                loginClient = App.RestService.GetClientAsync().Result;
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
        /// Throws on the first failed check, so the alert shows a single message and the order
        /// decides which one; a blank email, for example, reports "Email cannot be empty." before
        /// the format check is reached.
        /// </summary>
        void ValidateForm()
        {
            if (string.IsNullOrWhiteSpace(Client.Name))
                throw new Exception("Name cannot be empty. ");
            if (string.IsNullOrWhiteSpace(Client.Email))
                throw new Exception("Email cannot be empty. ");
            if (!RegexUtilities.IsValidEmail(Client.Email))
                throw new Exception("Invalid email entered. ");
            if (string.IsNullOrWhiteSpace(Client.Phone))
                throw new Exception("Phone cannot be empty. ");
            if (!RegexUtilities.IsValidPhone(Client.Phone))
                throw new Exception("Invalid phone number entered. ");
            if (string.IsNullOrWhiteSpace(Client.Gender))
                throw new Exception("Gender cannot be empty. ");
            // A DOB whose date equals DateTime.MinValue, the default for an unset DateTime, counts
            // as not entered.
            if (Client.DOB.Date == DateTime.MinValue.Date)
                throw new Exception("Invalid date of birth. ");
        }

        /// <summary>
        /// Command Actions
        /// </summary>
        async void SaveAction()
        {
            try
            {
                ValidateForm();

                // IsBusy is cleared on both paths, including in the catch, so a failed save does
                // not leave the page busy.
                IsBusy = true;
                // The second argument is the logged-in admin's email, not the edited client's.
                await App.RestService.UpdateProfileByAdmin(Client, loginClient.Email);
                IsBusy = false;

                await _navigation.PopAsync();
            }
            catch (Exception e)
            {
                IsBusy = false;
                await Application.Current.MainPage.DisplayAlert("Error", e.Message,
                    "Close");
            }
        }

        void CancelAction()
        {
            _navigation.PopAsync();
        }
    }
}
