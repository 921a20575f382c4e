/*
 * Holds the output of a deposit calculation for display. The constructor copies the
 * earned-interest rows into an observable collection, keeps the maturity withdrawal, and totals
 * the rows' deposits. Any exception during construction is shown in an alert, and the properties
 * not yet set stay at their defaults.
 */
using ObvaTia.Models;
using ObvaTia.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace ObvaTia.ViewModels
{
    public class CalculationResultVM : BaseVM
    {
        private readonly INavigation _navigation;

        /// <summary>
        /// These are plain auto-properties that are set once in the constructor, so later
        /// assignments do not go through SetPropertyValue.
        /// </summary>
        public ObservableCollection<EarnedInterest> EarnedInterests { get; set; }
        public MaturityWithdrawal MaturityWithdrawal { get; set; }

        public decimal TotalDeposit { get; set; }

        private ICommand _backCommand;

        public ICommand BackCommand
        {
            get 
            {
                return _backCommand ?? (_backCommand = new Command(() => { _navigation.PopAsync(); })); 
            }
        }

        public CalculationResultVM(INavigation navigation, CalculationOutput calculationOutput)
        {
            try
            { 
                _navigation = navigation;

                Client client = App.RestService.GetClientAsync().Result;
                ProfileName = client.ProfileName;

                EarnedInterests = new ObservableCollection<EarnedInterest>(calculationOutput.EarnedInterests);
                MaturityWithdrawal = calculationOutput.MaturityWithdrawal;

                // Sums DepositAmount over every row: rows of 500, 500 and 500 give 1500, and an
                // empty list gives 0.
                TotalDeposit = EarnedInterests.Sum(o => o.DepositAmount);
            }
            catch (Exception ex)
            {
                Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }            
        }
    }
}
