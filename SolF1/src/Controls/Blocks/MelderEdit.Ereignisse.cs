/*
 * Event handlers of the detector editor: they copy the selected list items into the edit controls,
 * and copy control changes back into every selected detector before refreshing the list. Each
 * ListViewItem.Tag holds a Melder. While melderListe_SelectionAltered fills the controls it raises
 * InSelection. The write-back handlers check that flag, so half-filled controls are not copied
 * back into the detectors. The tab handler builds the content of the shown tab: the
 * single-detector steering view with its input/output channel, the detail view, the statistics and
 * the ring group. The radio buttons record the chosen channel, and the text boxes create, update
 * or remove Modultext blocks keyed by segment, address and channel.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	public partial class MelderEdit : BlockEdit
	{
		/// <summary>
		/// Shows the selection in the controls. The first detector fills every field. Each later
		/// detector blanks any field it disagrees with, so only values shared by all selected
		/// detectors stay visible.
		/// </summary>
		private void melderListe_SelectionAltered(ListView.SelectedListViewItemCollection selection)
		{
			// Guards the write-back handlers: setting the combo boxes and fields below raises
			// their change events, which would otherwise overwrite the detectors.
			InSelection = true;
			Hide();
            // With exactly one detector on the steering tab, that tab is rebuilt for the new
            // selection by running the tab handler directly.
            if (tcMelder.SelectedTab == tpSteuer && selection.Count == 1)
                tcMelder_SelectedIndexChanged(null, null);
			bool first = true;
			// "x" marks "no common edit type". It is replaced by the first detector's EditTyp and
			// restored once a later detector has a different one.
			string edittyp = "x";

			foreach(ListViewItem item in selection)
			{
				Melder melder = (Melder)item.Tag;

				if(first)
				{
					cbxHerst.SelectedItem = melder.TypObject.Hersteller;
					cbxTyp.SelectedValue = melder.TypCode;
					gbMelder.Visible = true;
					edittyp = melder.TypObject.EditTyp;

                    // Addresses 128 and up carry no name text (txtMelder_TextChanged writes "" for
                    // them), so the field is locked.
                    if (melder.Adresse > 127)
                        txtMelder.Enabled = false;
                    else
                        txtMelder.Enabled = true;

					txtMelder.Text = melder.Text;
					// Linear search for the detector's group in the combo box. With no match, i
					// ends equal to Items.Count, the range test fails and the selection is
					// cleared.
					int i = 0;

					foreach(Gruppe gru in cbxGruppe.Items)
					{					
						if(gru.Nummer == melder.Gruppe)
							break;
						i++;
					}

					if(i >= 0 && i<cbxGruppe.Items.Count)
						cbxGruppe.SelectedIndex = i;
					else
					{
						cbxGruppe.SelectedIndex = -1;
						cbxGruppe.SelectedIndex = -1;
					}
					
					neNr.Value = melder.Nummer;
					neGruppe.Value = melder.Gruppe;
					if(gbMelder.Visible)
						CreateControls(melder, false);
					first = false;
				}
				else
				{
//					check which parameters are identical
					if(edittyp != "x" && edittyp != melder.TypObject.EditTyp)
					{
						edittyp = "x";
						gbMelder.Visible = false;
					}
					else
					{
						// Same edit type: every MelderParam control gets this detector's parameter
						// array through SetState.
						foreach(Control con in gbMelder.Controls)
							if(con.GetType() == typeof(MelderParam))
							{
								MelderParam param = (MelderParam)con;
								param.SetState(melder.Parameter);
							}
					}

					if(txtMelder.Text != string.Empty && txtMelder.Text != melder.Text)
						txtMelder.Text = string.Empty;
					if(!neNr.IsEmpty && neNr.Value != melder.Nummer)
						neNr.SetEmpty();
					if(cbxGruppe.SelectedIndex != -1)
					{
						Gruppe gruppe = (Gruppe)cbxGruppe.SelectedItem;

						if(gruppe.Nummer != melder.Gruppe)
						{
							cbxGruppe.SelectedIndex = -1;
							cbxGruppe.SelectedIndex = -1;
						}
					}
					// A differing manufacturer also clears the type, since the type list depends
					// on the manufacturer.
					if(cbxHerst.SelectedIndex!=-1)
					{
						string herst = (string)cbxHerst.SelectedItem;
						if(herst != melder.TypObject.Hersteller)
						{
							cbxHerst.SelectedIndex = -1;
							cbxHerst.SelectedIndex = -1;
							cbxTyp.SelectedIndex = -1;
							cbxTyp.SelectedIndex = -1;
						}
					}
					if(cbxTyp.SelectedIndex != -1)
						if((int)cbxTyp.SelectedValue != melder.TypCode)
						{
							cbxTyp.SelectedIndex = -1;
							cbxTyp.SelectedIndex = -1;
						}
				}
			}
			
			// Leaving selection mode only after Show so that the events raised while filling are
			// all ignored.
			Show();
			InSelection = false;
			melderListe.Focus();
		}

		/// <summary>
		/// Assigns the chosen detector type to every selected detector. The Meldertyp is found by
		/// matching FullName against the combo text. The panel kind from BMZ.BMZtyp picks the code:
		/// Key for "F1", KeyF2 otherwise.
		/// </summary>
		private void cbxTyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(!InSelection)
			{
				ListView.SelectedListViewItemCollection selection = melderListe.SelectedItems;
				
                Melder meld = null;
                Meldertyp typ = null;
                BMZ bmz = new BMZ();

                foreach (Meldertyp mt in Melder.Typen)
                    if (mt.FullName == cbxTyp.Text)
                    {
                        typ = mt;
                        break;
                    }
                    
                foreach(ListViewItem item in selection)
				{					
					meld = (Melder)item.Tag;
					// Parameters are cleared before the type code changes, and CreateControls then
					// rebuilds the parameter controls for the new type.
					meld.ClearParameter();
                    if(typ!=null)
                        if (bmz.BMZtyp == "F1")
                            meld.TypCode = typ.Key;
                        else
                            meld.TypCode = typ.KeyF2;
                    if(meld != null)
						CreateControls(meld, true);
				}
				
				melderListe.ListRefresh(selection);
			}
		}

		/// <summary>
		/// Called when a parameter control changes. The values at index and, when prevIndex is 0 or
		/// more, at prevIndex are re-read through IndexValue and stored in every selected detector.
		/// </summary>
		private void mp_ValueChanged(int index, int prevIndex)
		{
			if(!InSelection)
			{
                // Vertical position handed to Eingang_Ausgang: the bottom of gbDesc plus the
                // height of gbMelder.
                int ea_highest = gbDesc.Top + gbDesc.Height + gbMelder.Height;
				ListView.SelectedListViewItemCollection selection = melderListe.SelectedItems;
				
				foreach(ListViewItem item in selection)
				{
					Melder melder = (Melder)item.Tag;
					melder.Parameter[index] = IndexValue(index);
					if(prevIndex >= 0)
						melder.Parameter[prevIndex] = IndexValue(prevIndex);
                    Eingang_Ausgang(melder, ea_highest);
				}
				melderListe.ListRefresh(selection);
			}
		}

		/// <summary>
		/// Copies the name into each selected detector, except those at address 128 or above, whose
		/// text is set to "".
		/// </summary>
		private void txtMelder_TextChanged(object sender, EventArgs e)
		{
			if(!InSelection)
			{
				ListView.SelectedListViewItemCollection selection = melderListe.SelectedItems;
				
				foreach(ListViewItem item in selection)
				{
					Melder melder = (Melder)item.Tag;
                    if (melder.Adresse >= 128)
                        melder.Text = "";
                    else
					    melder.Text = txtMelder.Text;
				}

				melderListe.ListRefresh(selection);
			}
		}

		/// <summary>
		/// Copies the chosen group's number into each selected detector and into the numeric field
		/// neGruppe, so both controls agree.
		/// </summary>
		private void cbxGruppe_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(!InSelection)
			{
				Gruppe gruppe = (Gruppe)cbxGruppe.SelectedItem;
				ListView.SelectedListViewItemCollection selection = melderListe.SelectedItems;
				
				foreach(ListViewItem item in selection)
				{
					Melder melder = (Melder)item.Tag;
					melder.Gruppe = gruppe.Nummer;
				}
				neGruppe.Value = gruppe.Nummer;
				melderListe.ListRefresh(selection);
			}
		}

		/// <summary>
		/// Runs on every tab switch and directly from the selection handler with null arguments. It
		/// works out neue_software, fills the shown tab, sets the caption and updates the ring
		/// group and current labels.
		/// </summary>
		private void tcMelder_SelectedIndexChanged(object sender, EventArgs e)
		{
            int sw_version=10;
            neue_software = true;
            BMZ bmz = new BMZ();
            // sw_version is read from characters 5 and 6 of the software string, e.g. "xxxxx12" gives 12.
            // If the string is shorter than 10 characters, sw_version keeps 10.
            if (project.SW.Length >= 10)                
                sw_version = int.Parse(project.SW.Substring(5, 2));
            else
                sw_version = 10;
            // For F1 panels the software counts as new from 10 up. For F2 panels it
            // counts as new from 1 up.
            if(bmz.BMZtyp=="F1" && sw_version<10 || bmz.BMZtyp=="F2" && sw_version<1)
                neue_software = false;
			// InTabChange stops the steering setup from running again when this handler switches
			// back to tpListe itself, which raises SelectedIndexChanged once more.
			if(!InTabChange)
				if(tcMelder.SelectedTab == tpSteuer)
				{
					InTabChange = true;
					// The steering tab edits a single detector, so multi-select is switched off
					// here and on again for the other tabs.
					melderListe.MultiSelect = false;
					ListView.SelectedListViewItemCollection selection = melderListe.SelectedItems;
					
					if(selection.Count > 0)
					{						
						melderListe.SelectItem(selection[0]);
						Melder melder = (Melder)selection[0].Tag;
                        // ist IDm-PWS, dann kann eatyp sowohl Eingang als auch Ausgang sein
                        bool idm_eq_pws = false;
                        if (melder.TypObject.Hersteller == "Apollo" && melder.ModulArt == Meldertyp.ModulTyp.Eingang && melder.TypObject.Key != 159 && melder.TypObject.Key != 103 && melder.TypObject.Key != 31 && melder.TypObject.KeyF2 != 107 && melder.TypObject.KeyF2 != 88 && melder.TypObject.KeyF2 != 100)
                            idm_eq_pws = true;
                        // Only input, output and EA modules, a few listed type keys and the Apollo
                        // case above have channels to steer. Any other detector sends the view
                        // back to the list tab.
                        if (melder.ModulArt == Meldertyp.ModulTyp.Ausgang || melder.ModulArt == Meldertyp.ModulTyp.Eingang || melder.ModulArt == Meldertyp.ModulTyp.EA || melder.TypObject.Key==240 || melder.TypObject.KeyF2==19 || melder.TypObject.Key==137 || melder.TypObject.KeyF2==27 || idm_eq_pws)
						{

							// EA modules follow the channel last chosen on the detector tab (EA_Typ 2 =
							// output, otherwise input, which that tab preselects).
							if(melder.ModulArt == Meldertyp.ModulTyp.Eingang || (melder.ModulArt == Meldertyp.ModulTyp.EA && melder.EA_Typ != 2))
								eatyp = AuslEreig.EATypCode.Eingangsmodul;
							else
								eatyp = AuslEreig.EATypCode.Ausgangsmodul;

                            // EA_Nr 0 means no channel is stored yet. For new software and the
                            // listed types the grid's current row gives the channel (row 0 gives
                            // 1). Otherwise the listed types default to channel 2 and all others
                            // to channel 1.
                            if (melder.EA_Nr == 0)
                            {
                                if (neue_software && (melder.TypObject.Key == 94 || melder.TypObject.KeyF2 == 10 || melder.TypObject.Key == 91 || melder.TypObject.KeyF2 == 21 || melder.TypObject.Key == 29 || melder.TypObject.KeyF2 == 29 || melder.TypObject.Key == 90 || melder.TypObject.KeyF2 == 20 || melder.TypObject.Key == 92 || melder.TypObject.KeyF2 == 22 || melder.TypObject.Key == 145 || melder.TypObject.KeyF2 == 105))
                                {
                                    ea_nr = dataGrid1.CurrentRowIndex + 1;
                                }
                                else
                                {
                                    if (melder.TypObject.Key == 240 || melder.TypObject.KeyF2 == 19 || melder.TypObject.Key==137 || melder.TypObject.KeyF2 == 27 || idm_eq_pws)
                                        ea_nr = 2;
                                    else
                                        ea_nr = 1;
                                }
                            }
                            else
                            {
                                // With a stored channel, new-software output modules of type codes
                                // 127, 26, 126 and 25 take it from bit 0x80 of Parameter[4]: 0xC0
                                // gives 2, 0x40 gives 1. All other cases reuse EA_Nr.
                                if (neue_software)
                                    if (eatyp == AuslEreig.EATypCode.Ausgangsmodul)
                                        if (melder.TypCode == 127 || melder.TypCode == 26 || melder.TypCode == 126 || melder.TypCode == 25)
                                        {
                                            if ((melder.Parameter[4] & 128) != 0)
                                                ea_nr = 2;
                                            else
                                                ea_nr = 1;
                                        }
                                        else
                                            ea_nr = melder.EA_Nr;
                                    else
                                        ea_nr = melder.EA_Nr;
                                else
                                    ea_nr = melder.EA_Nr;
                            }

							// Hands segment, address, channel, direction and type code to the
							// steering control, which then shows that channel.
							strgMelder.Initialize(project, eatyp, melder.Segment, melder.Adresse, ea_nr, melder.TypCode);
						}
						else
							tcMelder.SelectedTab = tpListe;
					}
					else
						tcMelder.SelectedTab = tpListe;

					InTabChange = false;
				}
				else
					melderListe.MultiSelect = true;

			// Caption precedence is group filter, then segment filter, then ring filter, then the
			// unfiltered text. The value -1 means that filter is off.
			if(tcMelder.SelectedTab == tpListe || tcMelder.SelectedTab == tpMelder)
				if(GruppenFilter != -1)
					this.paneCaption1.Caption = Sprache.tx[132] + GruppenFilter.ToString() + ")";
				else if(SegmentFilter != -1)
					this.paneCaption1.Caption = Sprache.tx[133] + SegmentFilter.ToString() + ")";
                else if (RingFilter != -1)
                    this.paneCaption1.Caption = Sprache.tx[134] + RingFilter.ToString() + ")";
                else
					this.paneCaption1.Caption = Sprache.tx[135];

			if(tcMelder.SelectedTab == tpMelder)
			{
				// With nothing selected, selection[0] throws, and the exception text is shown in a
				// message box instead of detail controls.
				try
				{
					ListView.SelectedListViewItemCollection selection = melderListe.SelectedItems;
					
					melderListe.SelectItem(selection[0]);

					if(melderListe.Count != 0)
						gbDesc.Enabled = true;

					Melder melder = (Melder)selection[0].Tag;

					// The detail caption appends the first selected detector's segment and address
					// to the filter caption set just above.
					paneCaption1.Caption = paneCaption1.Caption + " --- " + Sprache.tx[167] + " " + melder.Segment + "   " + Sprache.tx[60] + " " + melder.Adresse;

					CreateControls(melder, false);
				}
				catch(Exception exc)
				{
					MessageBox.Show(exc.Message);
				}
			}
			if(tcMelder.SelectedTab == tpStatistik)
			{
				melderstatistik1.Initialize(project);
                // MelderAnzahlErmitteln mode follows the filter: 1 group, 2 segment, 3 ring, 0 the
                // whole project.
                if (GruppenFilter != -1)
                    melderstatistik1.MelderAnzahlErmitteln(1, GruppenFilter);
                else if (SegmentFilter != -1)
                    melderstatistik1.MelderAnzahlErmitteln(2, SegmentFilter);
                else if (RingFilter != -1)
                    melderstatistik1.MelderAnzahlErmitteln(3, RingFilter);
                else
                    melderstatistik1.MelderAnzahlErmitteln(0, 0);
            }
            alarm_strom();

            // The ring of the view: the ring node's own, or the one holding the segment (two per
            // ring, as Melder.Ring). A zone view, or a ring without [RP] block, hides the group.
            ringPara = null;
            // Worked example: with ringFilter -1 and segmentFilter 3 or 4, the test compares Nr
            // with 1 + 2/2 or 1 + 3/2, so both segments give ring 2. When several blocks match,
            // the last one wins.
            foreach (PrgBlock block in project.FilterBy(typeof(RingPara)))
                if (((RingPara)block).Nr == (ringFilter != -1 ? ringFilter : 1 + (segmentFilter - 1) / 2))
                    ringPara = (RingPara)block;
            gbRing.Visible = ringPara != null;
            if (ringPara != null)
            {
                neDB.Value = ringPara.RING_DB;
                neKS.Value = ringPara.RING_KS;
                nELEDanz.Value = ringPara.RING_LED;
            }
            // The labels show whatever currents melderstatistik1 holds at this point, whichever
            // tab is shown. The "##0.#" format turns 12.34 into "12.3" and 5 into "5".
            float i_ruhe=melderstatistik1.I_Ruhe;
            float i_sleep = melderstatistik1.I_Sleep;
            label12.Text = i_ruhe.ToString("##0.#");
            label14.Text = i_sleep.ToString("##0.#");
        }
                
		/// <summary>
		/// Writes the entered group into the selected detectors and adds Gruppe blocks to the
		/// project. Type 254 detectors take consecutive groups: the post-increment moves the field
		/// on by one after each of them.
		/// </summary>
		private void neGruppe_Leave(object sender, EventArgs e)
		{
			if(!InSelection)
			{
				ListView.SelectedListViewItemCollection selection = melderListe.SelectedItems;
				
				int nr = neGruppe.Value;
                Melder mel = new Melder();
                foreach(ListViewItem item in selection)
				{
					Melder melder = (Melder)item.Tag;
                    mel = melder;
                    if (melder.TypCode != 254)
					    melder.Gruppe = neGruppe.Value;
                    else                    
                        melder.Gruppe = neGruppe.Value++;
                }

				// The field is reset to the entered value, so the increments above never stay
				// visible.
				neGruppe.Value = nr;
                melderListe.ListRefresh(selection);
				int gruppe = neGruppe.Value;
				Gruppe grup = new Gruppe(gruppe);
				// Zone 0 means no zone, so no block is made for it.
				if (gruppe != 0)
					project.AddBlock(grup);
                // mel is the last detector handled in the loop. If it is of type 254, blocks for
                // the next seven groups are added too, stopping at Max_Gruppe. Group 10, for
                // example, adds 11 to 17.
                if (mel.TypCode == 254)
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        gruppe++;
                        if (gruppe <= Max_Gruppe)
                        {
                            Gruppe group = new Gruppe(gruppe);
                            project.AddBlock(group);
                        }
                    }                    
                }
            }
		}

		private void melderListe_ListDoubleClicked(object sender, EventArgs e)
		{
			if(tcMelder.SelectedTab == tpListe)
				tcMelder.SelectedTab = tpMelder;
		}

		private void tpMelder_MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
				tcMelder.SelectedTab = tpListe;
		}

        /// <summary>
        /// Renumbers the selected detectors after the number field is left. First it looks for
        /// another detector with the same non-zero group and number, and if one exists it shows a
        /// message and changes nothing.
        /// </summary>
        private void neNr_Leave(object sender, EventArgs e)
        {
            if (!InSelection)
			{
                vorh = false;
                PrgBlock[] blocks = project.FilterBy(typeof(Melder));
                foreach (PrgBlock block in blocks)
                {
                    Melder melder = (Melder)block;
                    // The duplicate check applies only when both group and number are non-zero,
                    // and not to the selected detectors themselves, which take the new numbers.
                    bool gewaehlt = false;
                    // Reference comparison with each selected item's Tag, so a selected detector
                    // never counts as its own duplicate.
                    foreach (ListViewItem item in melderListe.SelectedItems) gewaehlt |= item.Tag == melder;
                    if (melder.Gruppe == neGruppe.Value && melder.Nummer == neNr.Value && neGruppe.Value!=0 && neNr.Value!=0 && !gewaehlt)
                    {
                        vorh = true;
                        MessageBox.Show(Sprache.tx[344], Sprache.tx[182], MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    }
                }
                if (!vorh)
                {
                    int nr = neNr.Value;
                    ListView.SelectedListViewItemCollection selection = melderListe.SelectedItems;
                    // Group 0 forces number 0. Other detectors get consecutive numbers: three
                    // selected ones with number 5 become 5, 6 and 7. Type 254 detectors take the
                    // current value without moving it on.
                    foreach (ListViewItem item in selection)
                    {
                        Melder melder = (Melder)item.Tag;
                        if(neGruppe.Value==0)
                            melder.Nummer = 0;
                        else if (melder.TypCode != 254)
                            melder.Nummer = neNr.Value++;
                        else
                            melder.Nummer = neNr.Value;
                    }
                    neNr.Value = nr;
                    melderListe.ListRefresh(selection);
                }
			}
		}
        /// <summary>
        /// Stores the channel and its direction (1 input, 2 output, as the radio handlers pass) in
        /// every selected detector. The tab handler reads this back through EA_Nr and EA_Typ.
        /// </summary>
        private void nr_typ_merken(int nr, int typ)
        {
            ListView.SelectedListViewItemCollection selection = melderListe.SelectedItems;

            foreach(ListViewItem item in selection)
            {
                Melder melder = (Melder)item.Tag;
                melder.EA_Nr = nr;
                melder.EA_Typ = typ;
            }
        }
        // Eingang
        private void rbin1_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on the button being unchecked, so only the newly checked
            // button records its channel. The other fifteen radio handlers work the same way.
            if (rbin1.Checked)
            {
                ea_nr = 1;                
                eatyp = AuslEreig.EATypCode.Eingangsmodul;
                nr_typ_merken(ea_nr, 1);                
            }
        }

        private void rbin2_CheckedChanged(object sender, EventArgs e)
        {
            if (rbin2.Checked)
            {
                ea_nr = 2;
                eatyp = AuslEreig.EATypCode.Eingangsmodul;
                nr_typ_merken(ea_nr, 1);                
            }
        }

        private void rbin3_CheckedChanged(object sender, EventArgs e)
        {
            if (rbin3.Checked)
            {
                ea_nr = 3;
                eatyp = AuslEreig.EATypCode.Eingangsmodul;
                nr_typ_merken(ea_nr, 1);                
            }
        }

        private void rbin4_CheckedChanged(object sender, EventArgs e)
        {
            if (rbin4.Checked)
            {
                ea_nr = 4;
                eatyp = AuslEreig.EATypCode.Eingangsmodul;
                nr_typ_merken(ea_nr, 1);                
            }
        }

        private void rbin5_CheckedChanged(object sender, EventArgs e)
        {
            if (rbin5.Checked)
            {
                ea_nr = 5;
                eatyp = AuslEreig.EATypCode.Eingangsmodul;
                nr_typ_merken(ea_nr, 1);                
            }
        }

        private void rbin6_CheckedChanged(object sender, EventArgs e)
        {
            if (rbin6.Checked)
            {
                ea_nr = 6;
                eatyp = AuslEreig.EATypCode.Eingangsmodul;
                nr_typ_merken(ea_nr, 1);                
            }
        }

        private void rbin7_CheckedChanged(object sender, EventArgs e)
        {
            if (rbin7.Checked)
            {
                ea_nr = 7;
                eatyp = AuslEreig.EATypCode.Eingangsmodul;
                nr_typ_merken(ea_nr, 1);                
            }
        }

        private void rbin8_CheckedChanged(object sender, EventArgs e)
        {
            if (rbin8.Checked)
            {
                ea_nr = 8;
                eatyp = AuslEreig.EATypCode.Eingangsmodul;
                nr_typ_merken(ea_nr, 1);                
            }
        }

        // Ausgang

        private void rbout1_CheckedChanged(object sender, EventArgs e)
        {
            if (rbout1.Checked)
            {
                ea_nr = 1;
                eatyp = AuslEreig.EATypCode.Ausgangsmodul;
                nr_typ_merken(ea_nr, 2);                
            }
        }

        private void rbout2_CheckedChanged(object sender, EventArgs e)
        {
            if (rbout2.Checked)
            {
                ea_nr = 2;
                eatyp = AuslEreig.EATypCode.Ausgangsmodul;
                nr_typ_merken(ea_nr, 2);                
            }
        }

        private void rbout3_CheckedChanged(object sender, EventArgs e)
        {
            if (rbout3.Checked)
            {
                ea_nr = 3;
                eatyp = AuslEreig.EATypCode.Ausgangsmodul;
                nr_typ_merken(ea_nr, 2);                
            }
        }

        private void rbout4_CheckedChanged(object sender, EventArgs e)
        {
            if (rbout4.Checked)
            {
                ea_nr = 4;
                eatyp = AuslEreig.EATypCode.Ausgangsmodul;
                nr_typ_merken(ea_nr, 2);                
            }
        }

        private void rbout5_CheckedChanged(object sender, EventArgs e)
        {
            if (rbout5.Checked)
            {
                ea_nr = 5;
                eatyp = AuslEreig.EATypCode.Ausgangsmodul;
                nr_typ_merken(ea_nr, 2);                
            }
        }

        private void rbout6_CheckedChanged(object sender, EventArgs e)
        {
            if (rbout6.Checked)
            {
                ea_nr = 6;
                eatyp = AuslEreig.EATypCode.Ausgangsmodul;
                nr_typ_merken(ea_nr, 2);                
            }
        }

        private void rbout7_CheckedChanged(object sender, EventArgs e)
        {
            if (rbout7.Checked)
            {
                ea_nr = 7;
                eatyp = AuslEreig.EATypCode.Ausgangsmodul;
                nr_typ_merken(ea_nr, 2);                
            }
        }

        private void rbout8_CheckedChanged(object sender, EventArgs e)
        {
            if (rbout8.Checked)
            {
                ea_nr = 8;
                eatyp = AuslEreig.EATypCode.Ausgangsmodul;
                nr_typ_merken(ea_nr, 2);                
            }
        }
        /// <summary>
        /// Removes a detector's module texts for one channel, and renumbers every kept text from 1
        /// in the order FilterBy returns them. For example, texts 1 to 4 with number 2 removed
        /// become 1, 2 and 3.
        /// </summary>
        private void modultext_del(int seg,int adr,int nr)
        {
            // The remaining module texts are renumbered from 1 in list order. A channel number
            // of 0 removes every text of that segment and address.
            int i = 1;
            PrgBlock[] modultexte = project.FilterBy(typeof(Modultext));
            foreach (PrgBlock blk in modultexte)
            {
                Modultext mt = (Modultext)blk;
                if (mt.Segment == seg && mt.Adresse == adr && (mt.Kanal == nr || nr == 0))
                    project.RemoveBlock(blk);
                else
                    mt.Nummer = i++; //sonst doppelt vorhanden bei wiederholt auftretendem Textbaustein
            }
        }
        /// <summary>
        /// Adds a Modultext block for channel nr of detector m and sets bit 0x40 of Parameter[4] to
        /// mark that the detector has module texts. The new block gets the number after the current
        /// count: with five texts it becomes 6.
        /// </summary>
        private void modultext_neu(Melder m, string tx, int nr)
        {
            int num;
            PrgBlock[] blocks = project.FilterBy(typeof(Modultext));
            num = blocks.Length + 1;
            Modultext mt = new Modultext();
            // The block is added only while the new number stays below max_text. Otherwise the
            // channel's text box is emptied and a message is shown.
            if (num < mt.max_text)
            {
                mt.Nummer = num;
                mt.Segment = m.Segment;
                mt.Adresse = m.Adresse;
                mt.Kanal = nr;
                mt.Text = tx;
                m.Parameter[4] = m.Parameter[4] | 0x40;
                project.AddBlock(mt);
            }
            else //weitere Modultextbausteine im Projekt nicht möglich
            {
                switch (nr)
                {
                    case 1: textBox1.Text = ""; break;
                    case 2: textBox2.Text = ""; break;
                    case 3: textBox3.Text = ""; break;
                    case 4: textBox4.Text = ""; break;
                    case 5: textBox5.Text = ""; break;
                    case 6: textBox6.Text = ""; break;
                    case 7: textBox7.Text = ""; break;
                    case 8: textBox8.Text = ""; break;
                    case 9: textBox9.Text = ""; break;
                    case 10: textBox10.Text = ""; break;
                    case 11: textBox11.Text = ""; break;
                    case 12: textBox12.Text = ""; break;
                    case 13: textBox13.Text = ""; break;
                    case 14: textBox14.Text = ""; break;
                    case 15: textBox15.Text = ""; break;
                    case 16: textBox16.Text = ""; break;
                }
                MessageBox.Show(Sprache.tx[384], Sprache.tx[182], MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Keeps the project's module texts in step with one text box (channel nr). It acts only
        /// when exactly one detector is selected, and it counts the non-empty boxes among textBox1
        /// to textBox16.
        /// </summary>
        private void text_add_del(string tx, int nr)
        {
            if (!InSelection)
            {
                ListView.SelectedListViewItemCollection selection = melderListe.SelectedItems;
                if (selection.Count == 1)
                {
                    foreach (ListViewItem item in selection)
                    {

                        int num = 0;
                        //vorhandene Texte in Eingabefeldern zählen
                        if (textBox1.Text != "")
                            num++;
                        if (textBox2.Text != "")
                            num++;
                        if (textBox3.Text != "")
                            num++;
                        if (textBox4.Text != "")
                            num++;
                        if (textBox5.Text != "")
                            num++;
                        if (textBox6.Text != "")
                            num++;
                        if (textBox7.Text != "")
                            num++;
                        if (textBox8.Text != "")
                            num++;
                        if (textBox9.Text != "")
                            num++;
                        if (textBox10.Text != "")
                            num++;
                        if (textBox11.Text != "")
                            num++;
                        if (textBox12.Text != "")
                            num++;
                        if (textBox13.Text != "")
                            num++;
                        if (textBox14.Text != "")
                            num++;
                        if (textBox15.Text != "")
                            num++;
                        if (textBox16.Text != "")
                            num++;

                        Melder m = (Melder)item.Tag;

                        //falls Textfeld leer: alte Textbausteine müssen früher oder später gelöscht werden und Modultextbaustein muss gelöscht werden
                        if (tx == "")
                            modultext_del(m.Segment, m.Adresse, nr);
                        
                        // The block list is read after the removal above, so the update loop below
                        // only sees texts that still exist.
                        PrgBlock[] blocks = project.FilterBy(typeof(Modultext));

                        //falls alle Textfelder leer: Modultextbaustein muss gelöscht werden und Modultext-Flag im Parameter-Byte des Melders wird wieder zurückgesetzt
                        if (num == 0 && (m.Parameter[4] & 0x40) != 0)
                        {
                            // 0xBF clears only bit 0x40, the module-text flag that modultext_neu
                            // sets, and leaves the other bits of the byte as they are.
                            m.Parameter[4] = m.Parameter[4] & 0xBF;
                            modultext_del(m.Segment, m.Adresse, 0);
                        }

                        //ansonsten: falls Textbaustein schon ex., heißt der Textbstein nur anders, falls Textbaustein noch nicht ex.,neuen Textbaustein hinzufügen
                        else if ((m.Parameter[4] & 0x40) != 0)
                        {
                            bool vorhanden = false;
                            foreach (PrgBlock block in blocks)
                            {
                                Modultext mt = (Modultext)block;
                                if (mt.Segment == m.Segment && mt.Adresse == m.Adresse && mt.Kanal == nr)
                                {
                                    mt.Text = tx;
                                    vorhanden = true;
                                }
                            }
                            if (!vorhanden && tx != "")
                                modultext_neu(m, tx, nr);

                        }

                        //Modultext-Flag im Parameter-Byte des Melders muss immer gesetzt werden, wenn num>0
                        else if (num != 0)
                            modultext_neu(m, tx, nr);
                        
                    }
                }
                melderListe.ListRefresh();

            }

        }

        /// <summary>
        /// Each text box passes its own text and its channel number (1 to 6 here) to text_add_del.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            text_add_del(textBox1.Text,1);
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            text_add_del(textBox2.Text, 2);
        }

        private void textBox3_TextChanged(object sender, EventArgs e)
        {
            text_add_del(textBox3.Text, 3);
        }

        private void textBox4_TextChanged(object sender, EventArgs e)
        {
            text_add_del(textBox4.Text, 4);
        }

        private void textBox5_TextChanged(object sender, EventArgs e)
        {
            text_add_del(textBox5.Text, 5);
        }

        private void textBox6_TextChanged(object sender, EventArgs e)
        {
            text_add_del(textBox6.Text, 6);
        }
	}
}
