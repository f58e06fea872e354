/*
 * Runs the form's DVD playback controls and creates new profiles. Keys, mouse events and the
 * toolbar buttons forward to the menu click handlers. These act on one of two players chosen by
 * whichPlayer: the DirectShow DVD graph (dvdCtrl, dvdInfo, mediaCtrl, videoWin) or the embedded
 * media player control. Navigation commands sent with SendEvents store their command object in
 * cmdOption and set pendingCmd; OnCmdComplete clears both when that command finishes, and
 * UpdateMenu recomputes which menu items are enabled from pendingCmd and playState. Scene capture
 * makes the video fullscreen and polls the clipboard until an image appears or a key is pressed,
 * then offers to save it.
 */
using System;
using System.IO;



using System.Drawing;
using System.Drawing.Imaging;

using System.Runtime.InteropServices;

using System.Windows.Forms;
using AxWMPLib;
using DirectShowLib;
using DirectShowLib.Dvd;
using AlreTro;
using AlreTro.Properties;
using Invelos.DVDProfilerPlugin;

namespace DVDInfo;

public partial class DVDInfo : Form
{
    /// <summary>
    /// Builds the caption from the navigator's current location as title, chapter and zero-padded
    /// hh:mm:ss, plus a paused or stopped suffix. For example, title 2, chapter 5 at 1 h 3 min 7 s
    /// while paused gives "DVD Title: 2 Chapter: 5  01:03:07 (Paused)". With the media player, or
    /// when the location has no time code, the caption is left unchanged.
    /// </summary>
    private void UpdateFrameCaption()
    {
        // playertime serves as the status caption and is blanked until playback has started;
        // only the .NET player writes it.
        if (playState == PlayState.Init)
        {
            playertime.Text = "";
            return;
        }
        if (whichPlayer == ".NET")
        {
            if (dvdCtrl == null)
            {
                return;
            }
            dvdInfo.GetCurrentLocation(out DvdPlaybackLocation2 location);
            if (location.TimeCode != null)
            {
                string text = $"{location.TimeCode.bHours:00}:{location.TimeCode.bMinutes:00}:{location.TimeCode.bSeconds:00}";
                if (playState == PlayState.Paused)
                {
                    text += " (Paused)";
                }
                else if (playState == PlayState.Stopped)
                {
                    text += " (Stopped)";
                }
                playertime.Text = $"DVD Title: {location.TitleNum} Chapter: {location.ChapterNum}  {text}";
            }
        }
    }

    /// <summary>
    /// Handles a command-complete event whose first parameter identifies the finished command. Only
    /// the command stored in cmdOption ends the pending state and refreshes the menu. Every other
    /// command object returned here still has its COM reference released.
    /// </summary>
    private void OnCmdComplete(IntPtr p1, IntPtr hrg)
    {
        if (!pendingCmd || dvdInfo == null)
        {
            return;
        }
        int hr = dvdInfo.GetCmdFromEvent(p1, out var pCmd);
        // A failing HRESULT raises an exception here, which leaves pendingCmd and cmdOption as
        // they were.
        DsError.ThrowExceptionForHR(hr);
        if (pCmd == null)
        {
            return;
        }
        // The returned command is compared by reference with the one stored when the command was
        // issued.
        if (pCmd == cmdOption)
        {
            Marshal.ReleaseComObject(pCmd);
            pCmd = null;
            Marshal.ReleaseComObject(cmdOption);
            cmdOption = null;
            pendingCmd = false;
            UpdateMenu();
        }
        else
        {
            Marshal.ReleaseComObject(pCmd);
            pCmd = null;
        }
    }

