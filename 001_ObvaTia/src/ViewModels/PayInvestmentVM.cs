/*
 * Prepares the confirmation screen for a new investment from a finished CalculationOutput, then
 * turns that output into an AddInvestmentRequest when the user pays. The constructor fetches the
 * current client synchronously, copies plan details onto bindable properties, and derives the
 * totals, the instalment count and a withdrawal statement from the earned-interest rows.
 * PayCommand reads the stored calculation output and client rather than the displayed properties,
 * so changing those properties does not change the request. Paying pushes the PaymentOption page,
 * and cancelling pops back to the previous page.
 */
using ObvaTia.Data;
using ObvaTia.Models;
using ObvaTia.Views.User;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels
{
    public class PayInvestmentVM : BaseVM
    {
        #region Fields

        private readonly INavigation _navigation;
        /// <summary>
        /// Holds the same row list as the calculation output; the constructor uses it for the sums
        /// and for the first row's date and interest.
        /// </summary>
        private List<EarnedInterest> _earnedInterests;
        /// <summary>
        /// Kept for the lifetime of the page, because PayCommand builds the request from this
        /// object instead of from the bound properties.
        /// </summary>
        private readonly CalculationOutput _calculationOutput;
        /// <summary>
        /// Loaded once in the constructor; its Email stamps updatedBy on the request and on every
        /// deposit built in PayCommand.
        /// </summary>
        private Client _client;
        private string _investmentPlan;
        private string _nomineeName;
        private string _withdrawalStatement;
        private int? _investmentPeriod;
        private decimal? _depositAmount;
        private decimal? _yearlyInterestRate;
        private decimal _instalmentsCount;
        private decimal _interestAmount;
        private decimal _totalDeposit;
        private decimal _maturityAmount;
        private DateTime _maturityDate;
        private DateTime _investmentDate;
        private bool _agreeTerms;
        private bool _showPay;
        private string _paymentFailureMsg;
        private string _paymentSuccessMsg;
        private ICommand _payCommand;
        private ICommand _cancelPayCommand;

        #endregion

        #region Properties

        public ObservableCollection<TermCondition> TermConditions { get; set; }

        public string InvestmentPlan
        {
            get { return _investmentPlan; }
            set { SetPropertyValue(ref _investmentPlan, value); }
        }

        public string NomineeName
        {
            get { return _nomineeName; }
            set { SetPropertyValue(ref _nomineeName, value); }
        }

        public string WithdrawalStatement
        {
            get { return _withdrawalStatement; }
            set { SetPropertyValue(ref _withdrawalStatement, value); }
        }

        public int? InvestmentPeriod
        {
            get { return _investmentPeriod; }
            set { SetPropertyValue(ref _investmentPeriod, value); }
        }

        public decimal? DepositAmount
        {
            get { return _depositAmount; }
            set { SetPropertyValue(ref _depositAmount, value); }
        }

        public decimal? YearlyInterestRate
        {
            get { return _yearlyInterestRate; }
            set { SetPropertyValue(ref _yearlyInterestRate, value); }
        }

        public decimal InstalmentsCount
        {
            get { return _instalmentsCount; }
            set { SetPropertyValue(ref _instalmentsCount, value); }
        }

        public decimal InterestAmount
        {
            get { return _interestAmount; }
            set { SetPropertyValue(ref _interestAmount, value); }
        }

        public decimal TotalDeposit
        {
            get { return _totalDeposit; }
            set { SetPropertyValue(ref _totalDeposit, value); }
        }

        public decimal MaturityAmount
        {
            get { return _maturityAmount; }
            set { SetPropertyValue(ref _maturityAmount, value); }
        }

        public DateTime MaturityDate
        {
            get { return _maturityDate; }
            set { SetPropertyValue(ref _maturityDate, value); }
        }

        public DateTime InvestmentDate
        {
            get { return _investmentDate; }
            set { SetPropertyValue(ref _investmentDate, value); }
        }

        public bool AgreeTerms
        {
            get { return _agreeTerms; }
            set { SetPropertyValue(ref _agreeTerms, value); }
        }

        public bool ShowPay
        {
            get { return _showPay; }
            set { SetPropertyValue(ref _showPay, value); }
        }

        public string PaymentFailureMsg
        {
            get { return _paymentFailureMsg; }
            set { SetPropertyValue(ref _paymentFailureMsg, value); }
        }

        public string PaymentSuccessMsg
        {
            get { return _paymentSuccessMsg; }
            set { SetPropertyValue(ref _paymentSuccessMsg, value); }
        }

        /// <summary>
        /// Created on first access and cached in the field, so every binding shares one Command
        /// instance.
        /// </summary>
        public ICommand PayCommand => _payCommand ?? (_payCommand = new Command(async () =>
        {
            // Only rows with a non-zero DepositAmount become deposits, each marked Due with its
            // DepositDate as the due date. For example, rows with deposits 5000, 5000 and 0 give
            // two deposits. The request's investmentDate is today, while the InvestmentDate shown
            // comes from the first row's DepositDate.
            AddInvestmentRequest addInvestmentRequest = new AddInvestmentRequest()
            {
                depositAmount = _calculationOutput.DepositAmount,
                investmentPlan = _calculationOutput.InvestmentPlan,
                investmentPeriod = _calculationOutput.InvestmentPeriod,
                nomineeName = _calculationOutput.NomineeName,
                investmentDate = DateTime.Today,                
                updatedBy = _client.Email,
                updatedOn = DateTime.Now,
                deposits = _calculationOutput.EarnedInterests.Where(o => o.DepositAmount != 0).Select(o =>
                 new AddDepositRequest()
                 {
                     amount = o.DepositAmount,
                     dueDate = o.DepositDate,
                     status = "Due",
                     updatedBy = _client.Email,
                     updatedOn = DateTime.Now
                 }).ToList(),
                yearlyInterestRate = _calculationOutput.YearlyInterestRate,
                withdrawalSchedule = _calculationOutput.WithdrawalSchedule
            };

            // The request goes to the PaymentOption page with a null second argument, so no
            // separate deposit request accompanies it.
            await _navigation.PushAsync(new PaymentOption(addInvestmentRequest, null));

        }));


        public ICommand CancelPayCommand => _cancelPayCommand ?? (_cancelPayCommand = new Command(async () =>
        {
            // Returns to the previous page without building or sending anything.
            await _navigation.PopAsync();

        }));
        #endregion

        #region Constructor

        /// <summary>
        /// Returns fixed display text for the terms. Each call builds a new list, and the
        /// constructor wraps one such list in an ObservableCollection.
        /// </summary>
        public List<TermCondition> GetTerms()
        {
            return new List<TermCondition>()
            {                   
                new TermCondition(){Name= "1.	Creditor will be benefited at the end of term period with 12.5%."},
                new TermCondition(){Name= "2.	Creditor can withdraw FPP as per credit date of plan in the given particular account details by rising the withdrawal request."},
                new TermCondition(){Name= "3.	Creditor's capital credit can be withdrawn at the end of term."},
                new TermCondition(){Name= "4.	If Creditor withdraw credit amount before end of the term then chargers would be 90 days 0.34%,180 days 0.173%,270 days 0.086% on the remaining months of the capital amount."},
                new TermCondition(){Name= "5.	In case of Monthly credit plan, creditor will be charged 10% on the plan if they delay the monthly credit."},
                new TermCondition(){Name= "6.	Monthly Referral benefit is 2.5% of the capital amount."},
                new TermCondition(){Name= "7.	Yearly Referral benefit on capital amount is as follows:"},
                new TermCondition(){Name= "   1 year 0.5%, 2 years 0.625%, 3 years 0.834%, 4 years 1.25%, 5 years 2.5%"},
                new TermCondition(){Name= "8.	Sample Ventures LLP have all rights reserved to make changes in the profit percentage."}
            };
        }

        /// <summary>
        /// Returns null for the Monthly plan or for a blank schedule, so no statement is shown in
        /// those cases. Otherwise a Monthly schedule reports monthlyAmount and any other value
        /// reports yearlyAmount, each cast to int, which drops the fraction: yearlyAmount 14814.72
        /// shows as Rs 14814. The method reads the InvestmentPlan property, so that property must
        /// be set before the call.
        /// </summary>
        private string GetWithdrawalStatement(string withdrwalSchedule, decimal monthlyAmount, decimal yearlyAmount)
        {
            if (InvestmentPlan == "Monthly")
            { 
                return null;
            }

            if (string.IsNullOrEmpty(withdrwalSchedule)) return null;

            return withdrwalSchedule == "Monthly" ? $"Monthly Profit on Credit is Rs {(int)monthlyAmount}" : $"Yearly Return on Credit is Rs {(int)yearlyAmount}";
        }

        public PayInvestmentVM(INavigation navigation, CalculationOutput calculationOutput)
        {
            _navigation = navigation;
            // .Result blocks the constructor until the client is fetched; the same object is
            // reused later by PayCommand.
            _client = App.RestService.GetClientAsync().Result;
            ProfileName = _client.ProfileName;
            _calculationOutput = calculationOutput;
            InvestmentPlan = calculationOutput.InvestmentPlan;
            NomineeName = calculationOutput.NomineeName;
            InvestmentPeriod = calculationOutput.InvestmentPeriod;
            // The displayed yearly rate comes from MaturityWithdrawal.POR, while PayCommand sends
            // the output's own YearlyInterestRate.
            YearlyInterestRate = calculationOutput.MaturityWithdrawal.POR;
            // Counts the same non-zero-deposit rows that PayCommand turns into deposits, so the
            // shown count equals the length of the deposit list.
            InstalmentsCount = calculationOutput.EarnedInterests.Count(o => o.DepositAmount != 0);
            DepositAmount = calculationOutput.DepositAmount;
            MaturityAmount = calculationOutput.MaturityWithdrawal.Amount;
            MaturityDate = calculationOutput.MaturityWithdrawal.MaturityDate;
            TermConditions = new ObservableCollection<TermCondition>(GetTerms());
            _earnedInterests = calculationOutput.EarnedInterests;
            // Both sums run over every row: deposits 5000 and 5000 with interest 40 and 45 give
            // TotalDeposit 10000 and InterestAmount 85.
            InterestAmount = _earnedInterests.Sum(o => o.InterestAmount);
            TotalDeposit = _earnedInterests.Sum(o => o.DepositAmount);
            // First() throws InvalidOperationException when EarnedInterests is empty, and the
            // constructor has no catch, so the view model cannot be built in that case.
            InvestmentDate = _earnedInterests.First().DepositDate;
            // The first row's interest is passed as the monthly amount and, multiplied by 12, as
            // the yearly amount: 1234.56 gives 1234.56 and 14814.72. InvestmentPlan was set
            // earlier in the constructor, which GetWithdrawalStatement relies on.
            WithdrawalStatement = GetWithdrawalStatement(calculationOutput.WithdrawalSchedule, _earnedInterests.First().InterestAmount, _earnedInterests.First().InterestAmount * 12);
        }

        #endregion
    }
}
