/*
 * Edits detector (Melder) blocks in a project. It fills the type list from the chosen manufacturer
 * and builds one MelderParam control per Param node of the detector type's EditInfo XML. It then
 * lays out an input/output group and picks a table loader by panel type, manufacturer and type
 * code. CreateControls runs these steps in order: it resets POM_ea, creates the parameters,
 * derives neue_software from project.SW, optionally writes defaults back through IndexValue, and
 * last calls Eingang_Ausgang, which reads POM_ea and neue_software. The toolbar handlers add
 * detectors to the current segment, delete them with their module texts, or take them out of a
 * zone, hiding the control and setting InSelection while the list changes.
 */
using System;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using System.Xml;


namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
   public partial class MelderEdit : BlockEdit
   {

      /// <summary>
      /// Refills the type combo box whenever the manufacturer changes, so cbxTyp always lists only
      /// that manufacturer's types.
      /// </summary>
      private void cbxHerst_SelectedIndexChanged(object sender, EventArgs e)
      {
          cbxTyp.DataSource = PrgBlocks.Melder.HerstellerTypen(cbxHerst.Text);

          
          // ValueMember decides what cbxTyp.SelectedValue returns; tbEdit_NewClicked casts that
          // value to int as the new TypCode, so F2 panels must get KeyF2 codes and other panels
          // Key codes.
          cbxTyp.DisplayMember = "FullName";
          BMZ b=new BMZ();
          if (b.BMZtyp == "F2") cbxTyp.ValueMember = "KeyF2";
          else cbxTyp.ValueMember = "Key";

          // An empty list is left without a selection, so SelectedValue stays null and new
          // detectors keep their default type.
          if (cbxTyp.Items.Count > 0) cbxTyp.SelectedIndex = 0;

          b.MelderHersteller=cbxHerst.Text ;
      }

      /// <summary>
      /// Shows the input/output group below the parameters when the detector type has at least two
      /// inputs and outputs together, for example Input 1 and Output 1, and hides it otherwise.
      /// Each input slot enables its radio button and text box when the type has at least that many
      /// inputs, and likewise for outputs. The saved EA_Typ and EA_Nr then pick the checked slot.
      /// </summary>
      private void Eingang_Ausgang(Melder m, int top)
      {
         int anz;
         int modulnr = 0;
         // Slots 0 to 7 hold input texts and slots 8 to 15 output texts, matching textBox1 to
         // textBox16; unused slots stay empty strings so every text box is overwritten.
         string[] text = new string[16];
         for (int i = 0; i < 16; i++)
            text[i] = "";
         anz = m.TypObject.Input + m.TypObject.Output;
         if (anz >= 2)
         {

            // Module texts are read only when bit 0x40 of parameter byte 4 is set, the same test
            // tbEdit_DelClicked uses before deleting module texts.
            if ((m.Parameter[4] & 0x40) != 0)
            {
               // Every Modultext block with the same segment and address fills the slot for its
               // one-based Kanal, so Kanal 9 lands in text[8], the first output box.
               PrgBlock[] modultexte = project.FilterBy(typeof(Modultext));
               foreach (PrgBlock mt in modultexte)
               {
                  Modultext modultext = (Modultext)mt;
                  if (modultext.Segment == m.Segment && modultext.Adresse == m.Adresse)
                  {
                     modulnr = modultext.Kanal;
                     text[modulnr - 1] = modultext.Text;
                  }
               }
            }
            
            // For type codes 126, 127, 25 and 26 on new software, bit 0x80 of parameter byte 4
            // sets POM_ea to 2, otherwise to 1. For other types POM_ea keeps the 0 set by
            // CreateControls.
            if (neue_software)
               if (m.TypCode == 127 || m.TypCode == 126 || m.TypCode == 25 || m.TypCode == 26)
                  if ((m.Parameter[4] & 0x80) != 0)
                     POM_ea = 2;
                  else
                     POM_ea = 1;
            gbEA.Top = top + 8;
            gbEA.Visible = true;
            if (m.TypObject.Input >= 1)
            {
               label5.Visible = true;
               rbin1.Enabled = true;
               textBox1.Enabled = true;
            }
            else
            {
               label5.Visible = false;
               rbin1.Enabled = false;
               textBox1.Enabled = false;
            }
            // Texts are written even into disabled boxes, so a slot beyond the type's count still
            // shows any stored text.
            textBox1.Text = text[0];
            if (m.TypObject.Input >= 2)
            {
               rbin2.Enabled = true;
               textBox2.Enabled = true;
            }
            else
            {
               rbin2.Enabled = false;
               textBox2.Enabled = false;
            }
            textBox2.Text = text[1];
            if (m.TypObject.Input >= 3)
            {
               rbin3.Enabled = true;
               textBox3.Enabled = true;
            }
            else
            {
               rbin3.Enabled = false;
               textBox3.Enabled = false;
            }
            textBox3.Text = text[2];
            if (m.TypObject.Input >= 4)
            {
               rbin4.Enabled = true;
               textBox4.Enabled = true;
            }
            else
            {
               rbin4.Enabled = false;
               textBox4.Enabled = false;
            }
            textBox4.Text = text[3];
            if (m.TypObject.Input >= 5)
            {
               rbin5.Enabled = true;
               textBox5.Enabled = true;
            }
            else
            {
               rbin5.Enabled = false;
               textBox5.Enabled = false;
            }
            textBox5.Text = text[4];
            if (m.TypObject.Input >= 6)
            {
               rbin6.Enabled = true;
               textBox6.Enabled = true;
            }
            else
            {
               rbin6.Enabled = false;
               textBox6.Enabled = false;
            }
            textBox6.Text = text[5];
            if (m.TypObject.Input >= 7)
            {
               rbin7.Enabled = true;
               textBox7.Enabled = true;
            }
            else
            {
               rbin7.Enabled = false;
               textBox7.Enabled = false;
            }
            textBox7.Text = text[6];
            if (m.TypObject.Input >= 8)
            {
               rbin8.Enabled = true;
               textBox8.Enabled = true;
            }
            else
            {
               rbin8.Enabled = false;
               textBox8.Enabled = false;
            }
            textBox8.Text = text[7];
            // With POM_ea at 2 the first output is disabled even when the type has outputs, and
            // the second output is enabled below even when Output is under 2.
            if (m.TypObject.Output >= 1 && POM_ea != 2)
            {
               label7.Visible = true;
               rbout1.Enabled = true;
               textBox9.Enabled = true;
            }
            else
            {
               label7.Visible = false;
               rbout1.Enabled = false;
               textBox9.Enabled = false;
            }
            textBox9.Text = text[8];
            if (m.TypObject.Output >= 2 || POM_ea == 2)
            {
               rbout2.Enabled = true;
               textBox10.Enabled = true;
            }
            else
            {
               rbout2.Enabled = false;
               textBox10.Enabled = false;
            }
            textBox10.Text = text[9];
            if (m.TypObject.Output >= 3)
            {
               rbout3.Enabled = true;
               textBox11.Enabled = true;
            }
            else
            {
               rbout3.Enabled = false;
               textBox11.Enabled = false;
            }
            textBox11.Text = text[10];
            if (m.TypObject.Output >= 4)
            {
               rbout4.Enabled = true;
               textBox12.Enabled = true;
            }
            else
            {
               rbout4.Enabled = false;
               textBox12.Enabled = false;
            }
            textBox12.Text = text[11];
            if (m.TypObject.Output >= 5)
            {
               rbout5.Enabled = true;
               textBox13.Enabled = true;
            }
            else
            {
               rbout5.Enabled = false;
               textBox13.Enabled = false;
            }
            textBox13.Text = text[12];
            if (m.TypObject.Output >= 6)
            {
               rbout6.Enabled = true;
               textBox14.Enabled = true;
            }
            else
            {
               rbout6.Enabled = false;
               textBox14.Enabled = false;
            }
            textBox14.Text = text[13];
            if (m.TypObject.Output >= 7)
            {
               rbout7.Enabled = true;
               textBox15.Enabled = true;
            }
            else
            {
               rbout7.Enabled = false;
               textBox15.Enabled = false;
            }
            textBox15.Text = text[14];
            if (m.TypObject.Output >= 8)
            {
               rbout8.Enabled = true;
               textBox16.Enabled = true;
            }
            else
            {
               rbout8.Enabled = false;
               textBox16.Enabled = false;
            }
            textBox16.Text = text[15];

            // EA_Typ 1 selects an input, 2 an output and 0 the first available slot; any other
            // EA_Typ leaves the radio buttons unchanged.
            if (m.EA_Typ == 1)
            {
                // A number beyond the type's input count falls back to the first input: with Input
                // 2 and EA_Nr 5, 5 > 2 checks rbin1.
                if (m.EA_Nr > m.TypObject.Input || m.EA_Nr == 1)
                    rbin1.Checked = true;
                else if (m.EA_Nr == 2)
                    rbin2.Checked = true;
                else if (m.EA_Nr == 3)
                    rbin3.Checked = true;
                else if (m.EA_Nr == 4)
                    rbin4.Checked = true;
                else if (m.EA_Nr == 5)
                    rbin5.Checked = true;
                else if (m.EA_Nr == 6)
                    rbin6.Checked = true;
                else if (m.EA_Nr == 7)
                    rbin7.Checked = true;
                else if (m.EA_Nr == 8)
                    rbin8.Checked = true;
            }
            else if (m.EA_Typ == 2)
            {
                // When POM_ea is 2 the first output is never chosen and the second output is
                // checked whatever EA_Nr holds, matching the enabling rules above.
                if ((m.EA_Nr > m.TypObject.Output || m.EA_Nr == 1) && POM_ea != 2)
                    rbout1.Checked = true;
                else if (m.EA_Nr == 2 || POM_ea == 2)
                    rbout2.Checked = true;
                else if (m.EA_Nr == 3)
                    rbout3.Checked = true;
                else if (m.EA_Nr == 4)
                    rbout4.Checked = true;
                else if (m.EA_Nr == 5)
                    rbout5.Checked = true;
                else if (m.EA_Nr == 6)
                    rbout6.Checked = true;
                else if (m.EA_Nr == 7)
                    rbout7.Checked = true;
                else if (m.EA_Nr == 8)
                    rbout8.Checked = true;

            }
            else if (m.EA_Typ == 0)
            {
                // With no saved choice the first input wins; a type with no inputs gets its first
                // output.
                if (m.TypObject.Input != 0)
                    rbin1.Checked = true;
                else if (m.TypObject.Output != 0)
                    rbout1.Checked = true;
            }
         }
         else
            gbEA.Visible = false;
      }

      /// <summary>
      /// Rebuilds the whole editor for detector m. With useDefault set, the parameter bytes of m
      /// are overwritten with the defaults the new controls carry.
      /// </summary>
      private void CreateControls(Melder m, bool useDefault)
      {

         // POM_ea must be cleared before Eingang_Ausgang runs, because that method changes it only
         // for the types it handles.
         POM_ea = 0;
         pbInfo1.Visible = false;
         // Old parameter controls are removed and disposed first, because IndexValue adds up every
         // MelderParam still in the group.
         while (gbMelder.Controls.Count > 0)
            gbMelder.Controls[0].Dispose();
         // Height 0 matters when the group stays hidden: top2 then adds nothing for it below.
         gbMelder.Height = 0;
         int sw_version;
         // Each Param child of the type's EditInfo XML becomes at most one control; the group is
         // hidden when there are none.
         XmlNodeList nodes = m.TypObject.EditInfo.SelectNodes("./Param");
         gbMelder.Visible = nodes.Count > 0;
         int top = cbxHerst.Top;
         int top2 = gbDesc.Top + gbDesc.Height;
         MelderParam mp = null;
         foreach (XmlNode p in nodes)
         {
             // The previous control is handed on as prev; when CreateParam returns null, the next
             // call gets null as prev.
             mp = CreateParam(mp, p, m, useDefault);
             if (mp != null)
             {
                 mp.Top = top;
                 mp.Left = 10;
                 // Controls stack with a gap of 2 pixels, and zero-height controls take no room:
                 // starting at 10 with three controls of height 20 they sit at 10, 32 and 54 and
                 // top ends at 76.
                 if (mp.Height > 0) top += mp.Height + 2;
                 gbMelder.Controls.Add(mp);
             }
         }

         // The same version test runs again inside CreateParam, which also sets neue_software, so
         // the value seen by Eingang_Ausgang comes from this block.
         neue_software = true;
         BMZ b = new BMZ();
         // The software version comes from two digits at position 5 of project.SW. A string too
         // short to hold them counts as version 10, which means new software.
         if (project.SW.Length >= 10)
            sw_version = int.Parse(project.SW.Substring(5, 2));
         else
            sw_version = 10;
         // F1 needs version 10 or higher for the new behaviour, while F2 needs at
         // least version 1.
         if (b.BMZtyp == "F1" && sw_version < 10)
            neue_software = false;
         if (b.BMZtyp == "F2" && sw_version < 1)
            neue_software = false;



         // The second pass builds fresh controls only for their Index. The value comes from
         // IndexValue, which sums the controls added to gbMelder in the first pass, so that pass
         // must come first.
         if (useDefault)
         {
             foreach (XmlNode p in nodes)
             {
                 mp = CreateParam(mp, p, m, useDefault);
                 if (mp != null)
                 {
                     if (mp.Index >= 0)
                         m.Parameter[mp.Index] = IndexValue(mp.Index);
                 }
             }
         }
         
         // The group ends 8 pixels below the last control, so a final top of 76 gives height 84.
         if (gbMelder.Visible)
            gbMelder.Height = top + 8;
         // The input/output group is placed below the description group and, when visible, the
         // parameter group.
         top2 += gbMelder.Height;

         Eingang_Ausgang(m, top2);
         dataGrid1.Width = 200;
         dataGrid1.Height = 224;
         // This is the default layout for single-table types; the sounder and current cases below
         // move dataGrid1 up to 8 and show dataGrid2 as a second table.
         dataGrid1.Top = 168;

         // F1 and F2 panels use different type codes for the same loaders; the F2 switch below
         // repeats this mapping with its own codes.
         if (b.BMZtyp == "F1")
            if (m.TypObject.Hersteller == "Hochiki")
               switch (m.TypCode)
               {
                  case 136:
                  case 137:
                     empf_Hochiki_optisch();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 0xd8:
                     empf_Hochiki_multi_OT();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 0xf0:
                     empf_Hochiki_multi_thermo();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 0x98:
                     empf_Hochiki_thermo();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 0xa8:
                     empf_Hochiki_ion();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 94:
                     ton_Hochiki_sounder();
                     laut_Hochiki_sounder();
                     dataGrid1.Top = 8;
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = true;
                     break;
                  case 29:
                  case 90:
                  case 91:
                  case 92:
                     // Sounders use the new configuration table from software version
                     // 10 on (F1) or version 1 on (F2); older versions use the tone
                     // table.
                     if (sw_version >= 10)
                     {
                        Konfig_Hochiki_sounder_neu(m.TypCode);
                        laut_Hochiki_sounder();
                     }
                     else
                     {
                        ton_Hochiki_sounder();
                        laut_Hochiki_sounder();
                     }
                     dataGrid1.Top = 8;
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = true;
                     break;
                  case 126:
                  case 127:
                     strom_Hochiki_POM();
                     dataGrid1.Top = 8;
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  default:
                     dataGrid1.Visible = false;
                     dataGrid2.Visible = false;
                     break;
               }
            else if (m.TypObject.Hersteller == "Apollo")
               switch (m.TypCode)
               {
                  case 3:
                  case 5:
                  case 6:
                  case 14:
                  case 29:
                  case 69:
                  case 70:
                  case 78:
                  case 99:
                  case 101:
                  case 102:
                     empf_Apollo_auto();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 131:
                     empf_Discovery_ion();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 133:
                     empf_Discovery_opt();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 134:
                     empf_Discovery_thermo();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 157:
                     empf_Discovery_multi();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 139:
                     empf_Discovery_co();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 145:
                     if (sw_version >= 10)
                     {
                        Konfig_Apollo_sounder_neu();
                        laut_Apollo_sounder();
                     }
                     dataGrid1.Top = 8;
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = true;
                     break;
                  default:
                     dataGrid1.Visible = false;
                     dataGrid2.Visible = false;
                     break;
               }
            else
            {
               dataGrid1.Visible = false;
               dataGrid2.Visible = false;
            }
         else if (b.BMZtyp == "F2")
            if (m.TypObject.Hersteller == "Hochiki")
               switch (m.TypCode)
               {
                  // F2 codes for the same Hochiki loaders used by the F1 switch above.
                  case 15:
                  case 27:
                     empf_Hochiki_optisch();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 18:
                     empf_Hochiki_multi_OT();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 19:
                     empf_Hochiki_multi_thermo();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 16:
                     empf_Hochiki_thermo();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 17:
                     empf_Hochiki_ion();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 10:
                     ton_Hochiki_sounder();
                     laut_Hochiki_sounder();
                     dataGrid1.Top = 8;
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = true;
                     break;
                  case 20:
                  case 21:
                  case 22:
                  case 29:
                     // The version test for F2 uses sw_version 1, matching the F2 rule for
                     // neue_software.
                     if (sw_version >= 1)
                     {
                        Konfig_Hochiki_sounder_neu(m.TypCode);
                        laut_Hochiki_sounder();
                     }
                     else
                     {
                        ton_Hochiki_sounder();
                        laut_Hochiki_sounder();
                     }
                     dataGrid1.Top = 8;
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = true;
                     break;
                  case 25:
                  case 26:
                     strom_Hochiki_POM();
                     dataGrid1.Top = 8;
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  default:
                     dataGrid1.Visible = false;
                     dataGrid2.Visible = false;
                     break;
               }
            else if (m.TypObject.Hersteller == "Apollo")
               switch (m.TypCode)
               {
                  // F2 codes for the same Apollo and Discovery loaders used by the F1 switch
                  // above.
                  case 84:
                  case 86:
                  case 87:
                  case 91:
                  case 93:
                  case 94:
                  case 97:
                  case 99:
                  case 109:
                  case 110:
                  case 111:
                     empf_Apollo_auto();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 101:
                     empf_Discovery_ion();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 102:
                     empf_Discovery_opt();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 103:
                     empf_Discovery_thermo();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 106:
                     empf_Discovery_multi();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 104:
                     empf_Discovery_co();
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = false;
                     break;
                  case 105:
                     if (sw_version >= 1)
                     {
                        Konfig_Apollo_sounder_neu();
                        laut_Apollo_sounder();
                     }
                     dataGrid1.Top = 8;
                     dataGrid1.Visible = true;
                     dataGrid2.Visible = true;
                     break;
                  default:
                     dataGrid1.Visible = false;
                     dataGrid2.Visible = false;
                     break;
               }
            else
            {
               dataGrid1.Visible = false;
               dataGrid2.Visible = false;
            }
      }

      /// <summary>
      /// Returns a new MelderParam for one Param node, or null when the node's typ is "empty", when
      /// its prompt is filtered out, or when reading the node fails.
      /// </summary>
      private MelderParam CreateParam(MelderParam prev, XmlNode p, Melder m, bool useDefault)
      {
         neue_software = true;
          int sw_version=10;
         string txt;
         BMZ b = new BMZ();
         if (project.SW.Length >= 10)
            sw_version = int.Parse(project.SW.Substring(5, 2));
         else
            sw_version = 10;
         if (b.BMZtyp == "F1" && sw_version < 10)
            neue_software = false;
         if (b.BMZtyp == "F2" && sw_version < 1)
            neue_software = false;
         MelderParam ml = null;
         try
         {
             XmlAttributeCollection a = p.Attributes; 
             // A missing typ or prompt attribute, or a prompt that is not a number, throws here
             // and ends in the catch below.
             if (a["typ"].Value != "empty")
             {
                 txt = Sprache.tx[int.Parse(a["prompt"].Value)];
            // Parameters whose prompt text is tx[228] or tx[229] are shown only on old software or
            // for type codes 94 and 10; on new software any other type skips them.
            if ((txt != Sprache.tx[228] && txt != Sprache.tx[229]) || (!neue_software || m.TypCode == 94 || m.TypCode == 10))
            {
                ml = new MelderParam();
                ml.Create(prev, p, m, useDefault);
                // Every control made here reports changes through mp_ValueChanged.
                ml.ValueChanged += mp_ValueChanged;
            }
             }
         }
         catch (Exception ex)
         {
            // The error is shown and null is returned, so CreateControls skips this node and goes
            // on with the next one.
            MessageBox.Show(ex.Message);
            ml = null;
         }
         return ml;
      }

      /// <summary>
      /// Builds a parameter byte from all controls in gbMelder that share an index by adding their
      /// values: two controls with index 2 and values 4 and 16 give 20. An index with no control
      /// gives 0.
      /// </summary>
      private int IndexValue(int index)
      {
         int value = 0;
         foreach (Control c in gbMelder.Controls)
            if (c.GetType() == typeof(MelderParam))
            {
                MelderParam mp = (MelderParam)c;
               if (mp.Index == index)
                  value += mp.Value;
            }
         return value;
      }

      /// <summary>
      /// Removes the selected detectors from the project and the list, together with the module
      /// texts of any detector whose parameter byte 4 has bit 0x40 set.
      /// </summary>
      private void tbEdit_DelClicked()
      {
         // Deleting works only outside a zone view, where GruppenFilter is -1; in a zone view the
         // button removes the detectors from the zone (the toolbar has no button of its own).
         if (GruppenFilter != -1)
            tbEdit_RemClicked();
         else
         {
            Hide();
            InSelection = true;
            System.Windows.Forms.ListView.SelectedListViewItemCollection selitems = melderListe.SelectedItems;
            foreach (System.Windows.Forms.ListViewItem item in selitems)
            {
               Melder m = (Melder)item.Tag;
               // Channels 1 to 16 are cleared, the same range the editor shows as 8 inputs and 8
               // outputs.
               if ((m.Parameter[4] & 0x40) != 0)
                  for (int i = 1; i <= 16; i++)
                     modultext_del(m.Segment, m.Adresse, i);
               project.RemoveBlock(m);
                melderListe.DeleteItem(m); 
            }
            InSelection = false;
            Show();
             // The list is refreshed once after all removals instead of once per item.
             melderListe.ListRefresh();
         }
      }

      /// <summary>
      /// Asks for an address range and adds a detector for each free address in it within the
      /// current segment, selecting each new list item.
      /// </summary>
      private void tbEdit_NewClicked()
      {
         bool belegt;
         // New detectors take the segment of the view, so only a segment view adds.
         if (segmentFilter == -1) return;
         AddObjectForm ao = new AddObjectForm();
         ao.Text = Sprache.tx[176];
         ao.MaxVon = 254;
         ao.MaxBis = 254;
         PrgBlock[] melder = project.FilterBy(typeof(Melder));
         // The proposed start is one past the run of consecutive addresses from 1, in the order
         // FilterBy returns the detectors: addresses 1, 2, 3 and 5 give max 3 and propose 4, while
         // a first address of 2 stops at once and proposes 1.
         int max = 0;
         foreach (PrgBlock prgblock in melder)
         {
             TELLERIO.SELVEVIK.SolF1.PrgBlocks.Melder melderMax = (TELLERIO.SELVEVIK.SolF1.PrgBlocks.Melder)prgblock;
            if (melderMax.Segment == segmentFilter)
            {
                if (melderMax.Adresse - max != 1)
               {
                  break;
               }
               max = melderMax.Adresse;
            }
         }
         ao.Von = max + 1;
         ao.Bis = max + 1;
         if (ao.ShowDialog() == DialogResult.OK)
         {
            Hide();
            InSelection = true;
            melderListe.ResetSelection();
            BMZ b = new BMZ();
            // The melder array was read before the loop, but each i is a new address, so no
            // address is added twice; the dialog caps the range at 254, so the byte cast keeps the
            // value.
            for (int i = ao.Von; i <= ao.Bis; i++)
            {
               belegt = false;
               // An address already used in this segment is skipped without a message.
               foreach (PrgBlock prgblock in melder)
               {
                   Melder melder1 = (Melder)prgblock;
                  if (melder1.Adresse == i && melder1.Segment==segmentFilter)
                     belegt = true;
               }
               if (!belegt)
               {
                  // The starting code passed to the constructor depends on the OEM of the panel.
                  byte mc=0x88;
                  if (b.OEM == "Schraner" || b.OEM == "Apollo")
                     mc = 0x05;
                  Melder m = new Melder("", gruppenFilter, segmentFilter, (byte)i, 0, mc);
                  // The type comes from the combo box ValueMember, which is Key or KeyF2 depending
                  // on the panel type. With no type chosen the default stays, on F2 as its F2 code.
                  if (cbxTyp.SelectedValue != null)
                     m.TypCode = (int)cbxTyp.SelectedValue;
                  else if (b.BMZtyp == "F2")
                     m.TypCode = m.TypObject.KeyF2;
                  m.Parameter[0] = 0x33;
                  project.AddBlock(m);
                   System.Windows.Forms.ListViewItem item=melderListe.AddItem(m) ;
                   item.Selected = true;
               }
            }
             
             Show();
            melderListe.Focus();
             InSelection = false;
         }
      }

      /// <summary>
      /// Takes the selected detectors out of the current zone by setting Gruppe to 0. The blocks
      /// stay in the project; only their list items go.
      /// </summary>
      private void tbEdit_RemClicked()
      {
         Hide();
         InSelection = true;
         System.Windows.Forms.ListView.SelectedListViewItemCollection selitems = melderListe.SelectedItems;
         foreach (System.Windows.Forms.ListViewItem item in selitems)
         {
            Melder m = (Melder)item.Tag;
            m.Gruppe = 0;
              melderListe.DeleteItem(m); 
         }
         InSelection = false;
         Show();
      }

   }
}