    /// <summary>
    /// Only the DirectShow player's items are recomputed; with the media player, every menu item
    /// keeps its current Enabled state.
    /// </summary>
    private void UpdateMenu()
    {
        if (whichPlayer == ".NET")
        {
            // graphReady means a graph exists and no command is outstanding; Play only needs the
            // latter so it can open a disc from the initial state.
            bool graphReady = mediaCtrl != null && !pendingCmd;
            menuFileCloseDVD.Enabled = graphReady;
            menuPbackPlay.Enabled = !pendingCmd && playState != PlayState.Playing;
            menuPbackPause.Enabled = graphReady && playState == PlayState.Playing;
            menuPbackStop.Enabled = graphReady && (playState == PlayState.Playing || playState == PlayState.Paused);
            menuPbackStepFw.Enabled = graphReady && (playState == PlayState.Playing || playState == PlayState.Paused);
            menuPbackGoTo.Enabled = graphReady;
            // The selected-title entry is only updated while the info text box holds text;
            // otherwise it keeps its previous state.
            if (richTextBox1.Text != "")
                menuSelectedTitle.Enabled = graphReady;
            menuPbackNextChapt.Enabled = graphReady && playState == PlayState.Playing;
            menuPbackPrevChapt.Enabled = graphReady && playState == PlayState.Playing;
            menuPBnextTitle.Enabled = graphReady && playState == PlayState.Playing;
            menuPBprevTitle.Enabled = graphReady && playState == PlayState.Playing;
            menuPbackFullscreen.Enabled = graphReady;
            menuOptionRootMenu.Enabled = graphReady && playState == PlayState.Playing;
            menuOptionTitleMenu.Enabled = graphReady && playState == PlayState.Playing;
            menuOptionVideoAttr.Enabled = graphReady && playState == PlayState.Playing;
        }
    }

    /// <summary>
    /// Only while the DVD shows a button menu: hovering selects the button under the cursor, and
    /// MainForm_MouseDown activates it. Form client coordinates are passed to the navigator.
    /// </summary>
    private void MainForm_MouseMove(object sender, MouseEventArgs e)
    {
        if (dvdCtrl == null || menuMode != MenuMode.Buttons)
        {
            return;
        }
        dvdCtrl.SelectAtPosition(new Point(e.X, e.Y));
    }

    private void MainForm_MouseDown(object sender, MouseEventArgs e)
    {
        if (dvdCtrl == null || menuMode != MenuMode.Buttons)
        {
            return;
        }
        dvdCtrl.ActivateAtPosition(new Point(e.X, e.Y));
    }

    /// <summary>
    /// Every key is ignored while a navigation command is still pending, so a second command cannot
    /// replace cmdOption before OnCmdComplete has matched it.
    /// </summary>
    private void MainForm_KeyDown(object sender, KeyEventArgs e)
    {
        if (pendingCmd)
        {
            return;
        }
        // P is handled before the Init check so playback can start from the initial state; every
        // other key needs a loaded disc in the DirectShow player (the media player keeps no
        // playState).
        if (e.KeyCode == Keys.P)
        {
            menuPbackPlay_Click(null, null);
            return;
        }
        if (playState == PlayState.Init && whichPlayer == ".NET")
        {
            return;
        }
        switch (e.KeyCode)
        {
            case Keys.A:
            menuPbackPause_Click(null, null);
            break;
            case Keys.S:
            menuPbackStop_Click(null, null);
            break;
            case Keys.D1:
            case Keys.Space:
            menuPbackStepFw_Click(null, null);
            break;
            case Keys.N:
            menuPbackNextChapt_Click(null, null);
            break;
            case Keys.R:
            menuPbackPrevChapt_Click(null, null);
            break;
            case Keys.F:
            menuPbackFullscreen_Click(null, null);
            break;
            // Escape only leaves fullscreen; when not fullscreen it does nothing.
            case Keys.Escape:
            if (fullScreen)
            {
                ToggleFullScreen();
            }
            break;
            case Keys.Home:
            menuOptionRootMenu_Click(null, null);
            break;
            case Keys.M:
            menuOptionTitleMenu_Click(null, null);
            break;
            case Keys.I:
            menuOptionVideoAttr_Click(null, null);
            break;
            // The arrow keys move between DVD menu buttons only in button menu mode and with a
            // DirectShow navigator present.
            case Keys.Left:
            if (menuMode == MenuMode.Buttons && dvdCtrl != null)
            {
                dvdCtrl.SelectRelativeButton(DvdRelativeButton.Left);
            }
            break;
            case Keys.Right:
            if (menuMode == MenuMode.Buttons && dvdCtrl != null)
            {
                dvdCtrl.SelectRelativeButton(DvdRelativeButton.Right);
            }
            break;
            case Keys.Up:
            if (menuMode == MenuMode.Buttons && dvdCtrl != null)
            {
                dvdCtrl.SelectRelativeButton(DvdRelativeButton.Upper);
            }
            break;
            case Keys.Down:
            if (menuMode == MenuMode.Buttons && dvdCtrl != null)
            {
                dvdCtrl.SelectRelativeButton(DvdRelativeButton.Lower);
            }
            break;
            // In button menu mode, Return activates the selected button; at a still frame, it
            // releases the still so playback continues.
            case Keys.Return:
            if (menuMode == MenuMode.Buttons && dvdCtrl != null)
            {
                dvdCtrl.ActivateButton();
            }
            else if (menuMode == MenuMode.Still && dvdCtrl != null)
            {
                dvdCtrl.StillOff();
            }
            break;
        }
    }

