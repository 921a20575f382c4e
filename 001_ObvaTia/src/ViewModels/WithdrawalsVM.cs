/*
 * Builds, for the signed-in client, one interest-withdrawal summary per investment, plus counts of
 * withdrawals by status across all investments. For each investment, the constructor computes the
 * accumulated interest with CalculationService and sums the paid withdrawals. It then derives the
 * remaining balance and whether a new request is allowed. WithdrawalSummary holds each row for the
 * list.
 */
using Xamarin.Forms;
using ObvaTia.Models;
using System.Collections.ObjectModel;
using System.Linq;
namespace ObvaTia.ViewModels
{
    public class WithdrawalsVM : BaseVM
    {
        readonly INavigation _navigation;
        private Client _client;
        public ObservableCollection<WithdrawalSummary> WithdrawalSummaries { get; set; }
        private int _requested;
        public int Requested
        {
            get => _requested;
            set => SetPropertyValue(ref _requested, value, nameof(Requested));
        }
        private int _paid;
        public int Paid
        {
            get => _paid;
            set => SetPropertyValue(ref _paid, value, nameof(Paid));
        }
        private int _rejected;
        public int Rejected
        {
            get => _rejected;
            set => SetPropertyValue(ref _rejected, value, nameof(Rejected));
        }

        public WithdrawalsVM(INavigation navigation)
        {
            _navigation = navigation;
            _client = App.RestService.GetClientAsync().Result;
            this.ProfileName = _client.ProfileName;
            WithdrawalSummaries = new ObservableCollection<WithdrawalSummary>();
            foreach (var investment in _client.Investments)
            {
                CalculationService cs = new CalculationService(investment);
                var accumulatedInterest = cs.GetInterestSchedule().AccumulatedInterest;
                // Only withdrawals with status Paid reduce the balance; Requested and Rejected
                // amounts are ignored.
                var paid = investment.Withdrawals.Where(o => o.Status == "Paid").Sum(o => o.Amount);
                // Cancelled or Closed investments always show zero balance. Otherwise, for
                // example, 300 accumulated with 120 paid leaves 180.
                var balance = investment.Status == "Cancelled" || investment.Status == "Closed" ? 0 : accumulatedInterest - paid;
                // CanRequest is true only when the balance is positive and no withdrawal on this
                // investment is still Requested. For example, a balance of 180 with one pending
                // request gives false.
                WithdrawalSummaries.Add(new WithdrawalSummary()
                {
                    Name = investment.Name,
                    InvestmentId = investment._id,
                    Interest = accumulatedInterest,
                    BalanceInterest = balance,
                    Paid = paid,
                    CanRequest = balance > 0 && !investment.Withdrawals.Any(o => o.Status == "Requested")

                });
            }

            // These count withdrawals, not amounts, across every investment; statuses other than
            // these three are left out of all three counts.
            Requested = _client.Investments.SelectMany(o => o.Withdrawals).Where(o => o.Status == "Requested").Count();
            Paid = _client.Investments.SelectMany(o => o.Withdrawals).Where(o => o.Status == "Paid").Count();
            Rejected = _client.Investments.SelectMany(o => o.Withdrawals).Where(o => o.Status == "Rejected").Count();
        }

       
    }


    /// <summary>
    /// One list row per investment; BalanceInterest is zero for Cancelled or Closed investments.
    /// </summary>
    public class WithdrawalSummary
    {
        public string Name { get; set; }
        public string InvestmentId { get; set; }
        public decimal Paid { get; set; }
        public decimal Interest { get; set; }
        public decimal BalanceInterest { get; set; }
        public bool CanRequest { get; set; }
    }

    
}
