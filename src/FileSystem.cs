/// <summary>
/// The file and folder calls that EntryCache uses.
/// </summary>
public static class FileSystem
{
    public static bool ir(string pFolder) { return System.IO.Directory.Exists(pFolder); }
    public static bool ir(string pFolder, string pFile) { return System.IO.File.Exists(System.IO.Path.Combine(pFolder, pFile)); }
    public static void iq(string pFolder) { System.IO.Directory.CreateDirectory(pFolder); }
    public static void it(string pFolder, string pFile) { System.IO.File.Delete(System.IO.Path.Combine(pFolder, pFile)); }
}
