/*
 * The time report: one line per task with its name, its three figures and its date. The lines are
 * filled each time the window is shown.
 */
using System;
using System.Windows.Forms;

public sealed class ReportWindow : Form
{
    private System.ComponentModel.IContainer components;
    private ListBox reportList;
    private Button backButton;

    public ReportWindow()
    {
        InitializeComponent();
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
        this.reportList = new ListBox();
        this.backButton = new Button();
        this.SuspendLayout();
        this.reportList.Location = new System.Drawing.Point(12, 12);
        this.reportList.Size = new System.Drawing.Size(460, 200);
        this.backButton.Location = new System.Drawing.Point(12, 222);
        this.backButton.Size = new System.Drawing.Size(80, 26);
        this.backButton.Text = "Back";
        this.backButton.Click += new EventHandler(this.backButton_Click);
        this.ClientSize = new System.Drawing.Size(484, 260);
        this.Controls.Add(this.reportList);
        this.Controls.Add(this.backButton);
        this.Text = "Time report";
        this.VisibleChanged += new EventHandler(this.ReportWindow_VisibleChanged);
        this.FormClosing += new FormClosingEventHandler(this.ReportWindow_FormClosing);
        this.ResumeLayout(false);
    }

    private void ReportWindow_VisibleChanged(object sender, EventArgs e)
    {
        if (!this.Visible)
        {
            return;
        }
        reportList.Items.Clear();
        foreach (CacheEntry task in EntryCache.Entries)
        {
            reportList.Items.Add(task.TaskName + "   " + task.RestMinutes + " / " + task.RestSeconds + " / " + task.LiveWorkMinutes + "   " + task.CreationTime);
        }
    }

    private void backButton_Click(object sender, EventArgs e)
    {
        WindowManager.ShowWindow(WindowKind.MainForm, CloseMode.Hide);
    }

    private void ReportWindow_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (e.CloseReason == CloseReason.UserClosing)
        {
            e.Cancel = true;
            WindowManager.ShowWindow(WindowKind.MainForm, CloseMode.Hide);
        }
    }
}
