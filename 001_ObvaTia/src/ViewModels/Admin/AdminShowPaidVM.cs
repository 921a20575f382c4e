/*
 * Filters one plan's withdrawals by a status fixed at construction and sums their amounts into
 * Total for display. The public constructor uses Paid.
 */
using ObvaTia.Models;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    /// <summary>
    /// Shows the paid withdrawals of a single plan (or those of another status) and their total.
    /// </summary>
    public class AdminShowPaidVM : BaseVM
    {
        private readonly INavigation _navigation;

        private readonly Client _client;

        public ObservableCollection<Withdrawal> Withdrawals { get; set; }

        decimal _total;
        public decimal Total
        {
            get
            {
                return _total;
            }
            set
            {
                SetPropertyValue(ref _total, value);
            }
        }

        public AdminShowPaidVM(INavigation navigation, AdminInvestmentItem investmentItem)
            : this(navigation, investmentItem, WithdrawalStatus.Paid)
        {
        }

        /// <summary>
        /// Protected so that subclasses can pick another status, as AdminShowRejectedVM does with
        /// Rejected.
        /// </summary>
        protected AdminShowPaidVM(INavigation navigation, AdminInvestmentItem investmentItem, string status)
        {
            _navigation = navigation;
            // Blocks the calling thread until the client arrives; only its ProfileName is used
            // here.
            _client = App.RestService.GetClientAsync().Result;
            ProfileName = _client.ProfileName;

            Withdrawals = new ObservableCollection<Withdrawal>(investmentItem.Investment.Withdrawals.Where(o => o.Status == status));
            // No matching rows give 0; amounts of 500 and 250 give 750.
            Total = Withdrawals.Sum(o => o.Amount);
        }
    }
}
