/*
 * Checks each client page on a DeviceDriver phone, each test with a fresh client from
 * Flows.NewClient. The worked numbers follow the 12.5 % yearly rate the screens show: a month's
 * interest is the amount deposited so far × 0.125 / 12. RazorpayCheckout, GPayApp and
 * Phone.PhotoPath are set from the tests, so each test that changes one puts it back in a finally
 * block. Lines run through Offline end in a Connection refused alert. Activate writes approvals
 * straight into the stored client, and the tests sign in again after it.
 */
using System;
using System.IO;
using System.Linq;
using StandIn;
using Xunit;

namespace ObvaTia.Tests
{
    public class ClientJobTests : PhoneTest
    {
        public ClientJobTests(ServerFixture fixture) : base(fixture)
        {
        }

        /// <summary>Stands in for the admin's approvals (J19, J22): the account and its plans become Active.</summary>
        void Activate(string email)
        {
            // Only the stored account and plans change here; J6 and J13 sign in again before
            // looking for the new status.
            var client = ServerClient(email);
            client.AccountStatus = "Active";
            client.Investments.ForEach(i => i.Status = "Active");
        }

        [Fact]
        public void J6_Home_StatusNextActionAndTiles()
        {
            var email = NewEmail();
            var phone = Flows.NewClient(email);

            var home = phone.Screen;
            Assert.Contains("label: Pending KYC", home);
            // All six home tiles are present even while KYC is pending.
            foreach (var tile in new[] { "My Plans", "New Plan", "Profile", "Withdrawals", "Calculator", "Referral" })
            {
                Assert.Contains("button: [" + tile + "]", home);
            }
            // The pending-KYC button leads to Profile, where J15 uploads the documents.
            Assert.StartsWith("== Profile", phone.Send("tap Please upload KYC documents"));

            Activate(email);
            home = Flows.SignInAgain(phone, email);
            Assert.Contains("label: Active", home);
            Assert.DoesNotContain("Please upload KYC documents", home);
        }

        [Fact]
        public void J7_Calculator_ListsMonthlyRows()
        {
            var phone = Flows.NewClient(NewEmail());

            // A Monthly instalment below 500 is refused before any result page opens.
            var screen = Do(phone, "tap Calculator", "type Period in years 1", "type Instalment amount 400", "tap Calculate");
            Assert.Contains("alert: Error: Monthly plan cannot be less than 500.", screen);
            screen = Do(phone, "tap Closed", "type Instalment amount 1000", "tap Calculate");
            Assert.StartsWith("== CalculationResult", screen);
            // Monthly 1,000 for 1 year: 12 × 1,000 = 12,000 credited; the interest grows from 1000
            // × 0.125 / 12 = 10.42 in row 1 to 12000 × 0.125 / 12 = 125.00 in row 12, and 10.4167
            // × (1 + 2 + … + 12) = 812.50 makes 12,812.50 at maturity.
            Assert.Contains("label: 12,000.00\nlabel: Total Credit", screen);
            Assert.Contains("label: 12,812.50\nlabel: Maturity Amount", screen);
            Assert.Contains("label: " + DateTime.Today.AddYears(1).ToString("dd-MMM-yyyy") + "\nlabel: Maturity Date (12.5 %)", screen);
            // Rows are dated monthly from today in dd-MMM-yy, while the maturity date uses
            // dd-MMM-yyyy.
            Assert.Contains("row 1: " + DateTime.Today.ToString("dd-MMM-yy") + " | 1,000.00 | 10.42", screen);
            Assert.Contains("row 12: " + DateTime.Today.AddMonths(11).ToString("dd-MMM-yy") + " | 1,000.00 | 125.00", screen);
            Assert.DoesNotContain("row 13:", screen);

            screen = Do(phone, "back", "tap Yearly", "type Period in years 2", "type Instalment amount 4000", "tap Calculate");
            Assert.Contains("alert: Error: Yearly plan cannot be less than 5000.", screen);
            screen = Do(phone, "tap Closed", "type Instalment amount 6000", "tap Calculate");
            // Yearly 6,000 for 2 years puts deposits only in rows 1 and 13 (12,000 in all);
            // interest is 6000 × 0.125 / 12 = 62.50 for 12 months and 125.00 for the next 12, so
            // 750 + 1,500 + 12,000 = 14,250, over 24 rows.
            Assert.Contains("label: 12,000.00\nlabel: Total Credit", screen);
            Assert.Contains("label: 14,250.00\nlabel: Maturity Amount", screen);
            Assert.Contains("row 2: " + DateTime.Today.AddMonths(1).ToString("dd-MMM-yy") + " | 0.00 | 62.50", screen);
            Assert.Contains("row 13: " + DateTime.Today.AddMonths(12).ToString("dd-MMM-yy") + " | 6,000.00 | 125.00", screen);
            Assert.Contains("row 24:", screen);
        }

