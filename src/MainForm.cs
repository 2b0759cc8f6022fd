/*
 * The start screen that Launcher shows modally before the tasks load. It shows the app's text, and
 * its button closes it so the start goes on.
 */
using System;
using System.Windows.Forms;

public sealed class MainForm : Form
{
    private System.ComponentModel.IContainer components;
    private Label textLabel;
    private Button closeButton;

    public MainForm()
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
        this.textLabel = new Label();
        this.closeButton = new Button();
        this.SuspendLayout();
        this.textLabel.Location = new System.Drawing.Point(12, 12);
        this.textLabel.Size = new System.Drawing.Size(276, 60);
        this.textLabel.Text = AppStrings.AppText;
        this.closeButton.Location = new System.Drawing.Point(110, 80);
        this.closeButton.Size = new System.Drawing.Size(80, 26);
        this.closeButton.Text = "OK";
        this.closeButton.Click += new EventHandler(this.closeButton_Click);
        this.ClientSize = new System.Drawing.Size(300, 120);
        this.Controls.Add(this.textLabel);
        this.Controls.Add(this.closeButton);
        this.AcceptButton = this.closeButton;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "TaskTimeEstimator";
        this.ResumeLayout(false);
    }

    private void closeButton_Click(object sender, EventArgs e)
    {
        this.Close();
    }
}
