/*
 * Lists the client's investments, leaving out rejected ones, with a filter by plan. The
 * constructor loads the client, builds the full list and counts Monthly and Yearly items. It then
 * reapplies the filter remembered in GlobalState.UserPlanSelection. TapAction records each new
 * selection there, so the filter carries over to later instances of this view model. Every filter
 * change rebuilds items from the loaded client instead of narrowing the current collection.
 */
using ObvaTia.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels
{
    public class InvestmentsVM : BaseVM
    {
        private readonly INavigation _navigation;

        private Client _client;

        /// <summary>
        /// This instance is kept for the view model's lifetime and changed only with Clear and Add,
        /// so the bound list sees every change.
        /// </summary>
        public ObservableCollection<InvestmentItem> InvestmentItems { get; set; }

        private decimal _fixedDepositCount;

        public decimal FixedDepositCount
        {
            get { return _fixedDepositCount; }
            set 
            {
                SetPropertyValue<decimal>(ref _fixedDepositCount, value, nameof(FixedDepositCount));
            }
        }

        private string _selectedPlan;

        public string SelectedPlan
        {
            get
            {
                return _selectedPlan;
            }
            set
            {
                SetPropertyValue<string>(ref _selectedPlan, value, nameof(SelectedPlan));
            }
        }

        private decimal _monthlyDepositCount;

        public decimal MonthlyDepositCount
        {
            get { return _monthlyDepositCount; }
            set
            {
                SetPropertyValue<decimal>(ref _monthlyDepositCount, value, nameof(MonthlyDepositCount));
            }
        }

        private decimal _yearlyDepositCount;

        public decimal YearlyDepositCount
        {
            get { return _yearlyDepositCount; }
            set
            {
                SetPropertyValue<decimal>(ref _yearlyDepositCount, value, nameof(YearlyDepositCount));
            }
        }

        private ICommand _tapCommand;

        public ICommand TapCommand
        {
            get
            {
                return _tapCommand ?? (_tapCommand = new Command(TapAction));
            }
        }

        private string _selectedTap = "";

        public InvestmentsVM(INavigation navigation)
        {
            try
            {
                _navigation = navigation;

                _client = App.RestService.GetClientAsync().Result;

                ProfileName = _client.ProfileName;

                InvestmentItems = new ObservableCollection<InvestmentItem>(GetInvestmentItems(_client));

                // The counts are taken before TapAction filters the collection, so they cover all
                // non-rejected items whatever the selection.
                MonthlyDepositCount = InvestmentItems.Count(o => o.InvestmentPlan == "Monthly");

                YearlyDepositCount = InvestmentItems.Count(o => o.InvestmentPlan == "Yearly");

                // If no selection has been stored yet, TapAction returns at once and the full list
                // stays shown, with SelectedPlan null.
                TapAction(GlobalState.UserPlanSelection);
            }
            catch (Exception ex)
            {
                Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }

        /// <summary>
        /// "Monthly" and "Yearly" show only that plan, and any other string shows everything.
        /// Because items come from _client each time, switching from Monthly back to All restores
        /// the yearly items.
        /// </summary>
        private void TapAction(object param)
        {
            if (param == null)
            { return; }

            _selectedTap = param.ToString();
            SelectedPlan = _selectedTap;
            GlobalState.UserPlanSelection = SelectedPlan;

            switch (_selectedTap)
            {
                case "Monthly":
                    InvestmentItems.Clear();
                    foreach (var item in GetInvestmentItems(_client).Where(o => o.InvestmentPlan == "Monthly"))
                    {
                        InvestmentItems.Add(item);
                    }
                    break;

                case "Yearly":
                    InvestmentItems.Clear();
                    foreach (var item in GetInvestmentItems(_client).Where(o => o.InvestmentPlan == "Yearly"))
                    {
                        InvestmentItems.Add(item);
                    }
                    break;

                default:
                    InvestmentItems.Clear();
                    foreach (var item in GetInvestmentItems(_client))
                    {
                        InvestmentItems.Add(item);
                    }
                    break;
            }
        }

        /// <summary>
        /// Rejected investments are skipped. Cancelled ones are kept, with ShowDeposit off.
        /// Example: statuses Active, Rejected and Cancelled give two items, whose ShowDeposit is
        /// true and false. ClientId is not filled here.
        /// </summary>
        private List<InvestmentItem> GetInvestmentItems(Client customer)
        {
            List<InvestmentItem> items = new List<InvestmentItem>();

            foreach (Investment investment in customer.Investments.Where(o => o.Status != "Rejected"))
            {
                items.Add(new InvestmentItem
                {
                    InvestmentId = investment._id,
                    InvestmentPlan = investment.InvestmentPlan,
                    Plan = investment.Name,
                    InstallmentAmount = investment.DepositAmount,
                    PaidDeposits = investment.PaidDeposits,
                    PendingDeposits = investment.PendingDeposits,
                    ShowDeposit = investment.Status != "Cancelled" ? true : false
                });
            }

            return items;
        }
    }

    /// <summary>
    /// One display row of the investment list, filled by GetInvestmentItems.
    /// </summary>
    public class InvestmentItem
    {
        public string ClientId { get; set; }
        public string InvestmentId { get; set; }
        public string InvestmentPlan { get; set; }
        public string Plan { get; set; }
        public decimal InstallmentAmount { get; set; }
        public int PaidDeposits { get; set; }
        public int PendingDeposits { get; set; }
        public bool ShowDeposit { get; set; }
    }
}
