/*
 * Shows the totals and dates of one of the signed-in client's investments. The constructor finds
 * the investment by id, runs CalculationService.Calculate on it and derives the deposit and
 * interest totals, the maturity amount and date, and the investment date from the result. These
 * are plain properties that raise no change notifications, so every value is fixed once
 * construction ends.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using ObvaTia.Models;

namespace ObvaTia.ViewModels
{
    public class ShowInvestmentVM : BaseVM
    {
        readonly INavigation _navigation;
        public string InvestmentId { get; set; }
        public Investment Investment { get; set; }

        public decimal TotalDeposit { get; set; }
        public decimal TotalInterest { get; set; }
        public decimal MaturityAmount { get; set; }

        public DateTime MaturityDate { get; set; }
        public DateTime InvestmentDate { get; set; }

        ICommand _backCommand;
        public ICommand BackCommand => _backCommand ?? (_backCommand = new Command(() =>
        {
            _navigation.PopAsync();
        }));


        public ShowInvestmentVM(INavigation navigation, string investmentId)
        {
            _navigation = navigation;
            InvestmentId = investmentId;
            var client = App.RestService.GetClientAsync().Result;
            this.ProfileName = client.ProfileName;
            // FirstOrDefault gives null when no investment has this id, so the id must belong to
            // the signed-in client.
            Investment = client.Investments.FirstOrDefault(o => o._id == InvestmentId);
            CalculationService cs = new CalculationService(Investment);
            var output = cs.Calculate();
            // Totals are sums over every earned-interest row. For example, rows with deposits 1000
            // and 500 and interest 20 and 10 give TotalDeposit 1500 and TotalInterest 30.
            TotalDeposit = output.EarnedInterests.Sum(o => o.DepositAmount);
            TotalInterest = output.EarnedInterests.Sum(o => o.InterestAmount);
            MaturityAmount = output.MaturityWithdrawal.Amount;
            MaturityDate = output.MaturityWithdrawal.MaturityDate;
            // Taken from the first earned-interest row; First throws when the calculation returns
            // no rows.
            InvestmentDate = output.EarnedInterests.First().DepositDate;

        }
    }
}
