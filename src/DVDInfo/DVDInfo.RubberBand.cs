/*
 * Lets a user drag a rectangle over a paused video to pick the disc's aspect ratio, and looks up
 * the profile for the entered UPC and locality. MyMouseMove redraws a reversible rubber band from
 * ptOriginal to the pointer while bHaveMouse is set. MyMouseUp erases that band, maps its
 * width-to-height ratio to one of the combo_aspect entries and resets both points to -1. Both
 * handlers act only while the active player, chosen by whichPlayer, is paused. The UPC and
 * locality handlers combine the two values into a profile ID and query DVDProAPI in plugin mode.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using Invelos.DVDProfilerPlugin;
using DirectShowLib.Dvd;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using Timer = System.Timers.Timer;
#endregion
namespace DVDInfo
{
    public partial class DVDInfo : Form
    {
        public void MyMouseUp(object sender, MouseEventArgs e)
        {
            bool validMouseClickForAspectRatioSettings;

            // A whichPlayer value other than ".NET" or "WMP" skips the paused check and goes
            // straight to ending the drag.
            switch (whichPlayer)
            {

                case ".NET":
                    if (playState == PlayState.Paused && !(dvdCtrl == null))
                        validMouseClickForAspectRatioSettings = true;
                    else
                        validMouseClickForAspectRatioSettings = false;
                    if (!validMouseClickForAspectRatioSettings)
                        return;
                    // Removing each handler before adding it keeps a single subscription however
                    // many times a drag ends.
                    MouseDown -= new MouseEventHandler(MainForm_MouseDown);
                    MouseMove -= new MouseEventHandler(MainForm_MouseMove);
                    MouseDown += new MouseEventHandler(MainForm_MouseDown);
                    MouseMove += new MouseEventHandler(MainForm_MouseMove);

                    break;

                case "WMP":
                    if (axWindowsMediaPlayer1.playState != WMPLib.WMPPlayState.wmppsPaused)
                        return;
                    // In WMP mode the release is handled here and from MyMouseMove, so the group
                    // box's own MouseUp handler is detached.
                    groupBox8.MouseUp -= new MouseEventHandler(groupBox8_MouseUp); // Since this event is not generated from groupbox8, we will not
                    //generate it from here.
                    break;
            }
            // Clearing this first stops MyMouseMove from drawing again after the button is
            // released.
            bHaveMouse = false;

            if (ptLast.X != -1) //This would still be -1, in case the mouse came down and went up without any previous mouse movement. In this case
            // we cannot set any aspect ratio
            {

                Point ptCurrent = new Point(e.X, e.Y);
                // Erase the last
                // rubber - band
                System.Drawing.Rectangle rectTemp;
                // Drawing the same reversible rectangle a second time erases it, and the call also
                // returns its bounds for the ratio below.
                MyDrawReversibleRectangle(ptOriginal, ptLast, out rectTemp);
                // The division is done in double. With a nonzero width, a zero height gives an
                // infinite ratio that falls in the widest band.
                double dblAspect = (double)rectTemp.Width / rectTemp.Height;
                string str = "";
                // A 400 by 225 drag gives 1.78, the 16:9 band. Ratios at or below 1.00 match no
                // band and leave str empty.
                if (dblAspect > 1.00 && dblAspect <= 1.56)//4:3
                {
                    str = "1.33:1 = ( 4:3 )";
                }
                else
                    if (dblAspect > 1.56 && dblAspect <= 1.82)//16:9
                    {
                        str = "1.78:1 = ( 16:9 )";
                    }
                    else
                        if (dblAspect > 1.82 && dblAspect <= 2.03)//37:20
                        {
                            str = "1.85:1 = ( 37:20 )";
                        }
                        else
                            if (dblAspect > 2.03 && dblAspect <= 2.28)
                            {
                                str = "2.20:1 = ( 11:5 )";//11:5 is equal to 2.2 : 1
                            }
                            else
                                if (dblAspect > 2.28 && dblAspect < 2.37)
                                {
                                    str = "2.35:1 = ( 47:20 )";
                                }
                                else
                                    if (dblAspect >= 2.37)
                                        str = "2:39:1 = (160:67)";

                // Only a matched band changes the combo selection. Otherwise the user is told
                // nothing was set.
                if (str != "")
                {
                    combo_aspect.SelectedItem = str;
                    myMSG("Aspect Ratio Set to: " + str, "Success.", false);
                }
                else
                {
                    myMSG("Aspect Ratio Not Set." + str, "Invalid value.", false);
                }
            }
            // The -1 values mark that no drag is in progress, which the ptLast.X checks here and
            // in MyMouseMove rely on.
            ptLast.X = -1;
            ptLast.Y = -1;
            ptOriginal.X = -1;
            ptOriginal.Y = -1;

        }
        public void MyMouseMove(object sender, MouseEventArgs e)
        {
            Rectangle rectTemp;
            Point ptCurrent = new Point();
            switch (whichPlayer)
            {

                case ".NET":
                    // The drained position is the video's, shifted into form coordinates as
                    // MyMouseDown shifts the start point.
                    ptCurrent = new Point(e.X + groupBox2.Location.X + groupBox8.Location.X + pictureBox1.Location.X,
                        e.Y + groupBox2.Location.Y + groupBox8.Location.Y + pictureBox1.Location.Y);
                    if (playState == PlayState.Paused && !(dvdCtrl == null))
                    {
                    }
                    else
                        return;
                    break;

                case "WMP":
                    if (axWindowsMediaPlayer1.playState != WMPLib.WMPPlayState.wmppsPaused)
                        return;
                    // In full screen the cursor position is converted to form coordinates.
                    // Otherwise the event point is offset by half the cursor size.
                    if (axWindowsMediaPlayer1.fullScreen)
                        ptCurrent = this.PointToClient(System.Windows.Forms.Cursor.Position);
                    else
                        ptCurrent = new Point(e.X + this.Cursor.Size.Width / 2, e.Y + this.Cursor.Size.Height / 2);
                    break;
            }

            if (bHaveMouse) //mouse is down
            {
                // Before the first move of a drag there is no earlier band to erase.
                if (ptLast.X != -1)
                    MyDrawReversibleRectangle(ptOriginal, ptLast, out rectTemp); //This will clear the rectangle that we have drawn before.
                ptLast = ptCurrent;
                MyDrawReversibleRectangle(ptOriginal, ptCurrent, out rectTemp);
                if (whichPlayer == "WMP")
                {
                    // Reaching the player's right or bottom edge ends the drag at once, as if the
                    // button had been released.
                    if (ptCurrent.X >= axWindowsMediaPlayer1.Width || ptCurrent.Y >= axWindowsMediaPlayer1.Height)
                        MyMouseUp(sender, e); //checking that mouse is rmone within the Media Player while drawing the rectangle.
                }
            }
        }
        void upcean_TextChanged(object sender, EventArgs e)
        {
            // An empty UPC clears the profile label but is still stored and, in plugin mode, still
            // looked up.
            if (upcean.Text == "")
            {
                currentprofile.Text = "";
            }
            else
            {
                currentprofile.Text = "  Current Profile: " + upcean.Text;
            }

            discinfo.UPC = upcean.Text;
            string LocalityID = "0";
            if(PluginMode)
                LocalityID = DVDProAPI.GetConstantByDescription(9, (string)combolocality.SelectedItem).ToString();
            // The profile ID is the UPC, plus a dot and the locality ID when that ID is not "0".
            // For example, UPC 012345 with locality 2 gives "012345.2". Outside plugin mode the ID
            // is the bare UPC and no lookup runs.
            string DVDID = upcean.Text + (LocalityID != "0" ? "." + LocalityID : "");
            // The lookup writes its result into newdvdid.
            if(PluginMode) DVDProAPI.DVDByProfileID(out newdvdid, DVDID, -1, -1);

        }

        void combolocality_SelectedIndexChanged(object sender, EventArgs e)
        {

            // With no UPC entered, or outside plugin mode, a locality change looks nothing up.
            if (PluginMode && upcean.Text != "")
            {
                discinfo.UPC = upcean.Text;
                // The locality ID is the constant that DVDProAPI finds for the selected
                // description, so the ID matches the one built when the UPC changes.
                string LocalityID = DVDProAPI.GetConstantByDescription(9, (string)combolocality.SelectedItem).ToString();
                string DVDID = upcean.Text + (LocalityID != "0" ? "." + LocalityID : "");
                DVDProAPI.DVDByProfileID(out newdvdid, DVDID, -1, -1);
            }
        }
        #region Utility_Local_Functions
        void child_Click(object sender, EventArgs e)
        {
        }
        void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not during finalization.
            // The base call then releases the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
