public sealed partial class MainForm2
{
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.ClientSize = new System.Drawing.Size(300, 200);
        this.Text = AppStrings.AppText;
    }
}
