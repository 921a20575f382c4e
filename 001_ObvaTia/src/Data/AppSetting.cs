namespace ObvaTia.Data
{
    /// <summary>
    /// The API root, with no trailing slash; callers append "/" and the path.
    /// </summary>
    public static class AppSetting
    {
        public static string BASE_URL { get; set; } = "http://127.0.0.1:5000";
    }
}
