// Stand-in for the host's profile editor: a small OK/Cancel dialog naming the profile.
using System.Drawing;
using System.Windows.Forms;

namespace Invelos.DVDProfilerPlugin
{
    public class EditDialog : Form
    {
        /// <summary>
        /// Shows only the profile ID and title; unlike the host's profile editor, nothing in the
        /// profile can be edited here.
        /// </summary>
        public EditDialog(string profileID, string title)
        {
            Label label = new Label();
            label.Name = "profileLabel";
            label.Text = "Profile ID: " + profileID + "\r\nTitle: " + title;
            label.Location = new Point(12, 12);
            label.Size = new Size(300, 40);

            Button ok = new Button();
            ok.Name = "okButton";
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(156, 60);

            Button cancel = new Button();
            cancel.Name = "cancelButton";
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(237, 60);

            this.Text = "Edit Profile";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ClientSize = new Size(324, 95);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            this.Controls.Add(label);
            this.Controls.Add(ok);
            this.Controls.Add(cancel);
        }
    }
}
