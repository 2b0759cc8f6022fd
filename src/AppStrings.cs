/// <summary>
/// Holds the string StringResolver.jd returns for one fixed argument.
/// </summary>
public static class AppStrings
{
    public static string AppText = StringResolver.jd(-413273220);
}
