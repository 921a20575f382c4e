/*
 * Drives account creation. Name, Email, Password and ConfirmPassword each make RegisterCommand
 * recheck CanRegisterAction on change, so the command is enabled only when all four contain
 * non-whitespace text. RegisterAction runs ValidateForm, calls RegisterClientAsync with IsBusy
 * set, and shows a success alert asking for Kyc documents. It then makes MainPage the root page.
 * BackToLoginCommand pops back to the page that pushed this one.
 */
using ObvaTia.Utilities;
using ObvaTia.Views;
using ObvaTia.Views.User;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels
{
    internal class RegisterVM : BaseVM
    {
        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                // RegisterCommand is created by its getter on first read, so the cast finds a
                // Command. The recheck runs only when SetPropertyValue reports that the value
                // changed.
                if(SetPropertyValue(ref _name, value))
                {
                    (RegisterCommand as Xamarin.Forms.Command).ChangeCanExecute();
                }
            }
        }

        private string _email;
        public string Email
        {
            get => _email;
            set
            {
                if(SetPropertyValue(ref _email, value))
                {
                    (RegisterCommand as Xamarin.Forms.Command).ChangeCanExecute();
                }
            }
        }

     

        private string _password;
        public string Password
        {
            get => _password;
            set
            {
                if(SetPropertyValue(ref _password, value))
                {
                    (RegisterCommand as Xamarin.Forms.Command).ChangeCanExecute();
                }
            }
        }
        private string _confirmPassword;
        public string ConfirmPassword
        {
            get => _confirmPassword;
            set
            {
                if(SetPropertyValue(ref _confirmPassword, value))
                {
                    (RegisterCommand as Xamarin.Forms.Command).ChangeCanExecute();
                }
            }
        }
        private readonly INavigation _navigation;

        public RegisterVM(INavigation navigation)
        {
            _navigation = navigation;
        }

        private bool _isShowCancel;
        public bool IsShowCancel
        {
            get => _isShowCancel;
            set => SetPropertyValue(ref _isShowCancel, value);
        }

        #region Cancel Register
        private ICommand _cancelRegisterCommand;
        public ICommand CancelRegisterCommand => _cancelRegisterCommand ?? (_cancelRegisterCommand = new Command(CancelRegisterAction));

        /// <summary>
        /// Only clears the flags; the registration call itself is not touched.
        /// </summary>
        private void CancelRegisterAction()
        {
            IsBusy = false;
            IsShowCancel = false;
        }
        #endregion

        #region Register
        private ICommand _registerCommand;
        public ICommand RegisterCommand => _registerCommand ?? (_registerCommand = new Command(RegisterAction, CanRegisterAction));
        private bool CanRegisterAction()
        {
            if (!String.IsNullOrWhiteSpace(Name) &&
                !String.IsNullOrWhiteSpace(Email) && !String.IsNullOrWhiteSpace(Password) &&
                !String.IsNullOrWhiteSpace(ConfirmPassword))
                return true;

            return false;
        }
        /// <summary>
        /// Checks run in a fixed order and the first failure throws, so only one message is shown
        /// at a time: email present, email format, name, password, then the match.
        /// </summary>
        private void ValidateForm()
        {
            if (string.IsNullOrWhiteSpace(Email))
                throw new Exception("Email cannot be empty. ");

            if (!RegexUtilities.IsValidEmail(Email))
                throw new Exception("Invalid email entered. ");

            if (string.IsNullOrWhiteSpace(Name))
                throw new Exception("Name cannot be empty. ");


            if (string.IsNullOrWhiteSpace(Password))
                throw new Exception("Password cannot be empty. ");

            // Exact, case-sensitive comparison: "Secret1" and "secret1" fail. ConfirmPassword gets
            // no blank check of its own because a match with a non-blank Password covers it.
            if (Password != ConfirmPassword)
                throw new Exception("Password does not match with confirm password. ");
        }

        private async void RegisterAction()
        {
            try
            {
                ValidateForm();
                IsBusy = true;
                await App.RestService.RegisterClientAsync(Name, Email,Password,ConfirmPassword);
                IsBusy = false;

                // The alert is awaited before the root page is replaced, so the user sees it on
                // this screen first.
                await Application.Current.MainPage.DisplayAlert("Account got created successfully !!", "Please upload Kyc documents for account activation.", "OK");
                Application.Current.MainPage = new MainPage();
            }
            catch (Exception ex)
            {
                // Resets the busy flag on both validation and service failures, then shows the
                // exception message.
                IsBusy = false;
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }
        #endregion

        #region BackToLogin
        private ICommand _backToLoginCommand;
        public ICommand BackToLoginCommand => _backToLoginCommand ?? (_backToLoginCommand = new Command(async () => { await _navigation.PopAsync(); }));
        #endregion
    }
}
