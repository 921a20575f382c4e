/*
 * Backs an admin screen that settles a client's request to withdraw interest from an investment.
 * The constructor loads the signed-in client and uses CalculationService to compute the
 * investment's accumulated interest, so the admin can see it while deciding. The admin picks a
 * payout mode with SelectPaymentCommand and may type a reference. Approve and Reject each send an
 * UpdateWithdrawalRequest, identified by client, investment and withdrawal ids, through
 * App.RestService.UpdateWithdrawal, and then pop the page. Approve requires a mode and Reject does
 * not. Errors appear as an alert and leave the page open.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using ObvaTia.Models;
using ObvaTia.Data;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminApproveWithdrawalVM : BaseVM
    {
        INavigation _navigation;
        /// <summary>
        /// Signed-in client, loaded once; its Email fills updatedBy.
        /// </summary>
        Client _client;
        public WithdrawalRequest WithdrawalRequest { get; set; }

        /// <summary>
        /// Empty until a mode is picked; ApproveAction rejects an empty value before contacting the
        /// service.
        /// </summary>
        private string _withdrawalMode;
        public string WithdrawalMode
        {
            get => _withdrawalMode;
            set => SetPropertyValue(ref _withdrawalMode, value, nameof(WithdrawalMode));
        }

        /// <summary>
        /// Sent as entered in both approve and reject, and may be null.
        /// </summary>
        private string _reference;
        public string Reference
        {
            get => _reference;
            set => SetPropertyValue(ref _reference, value, nameof(Reference));
        }
        /// <summary>
        /// Set once in the constructor for display; neither update request carries it.
        /// </summary>
        private decimal? _accumulatedInterest;
        public decimal? AccumulatedInterest
        { get => _accumulatedInterest;
            set => SetPropertyValue(ref _accumulatedInterest, value, nameof(AccumulatedInterest));
        }
        
      
        ICommand _approveCommand;
        public ICommand ApproveCommand => _approveCommand ?? (_approveCommand = new Command(ApproveAction));
        ICommand _rejectCommand;
        public ICommand RejectCommand => _rejectCommand ?? (_rejectCommand = new Command(RejectAction));
        ICommand _selectPaymentCommand;

        public ICommand SelectPaymentCommand
        {
            get
            {
                // Maps only the four listed parameter values onto the mode; an unknown value
                // leaves the current mode unchanged.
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

        public AdminApproveWithdrawalVM(INavigation navigation, WithdrawalRequest withdrawalRequest)
        {
            _navigation = navigation;
            WithdrawalRequest = withdrawalRequest;
            _client = App.RestService.GetClientAsync().Result;
            this.ProfileName = _client.ProfileName;
            // Interest comes from the investment attached to the withdrawal request, so it
            // reflects that investment's own schedule.
            CalculationService cs = new CalculationService(withdrawalRequest.Investment);
            AccumulatedInterest = cs.GetInterestSchedule().AccumulatedInterest;
        }

        /// <summary>
        /// Marks the requested withdrawal Paid with the chosen mode and reference. The amount is
        /// not sent here, so the stored request's amount is the one that stands.
        /// </summary>
        private async void ApproveAction()
        {
            try
            {
                // Guard clause: the thrown message becomes the alert text and no update is sent.
                if(String.IsNullOrEmpty(WithdrawalMode))
                {
                    throw new Exception ("Withdrawal Mode cannot be empty.");
                }
                UpdateWithdrawalRequest updateWdlReq = new UpdateWithdrawalRequest()
                {
                    client_id = WithdrawalRequest.Client._id,
                    investment_id = WithdrawalRequest.Investment._id,
                    withdrawal_id = WithdrawalRequest.RequestedWithdrawal._id,
                    withdrawalMode = WithdrawalMode,
                    reference = Reference,
                    status = "Paid",
                    updatedBy = _client.Email,
                    updatedOn = DateTime.Now
                };
                await App.RestService.UpdateWithdrawal(updateWdlReq);
                // Runs only when the update completed without throwing.
                await _navigation.PopAsync();
            }
            catch(Exception err)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", err.Message, "Close");
            }
        }

        /// <summary>
        /// Rejects without the mode check. The current mode and reference, possibly null, are sent
        /// with status Rejected.
        /// </summary>
        private async void RejectAction()
        {
            try
            {
                UpdateWithdrawalRequest updateWdlReq = new UpdateWithdrawalRequest()
                {
                    client_id = WithdrawalRequest.Client._id,
                    investment_id = WithdrawalRequest.Investment._id,
                    withdrawal_id = WithdrawalRequest.RequestedWithdrawal._id,
                    withdrawalMode = WithdrawalMode,
                    reference = Reference,
                    status = "Rejected",
                    updatedBy = _client.Email,
                    updatedOn = DateTime.Now
                };
                await App.RestService.UpdateWithdrawal(updateWdlReq);
                await _navigation.PopAsync();
            }
            catch (Exception err)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", err.Message, "Close");
            }
        }
    }
}
