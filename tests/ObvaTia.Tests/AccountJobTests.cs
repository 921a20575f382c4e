/*
 * Drives the account screens on a DeviceDriver phone: registration, sign-in, password reset by OTP
 * and the toolbar links. Each test starts its own phone and, where it registers, uses a fresh
 * address from NewEmail. It checks the screen text that Send, Do and the Flows helpers return by
 * its header line ("== Page") and its label, button and alert lines, and checks what was stored
 * through ServerClient or Store. Each alert is closed with a tap (OK, Close, Ok) before the next
 * step.
 */
using System;
using System.Linq;
using StandIn;
using Xunit;

namespace ObvaTia.Tests
{
    public class AccountJobTests : PhoneTest
    {
        public AccountJobTests(ServerFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void J2_Register_OpensHomePendingKyc()
        {
            var email = NewEmail();
            var phone = new DeviceDriver();

            // A new account reaches Home only after its success alert is tapped away, and its KYC
            // is still pending.
            Assert.Contains("alert: Account got created successfully !!", Flows.Register(phone, email));
            var home = phone.Send("tap OK");

            Assert.StartsWith("== Home", home);
            Assert.Contains("label: Pending KYC", home);
            Assert.Contains("button: [Please upload KYC documents]", home);
            Assert.Equal("Test User", ServerClient(email).Name);
            Assert.Equal("Pending KYC", ServerClient(email).AccountStatus);
        }

        [Fact]
        public void J2_Register_MismatchOrTakenEmail_NoAccount()
        {
            var email = NewEmail();
            var phone = new DeviceDriver();

            // The confirm field gets a different password, so registration stops at the alert and
            // no client is stored for the address.
            var screen = Flows.Register(phone, email, "Other@123");
            Assert.Contains("alert: Error: Password does not match with confirm password.", screen);
            Assert.Null(ServerClient(email));

            // Only the email and confirm fields are retyped; the other fields keep what Register
            // typed, so the one remaining fault is that the admin's address is already taken.
            screen = Do(phone, "tap Close", "type Email " + AdminEmail, "type Confirm Password " + Flows.Password, "tap Register");
            Assert.StartsWith("== Register", screen);
            Assert.Contains("alert: Error: Email already registered.", screen);
            // There is still exactly one client with that address: the refused registration added
            // none.
            Assert.Single(Store.Clients.Where(c => c.Email == AdminEmail));
        }

        [Fact]
        public void J3_Login_ClientToMainPage_AdminToAdminHome()
        {
            var email = NewEmail();
            var phone = Flows.NewClient(email);

            Assert.StartsWith("== Home", Flows.SignInAgain(phone, email));
            phone.Send("tap signout");
            Assert.StartsWith("== AdminHome", Flows.SignIn(phone, AdminEmail, AdminPassword));
        }

        [Fact]
        public void J3_Login_WrongPasswordOrInvalidEmail_ShowsError()
        {
            var phone = new DeviceDriver();

            Assert.Contains("alert: Error: Invalid email or password.", Flows.SignIn(phone, AdminEmail, "Wrong@123"));
            // An address with no @ gets its own message, different from the wrong-password one,
            // and the page stays on Login.
            var screen = Do(phone, "tap Close", "type Email admin.example", "tap Login");
            Assert.StartsWith("== Login", screen);
            Assert.Contains("alert: Error: Invalid email entered.", screen);
        }

        [Fact]
        public void J4_ResetPassword_ByOtp_NewPasswordSignsIn()
        {
            var email = NewEmail();
            var phone = Flows.NewClient(email);
            phone.Send("tap signout");

            Assert.Contains("alert: Otp Sent!", Do(phone, "tap Forgot Password", "type Email " + email, "tap Send OTP"));
            var otp = LastOtp(email);
            // Any six digits other than the real OTP will do; choosing by the real value keeps the
            // wrong one from matching by chance.
            var wrong = otp == "000000" ? "111111" : "000000";
            var screen = Do(phone, "tap Ok", "type OTP " + wrong, "type New Password New@1234", "type Confirm Password New@1234", "tap Reset Password");
            Assert.Contains("alert: Error: Invalid or expired OTP.", screen);

            // Only the OTP is retyped: the new password and its confirmation typed above stay in
            // the form.
            screen = Do(phone, "tap Close", "type OTP " + otp, "tap Reset Password");
            Assert.Contains("alert: Password Reset Successfull!", screen);
            Assert.StartsWith("== Login", phone.Send("tap Ok"));
            Assert.StartsWith("== Home", Flows.SignIn(phone, email, "New@1234"));
        }

        [Fact]
        public void J5_Toolbar_SignOutAndHome()
        {
            var email = NewEmail();
            var phone = Flows.NewClient(email);

            Assert.StartsWith("== Profile", phone.Send("tap Profile"));
            Assert.StartsWith("== Home", phone.Send("tap homeMenu"));
            Assert.StartsWith("== Login", phone.Send("tap signout"));

            Flows.SignIn(phone, AdminEmail, AdminPassword);
            Assert.StartsWith("== AdminClients", phone.Send("tap Clients"));
            Assert.StartsWith("== AdminHome", phone.Send("tap homeMenu"));
            Assert.StartsWith("== Login", phone.Send("tap signout"));
        }
    }
}
