using ObvaTia.Models;
using Xamarin.Forms;

namespace ObvaTia.ViewModels.Admin
{
    /// <summary>
    /// Shows the rejected withdrawals of a single plan and their total.
    /// </summary>
    public class AdminShowRejectedVM : AdminShowPaidVM
    {
        public AdminShowRejectedVM(INavigation navigation, AdminInvestmentItem investmentItem)
            : base(navigation, investmentItem, WithdrawalStatus.Rejected)
        {
        }
    }
}
