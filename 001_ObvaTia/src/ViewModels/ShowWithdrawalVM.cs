/*
 * Shows one investment's withdrawals and its interest schedule on a page that switches between the
 * two lists. The constructor finds the investment by id among the signed-in client's investments
 * and copies its withdrawals into an observable collection. It then takes the accumulated interest
 * and the schedule rows from CalculationService.GetInterestSchedule and starts on the withdrawals
 * view. ShowSelectionCommand flips the two visibility flags so that one list is shown at a time.
 */
using System.Windows.Input;
using Xamarin.Forms;
using ObvaTia.Models;
using System.Collections.ObjectModel;
using System.Linq;

namespace ObvaTia.ViewModels
{
    public class ShowWithdrawalVM : BaseVM
    {
        readonly INavigation _navigation;
        private readonly string _investmentId;
        /// <summary>
        /// Private and not bound; kept only while the constructor builds the lists.
        /// </summary>
        Investment Investment { get; set; }
        public ObservableCollection<Withdrawal> Withdrawals { get; set; }
        public ObservableCollection<InterestScheduleItem> InterestScheduleItems { get; set; }
        private string _investmentName;
        public string InvestmentName
        {
            get => _investmentName;
            set => SetPropertyValue(ref _investmentName, value, nameof(InvestmentName)); 
        }
        private decimal _accumulatedInterest;
        public decimal AccumulatedInterest
        {
            get => _accumulatedInterest;
            set => SetPropertyValue(ref _accumulatedInterest, value, nameof(AccumulatedInterest));
        }
        /// <summary>
        /// Visibility flag for the withdrawals list; kept opposite to _showInterestSchedule by
        /// ShowSelectionCommand.
        /// </summary>
        private bool _showMyWithdrawals;
        public bool ShowMyWithdrawals { get
            {
                return _showMyWithdrawals;
            }
            set
            {
                SetPropertyValue(ref _showMyWithdrawals, value, nameof(ShowMyWithdrawals));    
            }
        }
        private bool _showInterestSchedule;
        public bool ShowInterestSchedule
        {
            get
            {
                return _showInterestSchedule;
            }
            set
            {
                SetPropertyValue(ref _showInterestSchedule, value, nameof(ShowInterestSchedule));
            }
        }

        public ICommand ShowSelectionCommand {
            get
            {
                // Accepts "MyWithdrawals" or "InterestSchedule" and sets one flag true and the
                // other false; any other parameter leaves both flags as they were.
                return _showSelectionCommand ?? (_showSelectionCommand = new Command(x =>
                {
                    if(x.ToString() == "MyWithdrawals")
                    {
                        ShowMyWithdrawals = true;
                        ShowInterestSchedule = false;
                    }

                    if (x.ToString() == "InterestSchedule")
                    {
                        ShowMyWithdrawals = false;
                        ShowInterestSchedule = true;
                    }
                }));
            }
        }
    

        ICommand _backCommand;
        ICommand _showSelectionCommand;

        public ICommand BackCommand => _backCommand ?? (_backCommand = new Command(() =>
        {
            _navigation.PopAsync();
        }));


        public ShowWithdrawalVM(INavigation navigation, string investmentId)
        {
            _navigation = navigation;
            _investmentId = investmentId;
            var client = App.RestService.GetClientAsync().Result;
            this.ProfileName = client.ProfileName;
            // The id must match one of the client's investments, because the next line reads Name
            // from the result.
            Investment = client.Investments.FirstOrDefault(o => o._id == _investmentId);
            InvestmentName = Investment.Name; 
            Withdrawals = GetWithdrawals(Investment);
            CalculationService cs = new CalculationService(Investment);
                var schedule = cs.GetInterestSchedule();
            AccumulatedInterest = schedule.AccumulatedInterest;
            // Copies the schedule rows into an observable collection for binding; later changes to
            // the schedule's own list are not reflected.
            InterestScheduleItems = new ObservableCollection<InterestScheduleItem>(schedule.Items);
            // Set last, so the page opens on the withdrawals list; ShowInterestSchedule keeps its
            // default false.
            ShowMyWithdrawals = true;
        }

       

        /// <summary>
        /// Adds each withdrawal in its original order to a new collection. The collection is new,
        /// but its items are the same Withdrawal objects held by the investment.
        /// </summary>
        ObservableCollection<Withdrawal> GetWithdrawals(Investment investment)
        {
            ObservableCollection<Withdrawal> withdrawals = new ObservableCollection<Withdrawal>();
            foreach (var item in investment.Withdrawals)
            {
                withdrawals.Add(item);
            }
            return withdrawals;
        }
    }
}
