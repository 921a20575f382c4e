/*
 * Backs an admin screen that settles a referral payout request. The constructor loads the
 * signed-in client for the profile name and for the email recorded as the updater. The admin picks
 * a payout mode with SelectPaymentCommand and may type a reference. Approve and Reject each send
 * an UpdateReferralRequest through App.RestService.UpdateAdminReferral, carrying the client and
 * referral ids, the mode, the reference and a status, and then pop the page. Approve requires a
 * mode and Reject does not. Any failure is shown as an alert and the page stays open.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using ObvaTia.Models;
using ObvaTia.Data;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminApproveReferralVM : BaseVM
    {
        INavigation _navigation;
        Client _client;
        public ReferralRequest ReferralRequest { get; set; }

        /// <summary>
        /// Set only through SelectPaymentCommand or a binding; it must be non-empty before an
        /// approval is sent.
        /// </summary>
        private string _withdrawalMode;
        public string WithdrawalMode
        {
            get => _withdrawalMode;
            set => SetPropertyValue(ref _withdrawalMode, value, nameof(WithdrawalMode));
        }

        /// <summary>
        /// Passed into both updates as entered, and may be null.
        /// </summary>
        private string _reference;
        public string Reference
        {
            get => _reference;
            set => SetPropertyValue(ref _reference, value, nameof(Reference));
        }
        private decimal? _accumulatedInterest;
        public decimal? AccumulatedInterest
        {
            get => _accumulatedInterest;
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
                // Only the four listed values change the mode; any other parameter keeps the
                // current choice.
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

        public AdminApproveReferralVM(INavigation navigation, ReferralRequest referralRequest)
        {
            _navigation = navigation;
            ReferralRequest = referralRequest;
            // Waits for the client so that its Email is available for updatedBy in both actions.
            _client = App.RestService.GetClientAsync().Result;
            this.ProfileName = _client.ProfileName;
           
        }

        /// <summary>
        /// Marks the referral payout Paid, recording the chosen mode and reference.
        /// </summary>
        private async void ApproveAction()
        {
            try
            {
                // Checked first, so an approval without a payout mode never reaches the service;
                // the message becomes the alert text.
                if (string.IsNullOrEmpty(WithdrawalMode))
                {
                    throw new Exception("Withdrawal Mode cannot be empty.");
                }
                UpdateReferralRequest updateReferralRequest = new UpdateReferralRequest()
                {
                    client_id = ReferralRequest.Client._id,
                    referral_id = ReferralRequest.Referral._id,
                    withdrawalMode = WithdrawalMode,
                    reference = Reference,
                    status = "Paid",
                    updatedBy = _client.Email,
                    updatedOn = DateTime.Now
                };
                await App.RestService.UpdateAdminReferral(updateReferralRequest);
                // Only reached after the service call completes, so a failed update leaves the
                // admin on this page.
                await _navigation.PopAsync();
            }
            catch(Exception err)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", err.Message, "Close");
            }
        }

        /// <summary>
        /// Rejects without checking the mode. Whatever mode and reference are currently set,
        /// including null, are sent along with status Rejected.
        /// </summary>
        private async void RejectAction()
        {
            try
            {
                UpdateReferralRequest updateReferralRequest = new UpdateReferralRequest()
                {
                    client_id = ReferralRequest.Client._id,
                    referral_id = ReferralRequest.Referral._id,
                    withdrawalMode = WithdrawalMode,
                    reference = Reference,
                    status = "Rejected",
                    updatedBy = _client.Email,
                    updatedOn = DateTime.Now
                };
                await App.RestService.UpdateAdminReferral(updateReferralRequest);
                await _navigation.PopAsync();
            }
            catch (Exception err)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", err.Message, "Close");
            }
        }
    }
}
