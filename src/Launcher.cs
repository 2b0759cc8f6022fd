/*
 * Holds the chosen language edition and starts the app with it. StartWithEdition stores the
 * edition, runs the update check and the startup-file step, then shows MainForm modally.
 * EditionFileName maps the edition to the code used in file paths.
 */
using System.Windows.Forms;

public static class Launcher
{
    public static AppStrings.Edition SelectedEdition = AppStrings.Edition.None;
    public static bool IsInitialized = false;

    public static string EditionFileName()
    {
        switch (SelectedEdition)
        {
            // None and any unlisted value give "_FAILED", so a path built before an edition is
            // chosen points at that name.
            default: return "_FAILED";
            case AppStrings.Edition.EnUs: return "EN_US";
            case AppStrings.Edition.EnUk: return "EN_UK";
            case AppStrings.Edition.ZhTw: return "ZH_TW";
            case AppStrings.Edition.ZhCn: return "ZH_CN";
            case AppStrings.Edition.JaJp: return "JA_JP";
            case AppStrings.Edition.KoKr: return "KO_KR";
            case AppStrings.Edition.EsEs: return "ES_ES";
            case AppStrings.Edition.EsMx: return "ES_MX";
            case AppStrings.Edition.FrFr: return "FR_FR";
            case AppStrings.Edition.DeDe: return "DE_DE";
        }
    }

    public static void EnsureStartupFile()
    {
        // When this file is absent, an exception from ResourceExtractor.WriteStartupFile is shown in
        // a message box rather than rethrown.
        if (!System.IO.File.Exists(Application.StartupPath + "\\normal_TaskTimeEstimator.config"))
        {
            try
            {
                ResourceExtractor.WriteStartupFile(SelectedEdition, Application.StartupPath);
            }
            catch
            {
                MessageBox.Show("Fail to copy " + AppStrings.EditionName(SelectedEdition) + " config files. Please reinstall TaskTimeEstimator.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    public static void StartWithEdition(AppStrings.Edition pLanguage)
    {
        // Set first because EnsureStartupFile and EditionFileName read it. ShowDialog below blocks
        // until the form closes.
        SelectedEdition = pLanguage;
        UpdateChecker.CheckForUpdate();
        Launcher.EnsureStartupFile();
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        MainForm formL1 = new MainForm();
        formL1.ShowDialog();
    }
}
