/*
 * Lists every withdrawal of one plan and counts the paid, requested and rejected ones for the
 * view. The constructor does all the work once, so the counts are not recomputed if the collection
 * changes later.
 */
using ObvaTia.Models;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    /// <summary>
    /// Shows the withdrawals of a single plan along with how many are paid, requested and
    /// rejected.
    /// </summary>
    public class AdminShowWithdrawalVM : BaseVM
    {
        private readonly INavigation _navigation;

        private readonly Client _client;

        public ObservableCollection<Withdrawal> Withdrawals { get; set; }

        int _paid;
        public int Paid
        {
            get
            {
                return _paid;
            }
            set
            {
                SetPropertyValue(ref _paid, value);
            }
        }

        int _requested;
        public int Requested
        {
            get
            {
                return _requested;
            }
            set
            {
                SetPropertyValue(ref _requested, value);
            }
        }

        int _rejected;
        public int Rejected
        {
            get
            {
                return _rejected;
            }
            set
            {
                SetPropertyValue(ref _rejected, value);
            }
        }

        public AdminShowWithdrawalVM(INavigation navigation, AdminInvestmentItem investmentItem)
        {
            _navigation = navigation;
            // Blocks the calling thread on the async request; the client is read only for its
            // ProfileName.
            _client = App.RestService.GetClientAsync().Result;
            ProfileName = _client.ProfileName;

            var withdrawals = investmentItem.Investment.Withdrawals;
            Withdrawals = new ObservableCollection<Withdrawal>(withdrawals);
            // Statuses other than these three stay in the list but fall into no count, so the
            // counts can sum to less than the rows. For example, four rows can give 2 paid, 1
            // requested and 0 rejected.
            Paid = withdrawals.Count(o => o.Status == WithdrawalStatus.Paid);
            Requested = withdrawals.Count(o => o.Status == WithdrawalStatus.Requested);
            Rejected = withdrawals.Count(o => o.Status == WithdrawalStatus.Rejected);
        }
    }
}
