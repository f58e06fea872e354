/*
 * Turns the form's fields into a profile record and acts on it. BuildDVD copies each control into
 * an AlreTro.DVD. The menu handlers use that record to update an existing profile through
 * DVDProAPI, open it for editing, or export it as collection XML. A drive picker lists optical
 * drives, and InitBDROM runs a BDInfo scan of a disc path on a BackgroundWorker, showing its
 * progress on the form's progress bar. newDVD and newdvdid are form fields shared by the handlers:
 * menuItem4 sets newdvdid, and menuItem5 and the plugin branch of menuItem11 read it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Resources;
using System.IO;
using System.Xml;
using DirectShowLib;

namespace DVDInfo
{
	public partial class DVDInfo : System.Windows.Forms.Form
	{

		/// <summary>
		/// Fills the given record from the form's controls, one group at a time: media type,
		/// collection type, titles, runtime, rating, ID, genres, disc, features, audio, video
		/// format, regions, subtitles, directors, actors and media companies. It neither validates
		/// nor saves anything. The callers create a fresh AlreTro.DVD before each call and then
		/// read the fields it set.
		/// </summary>
		private void BuildDVD(ref AlreTro.DVD newDVD)
		{
			// Each media-type flag is stored as the lowercase text "true" or "false", which is the
			// form the export writes into the MediaTypes element.
			newDVD.MediaTypes = new AlreTro.Mediatypes();
			newDVD.MediaTypes.MediaTypeCustom = "";
			newDVD.MediaTypes.MediaTypeDVD = (combo_mediatype.SelectedItem == "DVD").ToString().ToLower();
			newDVD.MediaTypes.MediaTypeHDDVD = (combo_mediatype.SelectedItem == "HDDVD").ToString().ToLower();
			newDVD.MediaTypes.MediaTypeBluRay = (combo_mediatype.SelectedItem == "BD").ToString().ToLower();
			// The three fixed names map to collection types 1 to 3. Any other name is searched
			// among the custom categories in plugin mode, and otherwise the field is left unset.
			switch ((string) combo_collectionType.SelectedItem)
			{
				case "Owned":
					newDVD.CollectionType = 1;
					break;
				case "Ordered":
					newDVD.CollectionType = 2;
					break;
				case "Wish List":
					newDVD.CollectionType = 3;
					break;
				default:
					if (PluginMode)
					{
						string categoryName = "";
						bool includeInOwned, trackCollectionNumbers, trackPurchaseInfo;
						// Custom collection categories are looked up by number from 4 through 12.
						// The first category whose name equals the selected text gives its number,
						// and if none matches, CollectionType keeps its prior value.
						for (int i = 4; i < 13; i++)
						{
							DVDProAPI.GetCustomCollectionCategoryInfo(i, out categoryName, out includeInOwned, out trackCollectionNumbers, out trackPurchaseInfo);
							if (categoryName == (string) combo_collectionType.SelectedItem)
							{
								newDVD.CollectionType = i;
								break;
							}
						}
					}
					break;
			}
			// The title falls back to the disc label and then to "Unspecified" when the main title
			// is empty. The sort title is always a copy of the resulting title.
			if (maintitle.Text == "" | maintitle.Text == null)
			{
				if (disclabel.Text == "")
					newDVD.Title = "Unspecified";
				else
					newDVD.Title = disclabel.Text;
			}
			else
			{
				newDVD.Title = maintitle.Text;
			}

			newDVD.SortTitle = newDVD.Title;

			// The text must hold two colons (hh:mm:ss), or timeParts[2] throws
			// IndexOutOfRangeException. A part that is not a number adds nothing. "01:45:30" gives
			// 60 + 45, rounded up to 106.
			string[] timeParts = runningtime.Text.Split(':');
			int minutes = 0;
			int tmp = 0;
			if (int.TryParse(timeParts[0], out tmp))
			{
				minutes = minutes + (60 * tmp);
			}
			if (int.TryParse(timeParts[1], out tmp))
			{
				minutes = minutes + tmp;
			}
			if (int.TryParse(timeParts[2], out tmp))
			{
				// The seconds only round the total: 30 or more adds one minute, and 29 or fewer
				// adds nothing.
				if (tmp > 29)
					minutes++;
			}
			newDVD.RunTime = minutes.ToString();
			newDVD.Rating = mpaarating.Text;
			newDVD.ReleaseDate = releasedate.Text;
			newDVD.CountAs = 1;
			newDVD.UPC = upcean.Text;
			// In plugin mode the locality is the API constant for the selected description, looked
			// up in table 9. Outside it, the locality is the combo index as text.
			if (PluginMode)
				newDVD.Locality = DVDProAPI.GetConstantByDescription(9, (string) combolocality.SelectedItem).ToString();
			else
				newDVD.Locality = combolocality.SelectedIndex.ToString();
			// The profile ID is the UPC alone when the locality is "0", and otherwise the UPC plus
			// a dot and the locality, so UPC "0123" with locality "2" gives "0123.2".
			newDVD.ID = newDVD.UPC + (newDVD.Locality != "0" ? "." + newDVD.Locality : "");

			// Genres are separated by ';' and kept as written, with no trimming, so "Drama;
			// Comedy" stores " Comedy" with its leading space. Text with no ';' becomes one genre,
			// even when it is empty.
			if (genre.Text.Split(';').Length > 1)
			{
				// Selected > 1
				ArrayList genres = new ArrayList(genre.Text.Split(';'));
				newDVD.Genres = new string[genres.Count];
				foreach (string g in genres)
				{
					// Add Genre
					newDVD.Genres[genres.IndexOf(g)] = g;
				}
			}
			else
			{
				// Selected 1
				newDVD.Genres = new string[1];
				newDVD.Genres[0] = genre.Text;
			}

			//'Discs
			AlreTro.Disc disc1 = new AlreTro.Disc();
			// Only one disc is built. The side combo decides whether the label, disc ID and layer
			// flag go to side A, with dualsided "false", or to side B, with dualsided "true".
			newDVD.discs = new AlreTro.Disc[1];
			if ((string) combo_side.SelectedItem == "SideA")
			{
				disc1.descriptionSideA = "Main Feature";
				disc1.labelSideA = disclabel.Text;
				disc1.discIDSideA = DVDPdiscID.Text;
				disc1.dualLayeredSideA = ((string) combo_layers.SelectedItem == "DL").ToString();
				disc1.dualsided = "false";
			}
			else
			{
				disc1.descriptionSideB = "Main Feature (Side B)";
				disc1.labelSideB = disclabel.Text;
				disc1.discIDSideB = DVDPdiscID.Text;
				disc1.dualLayeredSideB = ((string) combo_layers.SelectedItem == "DL").ToString();
				disc1.dualsided = "true";
			}
			newDVD.discs[0] = disc1;
			//'Features
			newDVD.Features[17] = ft_bdlive.Checked.ToString();
			newDVD.Features[18] = ft_bonus.Checked.ToString();
			newDVD.Features[11] = ft_closedcaptioned.Checked.ToString();
			newDVD.Features[1] = ft_commentary.Checked.ToString();
			newDVD.Features[4] = ft_deleted.Checked.ToString();
			newDVD.Features[19] = ft_digitalcopy.Checked.ToString();
			newDVD.Features[8] = ft_dvdromcontent.Checked.ToString();
			newDVD.Features[5] = ft_featurettes.Checked.ToString();
			newDVD.Features[3] = ft_gallery.Checked.ToString();
			newDVD.Features[7] = ft_games.Checked.ToString();
			newDVD.Features[13] = ft_interviews.Checked.ToString();
			newDVD.Features[9] = ft_multiangle.Checked.ToString();
			newDVD.Features[10] = ft_musicvideos.Checked.ToString();
			newDVD.Features[15] = ft_outtakes.Checked.ToString();
			newDVD.Features[16] = ft_pictureinpicture.Checked.ToString();
			newDVD.Features[6] = ft_prodnotesbios.Checked.ToString();
			newDVD.Features[0] = ft_scenecaccess.Checked.ToString();
			newDVD.Features[14] = ft_storyboard.Checked.ToString();
			newDVD.Features[12] = ft_THX.Checked.ToString();
			newDVD.Features[2] = ft_trailers.Checked.ToString();
			newDVD.OtherFeatures = otherfeatures.Text;
			//'My Audio
			newDVD.AudioContent = new string[audio.RowCount - 1];
			newDVD.AudioFormat = new string[audio.RowCount - 1];
			newDVD.AudioChannels = new string[audio.RowCount - 1];
			foreach (DataGridViewRow a in audio.Rows)
			{
				if (a.Index < audio.RowCount - 1)
				{
					newDVD.AudioContent[a.Index] = (string) a.Cells[0].Value;
					newDVD.AudioFormat[a.Index] = (string) a.Cells[1].Value;
					newDVD.AudioChannels[a.Index] = (string) a.Cells[2].Value;
				}
			}
			newDVD.FormatPanAndScan = cb_panscan.Checked.ToString();
			// NTSC wins when both standards are checked, and the field is empty when neither is.
			newDVD.FormatVideoStandard = cb_ntsc.Checked ? "NTSC" : cb_pal.Checked ? "PAL" : "";
			newDVD.FormatFullFrame = cb_fullscreen.Checked.ToString();
			newDVD.Format16X9 = cb_16x9.Checked.ToString();
			newDVD.FormatLetterBox = cb_widescreen.Checked.ToString();
			newDVD.dimensions.Dim2D = cb_2D.Checked;
			newDVD.dimensions.Dim3DAnaglyph = cb_anaglyph.Checked;
			newDVD.dimensions.Dim3DBluRay = cb_3D.Checked;
			// The color formats are combined as bit flags: 8 for color, 16 for black and white, 32
			// for colorized and 64 for mixed. Color plus black and white gives 24, and the export
			// tests each bit on its own.
			newDVD.formatcolor = 0;
			newDVD.formatcolor = newDVD.formatcolor | (cb_color.Checked ? 8 : 0);
			newDVD.formatcolor = newDVD.formatcolor | (cb_bw.Checked ? 16 : 0);
			newDVD.formatcolor = newDVD.formatcolor | (cb_Colorized.Checked ? 32 : 0);
			newDVD.formatcolor = newDVD.formatcolor | (cb_mixed.Checked ? 64 : 0);

			// The ratio is the text before " =" in the selected item. For "2.35:1 = X", IndexOf
			// finds the colon at 4, and Substring(0, 6) gives "2.35:1". With no selection, or no
			// ":1 =" in the text, the ratio is empty.
			int tcolon = ((string) combo_aspect.SelectedItem == null ? "" : (string) combo_aspect.SelectedItem).IndexOf(":1 =");
			if (tcolon < 0)
				newDVD.FormatAspectRatio = "";
			else
				newDVD.FormatAspectRatio = ((string) combo_aspect.SelectedItem).Substring(0, tcolon + 2);
			newDVD.RegionA = cb_region_A.Checked;
			newDVD.RegionB = cb_region_B.Checked;
			newDVD.RegionC = cb_region_C.Checked;
			// The region list always has six entries, one per checkbox, with an empty string for
			// each unchecked region. The export skips the empty entries.
			ArrayList regions = new ArrayList();
			regions.Add (cb_regions_1.Checked ? "1" : "");
			regions.Add (cb_regions_2.Checked ? "2" : "");
			regions.Add (cb_regions_3.Checked ? "3" : "");
			regions.Add (cb_regions_4.Checked ? "4" : "");
			regions.Add (cb_regions_5.Checked ? "5" : "");
			regions.Add (cb_regions_6.Checked ? "6" : "");
			newDVD.Regions = new string[regions.Count];
			regions.CopyTo(newDVD.Regions, 0);
			//'My Subtitles
			newDVD.Subtitles = new string[subtitles.RowCount - 1];
			foreach (DataGridViewRow a in subtitles.Rows)
			{
				if (a.Index < subtitles.RowCount - 1)
				{
					newDVD.Subtitles[a.Index] = (string) a.Cells[0].Value;
				}
			}
			//' Parse split for ;
			if (director.Text.Split(';').Length > 1)
			{
				ArrayList directors = new ArrayList(director.Text.Split(';'));
				newDVD.crew = new AlreTro.DVD.Crew[directors.Count];
				foreach (string d in directors)
				{
					// Each name is trimmed, then split on the first space into first and last name;
					// a name of one word has an empty last name.
					newDVD.crew[directors.IndexOf(d)].FirstName = d.Trim().Split(' ')[0];
					newDVD.crew[directors.IndexOf(d)].LastName = (d.Trim() + " ").Split(' ')[1];
					if (PluginMode)
					{
						// In plugin mode the credit type and subtype are the descriptions the API
						// returns for constant 0 in tables 5 and 6. Outside it, the fixed texts
						// "Direction" and "Director" are used.
						newDVD.crew[directors.IndexOf(d)].CreditType = DVDProAPI.GetDescriptionByConstant(5, 0, 0);
						newDVD.crew[directors.IndexOf(d)].CreditSubtype = DVDProAPI.GetDescriptionByConstant(6, 0, 0);
					}
					else
					{
						newDVD.crew[directors.IndexOf(d)].CreditType = "Direction";
						newDVD.crew[directors.IndexOf(d)].CreditSubtype = "Director";
					}
				}
			}
			else
			{
				// A single director is split without trimming. An empty field leaves crew unset.
				if (director.Text != "")
				{
					newDVD.crew = new AlreTro.DVD.Crew[1];
					newDVD.crew[0].FirstName = director.Text.Split(' ')[0];
					newDVD.crew[0].LastName = (director.Text + " ").Split(' ')[1];
					if (PluginMode)
					{
						newDVD.crew[0].CreditType = DVDProAPI.GetDescriptionByConstant(5, 0, 0);
						newDVD.crew[0].CreditSubtype = DVDProAPI.GetDescriptionByConstant(6, 0, 0);
					}
					else
					{
						newDVD.crew[0].CreditType = "Direction";
						newDVD.crew[0].CreditSubtype = "Director";
					}
				}
			}

			// Actors are parsed the same way as directors but get no credit type. An empty field
			// leaves actors unset.
			if (author.Text.Split(';').Length > 1)
			{
				ArrayList Authors = new ArrayList(author.Text.Split(';'));
				newDVD.actors = new AlreTro.DVD.Actor[Authors.Count];
				foreach (string a in Authors)
				{
					newDVD.actors[Authors.IndexOf(a)].FirstName = a.Trim().Split(' ')[0];
					newDVD.actors[Authors.IndexOf(a)].LastName = (a.Trim() + " ").Split(' ')[1];
				}
			}
			else
			{
				if (author.Text != "")
				{
					newDVD.actors = new AlreTro.DVD.Actor[1];
					newDVD.actors[0].FirstName = author.Text.Split(' ')[0];
					newDVD.actors[0].LastName = (author.Text + " ").Split(' ')[1];
				}
			}

			// Media companies are separated by ';' and kept untrimmed, like genres.
			if (mediaCo.Text.Split(';').Length > 1)
			{
				ArrayList MediaCs = new ArrayList(mediaCo.Text.Split(';'));
				newDVD.MediaCompanies = new string[MediaCs.Count];
				foreach (string a in MediaCs)
				{
					newDVD.MediaCompanies[MediaCs.IndexOf(a)] = a;
				}
			}
			else
			{
				newDVD.MediaCompanies[0] = mediaCo.Text;
			}
		}

		/// <summary>
		/// Writes the form's data into a profile that already exists in the collection. The user
		/// must confirm first, the UPC must not be empty, and a profile with the UPC plus locality
		/// ID must be found. The handler then builds the record, applies the optional tag and
		/// ProfileUpdate, and opens the edit dialog, saving only when that dialog returns true.
		/// </summary>
		private void menuItem4_Click(System.Object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.DialogResult.Yes != MessageBox.Show("Are you sure you want to mess with an existing profile?" + "\r\n" + "And Furthermore that you have a backup?", "Please confirm.", MessageBoxButtons.YesNo))
				return;
			if (upcean.Text == "" | upcean.Text == null) {
				myMSG("Profile ID is blank.", "Warning", false);
			} else {
				// A locality description the API does not know (a negative result) counts as 0,
				// which leaves the ID as the bare UPC.
				var lc = DVDProAPI.GetConstantByDescription(9, (string) combolocality.SelectedItem ?? "");
				if (lc < 0) lc = 0;
				Invelos.DVDProfilerPlugin.IDVDInfo di;
				DVDProAPI.DVDByProfileID(out di, upcean.Text + (lc == 0 ? "" : "." + lc.ToString()), -1, -1);
				if ((di == null) || (di.GetProfileID() == null))
				{
					myMSG("Profile does not exist!", "Warning.", false);
				}
				else
				{
					newDVD = new AlreTro.DVD();
					BuildDVD(ref newDVD);
					// The update goes ahead only when the built record has a disc and a UPC.
					if (newDVD.discs != null && newDVD.discs.Length != 0 && newDVD.UPC != "")
					{
						lc = DVDProAPI.GetConstantByDescription(9, newDVD.Locality);
						if (! int.TryParse(newDVD.Locality, out lc)) lc = 0;

						int collection = 1 + combo_collectionType.SelectedIndex;
						// The found profile is kept in the shared newdvdid so that menuItem5 can
						// open it again later.
						newdvdid = di;
						long maxmanid = 0;
						string id = newdvdid.GetProfileID();
						if (optionalTag.Text != null & optionalTag.Text != "")
						{
							AddTag(ref newdvdid, optionalTag.Text);
						}
						ProfileUpdate(ref newdvdid, newDVD, true, false, ref maxmanid);
						// After ProfileUpdate, the profile is fetched again by the ID read before
						// the update, and that fresh object is the one passed to the edit dialog
						// and saved.
						DVDProAPI.DVDByProfileID(out newdvdid, id, -1, -1);
						if (DVDProAPI.DisplayDVDEdit(newdvdid, true, true))
							DVDProAPI.SaveDVDToCollection(newdvdid);
					}
				}
			}
		}

		/// <summary>
		/// Reopens the profile last kept in newdvdid in the edit dialog, and does nothing until one
		/// has been stored.
		/// </summary>
		private void menuItem5_Click(System.Object sender, System.EventArgs e)
		{
			if (newdvdid == null)
				return;
			if (newdvdid.GetProfileID() != null)
			{
				Clipboard.Clear();
				// The runtime in minutes goes to the clipboard for pasting into the edit dialog.
				// It is parsed the same way as in BuildDVD and has the same two-colon requirement.
				string[] timeParts = runningtime.Text.Split(':');
				int minutes = 0;
				int tmp = 0;
				if (int.TryParse(timeParts[0], out tmp))
				{
					minutes = minutes + (60 * tmp);
				}
				if (int.TryParse(timeParts[1], out tmp))
				{
					minutes = minutes + tmp;
				}
				if (int.TryParse(timeParts[2], out tmp))
				{
					if (tmp > 29)
						minutes++;
				}
				Clipboard.SetText(minutes.ToString());
				// The ID is read before the dialog opens, so that after saving and requerying the
				// database the same profile can be selected again.
				string p = newdvdid.GetProfileID();
				if (DVDProAPI.DisplayDVDEdit(newdvdid, true, true))
				{
					DVDProAPI.SaveDVDToCollection(newdvdid);
					DVDProAPI.RequeryDatabase();
					DVDProAPI.SelectDVDByProfileID(p);
				}
			}
		}

		/// <summary>
		/// Exports the form as collection XML and asks where to save it. In plugin mode the text
		/// comes from newdvdid's own XML. Otherwise the XML is built here by hand from the record,
		/// and only when the UPC is not empty.
		/// </summary>
		private void menuItem11_Click(System.Object sender, System.EventArgs e)
		{
			// The form is built into a new newDVD before export, so the XML always reflects what
			// the form shows now, and no list of an earlier build is left over.
			newDVD = new AlreTro.DVD();
			BuildDVD(ref newDVD);
			string xmlBuffer = "";
			if (PluginMode)
			{
				if (newdvdid != null) {
					if (newDVD.GetProfileID() != null) xmlBuffer = newdvdid.GetXML(true);
				}
			}
			else
			{
				if (newDVD.UPC != "")
				{
					// The form's free texts are escaped, so that & < > and quotes keep the file
					// well-formed.
					Func<string, string> xmlText = System.Security.SecurityElement.Escape;
					xmlBuffer = xmlBuffer + "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + "\r\n";
					xmlBuffer = xmlBuffer + "<!--DVD Profiler Collection Export-->" + "\r\n";
					xmlBuffer = xmlBuffer + "<Collection>" + "\r\n";
					xmlBuffer = xmlBuffer + "  <DVD>" + "\r\n";
					xmlBuffer = xmlBuffer + "   <ID>" + newDVD.GetProfileID() + "</ID>" + "\r\n";
					xmlBuffer = xmlBuffer + "   <MediaTypes>" + "\r\n";
					xmlBuffer = xmlBuffer + "     <DVD>" + newDVD.MediaTypes.MediaTypeDVD + "</DVD>" + "\r\n";
					xmlBuffer = xmlBuffer + "     <HDDVD>" + newDVD.MediaTypes.MediaTypeHDDVD + "</HDDVD>" + "\r\n";
					xmlBuffer = xmlBuffer + "     <BluRay>" + newDVD.MediaTypes.MediaTypeBluRay + "</BluRay>" + "\r\n";
					xmlBuffer = xmlBuffer + "    </MediaTypes>" + "\r\n";
					xmlBuffer = xmlBuffer + "   <UPC>" + newDVD.UPC + "</UPC>" + "\r\n";
					// Collection types start at 1 and the combo items at 0, so type 1 writes
					// Items[0]. This index only holds for types that have a matching combo item.
					xmlBuffer = xmlBuffer + "   <CollectionType>" + combo_collectionType.Items[newDVD.GetCollectionType() - 1] + "</CollectionType>" + "\r\n";
					xmlBuffer = xmlBuffer + "   <Title>" + xmlText(newDVD.Title) + "</Title>" + "\r\n";
					xmlBuffer = xmlBuffer + "   <Released>" + xmlText(newDVD.ReleaseDate) + "</Released>" + "\r\n";
					xmlBuffer = xmlBuffer + "   <RunningTime>" + newDVD.RunTime + "</RunningTime>" + "\r\n";
					xmlBuffer = xmlBuffer + "   <Rating>" + xmlText(newDVD.GetFormattedRating()) + "</Rating>" + "\r\n";
					xmlBuffer = xmlBuffer + "   <Genres>" + "\r\n";
					for (int i = 0; i <= newDVD.Genres.Length - 1; i++)
					{
						xmlBuffer = xmlBuffer + "     <Genre>" + xmlText(newDVD.Genres[i]) + "</Genre>" + "\r\n";
					}
					xmlBuffer = xmlBuffer + "   </Genres>" + "\r\n";
					xmlBuffer = xmlBuffer + "   <Regions>" + "\r\n";
					// Numbered regions are written first, skipping the empty slots, followed by A,
					// B and C for the letter regions that are set.
					for (int i = 0; i <= newDVD.Regions.Length - 1; i++)
					{
						if (newDVD.Regions[i] != "")
							xmlBuffer = xmlBuffer + "       <Region>" + newDVD.Regions[i] + "</Region>" + "\r\n";
					}
					if (newDVD.RegionA)
						xmlBuffer = xmlBuffer + "       <Region>A</Region>" + "\r\n";
					if (newDVD.RegionB)
						xmlBuffer = xmlBuffer + "       <Region>B</Region>" + "\r\n";
					if (newDVD.RegionC)
						xmlBuffer = xmlBuffer + "       <Region>C</Region>" + "\r\n";
					xmlBuffer = xmlBuffer + "   </Regions>" + "\r\n";
					bool Dim2D, Dim3DA, Dim3DB;
					newDVD.GetDimensions(out Dim2D, out Dim3DA, out Dim3DB);
					xmlBuffer = xmlBuffer + "      <Format>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <ColorFormat>" + "\r\n";
					xmlBuffer = xmlBuffer + "         <ClrColor>" + ((newDVD.formatcolor & 8) > 0).ToString().ToLower() + "</ClrColor>" + "\r\n";
					xmlBuffer = xmlBuffer + "         <ClrBlackAndWhite>" + ((newDVD.formatcolor & 16) > 0).ToString().ToLower() + "</ClrBlackAndWhite>" + "\r\n";
					xmlBuffer = xmlBuffer + "         <ClrColorized>" + ((newDVD.formatcolor & 32) > 0).ToString().ToLower() + "</ClrColorized>" + "\r\n";
					xmlBuffer = xmlBuffer + "         <ClrMixed>" + ((newDVD.formatcolor & 64) > 0).ToString().ToLower() + "</ClrMixed>" + "\r\n";
					xmlBuffer = xmlBuffer + "       </ColorFormat>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <Dimensions>" + "\r\n";
					xmlBuffer = xmlBuffer + "         <Dim2D>" + Dim2D + "</Dim2D>" + "\r\n";
					xmlBuffer = xmlBuffer + "         <Dim3DAnaglyph>" + Dim3DA + "</Dim3DAnaglyph>" + "\r\n";
					xmlBuffer = xmlBuffer + "         <Dim3DBluRay>" + Dim3DB + "</Dim3DBluRay>" + "\r\n";
					xmlBuffer = xmlBuffer + "       </Dimensions>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FormatAspectRatio>" + newDVD.GetAspectRatio() + "</FormatAspectRatio>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FormatVideoStandard>" + newDVD.FormatVideoStandard + "</FormatVideoStandard>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FormatLetterBox>" + newDVD.FormatLetterBox + "</FormatLetterBox>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FormatPanAndScan>" + newDVD.FormatPanAndScan + "</FormatPanAndScan>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FormatFullFrame>" + newDVD.FormatFullFrame + "</FormatFullFrame>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <Format16X9>" + newDVD.Format16X9 + "</Format16X9>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FormatDualSided>" + newDVD.FormatDualSided + "</FormatDualSided>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FormatDualLayered>" + newDVD.FormatDualLayered + "</FormatDualLayered>" + "\r\n";
					xmlBuffer = xmlBuffer + "     </Format>" + "\r\n";
					xmlBuffer = xmlBuffer + "     <Features>" + "\r\n";
					// The elements are written in a fixed order that differs from the slot order:
					// slots 11 and 12 (closed captions and THX) come after slot 15.
					xmlBuffer = xmlBuffer + "       <FeatureSceneAccess>" + newDVD.Features[0] + "</FeatureSceneAccess>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureCommentary>" + newDVD.Features[1] + "</FeatureCommentary>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureTrailer>" + newDVD.Features[2] + "</FeatureTrailer>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeaturePhotoGallery>" + newDVD.Features[3] + "</FeaturePhotoGallery>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureDeletedScenes>" + newDVD.Features[4] + "</FeatureDeletedScenes>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureMakingOf>" + newDVD.Features[5] + "</FeatureMakingOf>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureProductionNotes>" + newDVD.Features[6] + "</FeatureProductionNotes>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureGame>" + newDVD.Features[7] + "</FeatureGame>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureDVDROMContent>" + newDVD.Features[8] + "</FeatureDVDROMContent>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureMultiAngle>" + newDVD.Features[9] + "</FeatureMultiAngle>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureMusicVideos>" + newDVD.Features[10] + "</FeatureMusicVideos>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureInterviews>" + newDVD.Features[13] + "</FeatureInterviews>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureStoryboardComparisons>" + newDVD.Features[14] + "</FeatureStoryboardComparisons>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureOuttakes>" + newDVD.Features[15] + "</FeatureOuttakes>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureClosedCaptioned>" + newDVD.Features[11] + "</FeatureClosedCaptioned>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureTHXCertified>" + newDVD.Features[12] + "</FeatureTHXCertified>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeaturePIP>" + newDVD.Features[16] + "</FeaturePIP>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureBDLive>" + newDVD.Features[17] + "</FeatureBDLive>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureBonusTrailers>" + newDVD.Features[18] + "</FeatureBonusTrailers>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <FeatureDigitalCopy>" + newDVD.Features[19] + "</FeatureDigitalCopy>" + "\r\n";
					xmlBuffer = xmlBuffer + "       <OtherFeatures>" + xmlText(newDVD.OtherFeatures) + "</OtherFeatures>" + "\r\n";
					xmlBuffer = xmlBuffer + "     </Features>" + "\r\n";
					xmlBuffer = xmlBuffer + "     <MediaCompanies>" + "\r\n";
					for (int i = 0; i <= newDVD.MediaCompanies.Length - 1; i++)
					{
						xmlBuffer = xmlBuffer + "       <MediaCompany>" + xmlText(newDVD.MediaCompanies[i]) + "</MediaCompany>" + "\r\n";
					}
					xmlBuffer = xmlBuffer + "     </MediaCompanies>" + "\r\n";
					xmlBuffer = xmlBuffer + "     <Audio>" + "\r\n";
					// One AudioTrack is written per entry, reading all three parallel arrays at
					// the same index.
					for (int i = 0; i <= newDVD.AudioFormat.Length - 1; i++)
					{
						xmlBuffer = xmlBuffer + "       <AudioTrack>" + "\r\n";
						xmlBuffer = xmlBuffer + "         <AudioContent>" + newDVD.AudioContent[i] + "</AudioContent>" + "\r\n";
						xmlBuffer = xmlBuffer + "         <AudioFormat>" + newDVD.AudioFormat[i] + "</AudioFormat>" + "\r\n";
						xmlBuffer = xmlBuffer + "         <AudioChannels>" + newDVD.AudioChannels[i] + "</AudioChannels>" + "\r\n";
						xmlBuffer = xmlBuffer + "       </AudioTrack>" + "\r\n";
					}
					xmlBuffer = xmlBuffer + "     </Audio>" + "\r\n";
					xmlBuffer = xmlBuffer + "     <Subtitles>" + "\r\n";
					for (int i = 0; i <= newDVD.Subtitles.Length - 1; i++)
					{
						xmlBuffer = xmlBuffer + "       <Subtitle>" + newDVD.Subtitles[i] + "</Subtitle>" + "\r\n";
					}
					xmlBuffer = xmlBuffer + "     </Subtitles>" + "\r\n";
					xmlBuffer = xmlBuffer + "     <Actors>" + "\r\n";
					AlreTro.DVD.Actor a;
					// Each actor and credit becomes an empty element with attributes. Only the
					// names, and for credits the credit type and subtype, come from the form;
					// every other attribute is a fixed empty or default value.
					for (int i = 0; i <= newDVD.actors.Length - 1; i++)
					{
						a = newDVD.actors[i];
						xmlBuffer = xmlBuffer + "       <Actor FirstName=\"" + xmlText(a.FirstName) + "\" MiddleName=\"\" LastName=\"" + xmlText(a.LastName) + "\" BirthYear=\"0\" Role=\"\" CreditedAs=\"\" Voice=\"false\" Uncredited=\"false\"/>" + "\r\n";
					}
					xmlBuffer = xmlBuffer + "     </Actors>" + "\r\n";
					xmlBuffer = xmlBuffer + "     <Credits>" + "\r\n";
					AlreTro.DVD.Crew c;
					for (int i = 0; i <= newDVD.crew.Length - 1; i++)
					{
						c = newDVD.crew[i];
						xmlBuffer = xmlBuffer + "       <Credit FirstName=\"" + xmlText(c.FirstName) + "\" MiddleName=\"\" LastName=\"" + xmlText(c.LastName) + "\" BirthYear=\"0\" CreditType=\"" + c.CreditType + "\" CreditSubtype=\"" + c.CreditSubtype + "\" CreditedAs=\"\"/>" + "\r\n";
					}
					xmlBuffer = xmlBuffer + "     </Credits>" + "\r\n";
					xmlBuffer = xmlBuffer + "     <Discs>" + "\r\n";
					for (int i = 0; i <= newDVD.discs.Length - 1; i++)
					{
						xmlBuffer = xmlBuffer + "       <Disc>" + "\r\n";
						xmlBuffer = xmlBuffer + "         <DescriptionSideA>" + newDVD.discs[i].descriptionSideA + "</DescriptionSideA>" + "\r\n";
						xmlBuffer = xmlBuffer + "         <DescriptionSideB>" + newDVD.discs[i].descriptionSideB + "</DescriptionSideB>" + "\r\n";
						xmlBuffer = xmlBuffer + "         <DiscIDSideA>" + xmlText(newDVD.discs[i].discIDSideA) + "</DiscIDSideA>" + "\r\n";
						xmlBuffer = xmlBuffer + "         <DiscIDSideB>" + xmlText(newDVD.discs[i].discIDSideB) + "</DiscIDSideB>" + "\r\n";
						xmlBuffer = xmlBuffer + "         <LabelSideA>" + xmlText(newDVD.discs[i].labelSideA) + "</LabelSideA>" + "\r\n";
						xmlBuffer = xmlBuffer + "         <LabelSideB>" + xmlText(newDVD.discs[i].labelSideB) + "</LabelSideB>" + "\r\n";
						xmlBuffer = xmlBuffer + "         <DualLayeredSideA>" + newDVD.discs[i].dualLayeredSideA + "</DualLayeredSideA>" + "\r\n";
						xmlBuffer = xmlBuffer + "         <DualLayeredSideB>" + newDVD.discs[i].dualLayeredSideB + "</DualLayeredSideB>" + "\r\n";
						xmlBuffer = xmlBuffer + "         <DualSided>" + newDVD.discs[i].dualsided + "</DualSided>" + "\r\n";
						xmlBuffer = xmlBuffer + "         <Location/>" + "\r\n";
						xmlBuffer = xmlBuffer + "         <Slot/>" + "\r\n";
						xmlBuffer = xmlBuffer + "       </Disc>" + "\r\n";
					}
					xmlBuffer = xmlBuffer + "     </Discs>" + "\r\n";
					xmlBuffer = xmlBuffer + "  </DVD>" + "\r\n";
					xmlBuffer = xmlBuffer + "</Collection>" + "\r\n";
				}
			}
			// An empty buffer means nothing was produced, either from a blank UPC or from the
			// plugin-mode checks, and it brings a warning instead of the save dialog.
			if (xmlBuffer != "")
			{
				saveFileDialog1.CheckPathExists = true;
				saveFileDialog1.FileName = "";
				saveFileDialog1.DefaultExt = ".xml";
				saveFileDialog1.Filter = "Xml File (*.xml)|*.xml";
				// The dialog starts in the user's Personal folder. Choosing an existing file
				// replaces its content.
				saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				if (DialogResult.OK == saveFileDialog1.ShowDialog())
				{
					File.WriteAllText(saveFileDialog1.FileName, xmlBuffer);
				}
			}
			else
			{
				myMSG("XML is empty!", "Warning.", false);
			}
		}

		/// <summary>
		/// Fills the drive combo with the optical drives each time it drops down, and selects the
		/// first one.
		/// </summary>
		private void comboBox1_DropDown(Object sender, System.EventArgs e)
		{
			this.drives = DriveInfo.GetDrives();
			// The old entries are cleared only when the system reports at least one drive.
			if (drives.Length != 0)
				comboBox1.Items.Clear();
			foreach (DriveInfo di in drives)
			{
				if (di.DriveType == DriveType.CDRom)
				{
					// The volume label is read only for a drive that is ready, since
					// DriveInfo.VolumeLabel throws for a drive that is not. An empty label adds no
					// parentheses.
					if (di.IsReady)
					{
						comboBox1.Items.Add(di.RootDirectory + (string.IsNullOrEmpty(di.VolumeLabel) ? "" : "(" + di.VolumeLabel + ")"));
					}
					else
					{
						comboBox1.Items.Add(di.RootDirectory);
					}
				}
			}
			if (comboBox1.Items.Count > 0)
				comboBox1.SelectedIndex = 0;
		}

		/// <summary>
		/// Scans the Blu-ray structure at path on a background worker. It then pumps the message
		/// loop until the worker finishes, so the call returns only after the scan ends, while the
		/// form keeps repainting and handling the progress and completion events.
		/// </summary>
		public void InitBDROM(string path)
		{
			// Create the ListView column sorter and bind it to our ListViews
			PlaylistColumnSorter = new ListViewColumnSorter();
			listViewPlaylistFiles.ListViewItemSorter = PlaylistColumnSorter;

			// The custom playlist count and the detail and list views are reset before the new
			// scan, so nothing from an earlier disc remains.
			CustomPlaylistCount = 0;

			// Clean up any optional stuff present
			textBoxDetails.Clear();
			listViewPlaylistFiles.Items.Clear();
			listViewStreamFiles.Items.Clear();
			listViewStreams.Items.Clear();

			// Create a new scan background worker
			InitBDROMWorker = new System.ComponentModel.BackgroundWorker();
			InitBDROMWorker.WorkerReportsProgress = true;
			InitBDROMWorker.WorkerSupportsCancellation = true;
			InitBDROMWorker.DoWork += this.InitBDROMWork;
			InitBDROMWorker.ProgressChanged += this.InitBDROMProgress;
			InitBDROMWorker.RunWorkerCompleted += this.InitBDROMCompleted;
			InitBDROMWorker.RunWorkerAsync(path);
			while (InitBDROMWorker.IsBusy)
				Application.DoEvents();
		}

		/// <summary>
		/// Runs on the worker thread. It builds the BDROM object for the path passed to
		/// RunWorkerAsync and subscribes its handlers before Scan, so errors and progress raised
		/// during the scan reach them.
		/// </summary>
		private void InitBDROMWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			try
			{
				BDROM = new BDInfo.BDROM((string) e.Argument);
				BDROM.StreamClipFileScanError += BDROM_StreamClipFileScanError;
				BDROM.StreamFileScanError += BDROM_StreamFileScanError;
				BDROM.PlaylistFileScanError += BDROM_PlaylistFileScanError;
				BDROM.ProgressReport += BDROM_ReportProgress;

				BDROM.Scan();

				// The result is null on success and holds the caught exception on failure, so the
				// completion handler tells the two cases apart by e.Result and not by a thrown
				// error.
				e.Result = null;
			}
			catch (Exception ex)
			{
				e.Result = ex;
			}
		}

		/// <summary>
		/// Passes the scanner's percentage to the worker, which raises ProgressChanged for
		/// InitBDROMProgress.
		/// </summary>
		protected void BDROM_ReportProgress(int progress, object sender)
		{
			InitBDROMWorker.ReportProgress(progress);
		}

		/// <summary>
		/// Each of the three scan-error handlers answers false for every file and exception it is
		/// given. Any handling of that answer belongs to the BDROM scanner.
		/// </summary>
		protected bool BDROM_PlaylistFileScanError(BDInfo.TSPlaylistFile playlistFile, Exception ex)
		{
			return false;
		}

		protected bool BDROM_StreamFileScanError(BDInfo.TSStreamFile streamFile, Exception ex)
		{
			return false;
		}

		protected bool BDROM_StreamClipFileScanError(BDInfo.TSStreamClipFile streamClipFile, Exception ex)
		{
		 return false;
		}

		/// <summary>
		/// Maps the scan's 0 to 100 percent onto the middle third of the progress bar. With Maximum
		/// 300 and p = 50, the value is 100 + 50 = 150, and p = 100 gives 200. A report of 0 leaves
		/// the bar unchanged.
		/// </summary>
		private void InitBDROMProgress(object sender, ProgressChangedEventArgs e)
		{
			int p = e.ProgressPercentage;
			if (p > 0)
				// initTabControl  1/3, BDROM Playlist.initFile 2/3, scan the file 3/3
				progressBar1.Value = progressBar1.Maximum / 3 + (progressBar1.Maximum * p / 300);
		}

	}
}