    private void button2_Click(object sender, EventArgs e)
    {
        treeView1.ExpandAll();
    }

    private void button3_Click(object sender, EventArgs e)
    {
        treeView1.CollapseAll();
    }

    /// <summary>
    /// Works only for the DirectShow player while a DVD is playing. The selected tree node's Name
    /// is read as "Title N": removing "Title " and parsing the rest turns "Title 3" into 3, and
    /// that title plays from chapter 1. A name that does not parse issues no command.
    /// </summary>
    private void menuSelectedTitle_Click(object sender, EventArgs e)
    {
        if (whichPlayer != ".NET")
            return;
        switch (disctype)
        {
            case VideoDiscType.DVD:
                if (playState == PlayState.Playing && dvdCtrl != null)
                {
                    if (treeView1.SelectedNode == null)
                    {
                        myMSG("No Title Selected.", "Warning", false);
                        break;
                    }
                    else
                    {
                        string msg = treeView1.SelectedNode.Name;
                        int t = 1;
                        if (int.TryParse(msg.Replace("Title ", ""), out t))
                        {
                            // A negative HRESULT means the navigator refused the request, and it
                            // is reported as a prohibited operation.
                            int ret = dvdCtrl.PlayChapterInTitle(t, 1, DvdCmdFlags.SendEvents, out cmdOption);
                            if (ret < 0)
                                myMSG("Prohibited Operation", "Title Change", false);
                        }
                        // A returned command object means completion will arrive through
                        // OnCmdComplete, so pendingCmd blocks further commands and menu items
                        // until then.
                        if (cmdOption != null)
                        {
                            pendingCmd = true;
                        }
                        UpdateMenu();
                    }
                }
                break;
            case VideoDiscType.Bluray:
            myMSG("Not yet implemented.", "Sorry!", false);
                break;
        }
    }

    /// <summary>
    /// Plays chapter 1 of the title after the current one. The upper end is not checked here, so on
    /// the last title any refusal comes back as a negative HRESULT and the message.
    /// </summary>
    private void menuPBnextTitle_Click(object sender, EventArgs e)
    {
        if (playState != PlayState.Playing || dvdCtrl == null)
        {
            return;
        }
        dvdInfo.GetCurrentLocation(out DvdPlaybackLocation2 location);
        int hr = dvdCtrl.PlayChapterInTitle(location.TitleNum + 1, 1, DvdCmdFlags.SendEvents, out cmdOption);
        if (hr < 0)
            myMSG("Prohibited Operation", "Title Change", false);
        if (cmdOption != null)
        {
            pendingCmd = true;
        }
        UpdateMenu();
    }    

    private void menuPBprevTitle_Click(object sender, EventArgs e)
    {
        if (playState != PlayState.Playing || dvdCtrl == null)
        {
            return;
        }
        dvdInfo.GetCurrentLocation(out DvdPlaybackLocation2 location);
        // Title numbers start at 1, so on title 1 there is no previous title and nothing is
        // issued.
        if (location.TitleNum < 2)
            return;
        int hr = dvdCtrl.PlayChapterInTitle(location.TitleNum - 1, 1, DvdCmdFlags.SendEvents, out cmdOption);
        if (hr < 0)
            myMSG("Prohibited Operation", "Title Change", false);
        if (cmdOption != null)
        {
            pendingCmd = true;
        }
        UpdateMenu();
    }

    private void menuItem8_Click(object sender, EventArgs e)
    {
        computeRunTime_Click(sender, e);
    }

