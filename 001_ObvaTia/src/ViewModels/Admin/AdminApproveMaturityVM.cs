/*
 * Backs an admin screen that closes an investment at maturity. The constructor loads the signed-in
 * client and computes the investment's accumulated interest with CalculationService for display.
 * The admin picks a payout mode through SelectPaymentCommand and may type a reference.
 * ApproveCommand then requires a mode, sends one UpdateInvestmentRequest that pays out the
 * request's Balance, marks the withdrawal Paid and the investment Closed, and pops the page.
 * CancelCommand only pops the page and sends nothing.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using ObvaTia.Models;
using ObvaTia.Data;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminApproveMaturityVM : BaseVM
    {
        INavigation _navigation;
        Client _client;
        public MaturityRequest MaturityRequest { get; set; }

        /// <summary>
        /// Stays empty until a mode is picked; ApproveAction refuses to send while it is null or
        /// empty.
        /// </summary>
        private string _withdrawalMode;
        public string WithdrawalMode
        {
            get => _withdrawalMode;
            set => SetPropertyValue(ref _withdrawalMode, value, nameof(WithdrawalMode));
        }

        /// <summary>
        /// Free text that is passed into the request as entered, and may still be null.
        /// </summary>
        private string _reference;
        public string Reference
        {
            get => _reference;
            set => SetPropertyValue(ref _reference, value, nameof(Reference));
        }
        /// <summary>
        /// Filled once by the constructor from the interest schedule. It is for display, because
        /// the approval pays the request's Balance rather than this value.
        /// </summary>
        private decimal? _accumulatedInterest;
        public decimal? AccumulatedInterest
        { get => _accumulatedInterest;
            set => SetPropertyValue(ref _accumulatedInterest, value, nameof(AccumulatedInterest));
        }
       
      
        ICommand _approveCommand;
        public ICommand ApproveCommand => _approveCommand ?? (_approveCommand = new Command(ApproveAction));
        ICommand _cancelCommand;
        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new Command(async() =>
        {
            await _navigation.PopAsync();
        }));
        ICommand _selectPaymentCommand;

        public ICommand SelectPaymentCommand
        {
            get
            {
                // Only the four listed parameter values change the mode; any other value leaves
                // the previous choice in place.
                return _selectPaymentCommand ?? (_selectPaymentCommand = new Command(x =>
                {
                    if (x.ToString() == "GPay")
                    {
                        WithdrawalMode = "GPay";

                    }
                    else if (x.ToString() == "Cash")
                    {
                        WithdrawalMode = "Cash";

                    }
                    else if (x.ToString() == "NEFT")
                    {
                        WithdrawalMode = "NEFT";
                    }

                    else if (x.ToString() == "Cheque")
                    {
                        WithdrawalMode = "Cheque";

                    }
                }));
            }
        }

        public AdminApproveMaturityVM(INavigation navigation, MaturityRequest maturityRequest)
        {
            _navigation = navigation;
            MaturityRequest = maturityRequest;
            _client = App.RestService.GetClientAsync().Result;
            this.ProfileName = _client.ProfileName;
            CalculationService cs = new CalculationService(maturityRequest.Investment);
            // Computed from the investment attached to the maturity request, not from the
            // signed-in client's own investments.
            AccumulatedInterest = cs.GetInterestSchedule().AccumulatedInterest;
        }

        private async void ApproveAction()
        {
            try
            {
                // Checked before the request is built, so nothing is sent without a mode; the
                // exception's message becomes the alert text.
                if(String.IsNullOrEmpty(WithdrawalMode))
                {
                    throw new Exception ("Withdrawal Mode cannot be empty.");
                }

                // One call both closes the investment and records a maturity withdrawal of the
                // request's Balance. updatedOn uses the device's local time.
                UpdateInvestmentRequest updateInvReq = new UpdateInvestmentRequest()
                {
                    client_id = MaturityRequest.Client._id,
                    investment_id = MaturityRequest.Investment._id,
                    withdrawalMode = WithdrawalMode,                    
                    withdrawalFor = "Maturity",
                    reference = Reference,
                    amount = MaturityRequest.Balance,
                    investmentStatus = "Closed",
                    withdrawalStatus = "Paid",
                    updatedBy = _client.Email,
                    updatedOn = DateTime.Now,
                };

               
                await App.RestService.UpdateInvestment(updateInvReq);
              
                // Reached only when the update completes without throwing.
                await _navigation.PopAsync();
            }
            catch(Exception err)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", err.Message, "Close");
            }
        }
    }
}
