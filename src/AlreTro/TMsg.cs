/*
 * Builds a fixed-size dialog with no maximize, minimize or taskbar button: label1 fills the space
 * above a bottom-docked OK button, and the button's click handler closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlreTro
{
    // A small modeless message window: the caller sets the caption and label1's text, then
    // shows it; OK closes it.
    public class TMsg : Form
    {
        public Label label1;
        private Button buttonOK;

        public TMsg()
        {
            this.label1 = new Label();
            this.buttonOK = new Button();
            this.SuspendLayout();

            this.label1.Dock = DockStyle.Fill;
            this.label1.Padding = new Padding(12);
            this.label1.Name = "label1";

            this.buttonOK.Text = "OK";
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Dock = DockStyle.Bottom;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

            this.ClientSize = new Size(400, 160);
            // buttonOK is added after label1 and so is docked first, which leaves the filling
            // label only the space above it; in the reverse order the label would cover the
            // button.
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            // Enter clicks OK, so it also closes the window.
            this.AcceptButton = this.buttonOK;
            this.Name = "TMsg";
            this.ResumeLayout(false);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