    /// <summary>
    /// The toolbar navigation buttons only forward to the matching menu handlers, which make their
    /// own state checks.
    /// </summary>
    private void prevchap_Click(object sender, EventArgs e)
    {
        menuPbackPrevChapt_Click(sender, e);
    }

    private void prevtitle_Click(object sender, EventArgs e)
    {
        menuPBprevTitle_Click(sender, e);
    }

    private void nextchap_Click(object sender, EventArgs e)
    {
        menuPbackNextChapt_Click(sender, e);
    }

    private void nexttitle_Click(object sender, EventArgs e)
    {
        menuPBnextTitle_Click(sender, e);
    }

    private void about_Click(object sender, EventArgs e)
    {
        MessageBox.Show(AlreTro.Properties.Resources.About, "Profile Contribution Assistant © 2012 - 2018 Contoso Studio");
    }

    /// <summary>
    /// Toggles play and pause for whichever player is active. With the media player it also
    /// switches the control's uiMode: full controls while playing, none while paused.
    /// </summary>
    private void label11_Click(object sender, EventArgs e)
    {
        switch (whichPlayer)
        {
            case ".NET":
            if (playState != PlayState.Playing)
            {
                menuPbackPlay_Click(sender, e);
            }
            else if (playState == PlayState.Playing)
            {
                menuPbackPause_Click(sender, e);
            }
            break;
            case "WMP":
            if (axWindowsMediaPlayer1.playState != WMPLib.WMPPlayState.wmppsPlaying)
            {
                axWindowsMediaPlayer1.uiMode = "full";
                menuPbackPlay_Click(sender, e);
                break;
            }
            if (axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsPlaying)
            {
                axWindowsMediaPlayer1.uiMode = "none";
                menuPbackPause_Click(sender, e);
            }
            break;
        }
    }

    /// <summary>
    /// The media player's mouse events carry float coordinates. They are truncated to int and
    /// passed to the shared MyMouse handlers as a single left click, whatever button and modifiers
    /// the event reported.
    /// </summary>
    private void axWindowsMediaPlayer1_MouseUpEvent(object sender, _WMPOCXEvents_MouseUpEvent e)
    {
        MouseEventArgs e2 = new MouseEventArgs(MouseButtons.Left, 1, (int)e.fX, (int)e.fY, 0);
        MyMouseUp(sender, e2);
    }

    private void axWindowsMediaPlayer1_MouseMoveEvent(object sender, _WMPOCXEvents_MouseMoveEvent e)
    {
        MouseEventArgs e2 = new MouseEventArgs(MouseButtons.Left, 1, (int)e.fX, (int)e.fY, 0);
        MyMouseMove(sender, e2);
    }

    private void axWindowsMediaPlayer1_MouseDownEvent(object sender, _WMPOCXEvents_MouseDownEvent e)
    {
        MouseEventArgs e2 = new MouseEventArgs(MouseButtons.Left, 1, (int)e.fX, (int)e.fY, 0);
        MyMouseDown(sender, e2);
    }

    private void ocrcastcrew_Click(object sender, EventArgs e)
    {
        OCRShow ocrShow = new OCRShow();
        ocrShow.ShowDialog();
    }

    private void scenephoto_Click(object sender, EventArgs e)
    {
        // photoclick_Tick treats any clipboard image as the capture, so the clipboard is written
        // first when it already holds one.
        if (Clipboard.ContainsImage())
            Clipboard.SetData("Image", null);
        if (whichPlayer == ".NET")
        {
            if (videoWin != null)
            {
                videoWin.put_FullScreenMode(OABool.True);
                fullScreen = true;
                KeyDown += DVDInfo_KeyDown;
                photoclick.Tick += photoclick_Tick;
                // The timer polls the clipboard every 500 ms while the video is fullscreen; a key
                // press ends fullscreen and the timer instead through DVDInfo_KeyDown or
                // axWindowsMediaPlayer1_KeyDownEvent.
                photoclick.Interval = 500;
                photoclick.Start();
            }
        }
        else if (axWindowsMediaPlayer1.status != "")
        {
            axWindowsMediaPlayer1.fullScreen = true;
            axWindowsMediaPlayer1.KeyDownEvent += axWindowsMediaPlayer1_KeyDownEvent;
            photoclick.Tick += photoclick_Tick;
            photoclick.Interval = 500;
            photoclick.Start();
        }
    }

