/*
 * Runs a two-stage password reset on one screen, with IsShowOtp choosing the stage and starting
 * true. In the first stage, OtpCommand is enabled once Email has non-whitespace text; it validates
 * the email, asks the service to send an OTP and then sets IsShowOtp false. In the second stage,
 * ResetCommand is enabled once Otp and Password are non-blank; it validates the OTP and passwords,
 * sends all four values with ResetPasswordAsync and pushes the login page. ResendOtpCommand only
 * returns to the first stage, so the email must be submitted again to get a new code.
 */
using ObvaTia.Utilities;
using ObvaTia.Views;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels
{
    internal class ResetPasswordVM: BaseVM
    {
        private string _email;
        public string Email
        {
            get => _email;
            set
            {
                // Email changes refresh only OtpCommand, whose CanOtpAction reads nothing else.
                // Otp, Password and ConfirmPassword refresh ResetCommand instead.
                if (SetPropertyValue(ref _email, value))
                {
                    (OtpCommand as Xamarin.Forms.Command).ChangeCanExecute();
                }
            }
        }

        private string _Otp;
        public string Otp
        {
            get => _Otp;
            set
            {
                if (SetPropertyValue(ref _Otp, value))
                {
                    (ResetCommand as Xamarin.Forms.Command).ChangeCanExecute();
                }
            }
        }

        private string _password;
        public string Password
        {
            get => _password;
            set
            {
                if (SetPropertyValue(ref _password, value))
                {
                    (ResetCommand as Xamarin.Forms.Command).ChangeCanExecute();
                }
            }
        }
        private string _confirmPassword;
        public string ConfirmPassword
        {
            get => _confirmPassword;
            set
            {
                if (SetPropertyValue(ref _confirmPassword, value))
                {
                    (ResetCommand as Xamarin.Forms.Command).ChangeCanExecute();
                }
            }
        }
        private readonly INavigation _navigation;

        public ResetPasswordVM(INavigation navigation)
        {
            // Starts on the email stage so the OTP request form is shown first.
            IsShowOtp = true;
            _navigation = navigation;
        }

        private bool _isShowCancel;
        public bool IsShowCancel
        {
            get => _isShowCancel;
            set => SetPropertyValue(ref _isShowCancel, value);
        }

        private bool _isShowOtp;
        public bool IsShowOtp
        {
            get => _isShowOtp;
            set => SetPropertyValue(ref _isShowOtp, value);
        }

        #region Cancel Reset
        private ICommand _cancelResetCommand;
        public ICommand CancelResetCommand => _cancelResetCommand ?? (_cancelResetCommand = new Command(CancelResetAction));

        private void CancelResetAction()
        {
            IsBusy = false;
            IsShowCancel = false;
        }
        #endregion

        #region Reset
        private ICommand _resetCommand;
        public ICommand ResetCommand => _resetCommand ?? (_resetCommand = new Command(ResetAction, CanResetAction));

        private ICommand _resendOtpCommand;
        public ICommand ResendOtpCommand => _resendOtpCommand ?? (_resendOtpCommand = new Command(ResendOtpAction));

        private bool CanResetAction()
        {
            if (!String.IsNullOrWhiteSpace(Otp) &&
                !String.IsNullOrWhiteSpace(Password))
                return true;

            return false;
        }

        /// <summary>
        /// Sends nothing by itself; it shows the email stage again, where OtpCommand asks for a new
        /// code.
        /// </summary>
        private void ResendOtpAction()
        {
            IsShowOtp = true;
        }

        /// <summary>
        /// Checks run in order and the first failure throws.
        /// </summary>
        private void ValidateResetForm()
        {
            if (string.IsNullOrEmpty(Otp))
                throw new Exception("Otp cannot be empty. ");

            // Only the length is checked: "12345" fails, while any six characters, such as
            // "12345a", pass.
            if (Otp.Length != 6)
                throw new Exception("Invalid Otp entered. ");

            if (string.IsNullOrWhiteSpace(Password))
                throw new Exception("Password cannot be empty. ");

            // Exact comparison. ConfirmPassword has no blank check, but a match with the non-blank
            // Password covers it.
            if (Password != ConfirmPassword)
                throw new Exception("Password does not match with confirm password. ");
        }

        private async void ResetAction()
        {
            try
            {
                ValidateResetForm();
                IsBusy = true;
                await App.RestService.ResetPasswordAsync(Email, Otp,Password,ConfirmPassword);
                IsBusy = false;

                await Application.Current.MainPage.DisplayAlert("Password Reset Successfull!", "Please login with the new password.", "Ok");
                // Pushes Login on top of this page rather than popping back.
                await _navigation.PushAsync(new Login());
            }
            catch (Exception ex)
            {
                // Clears the busy flag whether validation or the service call failed.
                IsBusy = false;
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }
        #endregion

        #region Otp
        private ICommand _otpCommand;
        public ICommand OtpCommand => _otpCommand ?? (_otpCommand = new Command(OtpAction, CanOtpAction));

        private void ValidateOtpForm()
        {
            if (string.IsNullOrWhiteSpace(Email))
                throw new Exception("please enter valid email-id. ");
          
            // Only reached with a non-blank email, so this checks just the format through
            // RegexUtilities.
            if(!String.IsNullOrWhiteSpace(Email) && !RegexUtilities.IsValidEmail(Email))
                throw new Exception("Invalid email-id entered. ");
        }

        private async void OtpAction()
        {
            try
            {
                ValidateOtpForm();
                IsBusy = true;
                await App.RestService.SendOTPAsync(Email);
                IsBusy = false;

                await Application.Current.MainPage.DisplayAlert("Otp Sent!", "OTP sent to your email address and registered phone number.", "Ok");
                // The switch to the second stage happens only after the send succeeds and the
                // alert closes; on failure the email stage stays shown.
                IsShowOtp = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }

        private bool CanOtpAction()
        {
            if (!String.IsNullOrWhiteSpace(Email))
                return true;

            return false;
        }
        #endregion

        #region BackToLogin
        private ICommand _backToLoginCommand;
        public ICommand BackToLoginCommand => _backToLoginCommand ?? (_backToLoginCommand = new Command(async () => { await _navigation.PopAsync(); }));
        #endregion
    }
}
