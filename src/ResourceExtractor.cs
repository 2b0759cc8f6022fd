/*
 * Asks the update server for the newest version of a download, and writes the startup config
 * file. The server's address is the UpdateServer setting of App.config.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;

public static class ResourceExtractor
{
    /// <summary>
    /// The trimmed answer of the update server for pId, or string.Empty when there is none.
    /// </summary>
    public static string GetNewestVersion(int pId)
    {
        try
        {
            using (WebClient clientL1 = new WebClient())
            {
                return clientL1.DownloadString(ConfigurationManager.AppSettings["UpdateServer"] + pId.ToString()).Trim();
            }
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Writes the startup config file that Launcher.EnsureStartupFile looks for; it throws when the
    /// file can't be written.
    /// </summary>
    public static void WriteStartupFile(AppStrings.Edition pEdition, string pFolder)
    {
        File.WriteAllText(pFolder + "\\normal_TaskTimeEstimator.config", AppStrings.EditionName(pEdition));
    }
}