        [Fact]
        public void J8_NewPlanByNeft_StoredRequested()
        {
            var email = NewEmail();
            var phone = Flows.NewClient(email);

            var screen = Flows.NewPlan(phone);
            Assert.StartsWith("== PaymentOption", screen);
            Assert.Contains("label: Amount\nlabel: 1,000.00", screen);
            // Submitting NEFT without a reference is refused, and no plan is stored.
            Assert.Contains("alert: Error: Please enter NEFT/IMPS transcation refernce id.", Do(phone, "tap NEFT", "tap Submit NEFT"));
            Assert.Empty(ServerClient(email).Investments);

            screen = Do(phone, "tap Close", "type NEFT Reference UTR777", "tap Submit NEFT");
            Assert.StartsWith("== Investments", screen);
            // The row reads name | type | instalment | paid | remaining: 0 paid and 12 left while
            // the first deposit waits for approval.
            Assert.Matches("row 1: Monthly-\\d+ \\| Monthly \\| 1,000 \\| 0 \\| 12", screen);
            var plan = ServerClient(email).Investments.Single();
            Assert.Equal(("Requested", 12, 1000m), (plan.Status, plan.Deposits.Count, plan.DepositAmount));
            var first = plan.Deposits[0];
            Assert.Equal(("Requested", "NEFT", "UTR777"), (first.Status, first.DepositMode, first.Reference));
            // Only the first deposit carries the payment; the other 11 stay Due.
            Assert.All(plan.Deposits.Skip(1), d => Assert.Equal("Due", d.Status));
        }

        [Fact]
        public void J9_OnlinePayment_UnpaidRecordsNothing_PaidActivates()
        {
            var email = NewEmail();
            var phone = Flows.NewClient(email);
            Flows.NewPlan(phone);
            try
            {
                // With AnswerPaid false the checkout reports no payment: the page stays, an order
                // exists, but no plan is stored.
                Assert.StartsWith("== PaymentOption", phone.Send("tap Pay"));
                var order = Store.Orders.Last(o => o.Client_id == ServerClient(email)._id);
                // The checkout gets the server's key and the order's id in its options, which ties
                // the payment to that order.
                Assert.Equal(Store.RazorpayKey, RazorpayCheckout.Key);
                Assert.Contains("\"order_id\":\"" + order.Id + "\"", RazorpayCheckout.Options.ToString());
                Assert.Equal(1020.65m, order.Amount);
                Assert.Empty(ServerClient(email).Investments);

                RazorpayCheckout.AnswerPaid = true;
                var screen = phone.Send("tap Pay");
                Assert.StartsWith("== Investments", screen);
                // Once paid, the plan is stored Active with its first deposit Paid, so the row
                // shows 1 paid and 11 left.
                Assert.Matches("row 1: Monthly-\\d+ \\| Monthly \\| 1,000 \\| 1 \\| 11", screen);
                var plan = ServerClient(email).Investments.Single();
                var first = plan.Deposits[0];
                Assert.Equal(("Active", "Paid", "Online", RazorpayCheckout.PaymentId), (plan.Status, first.Status, first.DepositMode, first.Payment_id));
            }
            finally
            {
                // AnswerPaid is reset so later tests start with an unpaid checkout.
                RazorpayCheckout.AnswerPaid = false;
            }
        }