    /// <summary>
    /// Stops at the first clipboard image it sees. It removes its own Tick handler and the key
    /// handler that scenephoto_Click added, so the next capture does not stack a second copy of
    /// either. Then it leaves fullscreen and opens the save dialog.
    /// </summary>
    private void photoclick_Tick(object sender, EventArgs e)
    {
        if (!Clipboard.ContainsImage())
            return;
        photoclick.Stop();
        photoclick.Tick -= photoclick_Tick;
        if (whichPlayer == ".NET")
        {
            KeyDown -= DVDInfo_KeyDown;
            videoWin.put_FullScreenMode(OABool.False);
            fullScreen = false;
            SaveClipBoardImage();
        }
        else
        {
            axWindowsMediaPlayer1.KeyDownEvent -= axWindowsMediaPlayer1_KeyDownEvent;
            axWindowsMediaPlayer1.fullScreen = false;
            SaveClipBoardImage();
        }
    }

    private void DVDInfo_KeyDown(object sender, KeyEventArgs e)
    {
        // The handler removes itself so only the first key after a scene capture leaves
        // fullscreen, and ends the wait for the clipboard image; later keys go to the normal key
        // handling.
        KeyDown -= DVDInfo_KeyDown;
        photoclick.Stop();
        photoclick.Tick -= photoclick_Tick;
        videoWin.put_FullScreenMode(OABool.False);
        fullScreen = false;
        // Fullscreen has already been left at this point; the save dialog opens only if an image
        // reached the clipboard before the key.
        if (!Clipboard.ContainsImage())
            return;
        SaveClipBoardImage();
    }

    /// <summary>
    /// Asks for a target file in the user's documents folder and saves the clipboard image in the
    /// format its extension names. With AddExtension and DefaultExt set, the dialog can supply an
    /// extension when the typed name has none. The extension check is case-sensitive, so a name
    /// such as "shot.PNG" matches none of the three formats and no file is written. Cancelling the
    /// dialog saves nothing.
    /// </summary>
    private void SaveClipBoardImage()
    {
        saveFileDialog1.CheckPathExists = true;
        saveFileDialog1.FileName = "";
        saveFileDialog1.DefaultExt = ".png";
        saveFileDialog1.AddExtension = true;
        saveFileDialog1.Filter = "Bmp File (*.bmp)|*.bmp|Jpg File (*.jpg)|*.jpg|Png File (*.png)|*.png";
        saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        if (DialogResult.OK != saveFileDialog1.ShowDialog())
            return;
        Image image = Clipboard.GetImage();
        string extension = Path.GetExtension(saveFileDialog1.FileName);
        if (!(extension == ".bmp"))
        {
            if (!(extension == ".jpg"))
            {
                if (extension == ".png")
                {
                    image.Save(saveFileDialog1.FileName, ImageFormat.Png);
                }
            }
            else
            {
                image.Save(saveFileDialog1.FileName, ImageFormat.Jpeg);
            }
        }
        else
        {
            image.Save(saveFileDialog1.FileName, ImageFormat.Bmp);
        }
    }

    /// <summary>
    /// This is the media player counterpart of DVDInfo_KeyDown. The first key press unhooks this
    /// handler and the clipboard poll and leaves fullscreen, and the image is saved only if one is
    /// already on the clipboard.
    /// </summary>
    private void axWindowsMediaPlayer1_KeyDownEvent(object sender, _WMPOCXEvents_KeyDownEvent e)
    {
        axWindowsMediaPlayer1.KeyDownEvent -= axWindowsMediaPlayer1_KeyDownEvent;
        photoclick.Stop();
        photoclick.Tick -= photoclick_Tick;
        axWindowsMediaPlayer1.fullScreen = false;
        if (!Clipboard.ContainsImage())
            return;
        SaveClipBoardImage();
    }

