using System.Windows.Forms;

public static partial class WindowManager
{
    public static MainForm2 ShellForm = null;
    public static MainWindow MainForm = null;
    public static SettingsWindow SettingsForm = null;
    public static ReportWindow ReportForm = null;
    public static HelpWindow HelpForm = null;

    public static Form GetCurrentForm() { if (CurrentView == ViewKind.MainForm) { return MainForm; } else if (CurrentView == ViewKind.EditTasksForm) { return SettingsForm; } else if (CurrentView == ViewKind.TimeReportForm) { return ReportForm; } else if (CurrentView == ViewKind.TimeProgressForm) { return HelpForm; } else { return null; } }
    public static ViewKind CurrentView = ViewKind.MainForm;

    public static void SetCurrentForm(Form form) { if (CurrentView == ViewKind.MainForm) { MainForm = (MainWindow)form; } else if (CurrentView == ViewKind.EditTasksForm) { SettingsForm = (SettingsWindow)form; } else if (CurrentView == ViewKind.TimeReportForm) { ReportForm = (ReportWindow)form; } else if (CurrentView == ViewKind.TimeProgressForm) { HelpForm = (HelpWindow)form; } }
    public static Form GetPreviousForm() { if (PreviousView == ViewKind.MainForm) { return MainForm; } else if (PreviousView == ViewKind.EditTasksForm) { return SettingsForm; } else if (PreviousView == ViewKind.TimeReportForm) { return ReportForm; } else if (PreviousView == ViewKind.TimeProgressForm) { return HelpForm; } else { return null; } }
    public static void SetPreviousForm(Form form) { if (PreviousView == ViewKind.MainForm) { MainForm = (MainWindow)form; } else if (PreviousView == ViewKind.EditTasksForm) { SettingsForm = (SettingsWindow)form; } else if (PreviousView == ViewKind.TimeReportForm) { ReportForm = (ReportWindow)form; } else if (PreviousView == ViewKind.TimeProgressForm) { HelpForm = (HelpWindow)form; } }
    public static ViewKind PreviousView = ViewKind.None;

    public static void ShowView(ViewKind dest, VisibilityAction currentAction)
    {
        PreviousView = CurrentView;
        CurrentView = dest;

        switch (dest)
        {
            case ViewKind.MainForm:
                if (MainForm == null || MainForm.IsDisposed) { MainForm = new MainWindow(); MainForm.InitializeView(); }
                else { MainForm.RefreshView(); }
                if (GetPreviousForm() != null) { MainForm.DesktopLocation = GetPreviousForm().DesktopLocation; }
                MainForm.Show();
                if (GetPreviousForm() != null) { MainForm.DesktopLocation = GetPreviousForm().DesktopLocation; }
                break;
            case ViewKind.EditTasksForm:
                if (SettingsForm == null || SettingsForm.IsDisposed) { SettingsForm = new SettingsWindow(); }
                if (GetPreviousForm() != null) { SettingsForm.DesktopLocation = GetPreviousForm().DesktopLocation; }
                SettingsForm.Show();
                if (GetPreviousForm() != null) { SettingsForm.DesktopLocation = GetPreviousForm().DesktopLocation; }
                break;
            case ViewKind.TimeReportForm:
                if (ReportForm == null || ReportForm.IsDisposed) { ReportForm = new ReportWindow(); }
                if (GetPreviousForm() != null) { ReportForm.DesktopLocation = GetPreviousForm().DesktopLocation; }
                ReportForm.Show();
                if (GetPreviousForm() != null) { ReportForm.DesktopLocation = GetPreviousForm().DesktopLocation; }
                break;
            case ViewKind.TimeProgressForm:
                if (HelpForm == null || HelpForm.IsDisposed) { HelpForm = new HelpWindow(); }
                else { HelpForm.RefreshView(); }
                if (GetPreviousForm() != null) { HelpForm.DesktopLocation = GetPreviousForm().DesktopLocation; }
                HelpForm.Show();
                if (GetPreviousForm() != null) { HelpForm.DesktopLocation = GetPreviousForm().DesktopLocation; }
                break;
        }
        if (GetPreviousForm() != null)
        {
            switch (currentAction)
            {
                case VisibilityAction.Hide:
                    GetPreviousForm().Hide();
                    break;
                case VisibilityAction.Close:
                    GetPreviousForm().Close();
                    break;
            }
        }
    }
}
