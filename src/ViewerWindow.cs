/*
 * The edit-tasks window. The find box lists the matching task names; picking one fills the fields
 * from that task. Add checks the fields as a new task and saves it, Save checks them as a change
 * to the picked task and writes it, and Delete removes the picked task.
 */
using System;
using System.Windows.Forms;

public sealed class ViewerWindow : Form
{
    private System.ComponentModel.IContainer components;
    private TextBox findBox;
    private ListBox foundList;
    private TextBox nameBox;
    private TextBox firstBox;
    private TextBox secondBox;
    private TextBox thirdBox;
    private DateTimePicker datePicker;
    private CheckBox useDateBox;
    private CheckBox liveBox;
    private TextBox endSoundBox;
    private TextBox gotoTaskEndSoundBox;
    private TextBox nearEndSoundBox;
    private CheckBox currentBox;
    private Button addButton;
    private Button saveButton;
    private Button deleteButton;
    private Button backButton;
    private string pickedName = null;

    public ViewerWindow()
    {
        InitializeComponent();
        FindTasks();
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
        this.findBox = new TextBox();
        this.foundList = new ListBox();
        this.nameBox = new TextBox();
        this.firstBox = new TextBox();
        this.secondBox = new TextBox();
        this.thirdBox = new TextBox();
        this.datePicker = new DateTimePicker();
        this.useDateBox = new CheckBox();
        this.liveBox = new CheckBox();
        this.endSoundBox = new TextBox();
        this.gotoTaskEndSoundBox = new TextBox();
        this.nearEndSoundBox = new TextBox();
        this.currentBox = new CheckBox();
        this.addButton = new Button();
        this.saveButton = new Button();
        this.deleteButton = new Button();
        this.backButton = new Button();
        this.SuspendLayout();
        AddField("Find", this.findBox, 0);
        this.findBox.TextChanged += new EventHandler(this.findBox_TextChanged);
        this.foundList.Location = new System.Drawing.Point(12, 40);
        this.foundList.Size = new System.Drawing.Size(200, 300);
        this.foundList.SelectedIndexChanged += new EventHandler(this.foundList_SelectedIndexChanged);
        this.Controls.Add(this.foundList);
        AddField("Name", this.nameBox, 1);
        AddField("First figure", this.firstBox, 2);
        AddField("Second figure", this.secondBox, 3);
        AddField("Third figure", this.thirdBox, 4);
        AddField("Date", this.datePicker, 5);
        AddField("Use this date", this.useDateBox, 6);
        AddField("Live", this.liveBox, 7);
        AddField("End sound", this.endSoundBox, 8);
        AddField("Go-to-task sound", this.gotoTaskEndSoundBox, 9);
        AddField("Near-end sound", this.nearEndSoundBox, 10);
        AddField("Current task", this.currentBox, 11);
        AddButton(this.addButton, "Add", 0, new EventHandler(this.addButton_Click));
        AddButton(this.saveButton, "Save", 1, new EventHandler(this.saveButton_Click));
        AddButton(this.deleteButton, "Delete", 2, new EventHandler(this.deleteButton_Click));
        AddButton(this.backButton, "Back", 3, new EventHandler(this.backButton_Click));
        this.ClientSize = new System.Drawing.Size(560, 400);
        this.Text = "Edit tasks";
        this.FormClosing += new FormClosingEventHandler(this.ViewerWindow_FormClosing);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Row 0 is the find box above the list; the other rows are the fields to the right of it.
    /// </summary>
    private void AddField(string pCaption, Control pField, int pRow)
    {
        Label captionL1 = new Label();
        captionL1.Text = pCaption;
        captionL1.Location = pRow == 0 ? new System.Drawing.Point(12, 12) : new System.Drawing.Point(224, 12 + (pRow - 1) * 28);
        captionL1.Size = new System.Drawing.Size(pRow == 0 ? 40 : 120, 22);
        pField.Location = pRow == 0 ? new System.Drawing.Point(56, 10) : new System.Drawing.Point(348, 10 + (pRow - 1) * 28);
        pField.Size = new System.Drawing.Size(pRow == 0 ? 156 : 200, 22);
        this.Controls.Add(captionL1);
        this.Controls.Add(pField);
    }

    private void AddButton(Button pButton, string pText, int pColumn, EventHandler pClick)
    {
        pButton.Text = pText;
        pButton.Location = new System.Drawing.Point(224 + pColumn * 84, 362);
        pButton.Size = new System.Drawing.Size(78, 26);
        pButton.Click += pClick;
        this.Controls.Add(pButton);
    }

    private void FindTasks()
    {
        foundList.Items.Clear();
        foreach (string name in EntryCache.FindNamesContaining(findBox.Text))
        {
            foundList.Items.Add(name);
        }
    }

    private void CopyFields()
    {
        ActivationRequest inp = EntryCache.PrimaryInput;
        inp.TaskName = nameBox.Text;
        inp.RestMinutes = firstBox.Text;
        inp.RestSeconds = secondBox.Text;
        inp.LiveWorkMinutes = thirdBox.Text;
        inp.CreationTime = datePicker.Value;
        inp.UseCreationTime = useDateBox.Checked;
        inp.Live = liveBox.Checked;
        inp.EndSound = endSoundBox.Text;
        inp.GotoTaskEndSound = gotoTaskEndSoundBox.Text;
        inp.NearEndSound = nearEndSoundBox.Text;
        inp.MakeCurrent = currentBox.Checked;
    }

    private void findBox_TextChanged(object sender, EventArgs e)
    {
        FindTasks();
    }

    private void foundList_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (foundList.SelectedIndex < 0)
        {
            return;
        }
        pickedName = (string)foundList.SelectedItem;
        CacheEntry task = EntryCache.Entries[EntryCache.IndexOfName(pickedName)];
        nameBox.Text = task.TaskName;
        firstBox.Text = task.RestMinutes.ToString();
        secondBox.Text = task.RestSeconds.ToString();
        thirdBox.Text = task.LiveWorkMinutes.ToString();
        datePicker.Value = task.CreationTime;
        liveBox.Checked = task.Live;
        endSoundBox.Text = task.EndSound;
        gotoTaskEndSoundBox.Text = task.GotoTaskEndSound;
        nearEndSoundBox.Text = task.NearEndSound;
        currentBox.Checked = task.Key == EntryCache.CurrentId;
    }