    /// <summary>
    /// Stops playback first, then swaps players. The button text names the other player, and Tag
    /// and whichPlayer both hold the new player's key.
    /// </summary>
    private void playerSwitch_Click(object sender, EventArgs e)
    {
        menuPbackStop_Click(sender, e);
        switch (whichPlayer)
        {
            case "WMP":
            // The DirectShow interfaces are built only when none exist yet. If building them
            // fails, the switch is abandoned and the media player stays active.
            if (dvdCtrl == null)
            {
                if (!GetInterfaces())
                {
                    myMSG("DVD Interfaces not Working.", "Warning", false);
                    break;
                }
                playerSwitch.Text = "Switch To Windows Media Player";
                playerSwitch.Tag = ".NET";
                whichPlayer = ".NET";
                axWindowsMediaPlayer1.Hide();
                nextchap.Visible = true;
                nexttitle.Visible = true;
                prevtitle.Visible = true;
                prevchap.Visible = true;
                menuSelectedTitle.Visible = true;
                pictureBox1.Visible = true;
                menuPbackFullscreen.Visible = true;
                menuFileCloseDVD.Visible = true;
                playertime.Text = "";
            }
            else
            {
                playerSwitch.Text = "Switch To Windows Media Player";
                playerSwitch.Tag = ".NET";
                whichPlayer = ".NET";
                axWindowsMediaPlayer1.Hide();
                nextchap.Visible = true;
                nexttitle.Visible = true;
                prevtitle.Visible = true;
                prevchap.Visible = true;
                menuSelectedTitle.Visible = true;
                pictureBox1.Visible = true;
                menuPbackFullscreen.Visible = true;
                menuFileCloseDVD.Visible = true;
                playertime.Text = "";
            }
            break;
            case ".NET":
            // The graph is closed before the media player is shown. The control is then sized to
            // the picture box it replaces, and the DirectShow-only buttons and menu items are
            // hidden.
            CloseInterfaces();
            playerSwitch.Text = "Switch To .NET Player";
            playerSwitch.Tag = "WMP";
            whichPlayer = "WMP";
            axWindowsMediaPlayer1.Show();
            axWindowsMediaPlayer1.ClientSize = pictureBox1.Size;
            nextchap.Visible = false;
            nexttitle.Visible = false;
            prevchap.Visible = false;
            prevtitle.Visible = false;
            menuSelectedTitle.Visible = false;
            pictureBox1.Visible = false;
            menuPbackFullscreen.Visible = false;
            menuFileCloseDVD.Visible = false;
            playertime.Text = "";
            break;
        }
    }

    /// <summary>
    /// Only top-level nodes are changed; child nodes keep their check state. The same holds for
    /// uncheckAll_Click and reverseCheck_Click.
    /// </summary>
    private void checkAll_Click(object sender, EventArgs e)
    {
        foreach (TreeNode node in treeView1.Nodes)
        {
            node.Checked = true;
        }
    }

    private void uncheckAll_Click(object sender, EventArgs e)
    {
        foreach (TreeNode node in treeView1.Nodes)
        {
            node.Checked = false;
        }
    }

    private void reverseCheck_Click(object sender, EventArgs e)
    {
        // Each root node is flipped on its own, so a mixed selection is inverted node by node.
        foreach (TreeNode node in treeView1.Nodes)
        {
            node.Checked = !node.Checked;
        }
    }

