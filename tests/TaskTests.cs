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

        Assert.Equal(new[] { "Write", "Read" }, EntryCache.Entries.ConvertAll(t => t.ln));
        Assert.Equal(0, EntryCache.CurrentId);
        Assert.Equal(10, EntryCache.Entries[0].lq);
    }

    [Fact]
    public void EditedTaskKeepsItsChangeAfterReload()
    {
        TestData.Add("Write", "2", "10", true);
        EntryCache.SelectByName("Write");
        LicenseState.CurrentKey = "Write";
        LicenseState.SelectedId = EntryCache.CurrentId;
        ActivationRequest change = TestData.Request("Draft", "3", "4", "20", true);
        change.mu = DateTime.Now.AddDays(-2);
        Assert.Equal(0, LicenseState.ApplyUpdate(change));
        LicenseState.SyncSelected();

        TestData.Reload();

        CacheEntry task = EntryCache.Entries[0];
        Assert.Equal("Draft", task.ln);
        Assert.Equal(new[] { 3, 4, 20 }, new[] { task.lo, task.lp, task.lq });
        Assert.Equal(change.mu.Date, task.lr.Date);
        Assert.Equal(0, EntryCache.CurrentId);
    }

    [Fact]
    public void DeletedTaskAndItsFileAreGone()
    {
        TestData.Add("Write", "2", "10", false);
        TestData.Add("Read", "1", "5", false);

        EntryCache.RemoveByName("Write");
        TestData.Reload();

        Assert.Equal(new[] { "Read" }, EntryCache.Entries.ConvertAll(t => t.ln));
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
        future.nc = true;
        future.mu = DateTime.Now.AddDays(1);
        Func<int>[] checks =
        {
            () => LicenseState.ApplyRequest(TestData.Request("Other", "two", "2", "10", false)),
            () => LicenseState.ApplyRequest(future),
            () => LicenseState.ApplyRequest(TestData.Request("Other", "10", "10", "10", false)),
            () => LicenseState.ApplyRequest(TestData.Request("WRITE", "1", "1", "10", false)),
            () => { LicenseState.CurrentKey = "Write"; return LicenseState.ApplyUpdate(TestData.Request("Write", "5", "4", "10", false)); },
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
        Assert.Equal("Write", EntryCache.Entries[0].ln);
        Assert.Equal(new[] { 2, 2, 10 }, new[] { EntryCache.Entries[0].lo, EntryCache.Entries[0].lp, EntryCache.Entries[0].lq });
    }
}
