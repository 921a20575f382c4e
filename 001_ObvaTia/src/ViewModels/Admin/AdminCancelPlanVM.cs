/*
 * Lets an admin close an investment plan as cancelled and record the payout made to the client.
 * The constructor stores the navigation and the request that pairs a client with an investment. It
 * then blocks on the logged-in account to set ProfileName, with no catch, so a failure there
 * propagates to whoever builds the view model. The view fills Amount and Reference, and sets
 * WithdrawalMode through SelectPaymentCommand. ApproveCommand sends all three in one update
 * request and then opens the investments list.
 */
using ObvaTia.Data;
using ObvaTia.Models;
using ObvaTia.Utilities;
using ObvaTia.Views.Admin;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminCancelPlanVM : BaseVM
    {
        private INavigation _navigation;
        /// <summary>
        /// Logged-in account; its Email becomes updatedBy when the cancellation is approved.
        /// </summary>
        private Client _client;

        public CancellationRequest CancellationRequest { get; set; }

        /// <summary>
        /// Nullable so an untouched amount field can be told apart from zero; ApproveAction rejects
        /// null but accepts 0.
        /// </summary>
        private decimal? _amount;
        public decimal? Amount
        {
            get => _amount;
            set { SetPropertyValue(ref _amount, value); }
        }

        private string _withdrawalMode;
        public string WithdrawalMode
        {
            get => _withdrawalMode;
            set { SetPropertyValue(ref _withdrawalMode, value); }
        }

        private string _reference;
        public string Reference
        {
            get => _reference;
            set { SetPropertyValue(ref _reference, value); }
        }

        private ICommand _approveCommand = null;
        public ICommand ApproveCommand
        {
            get
            {
                if (_approveCommand == null)
                    _approveCommand = new Command(ApproveAction);
                return _approveCommand;
            }
        }

        private ICommand _backCommand = null;
        public ICommand BackCommand
        {
            get
            {
                if (_backCommand == null)
                    _backCommand = new Command(async () => {
                        await _navigation.PopAsync();
                    });
                return _backCommand;
            }
        }

        private ICommand _selectPaymentCommand = null;
        public ICommand SelectPaymentCommand
        {
            get
            {
                if (_selectPaymentCommand == null)
                    _selectPaymentCommand = new Command(x =>
                    {
                        switch (x.ToString())
                        {
                            case "GPay":
                                WithdrawalMode = "GPay";
                                break;
                            case "Cash":
                                WithdrawalMode = "Cash";
                                break;
                            case "NEFT":
                                WithdrawalMode = "NEFT";
                                break;
                            case "Cheque":
                                WithdrawalMode = "Cheque";
                                break;
                            default:
                                break;
                        }
                    });
                return _selectPaymentCommand;
            }
        }

        public AdminCancelPlanVM(INavigation navigation, CancellationRequest cancellationRequest)
        {
            _navigation = navigation;
            CancellationRequest = cancellationRequest;
            _client = App.RestService.GetClientAsync().Result;
            ProfileName = _client.ProfileName;
        }

        async void ApproveAction()
        {
            try
            {
                // Checks run in this order and stop at the first failure, whose message becomes
                // the alert text in the catch below; Reference is not checked and may be sent
                // empty.
                if (string.IsNullOrEmpty(WithdrawalMode))
                    throw new Exception("Withdrawal Mode cannot be empty.");

                if(Amount == null)
                    throw new Exception("Amount cannot be null.");

                // Status strings are fixed: the investment becomes Cancelled and the withdrawal is
                // recorded as already Paid for a Cancellation, stamped with local time; the cast
                // of Amount cannot fail because null was rejected above.
                UpdateInvestmentRequest model = new UpdateInvestmentRequest()
                {
                    client_id = CancellationRequest.Client._id,
                    investment_id = CancellationRequest.Investment._id,
                    withdrawalMode = WithdrawalMode,
                    withdrawalFor = "Cancellation",
                    reference = Reference,
                    amount = (decimal)Amount,
                    investmentStatus = "Cancelled",
                    withdrawalStatus = "Paid",
                    updatedBy = _client.Email,
                    updatedOn = DateTime.Now
                };

                await App.RestService.UpdateInvestment(model);

                // Pushes a fresh investments page on top of the stack rather than popping back, so
                // the pages opened before this one stay beneath it.
                await _navigation.PushAsync(new AdminInvestments());
            }
            catch (Exception e)
            {
                await Application.Current.MainPage.DisplayAlert("Error", e.Message,
                    "Close");
            }
        }
    }

    /// <summary>
    /// Carries the client and investment from the investment detail page into this one.
    /// </summary>
    public class CancellationRequest
    {
        public Client Client { get; set; }
        public Investment Investment { get; set; }
    }
}
