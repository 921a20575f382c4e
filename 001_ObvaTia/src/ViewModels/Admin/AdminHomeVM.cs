/*
 * Backs the admin home screen, where a single TapCommand turns the string parameter of a tapped
 * tile into a push of the matching admin page. The constructor blocks on the logged-in account to
 * set ProfileName and shows an alert instead of throwing if that fails.
 */
using ObvaTia.Data;
using ObvaTia.Models;
using ObvaTia.Utilities;
using ObvaTia.Views.Admin;
using ObvaTia.Views.User;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminHomeVM : BaseVM
    {
        private readonly INavigation _navigation;
        private readonly Client _client;

        private ICommand _tapCommand;
        public ICommand TapCommand => _tapCommand ?? (_tapCommand = new Command(TapAction));

        public AdminHomeVM(INavigation navigation)
        {
            try
            {
                _navigation = navigation;
                _client = App.RestService.GetClientAsync().Result;
                ProfileName = _client.ProfileName;
            }
            catch (Exception e)
            {
                Application.Current.MainPage.DisplayAlert("Error", e.Message,
                    "Close");
            }
        }

        /// <summary>
        /// Null and unrecognised keys do nothing, and the match is exact and case-sensitive:
        /// "plans" is ignored while "Plans" opens the investments list. Each tap creates a new page
        /// instance, so tapping the same tile twice pushes two copies.
        /// </summary>
        void TapAction(object param)
        {
            if (param == null) return;

            switch (param.ToString())
            {
                case "Clients":
                    _navigation.PushAsync(new AdminClients());
                    break;

                case "Plans":
                    _navigation.PushAsync(new AdminInvestments());
                    break;

                case "CreditRequest":
                    _navigation.PushAsync(new AdminDepositRequest());                    
                    break;

                case "WithdrawalRequest":
                    _navigation.PushAsync(new AdminWithdrawalRequest());
                    break;

                case "Setting":
                    _navigation.PushAsync(new AdminSetting());
                    break;

                case "Maturity":
                    _navigation.PushAsync(new AdminMaturityRequest());
                    break;

                case "Referral":
                    _navigation.PushAsync(new AdminReferralRequest());
                    break;

                case "DepositCalculator":
                    _navigation.PushAsync(new Calculate());
                    break;
            }
        }
    }
}
