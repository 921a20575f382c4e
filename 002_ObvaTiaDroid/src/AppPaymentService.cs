/*
 * Starts a Google Pay payment from shared code. The assembly-level Dependency attribute registers
 * AppPaymentService with the Xamarin.Forms DependencyService. Each GooglePay overload packs its
 * request into string extras on an Intent for GooglePayActivity, which reads them back in OnCreate
 * and picks its branch by the requestType extra.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Net;
using Android.Runtime;

using Xamarin.Forms;
using ObvaTia.Data;
using ObvaTia.Models;
using Java.Lang;

[assembly: Dependency(typeof(ObvaTia.Droid.AppPaymentService))]

namespace ObvaTia.Droid
{
    public class AppPaymentService : IAppPaymentService
    {
        public void GooglePay(AddInvestmentRequest addInvestmentRequest, string upiId, string merchantCode)
        {
            var context = Forms.Context;

            Intent i = new Intent(context, typeof(GooglePayActivity));
            // requestType tells GooglePayActivity which set of extras to read, and whether to save
            // an investment or a deposit after payment.
            i.PutExtra("requestType", "addInvestmentRequest");
            i.PutExtra("investmentPlan", addInvestmentRequest.investmentPlan);
            // Numbers are sent as strings because GooglePayActivity reads every extra with
            // GetStringExtra and converts them back only after a successful payment.
            i.PutExtra("investmentPeriod", addInvestmentRequest.investmentPeriod.ToString());
            i.PutExtra("yearlyInterestRate", addInvestmentRequest.yearlyInterestRate.ToString());
            i.PutExtra("withdrawalSchedule", addInvestmentRequest.withdrawalSchedule);
            i.PutExtra("amount", addInvestmentRequest.depositAmount.ToString());
            i.PutExtra("emailId", addInvestmentRequest.updatedBy);
            i.PutExtra("nomineeName", addInvestmentRequest.nomineeName);
            i.PutExtra("upiId", upiId);
            i.PutExtra("merchantCode", merchantCode);

            context.StartActivity(i);
        }

        public void GooglePay(AddDepositRequest addDepositRequest, string upiId, string merchantCode)
        {
            var context = Forms.Context;

            Intent i = new Intent(context, typeof(GooglePayActivity));
            // nomineeName is not sent on this path, so GooglePayActivity reads null for it.
            i.PutExtra("requestType", "addDepositRequest");
            i.PutExtra("investment_id", addDepositRequest.investment_id);
            i.PutExtra("deposit_id", addDepositRequest.deposit_id);
            i.PutExtra("amount", addDepositRequest.amount.ToString());
            i.PutExtra("emailId", addDepositRequest.updatedBy);
            i.PutExtra("upiId", upiId);
            i.PutExtra("merchantCode", merchantCode);

            context.StartActivity(i);
        }
    }
}
