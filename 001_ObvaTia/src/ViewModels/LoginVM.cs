/*
 * Drives the sign-in screen. Each change to Email or Password makes LoginCommand recheck
 * CanLoginAction, so the command is enabled only while both hold non-whitespace text. LoginAction
 * validates, calls ClientLoginAsync while IsBusy is set, and replaces the root page with either
 * the admin home inside a styled NavigationPage or MainPage, depending on IsAdmin. The
 * reset-password and register commands push their pages on the current stack.
 */
using ObvaTia.Utilities;
using ObvaTia.Views;
using ObvaTia.Views.Admin;
using ObvaTia.Views.User;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels
{
    internal class LoginVM : BaseVM
    {
        private string _email;
        public string Email
        {
            get => _email;
            set
            {
                // The LoginCommand getter creates the command on first use, so the cast finds a
                // Command here. The refresh runs only when SetPropertyValue reports a change.
                if(SetPropertyValue(ref _email, value))
                {
                    (LoginCommand as Xamarin.Forms.Command).ChangeCanExecute();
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
                    (LoginCommand as Xamarin.Forms.Command).ChangeCanExecute();
                }
            }
        }
        private readonly INavigation _navigation;

        public LoginVM(INavigation navigation)
        {
            _navigation = navigation;
        }

        private bool _isShowCancel;
        public bool IsShowCancel
        {
            get => _isShowCancel;
            set => SetPropertyValue(ref _isShowCancel, value);
        }

        #region Login
        private ICommand _loginCommand;
        /// <summary>
        /// CanLoginAction is the second argument, so bound controls follow its result whenever
        /// ChangeCanExecute is called.
        /// </summary>
        public ICommand LoginCommand => _loginCommand ?? (_loginCommand = new Command(LoginAction, CanLoginAction));

        private bool CanLoginAction()
        {
            if (!String.IsNullOrWhiteSpace(Email) && !String.IsNullOrWhiteSpace(Password))
                return true;

            return false;
        }
        /// <summary>
        /// Validation failures are thrown as exceptions whose messages LoginAction shows in its
        /// alert. It adds the email format check that CanLoginAction lacks.
        /// </summary>
        private void ValidateForm()
        {
            if (string.IsNullOrWhiteSpace(Email))
                throw new Exception("Email cannot be empty. ");

            if (!RegexUtilities.IsValidEmail(Email))
                throw new Exception("Invalid email entered. ");

            if (string.IsNullOrWhiteSpace(Password))
                throw new Exception("Password cannot be empty. ");
        }

        private async void LoginAction()
        {
            try
            {
                ValidateForm();

                IsBusy = true;
                var client = await App.RestService.ClientLoginAsync(Email, Password);
                IsBusy = false;

                // Assigning MainPage swaps the whole root, so the login screen is not left on a
                // back stack.
                if (client.IsAdmin)
                    Application.Current.MainPage = new NavigationPage(new AdminHome())
                    { BarBackgroundColor = Color.FromHex("#00CCD6"), BarTextColor = Color.Black };
                else
                    Application.Current.MainPage = new MainPage();
            }
            catch (Exception ex)
            {
                // Clears the busy flag on every failure, including a validation throw that happens
                // before the flag was set.
                IsBusy = false;
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }
        #endregion

        #region Cancel Login
        private ICommand _cancelLoginCommand;
        public ICommand CancelLoginCommand => _cancelLoginCommand ?? (_cancelLoginCommand = new Command(CancelLoginAction));

        /// <summary>
        /// Only clears the two flags; it does not touch the login call itself.
        /// </summary>
        private void CancelLoginAction()
        {
            IsBusy = false;
            IsShowCancel = false;
        }
        #endregion

        #region ResetPassword
        private ICommand _ResetPasswordCommand;
        public ICommand ResetPasswordCommand => _ResetPasswordCommand ?? (_ResetPasswordCommand = new Command(async () => { await _navigation.PushAsync(new ResetPassword()); }));
        #endregion

        #region Register
        private ICommand _registerCommand;
        public ICommand RegisterCommand => _registerCommand ?? (_registerCommand = new Command(async () => { await _navigation.PushAsync(new Register()); }));
        #endregion
    }
}
