/// <summary>
/// Holds a second string from StringResolver.jd, computed when the class initializes.
/// </summary>
public static class ExtraStrings
{
    public static string ExtraText = StringResolver.jd(-413273167);
}
