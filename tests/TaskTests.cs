using System;
using System.IO;
using Xunit;

public class TaskTests
{
    public TaskTests()
    {
        TestData.Reset();
    }

    [Fact]
    public void AddedTaskIsCurrentAndStaysAfterReload()
    {
        TestData.Add("Write", "2", "10", true);
        TestData.Add("Read", "1", "5", false);
        Assert.True(File.Exists(Path.Combine(ExtraStrings.TaskFolder(), "0.xml")));

        TestData.Reload();

        Assert.Equal(new[] { "Write", "Read" }, EntryCache.Entries.ConvertAll(t => t.TaskName));
        Assert.Equal(0, EntryCache.CurrentId);
        Assert.Equal(10, EntryCache.Entries[0].LiveWorkMinutes);
    }

    [Fact]
    public void EditedTaskKeepsItsChangeAfterReload()
    {
        TestData.Add("Write", "2", "10", true);
        EntryCache.SelectByName("Write");
        LicenseState.CurrentName = "Write";
        LicenseState.SelectedId = EntryCache.CurrentId;
        ActivationRequest change = TestData.Request("Draft", "3", "4", "20", true);
        change.CreationTime = DateTime.Now.AddDays(-2);
        Assert.Equal(0, LicenseState.ApplyUpdate(change));
        LicenseState.SyncSelected();

        TestData.Reload();

        CacheEntry task = EntryCache.Entries[0];
        Assert.Equal("Draft", task.TaskName);
        Assert.Equal(new[] { 3, 4, 20 }, new[] { task.RestMinutes, task.RestSeconds, task.LiveWorkMinutes });
        Assert.Equal(change.CreationTime.Date, task.CreationTime.Date);
        Assert.Equal(0, EntryCache.CurrentId);
    }

    [Fact]
    public void DeletedTaskAndItsFileAreGone()
    {
        TestData.Add("Write", "2", "10", false);
        TestData.Add("Read", "1", "5", false);

        EntryCache.RemoveByName("Write");
        TestData.Reload();

        Assert.Equal(new[] { "Read" }, EntryCache.Entries.ConvertAll(t => t.TaskName));
        Assert.False(File.Exists(Path.Combine(ExtraStrings.TaskFolder(), "0.xml")));
    }

    [Fact]
    public void FindMatchesAPartOfANameInAnyCase()
    {
        TestData.Add("Write report", "2", "10", false);
        TestData.Add("Read", "1", "5", false);

        Assert.Equal(new[] { "Write report" }, EntryCache.FindNamesContaining("REP"));
    }

    [Fact]
    public void ChecksRejectWithTheirCodeAndChangeNothing()
    {
        TestData.Add("Write", "2", "10", true);
        ActivationRequest future = TestData.Request("Later", "1", "1", "5", false);
        future.UseCreationTime = true;
        future.CreationTime = DateTime.Now.AddDays(1);
        Func<int>[] checks =
        {
            () => LicenseState.ApplyRequest(TestData.Request("Other", "two", "2", "10", false)),
            () => LicenseState.ApplyRequest(future),
            () => LicenseState.ApplyRequest(TestData.Request("Other", "10", "10", "10", false)),
            () => LicenseState.ApplyRequest(TestData.Request("WRITE", "1", "1", "10", false)),
            () => { LicenseState.CurrentName = "Write"; return LicenseState.ApplyUpdate(TestData.Request("Write", "5", "4", "10", false)); },
        };
        int[] expected = { 1, 2, 1, 1, 1 };

        for (int i = 0; i < checks.Length; i++)
        {
            int shown;
            Assert.Equal(expected[i], TestData.WithMessageBoxes(checks[i], out shown));
            Assert.Equal(1, shown);
        }
        TestData.Reload();
        Assert.Single(EntryCache.Entries);
        Assert.Equal("Write", EntryCache.Entries[0].TaskName);
        Assert.Equal(new[] { 2, 2, 10 }, new[] { EntryCache.Entries[0].RestMinutes, EntryCache.Entries[0].RestSeconds, EntryCache.Entries[0].LiveWorkMinutes });
    }
}
