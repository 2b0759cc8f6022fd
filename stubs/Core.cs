/*
 * Stand-in for the Core application that installs and starts the apps of the other version's
 * start-up (AppLauncher). It is not here: Install always refuses, and GetWebVersion asks the update
 * server through ResourceExtractor.
 */
using System;

public static class Core
{
    public enum AppKind { None, TaskTimeEstimator, SelfEmployedTimeManager, QuizStudyTool, CodeGenerator, TextReplacer, InternetConnectionNotification, DatabaseWizard, AIWizard, Moonlit, FPSTrainer }

    public static string AppName(AppKind pKind)
    {
        return pKind.ToString();
    }
}

public static class AppInstaller
{
    public static string GetWebVersion(int pId)
    {
        return ResourceExtractor.GetNewestVersion(pId);
    }

    public static void Install(Core.AppKind pKind, string pFolder)
    {
        throw new InvalidOperationException("The Core application is not installed.");
    }
}
