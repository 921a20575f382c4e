/*
 * Shows the deposit requests handed in by the caller, each pairing a client, one of their
 * investments and the deposit asked for. The constructor copies the list into an observable
 * collection for binding and blocks on the logged-in account to set ProfileName, with no catch
 * around it.
 */
using ObvaTia.Models;
using ObvaTia.Utilities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminDepositRequestVM : BaseVM
    {
        private INavigation _navigation;

        private readonly Client _client;
        public ObservableCollection<DepositRequest> DepositRequests { get; set; }

        public AdminDepositRequestVM(INavigation navigation, List<DepositRequest> depositRequests)
        {
            _navigation = navigation;
            DepositRequests = new ObservableCollection<DepositRequest>(depositRequests);

            _client = App.RestService.GetClientAsync().Result;
            ProfileName = _client.ProfileName;
        }
    }

    public class DepositRequest
    {
        public Client Client { get; set; }
        public Investment Investment { get; set; }
        public Deposit RequestedDeposit { get; set; }
    }
}
