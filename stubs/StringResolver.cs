/*
 * Stand-in for the program's hidden string table, which is not part of this source. jd gives the
 * key's own decimal text, so every caller gets a non-empty string; nothing is decoded.
 */
public static class StringResolver
{
    public static string jd(int key)
    {
        return key.ToString();
    }
}
