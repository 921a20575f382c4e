/*
 * Lets the user edit their own client record. The constructor loads the client that the page binds
 * to. SaveCommand validates that object, sends it with UpdateProfile, reloads the client and pops
 * the page. ValidateForm reports a problem by throwing, and SaveAction catches that together with
 * any request failure and shows the message in an alert.
 */
using ObvaTia.Models;
using ObvaTia.Utilities;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels
{
    public class EditProfileVM : BaseVM
    {
        private readonly INavigation _navigation;

        public Client Client { get; set; }

        private bool _showError;

        public bool ShowError
        {
            get { return _showError; }
            set 
            {
                SetPropertyValue<bool>(ref _showError, value, nameof(ShowError)); 
            }
        }

        private string _errorMsg;

        public string ErrorMsg
        {
            get { return _errorMsg; }
            set 
            {
                SetPropertyValue<string>(ref _errorMsg, value, nameof(ErrorMsg));
            }
        }

        private ICommand _saveCommand;

        public ICommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new Command(SaveAction));
            }
        }

        private ICommand _cancelCommand;

        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new Command(CancelAction));
            }
        }

        public EditProfileVM(INavigation navigation)
        {
            try
            {
                _navigation = navigation;

                Client = App.RestService.GetClientAsync().Result;
                ProfileName = Client.ProfileName;
            }
            catch (Exception ex)
            {
                Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }

        /// <summary>
        /// Checks run in a fixed order (name, email, phone, gender, date of birth) and stop at the
        /// first failure, so only one message is ever shown. Whitespace-only text counts as empty.
        /// </summary>
        private void ValidateForm()
        {
            if (string.IsNullOrWhiteSpace(Client.Name))
            {
                throw new Exception("Name cannot be empty. ");
            }

            if (string.IsNullOrWhiteSpace(Client.Email))
            {
                throw new Exception("Email cannot be empty. ");
            } 
            else
            { 
                // The format checks run only after the emptiness checks pass, so an empty value
                // never reaches RegexUtilities.
                if(!RegexUtilities.IsValidEmail(Client.Email))
                {
                    throw new Exception("Invalid email entered. ");
                }
            }

            if (string.IsNullOrWhiteSpace(Client.Phone))
            {
                throw new Exception("Phone cannot be empty. ");
            }
            else
            {
                if (!RegexUtilities.IsValidPhone(Client.Phone))
                {
                    throw new Exception("Invalid phone number entered. ");
                }
            }            

            if (string.IsNullOrWhiteSpace(Client.Gender))
            {
                throw new Exception("Gender cannot be empty. ");
            }

            // The comparison is by date only. A DOB equal to DateTime.MinValue, the default of an
            // unset DateTime, is rejected.
            if (Client.DOB.Date == DateTime.MinValue.Date)
            {
                throw new Exception("Invalid date of birth. ");
            }
        }

        private async void SaveAction()
        {
            try
            {
                ValidateForm();

                // IsBusy is raised only after validation passes, so a validation error never shows
                // the busy state.
                IsBusy = true;

                await App.RestService.UpdateProfile(Client);

                IsBusy = false;

                // The client is reloaded after the update, so Client reflects what the service now
                // returns.
                Client = App.RestService.GetClientAsync().Result;

                await _navigation.PopAsync();
            }
            catch (Exception ex)
            {
                // This resets the busy flag when UpdateProfile or the reload fails, so the busy
                // state does not stay on.
                IsBusy = false;

                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }

        /// <summary>
        /// Leaves the page without calling UpdateProfile.
        /// </summary>
        private void CancelAction()
        {
            _navigation.PopAsync();
        }
    }
}
