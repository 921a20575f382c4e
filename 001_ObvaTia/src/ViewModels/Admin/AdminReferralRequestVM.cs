/*
 * Lists referral payout requests for an admin, copying the caller's list into a bindable
 * collection. Each ReferralRequest also exposes display helpers derived from its withdrawal
 * status.
 */
using ObvaTia.Models;
using ObvaTia.Utilities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminReferralRequestVM : BaseVM
    {
        private INavigation _navigation;

        private readonly Client _client;
        public ObservableCollection<ReferralRequest> ReferralRequests { get; set; }

        public AdminReferralRequestVM(INavigation navigation, List<ReferralRequest> referralRequests)
        {
            _navigation = navigation;
            ReferralRequests = new ObservableCollection<ReferralRequest>(referralRequests);

            _client = App.RestService.GetClientAsync().Result;
            ProfileName = _client.ProfileName;
        }
    }

    public class ReferralRequest
    {
        public Client Client { get; set; }
        public Referral Referral { get; set; }

        /// <summary>
        /// Exact, case-sensitive match: Requested gives Red, Paid gives Green, and any other
        /// status, including null, gives Orange.
        /// </summary>
        public string StatusColor
        {
            get
            {
                switch (Referral.Withdrawal.Status)
                {
                    case "Requested":
                        return "Red";
                    case "Paid":
                        return "Green";
                    default:
                        return "Orange";
                }
            }
        }

        /// <summary>
        /// True only for the status Requested, the same case that StatusColor shows in red, so only
        /// unpaid requests offer the pay section.
        /// </summary>
        public bool ShowPayReferralSection => Referral.Withdrawal.Status == "Requested" ? true : false;
    }
}
