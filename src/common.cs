using System;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Data folder paths shared by the apps.
/// </summary>
public static partial class AppPaths
{
    /// <summary>
    /// Get app data path of current app
    /// </summary>
    /// <returns>Data folder of the current app</returns>
    public static string GetDataFilePath()
    {
        return GetBaseFolder() + @"\" + AppLauncher.GetFileName();
    }

    /// <summary>
    /// Gets base data folder shared by the apps.
    /// </summary>
    /// <returns>Base data folder</returns>
    public static string GetBaseFolder()
    {
        return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\SelfTaught";
    }
}

/// <summary>
/// Common startup code shared by the apps.
/// </summary>
public static class AppLauncher
{
    /// <summary>
    /// Current on launch app selected,
    /// </summary>
    public static Core.AppKind CurrentKind = Core.AppKind.None;

    /// <summary>
    /// app id base folder name, means appid
    /// </summary>
    /// <returns>Folder name of the current app</returns>
    public static string GetFileName()
    {
        switch (CurrentKind)
        {
            case Core.AppKind.TaskTimeEstimator: return "TaskTimeEstimator";
            case Core.AppKind.SelfEmployedTimeManager: return "SelfEmployedTimeManager";
            case Core.AppKind.QuizStudyTool: return "QuizStudyTool";
            case Core.AppKind.CodeGenerator: return "CodeGenerator";
            case Core.AppKind.TextReplacer: return "TextReplacer";
            case Core.AppKind.InternetConnectionNotification: return "InternetConnectionNotification";
            case Core.AppKind.DatabaseWizard: return "DatabaseWizard";
            case Core.AppKind.AIWizard: return "AIWizard";
            case Core.AppKind.Moonlit: return "Moonlit";
            case Core.AppKind.FPSTrainer: return "FPSTrainer";

            default: return "common";
        }
    }

    public static void EnsureInstalled()
    {
        // skip the check when the marker file is present
        string markerFile = Application.StartupPath + @"\sd.make.app.path-of-AIWizard";

        if (!File.Exists(markerFile))
        {
            try
            {
                AppInstaller.Install(AppLauncher.CurrentKind, Application.StartupPath);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("This_executable_must_be_launched_via_" + Core.AppName(CurrentKind) + "_application", "Core application error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }

    /// <summary>
    /// Common Program.cs main code.
    /// </summary>
    /// <param name="appid">App being launched</param>
    public static void Launch(Core.AppKind appid)
    {
        AppLauncher.CurrentKind = appid;

        UpdateChecker.CheckForUpdates();

        // check app is launched normally
        AppLauncher.EnsureInstalled();

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        MainForm mf = new MainForm();
        mf.ShowDialog();
    }
}
