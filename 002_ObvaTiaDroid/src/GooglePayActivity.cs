using Android.App;
using Android.Support.V7.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using System.Threading.Tasks;
using System;
using Newtonsoft.Json;
using System.Linq;
using ObvaTia.Models;
using ObvaTia.Data;
using Java.Lang;
using Plugin.Permissions;
using ObvaTia.ViewModels;

namespace ObvaTia.Droid
{
    [Activity(Label = "GooglePayActivity")]
    public class GooglePayActivity : Activity
    {
        /// <summary>
        /// Copied from the launch Intent in OnCreate and kept as fields so OnActivityResult can
        /// build the backend request after the payment app returns.
        /// </summary>
        private string emailId;
        private string amount;
        private string upiId;
        private string merchantCode;
        private string requestType;

        //Investments
        private string investmentPlan;
        /// <summary>
        /// Set only when requestType is addInvestmentRequest; on the deposit path these stay null.
        /// </summary>
        private string investmentPeriod;
        private string yearlyInterestRate;
        private string withdrawalSchedule;

        //Deposits
        private string investment_id;
        /// <summary>
        /// Set only on the deposit path. nomineeName is read on both paths, but only the investment
        /// overload in AppPaymentService supplies it.
        /// </summary>
        private string deposit_id;
        private string nomineeName;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                var intent = this.Intent;

                // Every extra is read as a string, and any extra missing from the Intent comes
                // back null.
                requestType = intent.GetStringExtra("requestType");
                upiId = intent.GetStringExtra("upiId");
                merchantCode = intent.GetStringExtra("merchantCode");
                emailId = intent.GetStringExtra("emailId");
                nomineeName = intent.GetStringExtra("nomineeName");

                // Any requestType other than addInvestmentRequest, including null, is handled as a
                // deposit.
                if (requestType == "addInvestmentRequest")
                {
                    investmentPlan = intent.GetStringExtra("investmentPlan");
                    investmentPeriod = intent.GetStringExtra("investmentPeriod");
                    yearlyInterestRate = intent.GetStringExtra("yearlyInterestRate");
                    withdrawalSchedule = intent.GetStringExtra("withdrawalSchedule");
                    amount = intent.GetStringExtra("amount");
                }
                else
                {
                    investment_id = intent.GetStringExtra("investment_id");
                    deposit_id = intent.GetStringExtra("deposit_id");
                    amount = intent.GetStringExtra("amount");
                }

                // Each id is the first 10 characters of a new hyphenated GUID. For example,
                // 3f2504e0-4f89-... gives 3f2504e0-4.
                var refId = System.Guid.NewGuid().ToString().Substring(0, 10);
                var tid = System.Guid.NewGuid().ToString().Substring(0, 10);

