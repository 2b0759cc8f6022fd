/*
 * Offers an update for the selected edition. CheckForUpdate gets a version string from
 * ResourceExtractor.GetNewestVersion, keyed by the edition's integer value, and compares it with
 * the entry assembly's file version. It asks the user only when that version is newer. If the user
 * agrees, it starts a target built from a fixed prefix plus that same number, then exits the process.
 */
using System;
using System.Diagnostics;
using System.Reflection;

public static partial class UpdateChecker
{
    private static int DownloadID()
    {
        return (int)Launcher.SelectedEdition;
    }

    public static void CheckForUpdate()
    {
        string newVer = NewVersionString();
        if (newVer != string.Empty && NewVersion(newVer) && Yesno())
        {
            UpdateProduct();
        }
    }

    private static string NewVersionString()
    {
        return ResourceExtractor.GetNewestVersion(DownloadID());
    }

    private static bool NewVersion(string newVer)
    {
        string currentVer = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).FileVersion;
        try
        {
            Version newVersion = new Version(newVer);
            Version currentVersion = new Version(currentVer);
            // For example, 2.1 against 2.0.5 gives 1; equal or older versions give false.
            return newVersion.CompareTo(currentVersion) == 1;
        }
        catch
        {
            // Unparseable text on either side counts as not newer.
            return false;
        }
    }

    private static bool Yesno()
    {
        return System.Windows.Forms.MessageBox.Show(StringResolver.jd(-413282726)
            , StringResolver.jd(-413282790)
             ,System.Windows.Forms.MessageBoxButtons.YesNo
             ,System.Windows.Forms.MessageBoxIcon.Question) ==
        System.Windows.Forms.DialogResult.Yes;
    }

    private static void UpdateProduct()
    {
        System.Diagnostics.Process.Start(StringResolver.jd(-413282793) + DownloadID().ToString());
        System.Environment.Exit(0);
    }
}
