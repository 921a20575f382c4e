using StandIn;
using static ObvaTia.Tests.PhoneTest;

namespace ObvaTia.Tests
{
    /// <summary>
    /// The steps many jobs start with, done on the phone as a user does them.
    /// </summary>
    internal static class Flows
    {
        internal const string Password = "Pass@123";

        /// <summary>From Login: fills Register and submits it; returns the screen with its alert.</summary>
        internal static string Register(DeviceDriver phone, string email, string confirm = Password) =>
            Do(phone, "tap Register", "type Name Test User", "type Email " + email, "type Password " + Password,
                "type Confirm Password " + confirm, "tap Register");

        /// <summary>A phone with a newly registered client on its Home page.</summary>
        internal static DeviceDriver NewClient(string email)
        {
            var phone = new DeviceDriver();
            Register(phone, email);
            phone.Send("tap OK");
            return phone;
        }

        /// <summary>From Login: signs in.</summary>
        internal static string SignIn(DeviceDriver phone, string email, string password = Password) =>
            Do(phone, "type Email " + email, "type Password " + password, "tap Login");

        /// <summary>Signs out and in again, so the app reloads the client the server holds.</summary>
        internal static string SignInAgain(DeviceDriver phone, string email)
        {
            phone.Send("tap signout");
            return SignIn(phone, email);
        }

        /// <summary>From Home: New Plan, its terms agreed, up to PaymentOption.</summary>
        internal static string NewPlan(DeviceDriver phone, string plan = "Monthly", int years = 1, int amount = 1000)
        {
            Do(phone, "tap New Plan", "tap " + plan, "type Period in years " + years, "type Instalment amount " + amount,
                "type Nominee name Jane", "tap Calculate", "tap I agree to the terms and conditions");
            return phone.Send("tap Pay");
        }

        /// <summary>From Home: a new plan paid by NEFT; ends on Investments.</summary>
        internal static string NewPlanByNeft(DeviceDriver phone, string plan = "Monthly", int years = 1, int amount = 1000)
        {
            NewPlan(phone, plan, years, amount);
            return Do(phone, "tap NEFT", "type NEFT Reference UTR" + amount, "tap Submit NEFT");
        }
    }
}
