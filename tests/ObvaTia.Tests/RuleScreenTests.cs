using System;
using System.Linq;
using System.Windows.Input;
using ObvaTia.Droid;
using StandIn;
using Xunit;

namespace ObvaTia.Tests
{
    /// <summary>
    /// The view models' checks and the payment callbacks, on the device: the branches the job
    /// tests do not take.
    /// </summary>
    public class RuleScreenTests : PhoneTest
    {
        public RuleScreenTests(ServerFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// Each row shows only the first failed check. Row one has a blank name and a malformed
        /// email but expects only the email message. Row four has a name but no email and gets the
        /// email message.
        /// </summary>
        [Theory]
        [InlineData("", "user.test.example", "pw", "Invalid email entered. ")]
        [InlineData("", "new", "pw", "Name cannot be empty. ")]
        [InlineData("Tester", "new", "", "Password cannot be empty. ")]
        [InlineData("Tester", "", "pw", "Email cannot be empty. ")]
        public void Register_BlankField_KeepsButtonOffAndCommandStopsAtFirstCheck(string name, string email, string password, string message)
        {
            var phone = new DeviceDriver();
            // "new" is replaced by a unique address, so a row can never find a client left by
            // another test.
            email = email == "new" ? NewEmail() : email;
            var screen = Do(phone, "tap Register", "type Name " + name, "type Email " + email, "type Password " + password, "type Confirm Password " + password);
            // The form keeps the button disabled, so a tap can't reach the command; the command is
            // run directly below.
            Assert.Contains("button: [Register] (disabled)", screen);

            // The command checks again when run, email before name.
            screen = OnUi(phone, () =>
            {
                // The command is found by reflection. If the view model has no RegisterCommand
                // property, GetProperty returns null and the test fails with an exception instead
                // of an assertion.
                var vm = phone.CurrentPage.BindingContext;
                ((ICommand)vm.GetType().GetProperty("RegisterCommand").GetValue(vm)).Execute(null);
            });

            Assert.Contains("alert: Error: " + message + " [Close]", screen);
            // For every row the store has no client under the typed email, so the command stopped
            // before the server.
            Assert.Null(ServerClient(email));
        }

        [Fact]
        public void Reset_BadEmailShortOtpAndMismatch_AreStoppedBeforeTheServer()
        {
            var phone = new DeviceDriver();

            // An address with no @ is rejected on the phone before any OTP is requested.
            var screen = Do(phone, "tap Forgot Password", "type Email admin.test.example", "tap Send OTP");
            Assert.Contains("alert: Error: Invalid email-id entered.  [Close]", screen);
            // The admin email is valid, so the server sends an OTP. "tap Ok" closes that alert,
            // and a five-digit OTP leaves the reset button disabled.
            screen = Do(phone, "tap Close", "type Email " + AdminEmail, "tap Send OTP", "tap Ok", "type OTP 12345");
            Assert.Contains("button: [Reset Password] (disabled)", screen);
            screen = Do(phone, "type New Password changed1", "tap Reset Password");
            Assert.Contains("alert: Error: Invalid Otp entered.  [Close]", screen);
            // LastOtp takes the newest OTP the server printed for this address, so the OTP is now
            // right and only the mismatched confirm password fails.
            screen = Do(phone, "tap Close", "type OTP " + LastOtp(AdminEmail), "type Confirm Password changed2", "tap Reset Password");
            Assert.Contains("alert: Error: Password does not match with confirm password.  [Close]", screen);

            // The admin password still matches, which shows none of these steps changed it. Other
            // tests sign in with AdminPassword.
            Assert.True(Store.CheckPassword(ServerClient(AdminEmail), AdminPassword));
        }

        /// <summary>
        /// In every failing row, each broken limit is listed in one alert, with amount messages
        /// before period messages. The null rows sit on the bounds (50 years; 500 monthly, 5000
        /// yearly) and must pass.
        /// </summary>
        [Theory]
        [InlineData("Calculator", "Monthly", "0", "", "Amount cannot be empty. Credit Period should be greater than zero. ")]
        [InlineData("Calculator", "Monthly", "51", "500", "Credit Period cannot be more than 50 years. ")]
        [InlineData("Calculator", "Yearly", "50", "5000", null)]
        [InlineData("New Plan", "Monthly", "", "499", "Monthly plan cannot be less than 500. Credit Period cannot be empty. ")]
        [InlineData("New Plan", "Yearly", "0", "4999", "Yearly plan cannot be less than 5000. Credit Period should be greater than zero. ")]
        [InlineData("New Plan", "Yearly", "51", "", "Amount cannot be empty. Credit Period cannot be more than 50 years. ")]
        [InlineData("New Plan", "Monthly", "50", "500", null)]
        public void PlanForms_ListEveryBrokenLimitAndAcceptTheBounds(string tile, string plan, string period, string amount, string message)
        {
            var phone = new DeviceDriver();
            SignUp(phone);

            var screen = Do(phone, "tap " + tile, "tap " + plan, "type Period in years " + period, "type Instalment amount " + amount, "tap Calculate");

            if (message == null)
            {
                // A passing form leaves Calculator on CalculationResult and New Plan on
                // PayInvestment.
                Assert.StartsWith(tile == "Calculator" ? "== CalculationResult" : "== PayInvestment", screen);
            }
            else
            {
                // The match stops after "[Close", so only the message and the start of the button
                // text are pinned.
                Assert.Contains("alert: Error: " + message + " [Close", screen);
            }
        }

        /// <summary>
        /// The line is the single step between Edit and Save. "type Name" with no text clears the
        /// name. "screen" changes nothing, so the registered blank phone is what fails. Only the
        /// first failure is shown.
        /// </summary>
        [Theory]
        [InlineData("type Name", "Name cannot be empty. ")]
        [InlineData("type Email user.test.example", "Invalid email entered. ")]
        [InlineData("screen", "Phone cannot be empty. ")]
        [InlineData("type Phone 9876543210", "Gender cannot be empty. ")]
        public void EditProfile_FirstMissingOrBadField_IsShownAndNothingSaved(string line, string message)
        {
            var phone = new DeviceDriver();
            var email = SignUp(phone);

            var screen = Do(phone, "tap Edit", line, "tap Save");

            Assert.Contains("alert: Error: " + message + " [Close]", screen);
            // SignUp registered the name Tester and no phone, and the server still holds exactly
            // that.
            Assert.Equal(("Tester", null), (ServerClient(email).Name, ServerClient(email).Phone));
        }

        [Fact]
        public void AdminSetting_BlankFields_AreAllListedAndNothingSaved()
        {
            var phone = new DeviceDriver();
            // UpdatedOn is read first, so an unchanged value at the end proves no save happened.
            var saved = Store.Company.UpdatedOn;
            Do(phone, "type Email " + AdminEmail, "type Password " + AdminPassword, "tap Login", "tap Setting");

            // Each "type" with no text clears that field before Save.
            var screen = Do(phone, "type Email", "type Phone", "type Landline", "type GPay UPI", "type Address", "type City", "type State", "type Pin Code",
                "type Account Name", "type Account Number", "type Bank Name", "type Bank Branch", "type Bank IFSC", "tap Save");

            // Unlike register and profile, this form lists every failure. An empty email or phone
            // gets both its empty and its invalid message.
            Assert.Contains("alert: Error: Email cannot be empty. Invalid email entered. Phone cannot be empty. Invalid phone number entered. "
                + "Landline cannot be empty. GPay UPI cannot be empty. Address cannot be empty. City cannot be empty. State cannot be empty. "
                + "Pin code cannot be empty. Account name cannot be empty. Account number cannot be empty. Bank name cannot be empty. "
                + "Bank Branch cannot be empty. IFSC Code cannot be empty.  [Close]", screen);
            Assert.Equal(saved, Store.Company.UpdatedOn);
        }

        [Theory]
        [InlineData("Bank Account", "Select file or Take Picture from Camera. Please enter Account Holder name. Please enter Account number. Please enter Bank name. Please enter Ifsc Code. ")]
        [InlineData("Aadhar Card", "Select file or Take Picture from Camera. Please enter Adhar number. ")]
        public void UploadDoc_NothingEntered_ListsEachMissingItemAndUploadsNothing(string document, string message)
        {
            var phone = new DeviceDriver();
            var email = SignUp(phone);

            // Opens the upload page for this document type from Profile and taps Upload with no
            // file and no fields.
            var screen = Do(phone, "tap Profile", "tap Upload " + document, "tap Upload");

            Assert.Contains("alert: Error: " + message + " [Close]", screen);
            // Single needs exactly one document entry of this type on the client; it must still be
            // marked not uploaded.
            Assert.False(ServerClient(email).Documents.Single(d => d.Type == document).Uploaded);
        }

        [Fact]
        public void Payment_CallbacksOffThePaymentPage_RecordNothing()
        {
            var phone = new DeviceDriver();
            // The cast gives access to the payment callbacks the platform itself would call on the
            // activity.
            var activity = (MainActivity)phone.Activity;

            // On Login the main page is no TabbedPage, so the way to the payment page fails.
            var screen = OnUi(phone, () => activity.OnPaymentSuccess("pay_t3", null));
            Assert.Contains("alert: Error: Payment Gateway is down. Please try after sometime. [OK]", screen);
            phone.Send("tap OK");
            // After registering, the phone is on Home, which is a tabbed page but has no payment
            // page open.
            var email = SignUp(phone);
            screen = OnUi(phone, () => activity.OnPaymentSuccess("pay_t3", null));

            Assert.StartsWith("== Home", screen);
            Assert.DoesNotContain("alert:", screen);
            // The success callback changed nothing: no alert, still on Home and no investment
            // stored.
            Assert.Empty(ServerClient(email).Investments);
        }

        [Fact]
        public void Payment_InstalmentCallbacks_RecordItOnlineOnlyOnSuccess()
        {
            var phone = new DeviceDriver();
            var activity = (MainActivity)phone.Activity;
            var email = SignUp(phone);
            // Takes the default plan, pays the first instalment by NEFT, then opens Deposit and
            // taps Pay on row 2, ending on PaymentOption for the second instalment.
            Do(phone, "tap New Plan", "type Period in years 1", "type Instalment amount 1000", "tap Calculate", "tap I agree to the terms and conditions", "tap Pay",
                "tap NEFT", "type NEFT Reference REF-1", "tap Submit NEFT", "tap Deposit", "tap Pay #2");
            // Deposits[1] is the second instalment, the one now being paid.
            var deposit = ServerClient(email).Investments.Single().Deposits[1];

            // Each failure text, JSON (flat or nested) or plain, is a non-blank message: nothing is recorded.
            foreach (var failure in new[] { "{\"description\":\"Payment cancelled by user.\"}", "{\"error\":{\"code\":\"BAD_REQUEST_ERROR\",\"description\":\"Card declined\"}}", "Network error" })
            {
                // Each failure keeps the phone on PaymentOption so the user can try again.
                Assert.StartsWith("== PaymentOption", OnUi(phone, () => activity.OnPaymentError(0, failure, null)));
            }
            Assert.Equal(("Due", null), (deposit.Status, deposit.Payment_id));

            var screen = OnUi(phone, () => activity.OnPaymentSuccess("pay_t3", null));

            Assert.StartsWith("== AddDeposit", screen);
            // Row 2 of the deposit list now shows the online payment as paid.
            Assert.Matches("row 2: .* \\| Online \\| Paid\n", screen);
            Assert.Equal(("Paid", "Online", "pay_t3"), (deposit.Status, deposit.DepositMode, deposit.Payment_id));
        }

        /// <summary>
        /// Registers a unique client named Tester with password pw1 and closes the success alert,
        /// leaving the phone on Home. It returns the email for store lookups.
        /// </summary>
        private static string SignUp(DeviceDriver phone)
        {
            var email = NewEmail();
            Do(phone, "tap Register", "type Name Tester", "type Email " + email, "type Password pw1", "type Confirm Password pw1", "tap Register", "tap OK");
            return email;
        }

        /// <summary>Runs action on the UI thread, as the platform calls the app, and returns the screen once idle.</summary>
        private static string OnUi(DeviceDriver phone, Action action)
        {
            // The action is queued first, so the "screen" line reads the state after the UI thread
            // has run it.
            MainLooper.Post(action);
            return phone.Send("screen");
        }
    }
}
