/// <summary>
/// Holds the base download address, which the update checker extends with a query string.
/// </summary>
public static class StringTable {
    public static string DownloadSite = "https://downloads.example/tasker/to/";
}
