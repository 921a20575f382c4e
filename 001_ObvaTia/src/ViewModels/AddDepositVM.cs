/*
 * Loads the signed-in client once, finds the investment whose _id equals the id passed in, and
 * exposes its name, its deposits and its paid and pending counts for binding. PayAsync sends
 * nothing itself: it fills an AddDepositRequest for one deposit and hands it to a PaymentOption
 * page pushed on the navigation stack.
 */
using ObvaTia.Data;
using ObvaTia.Models;
using ObvaTia.Views.User;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObvaTia.ViewModels
{
    public class AddDepositVM : BaseVM
    {
        readonly string _investmentId;
        Investment _investment;
        Client _client;

        public ObservableCollection<Deposit> Deposits { get; set; }

        private string _investmentName;
        public string InvestmentName
        {
            get => _investmentName;
            set => SetPropertyValue(ref _investmentName, value);
        }

        private int _paidDeposits;
        public int PaidDeposits
        {
            get => _paidDeposits;
            set => SetPropertyValue(ref _paidDeposits, value);
        }

        private int _pendingDeposits;
        public int PendingDeposits
        {
            get => _pendingDeposits;
            set => SetPropertyValue(ref _pendingDeposits, value);
        }

        private readonly INavigation _navigation;

        public AddDepositVM(INavigation navigation, string investmentId)
        {
            _navigation = navigation;
            _investmentId = investmentId;
            // Blocks on the async fetch so that every bound property is set before the constructor
            // returns.
            _client = App.RestService.GetClientAsync().Result;
            ProfileName = _client.ProfileName;

            _investment = _client.Investments.FirstOrDefault(o => o._id == _investmentId);
            InvestmentName = _investment.Name;

            Deposits = GetDeposits(_investment);
            PaidDeposits = _investment.PaidDeposits;
            PendingDeposits = _investment.PendingDeposits;
        }

        /// <summary>
        /// Copies the investment's deposits, in their original order, into a new observable
        /// collection that the view can bind to.
        /// </summary>
        ObservableCollection<Deposit> GetDeposits(Investment investment)
        {
            ObservableCollection<Deposit> deposits = new ObservableCollection<Deposit>();
            foreach (var d in investment.Deposits)
            {
                deposits.Add(d);
            }
            return deposits;
        }

        public async Task PayAsync(string depositId)
        {
            // The amount is the investment's fixed DepositAmount whichever deposit is chosen, and
            // both dates are DateTime.Today, the local date at midnight.
            AddDepositRequest request = new AddDepositRequest
            {
                investment_id = _investmentId,
                deposit_id = depositId,
                amount=_investment.DepositAmount,
                depositDate =DateTime.Today,
                updatedBy = _client.Email,
                updatedOn = DateTime.Today
            };

            // Pushes the payment page over this one, so going back returns here.
            await _navigation.PushAsync(new PaymentOption(null,request));
        }
    }
}
