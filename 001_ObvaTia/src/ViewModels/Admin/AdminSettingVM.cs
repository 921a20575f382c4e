/*
 * Lets an admin edit the company settings and save them through the REST service. ValidateForm
 * checks every field and gathers all failures into one message, so the admin sees every problem at
 * once. SaveAction replaces Company with the object the service returns, then pops back. The
 * constructor blocks on the logged-in account for ProfileName and shows an alert on failure.
 */
using ObvaTia.Models;
using ObvaTia.Utilities;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminSettingVM : BaseVM
    {
        private readonly INavigation _navigation;
        private readonly Client _client;

        public Company Company { get; set; }

        private ICommand _saveCommand;
        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new Command(SaveAction));

        private ICommand _cancelCommand;
        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new Command(CancelAction));

        public AdminSettingVM(INavigation navigation, Company company)
        {
            try
            {
                _navigation = navigation;
                Company = company;
                _client = App.RestService.GetClientAsync().Result;
                ProfileName = _client.ProfileName;
            }
            catch (Exception e)
            {
                Application.Current.MainPage.DisplayAlert("Error", e.Message,
                    "Close");
            }
        }

        void ValidateForm()
        {
            // Messages are appended in check order, each ending with a space; a blank landline and
            // a blank city, for example, give "Landline cannot be empty. City cannot be empty. ".
            string exceptionMsg = String.Empty;

            if (string.IsNullOrWhiteSpace(Company.Email))
                exceptionMsg += "Email cannot be empty. ";
            if (!RegexUtilities.IsValidEmail(Company.Email))
                exceptionMsg += "Invalid email entered. ";
            if (string.IsNullOrWhiteSpace(Company.Phone))
                exceptionMsg += "Phone cannot be empty. ";
            if (!RegexUtilities.IsValidPhone(Company.Phone))
                exceptionMsg += "Invalid phone number entered. ";
            if(string.IsNullOrWhiteSpace(Company.Landline))
                exceptionMsg += "Landline cannot be empty. ";
            // Only negatives fail and zero is accepted; the message calls this rate FPP.
            if(Company.YearlyInterestRate < 0)
                exceptionMsg += "FPP cannot be negative. ";
            if (string.IsNullOrWhiteSpace(Company.Gpay_id))
                exceptionMsg += "GPay UPI cannot be empty. ";
            if (string.IsNullOrWhiteSpace(Company.Address))
                exceptionMsg += "Address cannot be empty. ";
            if(string.IsNullOrWhiteSpace(Company.City))
                exceptionMsg += "City cannot be empty. ";
            if(string.IsNullOrWhiteSpace(Company.State))
                exceptionMsg += "State cannot be empty. ";
            if(string.IsNullOrWhiteSpace(Company.PinCode))
                exceptionMsg += "Pin code cannot be empty. ";
            if(string.IsNullOrWhiteSpace(Company.AccountName))
                exceptionMsg += "Account name cannot be empty. ";
            if(string.IsNullOrWhiteSpace(Company.AccountNumber))
                exceptionMsg += "Account number cannot be empty. ";
            if(string.IsNullOrWhiteSpace(Company.BankName))
                exceptionMsg += "Bank name cannot be empty. ";
            if(string.IsNullOrWhiteSpace(Company.BankBranch))
                exceptionMsg += "Bank Branch cannot be empty. ";
            if(string.IsNullOrWhiteSpace(Company.BankIFSC))
                exceptionMsg += "IFSC Code cannot be empty. ";

            // An empty accumulator means every check passed, and nothing is thrown.
            if (!string.IsNullOrWhiteSpace(exceptionMsg))
            {
                throw new Exception(exceptionMsg);
            }
        }

        /// <summary>
        /// Command Actions
        /// </summary>
        async void SaveAction()
        {
            try
            {
                ValidateForm();

                IsBusy = true;
                // Company is an auto-property, so this assignment raises no property change for
                // the view.
                Company = await App.RestService.UpdateCompany(Company);
                IsBusy = false;

                await _navigation.PopAsync();
            }
            catch (Exception e)
            {
                // Validation failures arrive here before IsBusy was set, so resetting it is
                // harmless; a failed service call is cleared here as well.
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
