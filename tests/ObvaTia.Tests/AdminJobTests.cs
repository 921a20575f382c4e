/*
 * Checks each admin page on a phone signed in by Admin, after the clients' state has been built
 * through RestService calls made the way the client pages make them. NewClient registers,
 * RequestPlan asks for a one-year plan paid by NEFT, Approve pays its first deposit and activates
 * it, and RequestInterest asks, through AddWithdrawal, for the plan's AccumulatedInterest from its
 * own CalculationService schedule. An admin RestService from AdminRest does steps that must be
 * done before the phone looks, such as paying or rejecting a withdrawal. Row returns 0 when no row
 * holds the text. Results are checked both in the screen text and in the stored client.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ObvaTia.Data;
using ObvaTia.Models;
using StandIn;
using Xunit;

namespace ObvaTia.Tests
{
    /// <summary>
    /// The admin jobs J18 to J26, driven on the phone; the clients' side is set up through the app's own RestService.
    /// </summary>
    public class AdminJobTests : PhoneTest
    {
        /// <summary>
        /// NewClient registers every client with this one password; J21 and J25 sign those clients
        /// in again with it.
        /// </summary>
        private const string Password = "Secret@1";

        public AdminJobTests(ServerFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void J18_AdminHome_TilesOpenTheirPages()
        {
            var phone = Admin();
            // A tile's label can differ from the page it opens (Plans opens AdminInvestments,
            // Calculator opens Calculate); back must return to AdminHome before the next tile is
            // tapped.
            foreach (var (tile, page) in new[] { ("Clients", "AdminClients"), ("Plans", "AdminInvestments"), ("Credit Requests", "AdminDepositRequest"),
                ("Withdrawal Requests", "AdminWithdrawalRequest"), ("Setting", "AdminSetting"), ("Maturity", "AdminMaturityRequest"),
                ("Referral", "AdminReferralRequest"), ("Calculator", "Calculate") })
            {
                Assert.StartsWith("== " + page + ":", phone.Send("tap " + tile));
                Assert.StartsWith("== AdminHome", phone.Send("back"));
            }
        }

        [Fact]
        public async Task J19_Clients_CallEditActivateAndShowDoc()
        {
            var (client, email) = await NewClient("J19 Client");
            var me = await client.GetClientAsync();
            // Phone and date of birth are set through the client's own profile call, so the
            // admin's list has a number to dial.
            me.Phone = "9876501234";
            me.DOB = new DateTime(1990, 1, 2);
            await client.UpdateProfile(me);
            var pan = (await client.GetClientAsync()).Documents.Single(d => d.Type == "PAN Card");
            pan.Number = "ABCDE1234F";
            // UpdateDocument takes a MediaFile built on a path, so a three-byte temp file is used
            // as the photo and is deleted once the upload has returned.
            var photo = Path.GetTempFileName();
            File.WriteAllBytes(photo, new byte[] { 1, 2, 3 });
            await client.UpdateDocument(pan, new Plugin.Media.Abstractions.MediaFile(photo));
            File.Delete(photo);
            var phone = Admin();

            var screen = phone.Send("tap Clients");
            // Row finds the client's place in the list; the Call button on that row dials the
            // phone number saved above.
            Assert.Contains("event: dialled 9876501234", phone.Send("tap Call #" + Row(screen, "J19 Client")));
            Assert.Contains("label: ABCDE1234F", Do(phone, "tap J19 Client"));
            // Saving returns to AdminProfile, which shows the new status, and the server copy
            // holds both changed values.
            screen = Do(phone, "tap Edit Profile", "pick Gender Female", "pick AccountStatus Active", "tap Save");
            Assert.StartsWith("== AdminProfile", screen);
            Assert.Contains("label: Active", screen);
            Assert.Equal("Active", ServerClient(email).AccountStatus);
            Assert.Equal("Female", ServerClient(email).Gender);
            screen = phone.Send("tap Show PAN Card");
            Assert.StartsWith("== AdminShowDoc", screen);
            Assert.Contains(": ABCDE1234F", screen);
        }

        [Fact]
        public async Task J20_Plans_FilterOpenDepositsAndWithdrawals()
        {
            var (client, email) = await NewClient("J20 Client");
            var monthly = await RequestPlan(client, "Monthly", 1000);
            var yearly = await RequestPlan(client, "Yearly", 2000);
            // Only the monthly plan is approved, so the yearly one stays Requested for the check
            // below.
            var admin = await AdminRest();
            await Approve(admin, email, monthly);
            await RequestInterest(client, monthly);
            await client.AddWithdrawal(monthly._id, new AddWithdrawalRequest { amount = 7, withdrawalFor = "Interest", status = "Requested" });
            await client.AddWithdrawal(monthly._id, new AddWithdrawalRequest { amount = 9, withdrawalFor = "Interest", status = "Requested" });
            var stored = ServerClient(email);
            var ids = stored.Investments.Single(o => o._id == monthly._id).Withdrawals.Select(o => o._id).ToList();
            // With the interest request above, ids[0] is that request, ids[1] the 7 and ids[2] the
            // 9; paying ids[1] in cash and rejecting ids[2] leaves one withdrawal of each status.
            await admin.UpdateWithdrawal(new UpdateWithdrawalRequest { client_id = stored._id, investment_id = monthly._id, withdrawal_id = ids[1], status = "Paid", withdrawalMode = "Cash" });
            await admin.UpdateWithdrawal(new UpdateWithdrawalRequest { client_id = stored._id, investment_id = monthly._id, withdrawal_id = ids[2], status = "Rejected" });
            var phone = Admin("tap Plans");

            var screen = phone.Send("tap Monthly");
            Assert.Contains(monthly.Name, screen);
            Assert.DoesNotContain(yearly.Name, screen);
            screen = phone.Send("tap Yearly");
            Assert.Contains(yearly.Name, screen);
            Assert.DoesNotContain(monthly.Name, screen);
            // The monthly plan's row number is read from the All list so that row's Deposits and
            // Withdrawals buttons can be tapped after going back.
            var row = Row(phone.Send("tap All"), monthly.Name);
            Assert.Contains("label: Requested", Do(phone, "tap " + yearly.Name));
            screen = Do(phone, "back", "tap Deposits #" + row);
            Assert.StartsWith("== AdminShowDeposit", screen);
            // Of the monthly plan's 12 deposits only the first was approved: 1 paid, 11 remaining.
            Assert.Contains("label: 1\nlabel: Paid\nlabel: 11\nlabel: Remaining", screen);
            screen = Do(phone, "back", "tap Withdrawals #" + row);
            Assert.StartsWith("== AdminShowWithdrawal", screen);
            Assert.Contains("tappable: [1 Paid]\nlabel: 1\nlabel: Requested\ntappable: [1 Rejected]", screen);
            screen = phone.Send("tap Paid");
            Assert.StartsWith("== AdminShowPaid", screen);
            // Only the 7 paid in cash is listed here; the 9 shows only among the rejected.
            Assert.Contains("label: 7.00\nlabel: Total Paid", screen);
            Assert.Contains("row 1: 7.00 | Cash | Paid", screen);
            Assert.DoesNotContain("row 2", screen);
            screen = Do(phone, "back", "tap Rejected");
            Assert.StartsWith("== AdminShowRejected", screen);
            Assert.Contains("row 1: 9.00 | Rejected", screen);
            Assert.DoesNotContain("row 2", screen);
        }

        [Fact]
        public async Task J21_CancelPlan_PaysSettlementAndCancels()
        {
            var (client, email) = await NewClient("J21 Client");
            var plan = await RequestPlan(client, "Yearly", 5000);
            await Approve(await AdminRest(), email, plan);
            var phone = Admin("tap Plans", "tap J21 Client", "tap Cancel Plan");

            // A settlement below the interest the plan has earned so far (52.08).
            var screen = Do(phone, "type enter settlement amount 40", "tap NEFT", "type enter reference UTR21", "tap Pay");
            // Paying returns to the plan list, where the plan's row now ends with Cancelled.
            Assert.StartsWith("== AdminInvestments", screen);
            Assert.Matches(plan.Name + " \\|.*\\| Cancelled", screen);
            // The settlement is stored as one Paid withdrawal marked Cancellation, with the
            // amount, mode and reference typed on the page.
            var stored = ServerClient(email).Investments.Single();
            var payout = stored.Withdrawals.Single();
            Assert.Equal(("Cancelled", "Cancellation", "Paid", 40m, "NEFT", "UTR21"),
                (stored.Status, payout.WithdrawalFor, payout.Status, payout.Amount, payout.WithdrawalMode, payout.Reference));
            // The client's Withdrawals: a cancelled plan has no balance, so no Withdraw.
            var clientPhone = new DeviceDriver();
            Flows.SignIn(clientPhone, email, Password);
            // With the 12.5 % rate that J7 shows, one month on 5,000 earns 5000 × 0.125 / 12 ≈
            // 52.08, of which 40.00 was paid.
            Assert.Contains("row 1: " + plan.Name + " | 52.08 | 40.00 | 0.00\n", clientPhone.Send("tap Withdrawals"));
        }

        [Fact]
        public async Task J22_CreditRequests_ApproveActivatesRejectRejects()
        {
            var (approved, approvedEmail) = await NewClient("J22 Approved");
            var (rejected, rejectedEmail) = await NewClient("J22 Rejected");
            var plan = await RequestPlan(approved, "Monthly", 1000);
            await RequestPlan(rejected, "Yearly", 2000);
            // J22 Approved's first deposit carries reference UTR1000 and J22 Rejected's UTR2000;
            // neither is approved beforehand, so both wait in Credit Requests.
            var phone = Admin("tap Credit Requests");

            Assert.Contains("label: UTR1000", phone.Send("tap J22 Approved"));
            Assert.DoesNotContain("J22 Approved", phone.Send("tap Approve"));
            Do(phone, "tap J22 Rejected", "tap Reject");
            var first = ServerClient(approvedEmail).Investments.Single();
            // Approving a first deposit activates its plan; rejecting one rejects both the deposit
            // and the plan.
            Assert.Equal(("Active", "Paid"), (first.Status, first.Deposits[0].Status));
            var other = ServerClient(rejectedEmail).Investments.Single();
            Assert.Equal(("Rejected", "Rejected"), (other.Status, other.Deposits[0].Status));

            // An instalment of an active plan: rejecting it leaves the plan Active.
            await approved.AddDeposit(new AddDepositRequest { investment_id = plan._id, deposit_id = plan.Deposits[1]._id, amount = 1000, status = "Requested", depositMode = "NEFT", reference = "UTR2" });
            // The second instalment is now the client's only request; rejecting it changes only
            // that deposit.
            Do(phone, "back", "tap Credit Requests", "tap J22 Approved", "tap Reject");
            Assert.Equal(("Active", "Rejected"), (first.Status, first.Deposits[1].Status));
        }

        [Fact]
        public async Task J23_WithdrawalRequests_RejectThenPayOnlyWithMode()
        {
            var (client, email) = await NewClient("J23 Client");
            var plan = await RequestPlan(client, "Yearly", 5000);
            var admin = await AdminRest();
            await Approve(admin, email, plan);
            await RequestInterest(client, plan);
            // The first interest request is rejected from its detail page with no mode chosen.
            var phone = Admin("tap Withdrawal Requests", "tap J23 Client", "tap Reject");
            var withdrawals = ServerClient(email).Investments.Single().Withdrawals;
            Assert.Equal("Rejected", withdrawals.Single().Status);

            await RequestInterest(client, plan);
            // A second interest request for the same plan becomes withdrawals[1]; Approve with no
            // payment mode chosen is refused with an alert, and the request stays Requested.
            var screen = Do(phone, "back", "tap Withdrawal Requests", "tap J23 Client", "tap Approve");
            Assert.Contains("alert: Error: Withdrawal Mode cannot be empty.", screen);
            Assert.Equal("Requested", withdrawals[1].Status);
            // After the alert is closed, choosing NEFT and typing a reference lets Approve go
            // through and return to the request list.
            Assert.StartsWith("== AdminWithdrawalRequest", Do(phone, "tap Close", "tap NEFT", "type enter reference UTR23", "tap Approve"));
            Assert.Equal(("Paid", "NEFT", "UTR23"), (withdrawals[1].Status, withdrawals[1].WithdrawalMode, withdrawals[1].Reference));
        }

        [Fact]
        public async Task J24_Maturity_ListsMaturedPlanAndPaysBalance()
        {
            var (client, email) = await NewClient("J24 Client");
            var matured = await RequestPlan(client, "Yearly", 3000);
            var running = await RequestPlan(client, "Monthly", 1000);
            var admin = await AdminRest();
            // Both plans are active; only the yearly one has its start moved back more than a full
            // year, so only it should appear under Maturity.
            await Approve(admin, email, matured);
            await Approve(admin, email, running);
            // The app offers no way to start a plan in the past: its start date is moved back on the server.
            var stored = ServerClient(email).Investments.Single(i => i._id == matured._id);
            stored.InvestmentDate = DateTime.UtcNow.Date.AddYears(-1).AddDays(-3);
            // A rejected interest request, never paid, leaves the balance as it is.
            await RequestInterest(client, matured);
            // stored.Withdrawals.Single() is the interest request just made, the plan's only
            // withdrawal so far.
            await admin.UpdateWithdrawal(new UpdateWithdrawalRequest { client_id = ServerClient(email)._id, investment_id = matured._id, withdrawal_id = stored.Withdrawals.Single()._id, status = "Rejected" });
            var phone = Admin();

            var screen = phone.Send("tap Maturity");
            Assert.Contains(matured.Name, screen);
            Assert.DoesNotContain(running.Name, screen);
            // The balance is 3,000 deposited plus a year's interest at 12.5 %: 3000 + 3000 × 0.125
            // = 3,375; the rejected request took nothing off.
            Assert.Contains("label: Balance Amount\nlabel: 3,375", phone.Send("tap " + matured.Name));
            Assert.DoesNotContain(matured.Name, Do(phone, "tap Cheque", "type enter reference CHQ24", "tap Pay"));
            // The payout comes last, after the rejected interest request; it closes the plan and
            // carries the whole balance.
            var payout = stored.Withdrawals.Last();
            Assert.Equal(("Closed", "Maturity", "Paid", 3375m, "Cheque", "CHQ24"),
                (stored.Status, payout.WithdrawalFor, payout.Status, payout.Amount, payout.WithdrawalMode, payout.Reference));
        }

        [Fact]
        public async Task J25_ReferralPayouts_PayWithModeOrReject()
        {
            var (referrer, referrerEmail) = await NewClient("J25 Referrer");
            var code = (await referrer.GetClientAsync()).ClientCode;
            var admin = await AdminRest();
            // Each friend registers, sets the referrer's client code through UpdateReferredBy and
            // gets a monthly plan approved; the referrer then has one referral for each of them.
            foreach (var name in new[] { "J25 Paid", "J25 Rejected" })
            {
                var (friend, email) = await NewClient(name);
                await friend.UpdateReferredBy(code, email);
                await Approve(admin, email, await RequestPlan(friend, "Monthly", 1000));
            }
            // The referrer signs in again and requests both benefits, as ManageReferral does.
            await referrer.ClientLoginAsync(referrerEmail, Password);
            var me = await referrer.GetClientAsync();
            foreach (var referral in me.Referrals)
            {
                // Each benefit is requested with an empty mode and reference; the admin fills
                // those in when paying.
                await referrer.UpdateReferral(new UpdateReferralRequest { client_id = me._id, referral_id = referral._id, status = "Requested", withdrawalMode = "", reference = "" });
            }
            var phone = Admin("tap Referral");

            Assert.Contains("label: 25", phone.Send("tap J25 Paid"));
            // Paying needs a mode and a reference, here GPay and UPI25; the list then shows the
            // row as Paid.
            Assert.Contains("J25 Paid | 25 | Paid", Do(phone, "tap GPay", "type enter reference UPI25", "tap Pay"));
            Assert.Contains("J25 Rejected | 25 | Rejected", Do(phone, "tap J25 Rejected", "tap Reject"));
            // The dictionary is keyed by referral name, which is the friend's name; the two names
            // differ, so ToDictionary meets no duplicate key.
            var benefits = ServerClient(referrerEmail).Referrals.ToDictionary(r => r.Name, r => r.Withdrawal);
            Assert.Equal(("Paid", "GPay", "UPI25"), (benefits["J25 Paid"].Status, benefits["J25 Paid"].WithdrawalMode, benefits["J25 Paid"].Reference));
            Assert.Equal("Rejected", benefits["J25 Rejected"].Status);
        }

        [Fact]
        public void J26_Settings_RejectsInvalidThenSaves()
        {
            // The seeded company is kept so the finally block can put it back even when an
            // assertion fails.
            var original = Store.Company;
            try
            {
                var phone = Admin("tap Setting");
                // Both faults come back in the one alert and nothing is saved: Store.Company still
                // holds the very same object.
                var screen = Do(phone, "type Email not-an-email", "type Fixed Profit Percent -1", "tap Save");
                Assert.Contains("Invalid email entered.", screen);
                Assert.Contains("FPP cannot be negative.", screen);
                Assert.Same(original, Store.Company);

                // The Fixed Profit Percent field is stored as YearlyInterestRate; the company name
                // is not typed and must come through unchanged.
                screen = Do(phone, "tap Close", "type Email desk@j26.test", "type Fixed Profit Percent 13", "type City Mumbai",
                    "type Bank Name J26 Bank", "type GPay UPI j26@okbank", "tap Save");
                Assert.StartsWith("== AdminHome", screen);
                var saved = Store.Company;
                Assert.Equal(("desk@j26.test", 13m, "Mumbai", "J26 Bank", "j26@okbank", original.Name),
                    (saved.Email, saved.YearlyInterestRate, saved.City, saved.BankName, saved.Gpay_id, saved.Name));
            }
            finally
            {
                // Other jobs read the seeded company (e.g. its rate): put it back on the server.
                Store.Company = original;
            }
        }

        /// <summary>The phone, signed in as the admin, after the given lines.</summary>
        private DeviceDriver Admin(params string[] lines)
        {
            var phone = new DeviceDriver();
            // Email, password and Login come first, then the given lines; the screen Do returns is
            // dropped, and the phone is handed back on whatever page the lines end on.
            Do(phone, new[] { "type Email " + AdminEmail, "type Password " + AdminPassword, "tap Login" }.Concat(lines).ToArray());
            return phone;
        }

        /// <summary>The 1-based number of the first list row showing text (for a row's own buttons, "tap Call #n").</summary>
        private static int Row(string screen, string text) =>
            screen.Split('\n').Where(l => l.StartsWith("row ")).ToList().FindIndex(l => l.Contains(text)) + 1;

        private async Task<RestService> AdminRest()
        {
            var admin = new RestService();
            // A separate RestService signed in as the admin, for the admin calls the tests make
            // without the phone.
            await admin.ClientLoginAsync(AdminEmail, AdminPassword);
            return admin;
        }

        /// <summary>A newly registered client, signed in through its own RestService.</summary>
        private static async Task<(RestService, string)> NewClient(string name)
        {
            var email = NewEmail();
            var client = new RestService();
            await client.RegisterClientAsync(name, email, Password, Password);
            return (client, email);
        }

        /// <summary>A one-year plan as PayInvestment builds it, paid by NEFT as PaymentOption sends it: Requested.</summary>
        private static async Task<Investment> RequestPlan(RestService client, string plan, decimal amount)
        {
            // The rate is the company's current YearlyInterestRate as the client reads it, so the
            // plans follow whatever rate the server holds.
            var rate = (await client.GetCompanyAsync()).YearlyInterestRate.Value;
            // CalculationService builds the month-by-month schedule; only months with a deposit
            // become deposits, so a Monthly plan gets 12 and a Yearly plan 1.
            var output = new CalculationService(new Investment { InvestmentPlan = plan, InvestmentPeriod = 1, DepositAmount = amount, YearlyInterestRate = rate }).Calculate();
            var request = new AddInvestmentRequest
            {
                depositAmount = output.DepositAmount,
                investmentPlan = output.InvestmentPlan,
                investmentPeriod = output.InvestmentPeriod,
                investmentDate = DateTime.Today,
                yearlyInterestRate = output.YearlyInterestRate,
                status = "Requested",
                deposits = output.EarnedInterests.Where(o => o.DepositAmount != 0).Select(o => new AddDepositRequest { amount = o.DepositAmount, dueDate = o.DepositDate, status = "Due" }).ToList()
            };
            // The first deposit is the one paid now: Requested, by NEFT, with reference "UTR" plus
            // the amount (UTR1000 for 1000, which J22 looks for on screen); the rest stay Due.
            var first = request.deposits[0];
            first.depositDate = DateTime.Now;
            first.status = "Requested";
            first.depositMode = "NEFT";
            first.reference = "UTR" + amount;
            await client.AddInvestment(request);
            // The new plan is read back from the server as the client's last investment, which
            // gives it the _id and deposit ids that Approve and RequestInterest use.
            return (await client.GetClientAsync()).Investments.Last();
        }

        /// <summary>The admin approves the plan's first deposit (as AdminApproveDeposit does) and activates the account (as AdminEditProfile does).</summary>
        private async Task Approve(RestService admin, string email, Investment plan)
        {
            // The client record is found by email in the admin's list, which supplies the _id the
            // update calls need.
            var client = (await admin.GetClientsAsync()).Single(c => c.Email == email);
            // Paying the first deposit with investmentStatus Active turns the plan Active; the
            // account status is then set to Active through the admin's profile update.
            await admin.UpdateDeposit(new UpdateDepositRequest { client_id = client._id, investment_id = plan._id, deposit_id = plan.Deposits[0]._id, status = "Paid", investmentStatus = "Active" });
            client.AccountStatus = "Active";
            await admin.UpdateProfileByAdmin(client, AdminEmail);
        }

        /// <summary>The client requests the plan's interest so far, as the Withdrawals page does.</summary>
        private static Task RequestInterest(RestService client, Investment plan) =>
            client.AddWithdrawal(plan._id, new AddWithdrawalRequest { amount = new CalculationService(plan).GetInterestSchedule().AccumulatedInterest, withdrawalFor = "Interest", status = "Requested" });
    }
}
