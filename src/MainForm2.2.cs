using System.Windows.Forms;

public sealed partial class MainForm2 : Form
{
    private System.ComponentModel.IContainer components;
    
    public MainForm2()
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
}
