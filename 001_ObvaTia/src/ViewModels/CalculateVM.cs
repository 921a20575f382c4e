/*
 * Collects the inputs for a deposit calculation, checks them, and opens a result page built from
 * CalculationService's output. The constructor reads the current client only for the profile name.
 * It defaults the plan to Monthly and takes the yearly interest rate from the company it is given.
 * SelectPlanCommand overwrites the plan with its command parameter. CalculateCommand runs
 * Validate, where an empty string means the input passed; otherwise every collected message is
 * shown together in one alert.
 */
using ObvaTia.Models;
using ObvaTia.Utilities;
using ObvaTia.Views.User;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels
{
    public class CalculateVM : BaseVM
    {
        private readonly INavigation _navigation;

        private bool _showError;

        public bool ShowError
        {
            get { return _showError; }
            set 
            {
                SetPropertyValue<bool>(ref _showError, value, nameof(ShowError));
            }
        }

        private string _errorMsg;

        public string ErrorMsg
        {
            get { return _errorMsg; }
            set 
            { 
                SetPropertyValue<string>(ref _errorMsg, value, nameof(ErrorMsg)); 
            }
        }

        private string _investmentPlan;

        public string InvestmentPlan
        {
            get { return _investmentPlan; }
            set 
            { 
                SetPropertyValue<string>(ref _investmentPlan, value, nameof(InvestmentPlan)); 
            }
        }

        private int? _investmentPeriod;

        public int? InvestmentPeriod
        {
            get { return _investmentPeriod; }
            set 
            { 
                SetPropertyValue<int?>(ref _investmentPeriod, value, nameof(InvestmentPeriod)); 
            }
        }

        private decimal? _depositAmount;

        public decimal? DepositAmount
        {
            get { return _depositAmount; }
            set 
            { 
                SetPropertyValue<decimal?>(ref _depositAmount, value, nameof(DepositAmount)); 
            }
        }
        
        private decimal? _yearlyInterestRate;

        public decimal? YearlyInterestRate
        {
            get { return _yearlyInterestRate; }
            set 
            {
                SetPropertyValue<decimal?>(ref _yearlyInterestRate, value, nameof(YearlyInterestRate));
            }
        }

        private bool _isMonthlySelect;

        public bool IsMonthlySelect
        {
            get { return _isMonthlySelect; }
            set 
            { 
                SetPropertyValue<bool>(ref _isMonthlySelect, value, nameof(IsMonthlySelect)); 
            }
        }

        private ICommand _calculateCommand;

        public ICommand CalculateCommand
        {
            get 
            { 
                // Commands are created on first access and cached, so bindings always get the same
                // instance.
                return _calculateCommand ?? (_calculateCommand = new Command(CalculateAction)); 
            }
        }

        private ICommand _cancelCommand;

        public ICommand CancelCommand
        {
            get 
            { 
                // PopAsync is started but not awaited, so the command returns before navigation
                // finishes.
                return _cancelCommand ?? (_cancelCommand = new Command(() => { _navigation.PopAsync(); })); 
            }
        }

        private ICommand _selectPlanCommand;

        public ICommand SelectPlanCommand
        {
            get
            {
                // The parameter is turned into the plan text with ToString, so a null parameter
                // throws here; Validate then accepts only "Monthly" or "Yearly".
                return _selectPlanCommand ?? (_selectPlanCommand = new Command((x) => 
                {
                    InvestmentPlan = x.ToString();
                }));
            }
        }

        public CalculateVM(INavigation navigation, Company company)
        {
            _navigation = navigation;
                       
            // Result blocks until the client is fetched.
            Client client = App.RestService.GetClientAsync().Result;
            ProfileName = client.ProfileName;
            // Monthly is the default plan, so a user who never taps a plan gets the 500 minimum.
            InvestmentPlan = "Monthly";
            IsMonthlySelect = true;
            // Validate never checks this rate, so CalculateAction relies on it having a value
            // here.
            YearlyInterestRate = company.YearlyInterestRate;
        }

        /// <summary>
        /// Each check appends its own message instead of returning early, so several problems are
        /// reported at once. Example: plan "Monthly", amount 300 and no period give "Monthly plan
        /// cannot be less than 500. Credit Period cannot be empty. "
        /// </summary>
        private string Validate()
        {
            int monthlyMin = 500;
            int yearlyMin = 5000;
            int creditPeriodMax = 50;

            string error = string.Empty;

            if (string.IsNullOrEmpty(InvestmentPlan))
            {
                error += "Credit Plan cannot be empty. ";
            } else if(InvestmentPlan!="Monthly" && InvestmentPlan != "Yearly") {
                error += "Invalid Credit Plan. ";
            }
            
            if (DepositAmount == null)
            {
                error += "Amount cannot be empty. ";
            } else
            {
                // The minimum applies only to a recognised plan; an invalid plan gets its plan
                // message but no amount minimum.
                if(InvestmentPlan=="Monthly" && DepositAmount<monthlyMin)
                {
                    error += "Monthly plan cannot be less than 500. ";
                } else if(InvestmentPlan == "Yearly" && DepositAmount < yearlyMin)
                {
                    error += "Yearly plan cannot be less than 5000. ";
                } 
            }

            if(InvestmentPeriod==null)
            {
                error += "Credit Period cannot be empty. ";
            } else
            {
                // Accepted periods are 1 to 50 inclusive.
                if(InvestmentPeriod<=0)
                {
                    error += "Credit Period should be greater than zero. ";
                } else if(InvestmentPeriod>creditPeriodMax)
                {
                    error += "Credit Period cannot be more than 50 years. ";
                }
            }

            return error;
        }

        private async void CalculateAction()
        {
            string errorMsg = Validate();
            // Only the empty result counts as valid, and that guarantees period and amount are
            // non-null for the Value reads below.
            if(string.IsNullOrEmpty(errorMsg))
            {                
                Investment investment = new Investment
                {
                    InvestmentPlan = InvestmentPlan,
                    InvestmentPeriod = InvestmentPeriod.Value,
                    DepositAmount = DepositAmount.Value,
                    YearlyInterestRate = YearlyInterestRate.Value,
                    WithdrawalSchedule = null
                };

                CalculationService calc = new CalculationService(investment);

                // The calculated output goes straight into the result page's constructor.
                await _navigation.PushAsync(new CalculationResult(calc.Calculate()));
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Error", errorMsg, "Closed");
            }
        }
    }
}
