using System;
using System.Windows.Forms;

internal static class AppBootstrap
{
    [STAThread]
    private static void Main()
    {
        AppLauncher.Launch(Core.AppKind.TaskTimeEstimator);

        TaskStore.Load();
        TaskStore.AutoSaveEnabled = false;
        TaskStore.AutoLoadEnabled = true;

        WindowManager.MainForm = new MainWindow();
        WindowManager.MainForm.Show();
        WindowManager.MainForm.InitializeView();

        Application.Run();
    }
}
