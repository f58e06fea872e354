/*
 * Builds a fixed-size dialog centred on its parent whose one button ends a ShowDialog call with
 * DialogResult.OK, either on a click or on Enter through AcceptButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DVDInfo
{
    // The dialog that the OCR cast/crew button opens; it holds only an OK button.
    public class OCRShow : Form
    {
        private Button buttonOK;

        public OCRShow()
        {
            this.buttonOK = new Button();
            this.SuspendLayout();

            this.buttonOK.Text = "OK";
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Location = new Point(110, 60);
            // With DialogResult set on the button, a click closes the modal form and returns OK
            // without any Click handler.
            this.buttonOK.DialogResult = DialogResult.OK;

            this.ClientSize = new Size(300, 100);
            this.Controls.Add(this.buttonOK);
            this.AcceptButton = this.buttonOK;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "OCR Cast/Crew";
            this.Name = "OCRShow";
            this.ResumeLayout(false);
        }
    }
}
