namespace ObvaTia.Models
{
    /// <summary>
    /// The plan filter last chosen on the investment lists, kept between visits; null at first.
    /// </summary>
    public static class GlobalState
    {
        public static string UserPlanSelection { get; set; }
        public static string AdminPlanSelection { get; set; }
    }
}