        [Fact]
        public void J10_GPay_NotInstalledAlert_InstalledActivates()
        {
            var email = NewEmail();
            var phone = Flows.NewClient(email);
            Flows.NewPlan(phone);
            try
            {
                // With no GPay app installed, the page alerts after trying to start
                // GooglePayActivity, and nothing is stored.
                var screen = Do(phone, "tap GPay", "tap Pay by GPay");
                Assert.Contains("alert: Error: GPay is not installed.", screen);
                Assert.Contains("event: activity started GooglePayActivity", screen);
                Assert.Empty(ServerClient(email).Investments);

                GPayApp.Install("SUCCESS");
                // Paid, but the server can't be reached to record it: an alert, not a crash.
                screen = Offline(phone, "tap Close", "tap Pay by GPay");
                Assert.Contains("alert: Error: Connection refused", screen);
                Assert.DoesNotContain("app crashed", screen);
                // Back online, the same payment is recorded, and the request sent to GPay carries
                // am=1000, the instalment amount.
                Assert.Contains("alert: Success: Payment successful.", Do(phone, "tap Close", "tap Pay by GPay"));
                Assert.Contains("am=1000", GPayApp.Requests.Last());
                var plan = ServerClient(email).Investments.Single();
                var first = plan.Deposits[0];
                Assert.Equal(("Active", "Paid", "GPay", 1000m), (plan.Status, first.Status, first.DepositMode, first.Amount));
            }
            finally
            {
                GPayApp.Uninstall();
            }
        }

        [Fact]
        public void J11_MyPlans_FilterAndShowPlan()
        {
            var phone = Flows.NewClient(NewEmail());
            Flows.NewPlanByNeft(phone);
            phone.Send("tap homeMenu");
            // A second plan, Yearly for 2 years at 6,000, gives the filters one plan of each type.
            Flows.NewPlanByNeft(phone, "Yearly", 2, 6000);

            var screen = phone.Send("tap Monthly");
            Assert.Contains("| Monthly | 1,000 |", screen);
            Assert.DoesNotContain("| Yearly |", screen);
            screen = phone.Send("tap Yearly");
            Assert.Contains("| Yearly | 6,000 |", screen);
            Assert.DoesNotContain("| Monthly |", screen);
            screen = phone.Send("tap All");
            Assert.Contains("row 2:", screen);

            // Row 1 of the All list is the Monthly plan: 12,000 credited and 812.50 interest as in
            // J7, repaid a year from today.
            screen = phone.Send("tap row 1");
            Assert.StartsWith("== ShowInvestment", screen);
            Assert.Contains("label: Total Credit Amount:\nlabel: 12,000.00", screen);
            Assert.Contains("label: Return on Credit:\nlabel: 812.50", screen);
            Assert.Contains("label: Return Amount:\nlabel: 12,812.50", screen);
            Assert.Contains("label: Return Date:\nlabel: " + DateTime.Today.AddYears(1).ToString("dd-MMM-yyyy"), screen);
        }

        [Fact]
        public void J12_PayInstalment_MarksDepositRequested()
        {
            var email = NewEmail();
            var phone = Flows.NewClient(email);
            Flows.NewPlanByNeft(phone);

            // The Deposit page lists all 12 instalments; Pay #2 opens payment for the second one,
            // due a month from today.
            var screen = phone.Send("tap Deposit");
            Assert.StartsWith("== AddDeposit", screen);
            Assert.Contains("row 12:", screen);
            screen = phone.Send("tap Pay #2");
            Assert.StartsWith("== PaymentOption", screen);
            Assert.Contains("label: Amount\nlabel: 1,000.00", screen);

            // A cheque payment needs a picked cheque before Submit; the deposit records Cheque,
            // Requested and the action Pick.
            screen = Do(phone, "tap Cheque", "tap Pick Cheque", "tap Submit Cheque");
            Assert.StartsWith("== AddDeposit", screen);
            Assert.Contains("row 2: 1,000 | " + DateTime.Today.AddMonths(1).ToString("dd-MMM-yy") + " | - | Cheque | Requested", screen);
            var second = ServerClient(email).Investments.Single().Deposits[1];
            Assert.Equal(("Requested", "Cheque", "Pick"), (second.Status, second.DepositMode, second.Action));
            // The third instalment is left untouched.
            Assert.Equal("Due", ServerClient(email).Investments.Single().Deposits[2].Status);
        }

