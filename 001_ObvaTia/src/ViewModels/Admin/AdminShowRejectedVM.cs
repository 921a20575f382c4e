using ObvaTia.Models;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    /// <summary>
    /// Shows the rejected withdrawals of a single plan and their total.
    /// </summary>
    public class AdminShowRejectedVM : BaseVM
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

        public AdminShowRejectedVM(INavigation navigation, AdminInvestmentItem investmentItem)
        {
            _navigation = navigation;
            _client = App.RestService.GetClientAsync().Result;
            ProfileName = _client.ProfileName;

            Withdrawals = new ObservableCollection<Withdrawal>(investmentItem.Investment.Withdrawals.Where(o => o.Status == WithdrawalStatus.Rejected));
            Total = Withdrawals.Sum(o => o.Amount);
        }
    }
}
