/*
 * Shows maturity requests supplied by the caller, copied into an observable collection for
 * binding. The constructor also blocks on the logged-in account for ProfileName, without a catch.
 */
using ObvaTia.Models;
using ObvaTia.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminMaturityRequestVM : BaseVM
    {
        private INavigation _navigation;

        private readonly Client _client;
        public ObservableCollection<MaturityRequest> MaturityRequests { get; set; }

        public AdminMaturityRequestVM(INavigation navigation, List<MaturityRequest> maturityRequests)
        {
            _navigation = navigation;
            MaturityRequests = new ObservableCollection<MaturityRequest>(maturityRequests);

            _client = App.RestService.GetClientAsync().Result;
            ProfileName = _client.ProfileName;
        }
    }

    /// <summary>
    /// One row per request; the client, investment, date and the three amounts are all filled in by
    /// whoever builds the list, as nothing here computes them.
    /// </summary>
    public class MaturityRequest
    {
        public Client Client { get; set; }
        public Investment Investment { get; set; }
        public DateTime MaturityDate { get; set; }
        public decimal MaturityAmount { get; set; }
        public decimal WithdrawalAmount { get; set; }
        public decimal Balance { get; set; }
    }
}
