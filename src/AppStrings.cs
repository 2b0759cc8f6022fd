/// <summary>
/// Holds the string StringResolver.jd returns for one fixed argument.
/// </summary>
public static class AppStrings
{
    public static string AppText = StringResolver.jd(-413273220);

    /// <summary>
    /// The language editions; Launcher.EditionFileName maps each to its file code.
    /// </summary>
    public enum Edition { None, Standard, EnUs, EnUk, ZhTw, ZhCn, JaJp, KoKr, EsEs, EsMx, FrFr, DeDe }

    public static string EditionName(Edition pEdition)
    {
        return pEdition.ToString();
    }
}
