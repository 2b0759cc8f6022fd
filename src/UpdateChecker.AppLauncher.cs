/*
 * Checks for a newer release and, if the user accepts, opens a download page and ends the process.
 * CheckForUpdates fetches a web version string keyed by the current kind and compares it with the
 * entry assembly's file version. Only when that version is newer does it ask with a Yes/No box.
 */
using System;
using System.Windows.Forms;

public static partial class UpdateChecker
{
    private static int GetCurrentVersion() 
    { 
        // The same integer selects the web version lookup and the download query parameter.
        return (int)AppLauncher.CurrentKind; 
    }
    
    public static void CheckForUpdates()
    {
        string webVersion = GetWebVersion();
        // Short-circuiting means an empty string skips the comparison, and the dialog appears only
        // for a newer version.
        if (webVersion != string.Empty && IsNewVersionAvailable(webVersion) && ShowUpdateDialog())
        {
            OpenDownloadPage();
        }
    }

    private static string GetWebVersion()
    {
        return AppInstaller.GetWebVersion(GetCurrentVersion());
    }

    private static bool IsNewVersionAvailable(string webVersion)
    {
        System.Reflection.Assembly currentAssembly = System.Reflection.Assembly.GetEntryAssembly();
        System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(currentAssembly.Location);
        string currentVersion = versionInfo.FileVersion;
        
        try
        {
            Version webVersionObj = new Version(webVersion);
            Version localVersionObj = new Version(currentVersion);
            return webVersionObj.CompareTo(localVersionObj) == 1;
        }
        catch
        {
            // A malformed or missing version string makes the Version constructor throw, which
            // counts as no update.
            return false;
        }
    }

    private static bool ShowUpdateDialog()
    {
        DialogResult result = MessageBox.Show("Обновить программу?", "Доступно обновление!", 
            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        
        return result == DialogResult.Yes;
    }

    private static void OpenDownloadPage()
    {
        System.Diagnostics.Process.Start(StringTable.DownloadSite + "download.php?u=" + GetCurrentVersion().ToString());
        // Ends the process straight after launching the page.
        System.Environment.Exit(0);
    }
}
