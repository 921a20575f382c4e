using System.Text.RegularExpressions;

namespace ObvaTia.Utilities
{
    /// <summary>
    /// Format checks for entered text; blank input is never valid.
    /// </summary>
    public static class RegexUtilities
    {
        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return false;

            return Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// 10 to 12 digits with an optional leading +; spaces and hyphens are ignored.
        /// </summary>
        public static bool IsValidPhone(string phone)
        {
            if (string.IsNullOrWhiteSpace(phone))
                return false;

            return Regex.IsMatch(phone.Replace(" ", "").Replace("-", ""), @"^\+?[0-9]{10,12}$");
        }
    }
}