                //Google Pay          
                using (var uri = new Android.Net.Uri.Builder()
                               .Scheme("upi")
                               .Authority("pay")
                               .AppendQueryParameter("pa", upiId)
                               .AppendQueryParameter("pn", "Dream Juction")
                               .AppendQueryParameter("mc", merchantCode)
                               .AppendQueryParameter("tid", tid)
                               .AppendQueryParameter("tr", refId)
                               .AppendQueryParameter("tn", "Pay to ObvaTia")
                               .AppendQueryParameter("am", amount)
                               .AppendQueryParameter("cu", "INR")
                               .Build())
                {
                    // Checking the package first gives a specific not-installed alert. Without the
                    // check, launching a missing app would throw and fall to the generic Payment
                    // Failed alert in the catch.
                    var packageName = "com.google.android.apps.nbu.paisa.user";
                    if (IsAppInstalled(packageName))
                    {
                        // This replaces the activity's own Intent property; the launch extras were
                        // already copied to fields, so nothing is lost. SetPackage pins the URI to
                        // that one app, and 9999 is the request code OnActivityResult checks for.
                        Intent = new Intent(Intent.ActionView);
                        Intent.SetData(uri);
                        Intent.SetPackage(packageName);
                        StartActivityForResult(Intent, 9999);
                    }
                    else
                    {
                        // Finish closes this activity, so the alert appears on the Forms page
                        // underneath it.
                        this.Finish();
                        Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", "GPay is not installed.", "Close");
                    }
                }
                
            }
            catch (System.Exception ex)
            {
                Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", "Payment Failed.", "Close");
            }
        }

        /// <summary>
        /// GetPackageInfo throws NameNotFoundException when the package is absent, so catching that
        /// exception is what produces the false result.
        /// </summary>
        private bool IsAppInstalled(string packageName)
        {
            var pm = PackageManager;
            bool isInstalled;
            try
            {
                pm.GetPackageInfo(packageName, PackageInfoFlags.Activities);
                isInstalled = true;
            }
            catch (PackageManager.NameNotFoundException e)
            {
                isInstalled = false;
            }

            return isInstalled;
        }

        /// <summary>
        /// Only results for request code 9999 are handled. Success needs a Status extra containing
        /// SUCCESS. A null data Intent gives a null status and takes the failure branch.
        /// </summary>
        protected async override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 9999)
            {
                var status = data?.GetStringExtra("Status");
                if (status != null && status.Contains("SUCCESS"))
                {
                    try
                    {
                        // The stored strings are converted back here. A conversion error or a
                        // failing REST call lands in the catch, which closes the activity and
                        // shows the exception message.
                        if(requestType== "addInvestmentRequest")
                        {
                            await AddInvestment(Convert.ToDecimal(amount), investmentPlan, Convert.ToInt32(investmentPeriod),
                                            Convert.ToDecimal(yearlyInterestRate), withdrawalSchedule, emailId, nomineeName);
                        }
                        else
                        {
                            await AddDeposit(investment_id, deposit_id, Convert.ToDecimal(amount), emailId);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        this.Finish();
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
                        return;
                    }

                    // Each path calls Finish before its alert, so the message shows on the Forms
                    // page rather than over this activity.
                    this.Finish();
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Success", "Payment successful.", "Close");
                }
                else
                {
                    this.Finish();
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", "Payment Failed.", "Close");
                }

            }
        }

        /// <summary>
        /// Rebuilds the investment from the values sent before payment and lets CalculationService
        /// compute its schedule. Each schedule entry with a non-zero DepositAmount becomes a Due
        /// deposit. The plan, period, rate and amount sent to the server come from the calculation
        /// output.
        /// </summary>
        private async Task AddInvestment(decimal depositAmount, string investmentPlan, int investmentPeriod, decimal yearlyInterestRate,
                                    string withdrawalSchedule, string emailId, string nomineeName)
        {
            var calService = new CalculationService(new ObvaTia.Models.Investment()
            {
                DepositAmount = depositAmount,
                InvestmentPlan = investmentPlan,
                InvestmentPeriod = investmentPeriod,
                YearlyInterestRate = yearlyInterestRate,
                WithdrawalSchedule = withdrawalSchedule
            });

            var output = calService.Calculate();

            var addInvestmentRequest = new AddInvestmentRequest()
            {
                depositAmount = output.DepositAmount,
                investmentPlan = output.InvestmentPlan,
                investmentPeriod = output.InvestmentPeriod,
                investmentDate = System.DateTime.Today,
                status = "Active",
                nomineeName = nomineeName,
                updatedBy = emailId,
                updatedOn = System.DateTime.Now,
                deposits = output.EarnedInterests.Where(o => o.DepositAmount != System.Decimal.Zero).Select(o => new AddDepositRequest()
                {
                    amount = o.DepositAmount,
                    dueDate = o.DepositDate,
                    status = "Due",
                    reference = string.Empty,
                    payment_id = string.Empty,
                    action = string.Empty,
                    updatedBy = emailId,
                    updatedOn = System.DateTime.Now
                }).ToList(),
                yearlyInterestRate = output.YearlyInterestRate,
                withdrawalSchedule = output.WithdrawalSchedule
            };

            //Update deposit details
            var firstDeposit = addInvestmentRequest.deposits.First();
            // The first scheduled deposit is recorded as the one just paid, marked Paid by GPay
            // with the current time. First throws if the calculation produced no non-zero deposit,
            // and the caller's catch then shows that message.
            firstDeposit.depositDate = System.DateTime.Now;
            firstDeposit.status = "Paid";
            firstDeposit.depositMode = "GPay";
            firstDeposit.reference = string.Empty;
            firstDeposit.payment_id = string.Empty;
            firstDeposit.action = string.Empty;

            //Add investment
            await App.RestService.AddInvestment(addInvestmentRequest);
        }

        /// <summary>
        /// Records a single payment against an existing investment and deposit, dated today and
        /// marked Paid by GPay.
        /// </summary>
        public async Task AddDeposit(string investmentId, string depositId, decimal amount, string emailId)
        {
            AddDepositRequest addDepositRequest = new AddDepositRequest()
            {
                investment_id = investmentId,
                deposit_id = depositId,
                amount = amount,
                depositDate = System.DateTime.Today,
                depositMode = "GPay",
                status = "Paid",
                reference = string.Empty,
                payment_id = string.Empty,
                action = string.Empty,
                updatedBy = emailId,
                updatedOn = System.DateTime.Now
            };

            await App.RestService.AddDeposit(addDepositRequest);
        }

    }
}
