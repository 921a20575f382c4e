/*
 * Gathers the terms of a new investment, checks them and opens a page with the computed plan. The
 * constructor loads the client for profile and nominee names, starts on the Monthly plan and
 * copies the company's yearly interest rate. Plan and withdrawal choices arrive as command
 * parameters. CalculateAction runs Validate, and only when it returns an empty string does it
 * build an Investment from the fields, pass it to CalculationService and push PayInvestment with
 * the result. Otherwise it shows every collected error in one alert.
 */
using ObvaTia.Data;
using ObvaTia.Models;
using ObvaTia.Views.User;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels
{
    public class AddInvestmentVM : BaseVM
    {
        private string _investmentPlan;
        public string InvestmentPlan
        {
            get => _investmentPlan;
            set => SetPropertyValue(ref _investmentPlan, value);
        }

        private int? _investmentPeriod;
        public int? InvestmentPeriod
        {
            get => _investmentPeriod;
            set => SetPropertyValue(ref _investmentPeriod, value);
        }

        private string _nomineeName;
        public string NomineeName
        {
            get => _nomineeName;
            set => SetPropertyValue(ref _nomineeName, value);
        }

        private decimal? _depositAmount;
        public decimal? DepositAmount
        {
            get => _depositAmount;
            set => SetPropertyValue(ref _depositAmount, value);
        }
        
        private bool _showWithdrawal;
        public bool ShowWithdrawal
        {
            get => _showWithdrawal;
            set => SetPropertyValue(ref _showWithdrawal, value);
        }

        private bool _isMonthlySelect;
        public bool IsMonthlySelect
        {
            get => _isMonthlySelect;
            set => SetPropertyValue(ref _isMonthlySelect, value);
        }

        private decimal? _yearlyInterestRate;
        public decimal? YearlyInterestRate
        {
            get => _yearlyInterestRate;
            set => SetPropertyValue(ref _yearlyInterestRate, value);
        }

        private ICommand _selectPlanCommand;
        /// <summary>
        /// Each command is built on first read and then reused. The parameter is turned into a
        /// string, and withdrawal options are shown for any plan other than "Monthly", so "Yearly"
        /// shows them.
        /// </summary>
        public ICommand SelectPlanCommand => _selectPlanCommand ?? (_selectPlanCommand = new Command((x) =>
        {
            InvestmentPlan = x.ToString();
            ShowWithdrawal = InvestmentPlan != "Monthly";
        }));

        private string _withdrawalSchedule;
        public string WithdrawalSchedule
        {
            get => _withdrawalSchedule;
            set => SetPropertyValue(ref _withdrawalSchedule, value);
        }

        private ICommand _selectWithdrawalCommand;
        public ICommand SelectWithdrawalCommand => _selectWithdrawalCommand ?? (_selectWithdrawalCommand = new Command((x) =>
        {
           // A schedule chosen here stays set if the plan later goes back to Monthly, and it is
           // still copied into the Investment.
           WithdrawalSchedule = x.ToString();
        }));

        private ICommand _calculateCommand;
        public ICommand CalculateCommand => _calculateCommand ?? (_calculateCommand = new Command(CalculateAction));
        private ICommand _cancelCalculateCommand;
        public ICommand CancelCalculateCommand => _cancelCalculateCommand ?? (_cancelCalculateCommand = new Command(async()=> { await _navigation.PopAsync(); }));

        readonly INavigation _navigation;
        
        public AddInvestmentVM(INavigation navigation,Company company)
        {
            _navigation = navigation;
            var client = App.RestService.GetClientAsync().Result;
            ProfileName = client.ProfileName;
            NomineeName = client.NomineeName;
            InvestmentPlan = "Monthly";
            IsMonthlySelect = true;
            YearlyInterestRate = company.YearlyInterestRate;
            // Derived the same way as in SelectPlanCommand; with the plan just set to "Monthly"
            // this starts as false.
            ShowWithdrawal = InvestmentPlan != "Monthly";
        }

        /// <summary>
        /// Collects every failed rule into one message instead of stopping at the first; an empty
        /// string means valid. For example, Monthly with amount 400 and period 0 gives "Monthly
        /// plan cannot be less than 500. Credit Period should be greater than zero. "
        /// </summary>
        private string Validate()
        {
            string errorMessage = string.Empty;

            if (string.IsNullOrEmpty(InvestmentPlan))
                errorMessage += "Credit Plan cannot be empty. ";
            else
            {
                if (InvestmentPlan != "Monthly" && InvestmentPlan != "Yearly")
                {
                    errorMessage += "Invalid Credit Plan. ";
                }
            }

            if (DepositAmount == null)
                errorMessage += "Amount cannot be empty. ";
            else
            {
                // Minimums apply only to the two known plans; an invalid plan name gets no amount
                // limit.
                int monthlyMin = 500, yearlyMin = 5000;

                if (InvestmentPlan == "Monthly" && DepositAmount < monthlyMin)
                    errorMessage += $"Monthly plan cannot be less than {monthlyMin}. ";
                if (InvestmentPlan == "Yearly" && DepositAmount < yearlyMin)
                    errorMessage += $"Yearly plan cannot be less than {yearlyMin}. ";
            }

            // Accepted periods run from 1 to 50 inclusive.
            if (InvestmentPeriod == null)
                errorMessage += "Credit Period cannot be empty. ";
            else if (InvestmentPeriod <= 0)
                errorMessage += "Credit Period should be greater than zero. ";
            else if (InvestmentPeriod > 50)
                errorMessage += "Credit Period cannot be more than 50 years. ";

            return errorMessage;
        }

        async void CalculateAction()
        {
            string errorMsg = Validate();
            if (string.IsNullOrEmpty(errorMsg))
            {
                // The .Value reads on period and amount cannot meet null here, because Validate
                // reports those as errors.
                CalculationService calculationService = new CalculationService(new Investment
                {
                    InvestmentPlan = InvestmentPlan,
                    InvestmentPeriod = InvestmentPeriod.Value,
                    DepositAmount = DepositAmount.Value,
                    YearlyInterestRate = YearlyInterestRate.Value,
                    WithdrawalSchedule = WithdrawalSchedule,
                    NomineeName = NomineeName
                });


                await _navigation.PushAsync(new PayInvestment(calculationService.Calculate()));
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Error", errorMsg, "Close");
            }
        }
    }
}