    /// <summary>
    /// Converts both bitmaps to byte arrays with ImageConverter, hashes each with SHA-256 and
    /// compares the digests byte by byte. The first differing byte gives false. Any exception
    /// during conversion or hashing also counts as a mismatch.
    /// </summary>
    public bool doImagesMatch(ref Bitmap bmp1, ref Bitmap bmp2)
    {
        try
        {
            ImageConverter imageConverter = new ImageConverter();
            byte[] bytes1 = (byte[])imageConverter.ConvertTo(bmp1, typeof(byte[]));
            byte[] bytes2 = (byte[])imageConverter.ConvertTo(bmp2, typeof(byte[]));
            System.Security.Cryptography.SHA256Managed sha256 = new System.Security.Cryptography.SHA256Managed();
            byte[] hash1 = sha256.ComputeHash(bytes1);
            byte[] hash2 = sha256.ComputeHash(bytes2);
            for (int i = 0; i < hash1.Length && i < hash2.Length; i++)
            {
                if (hash1[i] != hash2[i])
                    return false;
            }
        }
        catch
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Shows the usage steps for the rubber-band aspect estimate and the scene photo capture
    /// described in the handlers above.
    /// </summary>
    private void aspectfromframe_Click(object sender, EventArgs e)
    {
        string text = "To estimate the aspect ratio of a movie:\r\n\r\n";
        text += " (1) Start the movie and find the desired frame.\r\n";
        text += " (2) Pause the player (you can also press Play while playing).\r\n";
        text += " (3) Press the left mouse button at the upper left corner.\r\n";
        text += " (4) Drag the rubber band to the lower right corner.\r\n";
        text += " (5) The aspect ratio dropdown will \"snap\" to the closest value.\r\n";
        text += " For WMP, the rubber band also works in fullscreen mode, when paused.\r\n\r\n";
        text += "To save a scene image:\r\n\r\n";
        text += " (1) Pause the player at the desired frame.\r\n";
        text += " (2) Click \"Scene Photo\" Button.\r\n";
        text += " (3) Press your PC's ScreenPrint Fn key.\r\n";
        text += " (4) Select Filename and Filetype (.bmp, .jpg or .png).\r\n";
        MessageBox.Show(text, "");
    }

    private void viewLog_Click(object sender, EventArgs e)
    {
        ErrorLog errorLog = new ErrorLog();
        errorLog.ShowDialog();
    }

    /// <summary>
    /// Creates a profile from the form's data. It refuses a UPC that is blank or already has a
    /// profile, builds a DVD with BuildDVD, creates the profile, applies the optional tag, and
    /// copies the built data in with ProfileCopy. It then reloads the profile by ID and opens it in
    /// the host's editor as a temporary profile. The profile is saved to the collection only when
    /// the editor returns true.
    /// </summary>
    private void menuItem3_Click(object sender, EventArgs e)
    {
        if (upcean.Text == "" || upcean.Text == null)
        {
            myMSG("Profile ID is blank.", "Warning", false);
            return;
        }
        // The profile key is the UPC followed by a dot and the chosen locality, for example
        // "012345678901.2"; a locality not in the host's list counts as 0.
        int result = DVDProAPI.GetConstantByDescription(9, (string)combolocality.SelectedItem ?? "");
        if (result < 0)
            result = 0;
        DVDProAPI.DVDByProfileID(out var dvd, $"{upcean.Text}.{result}", -1, -1);
        // A found profile counts as existing only if it also returns a non-null profile ID.
        if (dvd != null && dvd.GetProfileID() != null)
        {
            myMSG("Profile already exists!", "Warning.", false);
            return;
        }
        newDVD = new DVD();
        BuildDVD(ref newDVD);
        // Nothing is created when BuildDVD produced no discs or the built UPC is empty.
        if (newDVD.discs == null || newDVD.discs.Length == 0 || !(newDVD.UPC != ""))
        {
            return;
        }
        result = DVDProAPI.GetConstantByDescription(9, newDVD.Locality);
        if (!int.TryParse(newDVD.Locality, out result))
            result = 0;
        // The collection type is the combo box index plus one; for example, the first entry (index
        // 0) gives type 1.
        int collectionType = 1 + combo_collectionType.SelectedIndex;
        // A false result from CreateNewProfile is reported as an existing profile.
        if (CreateNewProfile(out dvd, upcean.Text, newDVD.Title, result, collectionType))
        {
            newdvdid = dvd;
            long maxmanid = 0L;
            string profileID = newdvdid.GetProfileID();
            if (optionalTag.Text != null & optionalTag.Text != "")
            {
                AddTag(ref newdvdid, optionalTag.Text);
            }
            ProfileCopy(ref newdvdid, newDVD, true, false, ref maxmanid);
            // The profile is fetched again by its ID after the copy, and that fetched object is
            // the one passed to the editor and the save.
            DVDProAPI.DVDByProfileID(out newdvdid, profileID, -1, -1);
            if (DVDProAPI.DisplayDVDEdit(newdvdid, temporary: true, focus: true))
                DVDProAPI.SaveDVDToCollection(newdvdid);
        }
        else
        {
            myMSG("Profile already exists!", "Warning.", false);
        }
    }
}