    private void addButton_Click(object sender, EventArgs e)
    {
        CopyFields();
        if (LicenseState.ApplyRequest(EntryCache.PrimaryInput) == 0)
        {
            LicenseState.SaveNewTask();
            FindTasks();
        }
    }

    private void saveButton_Click(object sender, EventArgs e)
    {
        if (pickedName == null)
        {
            return;
        }
        CopyFields();
        EntryCache.SelectByName(pickedName);
        LicenseState.CurrentName = pickedName;
        LicenseState.SelectedId = EntryCache.CurrentId;
        if (LicenseState.ApplyUpdate(EntryCache.PrimaryInput) == 0)
        {
            LicenseState.SyncSelected();
            pickedName = null;
            FindTasks();
        }
    }

    private void deleteButton_Click(object sender, EventArgs e)
    {
        if (pickedName == null)
        {
            return;
        }
        EntryCache.RemoveByName(pickedName);
        pickedName = null;
        FindTasks();
    }

    private void backButton_Click(object sender, EventArgs e)
    {
        WindowManager.ShowWindow(WindowKind.MainForm, CloseMode.Hide);
    }

    private void ViewerWindow_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (e.CloseReason == CloseReason.UserClosing)
        {
            e.Cancel = true;
            WindowManager.ShowWindow(WindowKind.MainForm, CloseMode.Hide);
        }
    }
}
