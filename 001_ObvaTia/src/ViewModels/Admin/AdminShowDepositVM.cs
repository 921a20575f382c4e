/*
 * Shows the deposits of one investment for an admin, with its name and its paid and pending
 * counts. The constructor blocks on the logged-in account for ProfileName, then copies the
 * investment's deposits into a bindable collection.
 */
using ObvaTia.Models;
using ObvaTia.Utilities;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminShowDepositVM : BaseVM
    {
        private readonly INavigation _navigation;

        private readonly Client _client;

        public ObservableCollection<Deposit> Deposits { get; set; }

        string _investmentName;
        public string InvestmentName
        {
            get
            {
                return _investmentName;
            }
            set
            {
                SetPropertyValue(ref _investmentName, value);
            }
        }

        int _paidDeposits;
        public int PaidDeposits
        {
            get
            {
                return _paidDeposits;
            }
            set
            {
                SetPropertyValue(ref _paidDeposits, value);
            }
        }

        int _pendingDeposits;
        public int PendingDeposits
        {
            get
            {
                return _pendingDeposits;
            }
            set
            {
                SetPropertyValue(ref _pendingDeposits, value);
            }
        }

        public AdminShowDepositVM(INavigation navigation, AdminInvestmentItem investmentItem)
        {
            _navigation = navigation;
            _client = App.RestService.GetClientAsync().Result;
            ProfileName = _client.ProfileName;

            InvestmentName = investmentItem.Investment.Name;
            Deposits = GetDeposits(investmentItem.Investment);
            // Both counts are read from the investment as stored, not derived from the Deposits
            // copied above.
            PaidDeposits = investmentItem.Investment.PaidDeposits;
            PendingDeposits = investmentItem.Investment.PendingDeposits;
        }

        /// <summary>
        /// Copies element by element into a new collection, so adding or removing items on the page
        /// does not change investment.Deposits; the Deposit objects themselves are shared.
        /// </summary>
        ObservableCollection<Deposit> GetDeposits(Investment investment)
        {
            var deposits = new ObservableCollection<Deposit>();

            foreach (var item in investment.Deposits)
            {
                deposits.Add(item);
            }

            return deposits;
        }
    }
}
