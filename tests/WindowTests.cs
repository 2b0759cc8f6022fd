using System.Linq;
using System.Windows.Forms;
using Xunit;

public class WindowTests
{
    public WindowTests()
    {
        TestData.Reset();
    }

    private static string[] Lines(Form window)
    {
        return window.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray();
    }

    [Fact]
    public void MainListShowsTasksWithTheCurrentMarked()
    {
        TestData.Add("Write", "2", "10", true);
        WindowManager.ShowWindow(WindowKind.MainForm, CloseMode.Hide);
        Assert.Equal(new[] { "* Write" }, Lines(WindowManager.MainForm));

        TestData.Add("Read", "1", "5", false);
        WindowManager.MainForm.RefreshView();
        Assert.Equal(new[] { "* Write", "Read" }, Lines(WindowManager.MainForm));
    }

    [Fact]
    public void ReportHasALinePerTask()
    {
        TestData.Add("Write", "2", "10", false);
        TestData.Add("Read", "1", "5", false);

        WindowManager.ShowWindow(WindowKind.Report, CloseMode.Hide);

        string[] lines = Lines(WindowManager.ReportWindow);
        Assert.Equal(2, lines.Length);
        Assert.StartsWith("Read   1 / 1 / 5", lines[1]);
        WindowManager.ShowWindow(WindowKind.MainForm, CloseMode.Hide);
    }

    [Fact]
    public void ProgressShowsTheCurrentTask()
    {
        TestData.Add("Write", "2", "10", false);
        TestData.Add("Read", "1", "5", true);

        WindowManager.ShowWindow(WindowKind.Log, CloseMode.Hide);

        Label progress = WindowManager.LogWindow.Controls.OfType<Label>().Single();
        Assert.StartsWith("Read", progress.Text);
        Assert.Contains("1 / 1 / 5", progress.Text);
        WindowManager.ShowWindow(WindowKind.MainForm, CloseMode.Hide);
    }
}