        [Fact]
        public void J13_Withdrawal_RequestsUnpaidInterest()
        {
            var email = NewEmail();
            var phone = Flows.NewClient(email);
            Flows.NewPlanByNeft(phone);
            phone.Send("tap homeMenu");

            var screen = phone.Send("tap Withdrawals");
            // Columns are plan | interest earned | paid | balance: one month on 1,000 gives 1000 ×
            // 0.125 / 12 ≈ 10.42, none of it paid yet.
            Assert.Matches("row 1: Monthly-\\d+ \\| 10.42 \\| 0.00 \\| 10.42", screen);
            // Withdraw is refused while KYC is pending, and no withdrawal is stored.
            Assert.Contains("alert: Error: Your KYC Documents are pending.", phone.Send("tap Withdraw"));
            Assert.Empty(ServerClient(email).Investments.Single().Withdrawals);

            Activate(email);
            Flows.SignInAgain(phone, email);
            screen = Do(phone, "tap Withdrawals", "tap Withdraw");
            Assert.StartsWith("== ShowWithdrawal", screen);
            Assert.Contains("row 1: 10.42 | Requested", screen);
            // The Interest Schedule page lists the same 10.42 against today's date.
            Assert.Contains("row 1: " + DateTime.Today.ToString("dd-MMM-yyyy") + " | 10.42", phone.Send("tap Interest Schedule"));
            var withdrawal = ServerClient(email).Investments.Single().Withdrawals.Single();
            // The stored amount is compared after rounding to 2 places, the precision shown on
            // screen, since 1000 × 0.125 / 12 = 10.41666….
            Assert.Equal(("Requested", "Interest", 10.42m), (withdrawal.Status, withdrawal.WithdrawalFor, Math.Round(withdrawal.Amount, 2)));
        }

        [Fact]
        public void J14_EditProfile_InvalidPhoneAlerts_SavesToServer()
        {
            var email = NewEmail();
            var phone = Flows.NewClient(email);

            // The phone number 12345 is refused; the picked gender and date stay in the form for
            // the second save.
            var screen = Do(phone, "tap Profile", "tap Edit Profile", "type Phone 12345", "pick Gender Female", "date DOB 1990-05-17", "tap Save");
            Assert.Contains("alert: Error: Invalid phone number entered.", screen);
            // Nothing reached the server: the phone is still null.
            Assert.Null(ServerClient(email).Phone);

            // Only phone, address and nominee are typed here; Female and 17 May 1990 from the
            // first attempt are saved with them.
            screen = Do(phone, "tap Close", "type Phone 9876543210", "type Address 5 Hill Road", "type Nominee Name Jane", "tap Save");
            Assert.StartsWith("== Profile", screen);
            Assert.Contains("label: Phone\nlabel: 9876543210", screen);
            Assert.Contains("label: Date of Birth\nlabel: 17-May-1990", screen);
            Assert.Contains("label: Address\nlabel: 5 Hill Road", screen);
            var client = ServerClient(email);
            // DOB is compared by .Date only, so any stored time of day is ignored.
            Assert.Equal(("9876543210", "Female", new DateTime(1990, 5, 17), "5 Hill Road", "Jane"),
                (client.Phone, client.Gender, client.DOB.Date, client.Address, client.NomineeName));
        }

        [Fact]
        public void J14_EditProfile_NoBirthDate_Alerts()
        {
            var email = NewEmail();
            var phone = Flows.NewClient(email);

            // As above but with no date picked: the save stays on EditProfile.
            var screen = Do(phone, "tap Profile", "tap Edit Profile", "type Phone 9876543210", "pick Gender Female", "tap Save");
            Assert.StartsWith("== EditProfile", screen);
            Assert.Contains("alert: Error: Invalid date of birth.", screen);
            Assert.Null(ServerClient(email).Phone);
        }

