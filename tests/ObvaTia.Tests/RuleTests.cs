/*
 * Tests CalculationService, RegexUtilities and RestService directly, without the phone screens.
 * The calculation tests build an Investment and compare every schedule row with hand-worked
 * amounts. The REST test serves fixed replies from a local HttpListener. It points the shared
 * static AppSetting.BASE_URL at that listener and restores it afterwards for the tests that
 * follow.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using ObvaTia.Data;
using ObvaTia.Models;
using ObvaTia.Utilities;
using Xunit;

namespace ObvaTia.Tests
{
    /// <summary>
    /// The rules the jobs rest on, checked on the classes themselves: the plan arithmetic, the
    /// format checks and the error texts RestService makes of a failed reply.
    /// </summary>
    public class RuleTests : PhoneTest
    {
        public RuleTests(ServerFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void Calculation_MonthlyPlan_DepositsEveryMonthAndEarnsOnCapitalSoFar()
        {
            // The fixed UTC date makes the deposit dates exact, and maturity must keep the UTC
            // kind.
            var start = new DateTime(2025, 1, 15, 0, 0, 0, DateTimeKind.Utc);
            var output = new CalculationService(new Investment { InvestmentPlan = "Monthly", InvestmentPeriod = 1, DepositAmount = 1000, YearlyInterestRate = 12, InvestmentDate = start, NomineeName = "Nominee", WithdrawalSchedule = "Yearly" }).Calculate();

            Assert.Equal(Enumerable.Range(0, 12).Select(m => start.AddMonths(m)), output.EarnedInterests.Select(r => r.DepositDate));
            Assert.All(output.EarnedInterests, r => Assert.Equal(1000m, r.DepositAmount));
            // 12% a year is 1% a month on the capital so far. Month k holds 1000·k, so its
            // interest is 10·k: 10, 20 … 120.
            Assert.Equal(Enumerable.Range(1, 12).Select(k => 10m * k), output.EarnedInterests.Select(r => r.InterestAmount));
            // The twelve deposits total 12000 and the interest totals 10·(1+…+12) = 780, giving
            // 12780.
            Assert.Equal(12780m, output.MaturityWithdrawal.Amount);
            Assert.Equal(start.AddYears(1), output.MaturityWithdrawal.MaturityDate);
            Assert.Equal(DateTimeKind.Utc, output.MaturityWithdrawal.MaturityDate.Kind);
            Assert.Equal(12m, output.MaturityWithdrawal.POR);
            Assert.Equal(("Monthly", 1, 1000m, 12m, "Nominee", "Yearly"), (output.InvestmentPlan, output.InvestmentPeriod, output.DepositAmount, output.YearlyInterestRate, output.NomineeName, output.WithdrawalSchedule));
        }

        [Fact]
        public void Calculation_YearlyPlan_DepositsEachYearAndStartsTodayWhenUndated()
        {
            // With no InvestmentDate, the plan starts today. 5000 is paid at months 0 and 12.
            var output = new CalculationService(new Investment { InvestmentPlan = "Yearly", InvestmentPeriod = 2, DepositAmount = 5000, YearlyInterestRate = 12 }).Calculate();

            Assert.Equal(24, output.EarnedInterests.Count);
            Assert.Equal(Enumerable.Range(0, 24).Select(m => m % 12 == 0 ? 5000m : 0m), output.EarnedInterests.Select(r => r.DepositAmount));
            // 1% a month on 5000 gives 50 in the first year; on 10000 it gives 100 in the second.
            Assert.Equal(Enumerable.Range(0, 24).Select(m => m < 12 ? 50m : 100m), output.EarnedInterests.Select(r => r.InterestAmount));
            // The capital is 10000 and the interest is 12·50 + 12·100 = 1800, giving 11800.
            Assert.Equal(11800m, output.MaturityWithdrawal.Amount);
            Assert.Equal(DateTime.Today, output.EarnedInterests[0].DepositDate);
            // Maturity is the local start date plus two years, converted to UTC.
            Assert.Equal(DateTime.Today.AddYears(2).ToUniversalTime(), output.MaturityWithdrawal.MaturityDate);
        }

        [Fact]
        public void Calculation_InterestSchedule_HoldsOnlyMonthsUpToNow()
        {
            // Starting two months and a day back, months 0, 1 and 2 have begun and month 3 has
            // not.
            var start = DateTime.UtcNow.AddMonths(-2).AddDays(-1);
            var plan = new Investment { InvestmentPlan = "Monthly", InvestmentPeriod = 1, DepositAmount = 1000, YearlyInterestRate = 12, InvestmentDate = start };

            var schedule = new CalculationService(plan).GetInterestSchedule();

            Assert.Equal(new[] { start, start.AddMonths(1), start.AddMonths(2) }, schedule.Items.Select(i => i.Date));
            Assert.Equal(new[] { 10m, 20m, 30m }, schedule.Items.Select(i => i.Amount));
            // The interest is 10 + 20 + 30 = 60, on capital of 1000, 2000 and 3000.
            Assert.Equal(60m, schedule.AccumulatedInterest);

            // A start date in the future has no month up to now, so the schedule is empty and the
            // total is zero.
            plan.InvestmentDate = DateTime.UtcNow.AddDays(1);
            var future = new CalculationService(plan).GetInterestSchedule();
            Assert.Empty(future.Items);
            Assert.Equal(0m, future.AccumulatedInterest);
        }

        /// <summary>
        /// Null and blank text must give false, not throw. The accepted phone row shows that
        /// spaces, a dash and a + prefix may surround the number.
        /// </summary>
        [Theory]
        [InlineData("email", "a.b@mail.co.in", true)]
        [InlineData("email", "user.test.example", false)]
        [InlineData("email", "user@test", false)]
        [InlineData("email", "us er@test.example", false)]
        [InlineData("email", "a@b@test.example", false)]
        [InlineData("email", "  ", false)]
        [InlineData("email", null, false)]
        [InlineData("phone", "9876543210", true)]
        [InlineData("phone", "+91 98765-43210", true)]
        [InlineData("phone", "987654321", false)]
        [InlineData("phone", "9876543210123", false)]
        [InlineData("phone", "98765abcde", false)]
        [InlineData("phone", "", false)]
        [InlineData("phone", null, false)]
        public void Regex_EmailAndPhone_AcceptOnlyWellFormedText(string kind, string text, bool valid)
        {
            Assert.Equal(valid, kind == "email" ? RegexUtilities.IsValidEmail(text) : RegexUtilities.IsValidPhone(text));
        }

        /// <summary>
        /// A JSON body's error value becomes the message. A plain body under 403 becomes a fixed
        /// "server down" text. An empty body under 500 gives an empty message.
        /// </summary>
        [Theory]
        [InlineData(400, "{\"error\":\"Client not found.\"}", "Client not found.")]
        [InlineData(403, "Forbidden", "Server is down! Please try after sometime.")]
        [InlineData(500, "", "")]
        public async Task RestService_FailedReply_ThrowsTheMessageItsBodyGives(int status, string body, string message)
        {
            // ClosedPort finds a port that is free at that moment, and the listener then binds it.
            var port = ClosedPort();
            using var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var reply = Task.Run(async () =>
            {
                // Exactly two requests are answered, one for each call below; awaiting reply
                // confirms both arrived.
                for (var i = 0; i < 2; i++)
                {
                    var context = await listener.GetContextAsync();
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.StatusCode = status;
                    await context.Response.OutputStream.WriteAsync(bytes);
                    context.Response.Close();
                }
            });
            // BASE_URL is static and shared by all tests, so it is saved here and restored in
            // finally, even when an assertion fails.
            var server = AppSetting.BASE_URL;
            AppSetting.BASE_URL = "http://127.0.0.1:" + port;
            try
            {
                var error = await Assert.ThrowsAnyAsync<Exception>(() => new RestService().GetCompanyAsync());
                Assert.Equal(message, error.Message);
                // An admin's update (here a deposit's) fails the same way, so its page stays and alerts.
                error = await Assert.ThrowsAnyAsync<Exception>(() => new RestService().UpdateDeposit(new UpdateDepositRequest()));
                Assert.Equal(message, error.Message);
                await reply;
            }
            finally
            {
                AppSetting.BASE_URL = server;
            }
        }
    }
}
