/*
 * Lists every investment of the given clients for an admin, with a filter for Monthly, Yearly or
 * all plans. GetInvestmentItems flattens the clients into client and investment pairs. The
 * constructor builds the full list, takes the plan counts from it, then applies the last chosen
 * filter. That filter is kept in GlobalState.AdminPlanSelection, so it survives leaving and
 * reopening the page. On each filter change TapAction rebuilds the bound collection in place from
 * the stored clients.
 */
using ObvaTia.Models;
using ObvaTia.Views.Admin;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminInvestmentsVM : BaseVM
    {
        private readonly INavigation _navigation;
        /// <summary>
        /// Source for every rebuild; the bound collection only holds a filtered view of it.
        /// </summary>
        private IEnumerable<Client> _clients;
        private Client _client;

        public ObservableCollection<AdminInvestmentItem> InvestmentItems { get; set; }

        string _selectedTap = "";

        decimal _fixedDepositCount;
        public decimal FixedDepositCount
        {
            get
            {
                return _fixedDepositCount;
            }
            set
            {
                SetPropertyValue(ref _fixedDepositCount, value);
            }
        }

        decimal _monthlyDepositCount;
        public decimal MonthlyDepositCount
        {
            get
            {
                return _monthlyDepositCount;
            }
            set
            {
                SetPropertyValue(ref _monthlyDepositCount, value);
            }
        }

        decimal _yearlyDepositCount;
        public decimal YearlyDepositCount
        {
            get
            {
                return _yearlyDepositCount;
            }
            set
            {
                SetPropertyValue(ref _yearlyDepositCount, value);
            }
        }

        private ICommand _tapCommand;
        public ICommand TapCommand => _tapCommand ?? (_tapCommand = new Command(TapAction));


        public AdminInvestmentsVM(INavigation navigation, IEnumerable<Client> clients)
        {
            try
            {
                _navigation = navigation;
                _clients = clients;

                _client = App.RestService.GetClientAsync().Result;
                ProfileName = _client.ProfileName;

                InvestmentItems = new ObservableCollection<AdminInvestmentItem>(GetInvestmentItems(_clients));
                // Counts are taken before the filter is applied, so they cover all plans whatever
                // the selection; Count returns an int, which is widened to decimal.
                MonthlyDepositCount = InvestmentItems.Count(o => o.Investment.InvestmentPlan == "Monthly");
                YearlyDepositCount = InvestmentItems.Count(o => o.Investment.InvestmentPlan == "Yearly");

                // Reapplies the saved filter; when it is null, TapAction returns at once and the
                // unfiltered list stays.
                TapAction(GlobalState.AdminPlanSelection);

            }
            catch (Exception e)
            {
                Application.Current.MainPage.DisplayAlert("Error", e.Message,
                    "Close");
            }
        }

        void TapAction(object param)
        {
            if (param == null) return;

            // Any non-null value is saved as the new selection, even one that falls through to the
            // default branch.
            _selectedTap = param.ToString();
            GlobalState.AdminPlanSelection = _selectedTap;

            switch (_selectedTap)
            {

                case "Monthly":

                    // Clear then Add on the same collection keeps the view's binding to
                    // InvestmentItems instead of replacing the object.
                    InvestmentItems.Clear();

                    foreach (var c in GetInvestmentItems(_clients).Where(o => o.Investment.InvestmentPlan == "Monthly"))
                    {
                        InvestmentItems.Add(c);
                    }

                    break;

                case "Yearly":

                    InvestmentItems.Clear();

                    foreach (var c in GetInvestmentItems(_clients).Where(o => o.Investment.InvestmentPlan == "Yearly"))
                    {
                        InvestmentItems.Add(c);
                    }

                    break;

                // Anything other than Monthly or Yearly, such as an empty string, shows all plans.
                default:

                    InvestmentItems.Clear();
                    foreach (var c in GetInvestmentItems(_clients))
                    {
                        InvestmentItems.Add(c);
                    }
                    break;
            }
        }

        /// <summary>
        /// Order follows the clients as given, and within each client investments run newest
        /// UpdatedOn first, with no sort across clients. For example, client A with investments
        /// updated on days 1 and 3 and client B with one on day 2 gives A(3), A(1), B(2).
        /// </summary>
        List<AdminInvestmentItem> GetInvestmentItems(IEnumerable<Client> clients)
        {
            var items = new List<AdminInvestmentItem>();

            foreach (var client in clients)
            {
                items.AddRange(client.Investments.OrderByDescending(o => o.UpdatedOn)
                    .Select((investment) => {
                        var item = new AdminInvestmentItem();

                        item.Client = client;
                        item.Investment = investment;

                        return item;
                    })); 
            }

            return items;
        }
    }

    public class AdminInvestmentItem
    {
        public Client Client { get; set; }
        public Investment Investment { get; set; }
    }
}
