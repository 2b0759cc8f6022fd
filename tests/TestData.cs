using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty data folder (HOME is a new folder for the test run) and closes the
/// message boxes that LicenseState shows.
/// </summary>
internal static class TestData
{
    public static void Reset()
    {
        EntryCache.Entries.Clear();
        EntryCache.CurrentId = -1;
        EntryCache.IsAutoSave = true;
        if (System.IO.Directory.Exists(ExtraStrings.TaskFolder()))
        {
            System.IO.Directory.Delete(ExtraStrings.TaskFolder(), true);
        }
    }

    public static void Reload()
    {
        EntryCache.Entries.Clear();
        EntryCache.CurrentId = -1;
        EntryCache.LoadEntries();
    }

    public static ActivationRequest Request(string name, string first, string second, string third, bool current)
    {
        return new ActivationRequest { TaskName = name, RestMinutes = first, RestSeconds = second, LiveWorkMinutes = third, MakeCurrent = current };
    }

    public static void Add(string name, string first, string third, bool current)
    {
        Assert.Equal(0, LicenseState.ApplyRequest(Request(name, first, first, third, current)));
        LicenseState.SaveNewTask();
    }

    /// <summary>
    /// Runs act while a timer closes every message box it opens; gives act's result and how many
    /// boxes were closed.
    /// </summary>
    public static int WithMessageBoxes(Func<int> act, out int shown)
    {
        int closed = 0;
        using (Timer closer = new Timer { Interval = 100 })
        {
            closer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    box.Close();
                    closed++;
                }
            };
            closer.Start();
            int result = act();
            shown = closed;
            return result;
        }
    }
}
