/*
 * Shows one investment's figures to an admin and starts its cancellation. The constructor runs
 * CalculationService on the investment and sums the resulting entries into totals. It reads the
 * maturity amount and date from the calculated maturity withdrawal, and all values are plain
 * properties set once. CancelCommand passes the same client and investment to the cancel page,
 * which performs the actual update.
 */
using ObvaTia.Models;
using ObvaTia.Utilities;
using ObvaTia.Views.Admin;
using System;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminShowInvestmentVM : BaseVM
    {
        private readonly INavigation _navigation;
        private readonly Client _client;
        public Client Client { get; set; }
        public Investment Investment { get; set; }
        public decimal TotalDeposit { get; set; }
        public decimal TotalInterest { get; set; }
        public decimal MaturityAmount { get; set; }
        public DateTime MaturityDate { get; set; }
        public DateTime InvestmentDate { get; set; }

        /// <summary>
        /// True only when Status is exactly Active.
        /// </summary>
        public bool IsActivePlan { get; set; }

        private ICommand _backCommand = null;
        public ICommand BackCommand
        {
            get
            {
                if (_backCommand == null)
                    _backCommand = new Command(() => {
                        _navigation.PopAsync();
                    });
                return _backCommand;
            }
        }

        ICommand _cancelCommand;
        public ICommand CancelCommand
         => _cancelCommand ?? (_cancelCommand = new Command(() =>
         CancelAction()));


        public AdminShowInvestmentVM(INavigation navigation, AdminInvestmentItem investmentItem)
        {
            _navigation = navigation;
            _client = App.RestService.GetClientAsync().Result;
            ProfileName = _client.ProfileName;

            Client = investmentItem.Client;
            Investment = investmentItem.Investment;

            var calculationService = new CalculationService(Investment);
            var calculationOutput = calculationService.Calculate();
            
            // Sums over all calculated entries; for example, two entries with deposits 1000 and
            // 1000 and interest 50 and 60 give TotalDeposit 2000 and TotalInterest 110.
            TotalDeposit = calculationOutput.EarnedInterests.Sum(o => o.DepositAmount);
            TotalInterest = calculationOutput.EarnedInterests.Sum(o => o.InterestAmount);
            MaturityAmount = calculationOutput.MaturityWithdrawal.Amount;
            MaturityDate = calculationOutput.MaturityWithdrawal.MaturityDate;
            // First throws when the calculation returns no entries, so the constructor needs at
            // least one; the deposit date of the first entry is taken as the start date.
            InvestmentDate = calculationOutput.EarnedInterests.First().DepositDate;

            IsActivePlan = investmentItem.Investment.Status == "Active";
        }

        void CancelAction()
        {
            _navigation.PushAsync(new AdminCancelPlan(
                    new CancellationRequest()
                    {
                        Client = Client,
                        Investment = Investment
                    }
                    ));
        }
    }
}
