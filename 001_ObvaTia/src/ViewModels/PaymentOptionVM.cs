/*
 * Drives the payment-method screen for either a new investment or a further deposit, whichever
 * request is non-null at construction; when an investment request is given, it takes precedence.
 * The constructor rounds the amount and adds a processing fee, plus tax on that fee, to get
 * TotalAmount. The user picks one of five methods through SelectPaymentCommand. Each submit action
 * then stamps mode, status, reference and collection choice onto the held request, posts it
 * through App.RestService and pushes the next page. Online payment is split into two steps:
 * PayAction opens Razorpay checkout, and HandlePayment records a successful result.
 */
using ObvaTia.Data;
using ObvaTia.Models;
using ObvaTia.Views.User;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels
{
    public class PaymentOptionVM : BaseVM
    {
        #region Fields

        private readonly INavigation _navigation;
        /// <summary>
        /// At most one of these two requests is set. The constructor keeps the investment request
        /// when it is given and otherwise the deposit request, and every action branches on
        /// _addInvestmentRequest being non-null.
        /// </summary>
        private AddInvestmentRequest _addInvestmentRequest;
        private AddDepositRequest _addDepositRequest;
        /// <summary>
        /// Razorpay key id; PayAction refuses to start checkout when it is blank.
        /// </summary>
        private string _razorpayKey;
        private decimal _amount;
        private decimal _totalAmount;
        private bool _isOnlineSelect;
        private bool _isGPaySelect;
        private bool _isCashSelect;
        private string _nEFTReference;
        private bool _isNEFTSelect;
        private bool _isChequeSelect;
        private ICommand _backCommand;
        private ICommand _selectPaymentCommand;
        private bool _chequePickSelected;
        private ICommand _selectChequePickDropCommand;
        private bool _cashPickSelected;
        private ICommand _selectCashCollectionCommand;
        private ICommand _payCommand;
        private ICommand _gPayCommand;
        private ICommand _nEFTCommand;
        private ICommand _submitChequeCommand;
        private ICommand _submitCashCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Supplies the Gpay_id and Gpay_mc values that GPayAction hands to the payment service.
        /// </summary>
        public Company Company { get; set; }

        public decimal Amount
        {
            get { return _amount; }
            set { SetPropertyValue(ref _amount, value); }
        }

        public decimal TotalAmount
        {
            get { return _totalAmount; }
            set { SetPropertyValue(ref _totalAmount, value); }
        }

        public bool IsOnlineSelect
        {
            get { return _isOnlineSelect; }
            set { SetPropertyValue(ref _isOnlineSelect, value); }
        }

        public bool IsGPaySelect
        {
            get { return _isGPaySelect; }
            set { SetPropertyValue(ref _isGPaySelect, value); }
        }

        public bool IsCashSelect
        {
            get { return _isCashSelect; }
            set { SetPropertyValue(ref _isCashSelect, value); }
        }

        public string NEFTReference
        {
            get { return _nEFTReference; }
            set { SetPropertyValue(ref _nEFTReference, value); }
        }

        public bool IsNEFTSelect
        {
            get { return _isNEFTSelect; }
            set { SetPropertyValue(ref _isNEFTSelect, value); }
        }

        public bool IsChequeSelect
        {
            get { return _isChequeSelect; }
            set { SetPropertyValue(ref _isChequeSelect, value); }
        }

        public ICommand BackCommand
        {
            get { return _backCommand ?? (_backCommand = new Command(() => { _navigation.PopAsync(); })); }
        }

        /// <summary>
        /// Sets exactly one of the five flags for the known values Online, GPay, Cash, NEFT and
        /// Cheque. Any other value leaves the flags unchanged, and a null parameter throws on
        /// ToString.
        /// </summary>
        public ICommand SelectPaymentCommand => _selectPaymentCommand ?? (_selectPaymentCommand = new Command<object>((x) =>
        {
            switch (x.ToString())
            {
                case "Online":
                    IsOnlineSelect = true;
                    IsGPaySelect = false;
                    IsCashSelect = false;
                    IsNEFTSelect = false;
                    IsChequeSelect = false;
                    break;
                case "GPay":
                    IsOnlineSelect = false;
                    IsGPaySelect = true;
                    IsCashSelect = false;
                    IsNEFTSelect = false;
                    IsChequeSelect = false;
                    break;
                case "Cash":
                    IsOnlineSelect = false;
                    IsGPaySelect = false;
                    IsCashSelect = true;
                    IsNEFTSelect = false;
                    IsChequeSelect = false;
                    break;
                case "NEFT":
                    IsOnlineSelect = false;
                    IsGPaySelect = false;
                    IsCashSelect = false;
                    IsNEFTSelect = true;
                    IsChequeSelect = false;
                    break;
                case "Cheque":
                    IsOnlineSelect = false;
                    IsGPaySelect = false;
                    IsCashSelect = false;
                    IsNEFTSelect = false;
                    IsChequeSelect = true;
                    break;
            }
        }));

        /// <summary>
        /// A plain property without change notification. It stays null until Pick or Drop is
        /// chosen, and SubmitChequeAction refuses to continue while it is null or empty.
        /// </summary>
        public string ChequePickDrop { get; set; }

        public bool ChequePickSelected
        {
            get { return _chequePickSelected; }
            set { SetPropertyValue(ref _chequePickSelected, value); }
        }

        /// <summary>
        /// Pick and Drop both record the choice as text; Pick sets ChequePickSelected and Drop
        /// clears it. Any other value changes nothing.
        /// </summary>
        public ICommand SelectChequePickDropCommand => _selectChequePickDropCommand ?? (_selectChequePickDropCommand = new Command<object>((x) =>
        {
            switch (x.ToString())
            {
                case "Pick":
                    ChequePickDrop = "Pick";
                    ChequePickSelected = true;
                    break;
                case "Drop":
                    ChequePickDrop = "Drop";
                    ChequePickSelected = false;
                    break;
            }
        }));

        /// <summary>
        /// A plain property without change notification; SubmitCashAction requires a Pick or Drop
        /// choice to be stored here first.
        /// </summary>
        public string CashPickDrop { get; set; }

        public bool CashPickSelected
        {
            get { return _cashPickSelected; }
            set { SetPropertyValue(ref _cashPickSelected, value); }
        }

        /// <summary>
        /// Mirrors the cheque selector: the choice is stored as text, and CashPickSelected is true
        /// only for Pick.
        /// </summary>
        public ICommand SelectCashCollectionCommand => _selectCashCollectionCommand ?? (_selectCashCollectionCommand = new Command<object>((x) =>
        {
            switch (x.ToString())
            {
                case "Pick":
                    CashPickSelected = true;
                    CashPickDrop = "Pick";
                    break;
                case "Drop":
                    CashPickSelected = false;
                    CashPickDrop = "Drop";
                    break;
            }
        }));

        /// <summary>
        /// Each of these commands is created on first access and cached in its field.
        /// </summary>
        public ICommand PayCommand => _payCommand ?? (_payCommand = new Command(PayAction));

        public ICommand GPayCommand => _gPayCommand ?? (_gPayCommand = new Command(GPayAction));

        public ICommand NEFTCommand => _nEFTCommand ?? (_nEFTCommand = new Command(NEFTAction));

        public ICommand SubmitChequeCommand => _submitChequeCommand ?? (_submitChequeCommand = new Command(SubmitChequeAction));

        public ICommand SubmitCashCommand => _submitCashCommand ?? (_submitCashCommand = new Command(SubmitCashAction));
        #endregion

        #region Constructor

        /// <summary>
        /// Either addInvestmentRequest or addDepositRequest must be non-null; if both are null,
        /// reading the deposit amount throws and the catch below shows the alert.
        /// </summary>
        public PaymentOptionVM(INavigation navigation, AddInvestmentRequest addInvestmentRequest, AddDepositRequest addDepositRequest, Company company, string razorpayKey)
        {
            try
            {
                _navigation = navigation;
                Company = company;
                _razorpayKey = razorpayKey;
                // .Result blocks until the client is fetched; a failure here skips the rest of the
                // setup.
                var client = App.RestService.GetClientAsync().Result;
                ProfileName = client.ProfileName;
                if (addInvestmentRequest != null)
                {
                    _addInvestmentRequest = addInvestmentRequest;
                    // Math.Round without a mode rounds midpoints to even, so 100.125 becomes
                    // 100.12.
                    Amount = Math.Round(_addInvestmentRequest.depositAmount, 2);
                }
                else
                {
                    _addDepositRequest = addDepositRequest;
                    Amount = Math.Round(_addDepositRequest.amount, 2);
                }
                // Online is the default selection when the screen opens.
                IsOnlineSelect = true;
                // The fee is 1.75% of Amount, and 18% is then added on the fee alone. For Amount
                // 1000 this gives a fee of 17.50, tax of 3.15 and a TotalAmount of 1020.65.
                var processingFee = Math.Round((Amount * 1.75m / 100), 2);
                TotalAmount = Math.Round((Amount + processingFee) + ((processingFee * 18) / 100), 2);
            }
            catch (Exception)
            {
                // Any setup failure, such as both requests being null or the client fetch failing,
                // lands here and shows this same alert; fields already assigned keep their values.
                Application.Current.MainPage.DisplayAlert("Error", "Calculation Output cannot be null.", "Close");
            }
        }

        /// <summary>
        /// Creates a server-side order for TotalAmount first, then opens checkout on the app
        /// activity with that order id and amount. Nothing is saved here; saving a successful
        /// payment happens in HandlePayment.
        /// </summary>
        private async void PayAction()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_razorpayKey))
                    throw new Exception("Razorpay is not configured.");
                // If order creation throws, checkout never opens and the exception message is
                // shown instead.
                Models.Order order = await App.RestService.CreatePaymentOrder(new PaymentOrder()
                {
                    amount = TotalAmount
                });
                var activity = App.AppActivity;
                Com.Razorpay.Checkout co = new Com.Razorpay.Checkout();
                co.SetKeyID(_razorpayKey);
                Org.Json.JSONObject options = new Org.Json.JSONObject();
                options.Put("description", "ObvaTia-Investment");
                options.Put("order_id", order.Id);
                options.Put("currency", "INR");
                options.Put("amount", TotalAmount.ToString());
                co.Open(activity, options);
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }

        /// <summary>
        /// A blank failure message counts as success. The held request is then saved with mode
        /// Online and the given payment id: an investment becomes Active with its first deposit
        /// Paid, or a deposit is marked Paid. The matching page is pushed afterwards. A non-blank
        /// failure message makes this method do nothing.
        /// </summary>
        public async Task HandlePayment(string failuerMessage, string paymentId)
        {
            if (string.IsNullOrWhiteSpace(failuerMessage))
            {
                try
                {
                    if (_addInvestmentRequest != null)
                    {
                        await AddInvestment("Online", paymentId, "Active", "Paid", string.Empty, string.Empty);
                        // Navigation happens only after the save completes; if the save throws,
                        // the alert is shown and the current page stays.
                        await _navigation.PushAsync(new Investments());
                    }
                    else
                    {
                        await AddDeposit("Online", paymentId, "Paid", string.Empty, string.Empty);
                        await _navigation.PushAsync(new AddDeposit(_addDepositRequest.investment_id));
                    }
                }
                catch (Exception ex)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
                }
            }
        }

        /// <summary>
        /// Passes whichever request is held, together with the company's Gpay values, to the
        /// platform IAppPaymentService; nothing is posted to the server here. A null Company
        /// throws, and the catch shows it as an alert.
        /// </summary>
        private async void GPayAction()
        {
            try
            {
                if (_addInvestmentRequest != null)
                {
                    var gpay = DependencyService.Get<IAppPaymentService>();
                    gpay.GooglePay(_addInvestmentRequest, Company.Gpay_id, Company.Gpay_mc);
                }
                else
                {
                    var gpay = DependencyService.Get<IAppPaymentService>();
                    gpay.GooglePay(_addDepositRequest, Company.Gpay_id, Company.Gpay_mc);
                }
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }

        /// <summary>
        /// Requires a reference before anything is saved. The reference travels in the reference
        /// field, and both the investment and its deposit are marked Requested, unlike online
        /// payment, which marks them Active and Paid.
        /// </summary>
        private async void NEFTAction()
        {
            try
            {
                if (string.IsNullOrEmpty(NEFTReference))
                    throw new Exception("Please enter NEFT/IMPS transcation refernce id.");
                if (_addInvestmentRequest != null)
                {
                    await AddInvestment("NEFT", string.Empty, "Requested", "Requested", NEFTReference, string.Empty);
                    await _navigation.PushAsync(new Investments());
                }
                else
                {
                    await AddDeposit("NEFT", string.Empty, "Requested", NEFTReference, string.Empty);
                    await _navigation.PushAsync(new AddDeposit(_addDepositRequest.investment_id));
                }
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }


        /// <summary>
        /// Same flow as NEFT, except that the Pick or Drop choice travels in the action field and
        /// the reference is left empty.
        /// </summary>
        private async void SubmitChequeAction()
        {
            try
            {
                if (string.IsNullOrEmpty(ChequePickDrop))
                    throw new Exception("Please select Cheque collection option.");
                if (_addInvestmentRequest != null)
                {
                    await AddInvestment("Cheque", string.Empty, "Requested", "Requested", string.Empty, ChequePickDrop);
                    await _navigation.PushAsync(new Investments());
                }
                else
                {
                    await AddDeposit("Cheque", string.Empty, "Requested", string.Empty, ChequePickDrop);
                    await _navigation.PushAsync(new AddDeposit(_addDepositRequest.investment_id));
                }
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }

        /// <summary>
        /// Same flow as the cheque submission, with CashPickDrop as the action and Cash as the
        /// mode.
        /// </summary>
        private async void SubmitCashAction()
        {
            try
            {
                if (string.IsNullOrEmpty(CashPickDrop))
                    throw new Exception("Please select Cash collection option.");
                if (_addInvestmentRequest != null)
                {
                    await AddInvestment("Cash", string.Empty, "Requested", "Requested", string.Empty, CashPickDrop);
                    await _navigation.PushAsync(new Investments());
                }
                else
                {
                    await AddDeposit("Cash", string.Empty, "Requested", string.Empty, CashPickDrop);
                    await _navigation.PushAsync(new AddDeposit(_addDepositRequest.investment_id));
                }
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }

        /// <summary>
        /// Mutates the held request in place before posting it. The investment gets
        /// investmentStatus, and only the first entry of deposits receives the payment details,
        /// with depositDate set to now; any other deposits keep the values they were built with.
        /// First() throws if deposits is empty, and the calling action's catch turns that into an
        /// alert.
        /// </summary>
        private async Task AddInvestment(string mode, string payment_id, string investmentStatus, string depositStatus, string reference, string action)
        {
            _addInvestmentRequest.status = investmentStatus;
            var deposit = _addInvestmentRequest.deposits.First();
            deposit.depositDate = DateTime.Now;
            deposit.status = depositStatus;
            deposit.depositMode = mode;
            deposit.reference = reference;
            deposit.payment_id = payment_id;
            deposit.action = action;
            await App.RestService.AddInvestment(_addInvestmentRequest);
        }

        /// <summary>
        /// Stamps the held deposit request in place and posts it. It relies on the deposit path,
        /// because _addDepositRequest is null whenever an investment request was given.
        /// </summary>
        public async Task AddDeposit(string mode, string payment_id, string status, string reference, string action)
        {
            _addDepositRequest.depositMode = mode;
            _addDepositRequest.status = status;
            _addDepositRequest.reference = reference;
            _addDepositRequest.payment_id = payment_id;
            _addDepositRequest.action = action;
            await App.RestService.AddDeposit(_addDepositRequest);
        }

        #endregion
    }
}
