/*
 * Drives the home dashboard. The constructor loads the client and shows the profile name and
 * account status. When the status is "Pending KYC", it also sets and shows a prompt. TapCommand
 * turns a tile's string parameter into a page push. NextActionCommand opens the profile page only
 * while the client's status is "Pending KYC".
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ObvaTia.Models;
using ObvaTia.Views.User;
using Xamarin.Forms;

namespace ObvaTia.ViewModels
{
    public class HomeVM : BaseVM
    {
        private readonly INavigation _navigation;

        private readonly Client _client;

        /// <summary>
        /// These backing fields are public. Writing them directly skips SetPropertyValue and so
        /// skips whatever notification it raises.
        /// </summary>
        public string _nextAction;
        public string NextAction
        {
            get { return _nextAction; }
            set { SetPropertyValue<string>(ref _nextAction, value, nameof(NextAction)); }
        }

        public string _accStatus;
        public string AccStatus
        {
            get { return _accStatus; }
            set { SetPropertyValue<string>(ref _accStatus, value, nameof(AccStatus)); }
        }

        public bool _showNextAction;
        public bool ShowNextAction
        {
            get { return _showNextAction; }
            set { SetPropertyValue<bool>(ref _showNextAction, value, nameof(ShowNextAction)); }
        }

        private ICommand _tapCommand;

        public ICommand TapCommand
        {
            get
            {
                // The wrapper catches exceptions from TapAction, such as a failed fetch in the
                // Referral case, and shows them in an alert instead of letting them escape the
                // async lambda.
                return _tapCommand ?? (_tapCommand = new Command(async (obj) =>
                {
                    try
                    {
                        await TapAction(obj);
                    }
                    catch (Exception ex)
                    {
                        await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
                    }
                }));
            }
        }

        private ICommand _nextActionCommand;

        public ICommand NextActionCommand
        {
            get
            {
                return _nextActionCommand ?? (_nextActionCommand = new Command(async () => 
                {
                    // The check reads the status loaded in the constructor, so a status change on
                    // the server is not seen until a new HomeVM is built.
                    if(_client.AccountStatus== "Pending KYC")
                    {
                        await _navigation.PushAsync(new Profile());
                    }

                }));
            }
        }

        public HomeVM(INavigation navigation)
        {
            try
            {
                _navigation = navigation;

                _client = App.RestService.GetClientAsync().Result;

                ProfileName = _client.ProfileName;
                AccStatus = _client.AccountStatus;

                // For any other status, NextAction stays null and ShowNextAction stays false.
                if(AccStatus== "Pending KYC")
                {
                    NextAction = "Please upload KYC documents";
                    ShowNextAction = true;
                }
            }
            catch (Exception ex)
            {
                Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }            
        }

        /// <summary>
        /// A null parameter, or a string that matches no case, does nothing.
        /// </summary>
        private async Task TapAction(object param)
        {
            if (param == null)
            { return; }

            switch (param.ToString())
            {
                case "InvestmentSummary":
                    await _navigation.PushAsync(new Investments());
                    break;

                case "NewInvestment":                    
                    await _navigation.PushAsync(new AddInvestment());
                    break;

                case "Profile":
                    await _navigation.PushAsync(new Profile());
                    break;

                case "Withdrawal":
                    await _navigation.PushAsync(new Withdrawals());
                    break;

                case "DepositCalculator":
                    await _navigation.PushAsync(new Calculate());
                    break;

                // Unlike the other cases, this one fetches all clients and the company first and
                // passes them to the referral page.
                case "Referral":
                    var clients = await App.RestService.GetClientsAsync();
                    var company = await App.RestService.GetCompanyAsync();
                    await _navigation.PushAsync(new ManageReferral(clients.ToList(), company));
                    break;
            }
        }

    }
}