        [Fact]
        public void J15_KycUpload_StoresFileAndFields()
        {
            var email = NewEmail();
            var phone = Flows.NewClient(email);
            var folder = Directory.CreateTempSubdirectory("obvatia").FullName;
            var photo = Path.Combine(folder, "doc.jpg");
            // The five bytes written here must come back unchanged as the stored document's
            // content.
            File.WriteAllBytes(photo, new byte[] { 0xFF, 0xD8, 1, 2, 3 });

            try
            {
                var screen = Do(phone, "tap Profile", "tap Upload PAN Card", "tap Upload");
                // The missing file and the missing number are reported together in one alert.
                Assert.Contains("alert: Error: Select file or Take Picture from Camera. Please enter Pan number.", screen);
                screen = Do(phone, "tap Close", "photo " + photo, "tap Select File", "type PAN Number ABCDE1234F", "tap Upload");
                Assert.StartsWith("== Profile", screen);
                Assert.Contains("label: PAN Card\nlabel: ABCDE1234F\nlabel: Uploaded: True", screen);
                var pan = ServerClient(email).Documents.Single(d => d.Type == "PAN Card");
                Assert.Equal("ABCDE1234F", pan.Number);
                Assert.Equal(File.ReadAllBytes(photo), pan.Content);

                // The bank upload checks account number and bank name; the holder name and IFSC
                // typed here stay for the second attempt.
                screen = Do(phone, "tap Upload Bank Account", "tap Camera", "type Account Holder Name Test User", "type IFSC Code SBIN0000002", "tap Upload");
                Assert.Contains("alert: Error: Please enter Account number. Please enter Bank name.", screen);
                screen = Do(phone, "tap Close", "type Account Number 12345678", "type Bank Name State Bank", "tap Upload");
                Assert.Contains("label: Bank Account\nlabel: Uploaded: True", screen);
                var client = ServerClient(email);
                Assert.Equal(("Test User", "12345678", "State Bank", "SBIN0000002"),
                    (client.BankAccount.AccountHolderName, client.BankAccount.AccountNumber, client.BankAccount.BankName, client.BankAccount.IfscCode));
                Assert.NotNull(client.Documents.Single(d => d.Type == "Bank Account").Content);
            }
            finally
            {
                // PhotoPath is cleared and the folder deleted even when an assertion fails, so
                // later tests pick up no photo.
                Phone.PhotoPath = null;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void J16_Referral_SaveShareAndRequest()
        {
            var referrer = NewEmail();
            var email = NewEmail();
            // The referrer signs up first and signs out; the second client registers on the same
            // phone and reaches Home after OK.
            var phone = Flows.NewClient(referrer);
            phone.Send("tap signout");
            Flows.Register(phone, email);
            phone.Send("tap OK");
            var code = ServerClient(referrer).ClientCode;

            // Opening Referral with the server unreachable shows an alert and does not crash the
            // app.
            var screen = Offline(phone, "tap Referral");
            Assert.Contains("alert: Error: Connection refused", screen);
            Assert.DoesNotContain("app crashed", screen);
            screen = Do(phone, "tap Close", "tap Referral");
            Assert.Contains("label: My Client Code\nlabel: " + ServerClient(email).ClientCode, screen);
            Assert.Contains("event: shared ObvaTia: Hi there!", phone.Send("tap Share"));
            // A code that matches no client is refused; the referrer's own code is accepted and
            // stored as ReferredBy.
            Assert.Contains("alert: Error: Invalid Referral Code.", Do(phone, "type Referred by client code 99999", "tap Save"));
            Assert.Contains("alert: Success: Your referral is successfully updated.", Do(phone, "tap Close", "type Referred by client code " + code, "tap Save"));
            Assert.Equal(code, ServerClient(email).ReferredBy);

            phone.Send("tap Close");
            // The referred client then pays a first plan online; after that, the referrer's
            // Referral page lists the client with a 25.00 benefit in status Created.
            Flows.NewPlan(phone);
            try
            {
                RazorpayCheckout.AnswerPaid = true;
                phone.Send("tap Pay");
            }
            finally
            {
                RazorpayCheckout.AnswerPaid = false;
            }
            phone.Send("tap signout");
            Flows.SignIn(phone, referrer);
            screen = phone.Send("tap Referral");
            Assert.Contains("row 1: " + ServerClient(email).ClientCode + " | Test User | 25.00 | Created", screen);
            // Request moves the benefit's withdrawal to Requested on the server.
            Assert.Contains("alert: Success: Referral benefit is successfully requested.", phone.Send("tap Request"));
            Assert.Equal("Requested", ServerClient(referrer).Referrals.Single().Withdrawal.Status);
        }

        [Fact]
        public void J17_Support_CallsAndOpensWebsite()
        {
            var phone = Flows.NewClient(NewEmail());

            var screen = phone.Send("tap Support");
            // Support shows the company's name and email from the server's record.
            Assert.Contains("label: " + Store.Company.Name, screen);
            Assert.Contains("label: " + Store.Company.Email, screen);
            Assert.Contains("event: dialled " + Store.Company.Phone, phone.Send("tap Call"));
            // The dial also shows up in Apps.DialledNumbers.
            Assert.Equal(Store.Company.Phone, Apps.DialledNumbers.Last());
            screen = phone.Send("tap Website");
            Assert.StartsWith("== Website", screen);
            Assert.Contains("web: http", screen);
        }
    }
}
