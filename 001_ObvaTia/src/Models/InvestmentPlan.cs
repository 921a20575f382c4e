/*
 * Holds investment plan names as constants, each value equal to its field name.
 */
namespace ObvaTia.Models
{
    public static class InvestmentPlan
    {
        public const string Monthly = "Monthly";
        public const string Yearly = "Yearly";
    }
}
