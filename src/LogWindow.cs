/*
 * The time progress of the current task (EntryCache.CurrentId): its name, its three figures and
 * its date, or an empty view when there is no current task. RefreshView() fills it again.
 */
using System;
using System.Windows.Forms;

public sealed class LogWindow : Form
{
    private System.ComponentModel.IContainer components;
    private Label progressLabel;
    private Button backButton;

    public LogWindow()
    {
        InitializeComponent();
        RefreshView();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.progressLabel = new Label();
        this.backButton = new Button();
        this.SuspendLayout();
        this.progressLabel.Location = new System.Drawing.Point(12, 12);
        this.progressLabel.Size = new System.Drawing.Size(360, 100);
        this.backButton.Location = new System.Drawing.Point(12, 122);
        this.backButton.Size = new System.Drawing.Size(80, 26);
        this.backButton.Text = "Back";
        this.backButton.Click += new EventHandler(this.backButton_Click);
        this.ClientSize = new System.Drawing.Size(384, 160);
        this.Controls.Add(this.progressLabel);
        this.Controls.Add(this.backButton);
        this.Text = "Time progress";
        this.FormClosing += new FormClosingEventHandler(this.LogWindow_FormClosing);
        this.ResumeLayout(false);
    }

    public void RefreshView()
    {
        int indexL1 = EntryCache.IndexOfId(EntryCache.CurrentId);
        if (indexL1 < 0)
        {
            progressLabel.Text = string.Empty;
            return;
        }
        CacheEntry task = EntryCache.Entries[indexL1];
        progressLabel.Text = task.TaskName + Environment.NewLine + task.RestMinutes + " / " + task.RestSeconds + " / " + task.LiveWorkMinutes + Environment.NewLine + task.CreationTime;
    }

    private void backButton_Click(object sender, EventArgs e)
    {
        WindowManager.ShowWindow(WindowKind.MainForm, CloseMode.Hide);
    }

    private void LogWindow_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (e.CloseReason == CloseReason.UserClosing)
        {
            e.Cancel = true;
            WindowManager.ShowWindow(WindowKind.MainForm, CloseMode.Hide);
        }
    }
}
