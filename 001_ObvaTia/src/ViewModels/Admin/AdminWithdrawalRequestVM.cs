using ObvaTia.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    /// <summary>
    /// Read-only list of pending withdrawal requests. The list is built by the caller; this class
    /// only wraps it.
    /// </summary>
    public class AdminWithdrawalRequestVM : BaseVM
    {
        private INavigation _navigation;

        private readonly Client _client;
        public ObservableCollection<WithdrawalRequest> WithdrawalRequests { get; set; }

        public AdminWithdrawalRequestVM(INavigation navigation, List<WithdrawalRequest> withdrawalRequests)
        {
            _navigation = navigation;
            WithdrawalRequests = new ObservableCollection<WithdrawalRequest>(withdrawalRequests);

            _client = App.RestService.GetClientAsync().Result;
            ProfileName = _client.ProfileName;
        }
    }

    /// <summary>
    /// Links a requested withdrawal to its client and plan so a row can show all three.
    /// </summary>
    public class WithdrawalRequest
    {
        public Client Client { get; set; }
        public Investment Investment { get; set; }
        public Withdrawal RequestedWithdrawal { get; set; }
    }
}
