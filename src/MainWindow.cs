/*
 * The main window: the list of tasks, the current one marked, and buttons to the edit-tasks,
 * time-report and time-progress windows. Application.Run is given no form, so closing this window
 * ends the program.
 */
using System;
using System.Windows.Forms;

public sealed class MainWindow : Form
{
    private System.ComponentModel.IContainer components;
    private ListBox taskList;
    private Button editButton;
    private Button reportButton;
    private Button progressButton;

    public MainWindow()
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
        this.taskList = new ListBox();
        this.editButton = new Button();
        this.reportButton = new Button();
        this.progressButton = new Button();
        this.SuspendLayout();
        this.taskList.Location = new System.Drawing.Point(12, 12);
        this.taskList.Size = new System.Drawing.Size(360, 200);
        this.editButton.Location = new System.Drawing.Point(12, 222);
        this.editButton.Size = new System.Drawing.Size(110, 26);
        this.editButton.Text = "Edit tasks";
        this.editButton.Click += new EventHandler(this.editButton_Click);
        this.reportButton.Location = new System.Drawing.Point(137, 222);
        this.reportButton.Size = new System.Drawing.Size(110, 26);
        this.reportButton.Text = "Time report";
        this.reportButton.Click += new EventHandler(this.reportButton_Click);
        this.progressButton.Location = new System.Drawing.Point(262, 222);
        this.progressButton.Size = new System.Drawing.Size(110, 26);
        this.progressButton.Text = "Time progress";
        this.progressButton.Click += new EventHandler(this.progressButton_Click);
        this.ClientSize = new System.Drawing.Size(384, 260);
        this.Controls.Add(this.taskList);
        this.Controls.Add(this.editButton);
        this.Controls.Add(this.reportButton);
        this.Controls.Add(this.progressButton);
        this.Text = "TaskTimeEstimator";
        this.FormClosed += new FormClosedEventHandler(this.MainWindow_FormClosed);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Builds the window's content for a new instance.
    /// </summary>
    public void InitializeView()
    {
        RefreshView();
    }

    /// <summary>
    /// Lists every task by name; the current task is marked with "* ".
    /// </summary>
    public void RefreshView()
    {
        taskList.Items.Clear();
        foreach (CacheEntry task in EntryCache.Entries)
        {
            taskList.Items.Add((task.Key == EntryCache.CurrentId ? "* " : string.Empty) + task.TaskName);
        }
    }

    private void editButton_Click(object sender, EventArgs e)
    {
        WindowManager.ShowWindow(WindowKind.Viewer, CloseMode.Hide);
    }

    private void reportButton_Click(object sender, EventArgs e)
    {
        WindowManager.ShowWindow(WindowKind.Report, CloseMode.Hide);
    }

    private void progressButton_Click(object sender, EventArgs e)
    {
        WindowManager.ShowWindow(WindowKind.Log, CloseMode.Hide);
    }

    private void MainWindow_FormClosed(object sender, FormClosedEventArgs e)
    {
        Application.Exit();
    }
}
