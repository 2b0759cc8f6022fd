/// <summary>
/// Holds a second string from StringResolver.jd, computed when the class initializes.
/// </summary>
public static class ExtraStrings
{
    public static string ExtraText = StringResolver.jd(-413273167);

    /// <summary>
    /// The folder that holds the task files.
    /// </summary>
    public static string TaskFolder()
    {
        return AppPaths.DataFolder();
    }
}
