/*
 * Builds per-user paths under the Documents folder. DataFolder ends in a separator, so for EnUs
 * ConfigFilePath yields "...\taskTimeEstimator\Data Files\EN_US".
 */
using System;
using System.Windows.Forms;

public static partial class AppPaths
{
    public static string ConfigFilePath() { return DataFolder() + "Data Files" + System.IO.Path.DirectorySeparatorChar + Launcher.EditionFileName(); }
    public static string DataFolder() { return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + System.IO.Path.DirectorySeparatorChar + "taskTimeEstimator" + System.IO.Path.DirectorySeparatorChar; }
}
