/*
 * Builds a dialog, entirely in the constructor, with a text box filling the window above an OK
 * button docked at the bottom.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DVDInfo
{
    // Shows the error log that putLog collects, read-only.
    public class ErrorLog : Form
    {
        private TextBox textBoxLog;
        private Button buttonOK;

        public ErrorLog()
        {
            this.textBoxLog = new TextBox();
            this.buttonOK = new Button();
            this.SuspendLayout();

            this.textBoxLog.Multiline = true;
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = ScrollBars.Both;
            this.textBoxLog.WordWrap = false;
            this.textBoxLog.Dock = DockStyle.Fill;
            this.textBoxLog.Name = "textBoxLog";
            // The log is copied once here, so entries added later show only in a newly created
            // ErrorLog.
            this.textBoxLog.Text = DVDInfo.logText;

            this.buttonOK.Text = "OK";
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Dock = DockStyle.Bottom;
            // Clicking OK sets this result, which closes the form when it was opened with
            // ShowDialog.
            this.buttonOK.DialogResult = DialogResult.OK;

            this.ClientSize = new Size(600, 400);
            this.Controls.Add(this.textBoxLog);
            // Added after the Fill box, so docking gives the button its bottom strip first and the
            // box fills the rest.
            this.Controls.Add(this.buttonOK);
            this.AcceptButton = this.buttonOK;
            this.Text = "Error Log";
            this.Name = "ErrorLog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
