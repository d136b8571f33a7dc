/*
 * Builds a fixed-size About dialog in code. The two labels take their text from the assembly this
 * form is compiled into, and the OK button closes the dialog with DialogResult.OK.
 */
using System.Reflection;
using System.Windows.Forms;

namespace DataAcquisition
{
    /// <summary>
    /// About box: the program's name and version.
    /// </summary>
    public class AboutForm : Form
    {
        private Label nameLabel;
        private Label versionLabel;
        private Button okButton;

        public AboutForm()
        {
            // GetExecutingAssembly gives the assembly holding this code, so its name and version
            // are shown even when another assembly started the process.
            AssemblyName assembly = Assembly.GetExecutingAssembly().GetName();
            this.nameLabel = new Label();
            this.versionLabel = new Label();
            this.okButton = new Button();
            // Layout is held off while the controls are set up, then runs once after ResumeLayout
            // and PerformLayout.
            this.SuspendLayout();
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(20, 20);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Text = assembly.Name;
            this.versionLabel.AutoSize = true;
            this.versionLabel.Location = new System.Drawing.Point(20, 48);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Text = "Version " + assembly.Version;
            // Setting DialogResult lets a click close a modal ShowDialog without a Click handler;
            // AcceptButton lets Enter do the same.
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(200, 80);
            this.okButton.Name = "okButton";
            this.okButton.Text = "OK";
            this.AcceptButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(290, 115);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
