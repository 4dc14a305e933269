/*
 * A WinForms editor for the project's output blocks (Ausgang): a list on the left shows them, and
 * a tab control on the right edits whichever are selected. Initialize must run first: it sets the
 * localized labels, builds one check box per switch function, fills the trigger-function combo box
 * and binds the list. A change of selection loads the selected blocks' values into the controls,
 * blanking fields or marking check boxes indeterminate where several selected blocks differ. Each
 * editing handler writes its control's value to every selected block and refreshes the list, but
 * only while InSelection is false and the first tab is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Summary description for AusgangEdit.
	/// </summary>
	public class AusgangEdit : BlockEdit
	{
		private TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption paneCaption1;
		private SimpleList ausgangListe;
		private NumEdit neVerz;
		private SteuerungEdit strgAusg;
		private Project project = null;
		private TELLERIO.SELVEVIK.SolF1.PrgBlocks.Parameter para;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.TabControl tcAusgang;
		private System.Windows.Forms.TabPage tpAusgang;
		private System.Windows.Forms.TabPage tpSteuer;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lbl_fbf;
		private System.Windows.Forms.ComboBox cbxAusl;
		private System.Windows.Forms.GroupBox gbEA;
		private System.Windows.Forms.TextBox txtAusg;
		private System.Windows.Forms.Label label5;
		private NumEdit neImpuls;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox cB_Drahtbruch;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set while code fills controls, so the change events this raises are not written back
		/// into the blocks.
		/// </summary>
		private bool InSelection = false;

		public AusgangEdit()
		{
			InitializeComponent();
			// The list starts at a fifth of the screen's working width;
			// tcAusgang_SelectedIndexChanged switches between a fifth and a fifteenth.
			ausgangListe.Width = Screen.PrimaryScreen.WorkingArea.Width / 5;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		public override void Initialize(Project p)
		{
			tpAusgang.Text	= Sprache.tx[95];	// Ausgang
			gbEA.Text		= Sprache.tx[96];	// Ein- / Ausschalten
			label1.Text		= Sprache.tx[99];	// Text
			label2.Text		= Sprache.tx[98];	// Auslösefunktion
			label3.Text		= Sprache.tx[97];	// Auslöseverzögerung
			label4.Text		= Sprache.tx[71];	// Sekunden
			label5.Text		= Sprache.tx[438];	// Auslöseimpuls
			label6.Text		= Sprache.tx[71];	// Sekunden
			tpSteuer.Text	= Sprache.tx[47];	// Steuerung
			
			lbl_fbf.Text		= Sprache.tx[100];	// Funktion in dieser Paneladresse nicht frei konfigurierbar
			cB_Drahtbruch.Text	= Sprache.tx[289];	// Drahtbruch überwachen
			groupBox1.Text	= Sprache.tx[113];	// Überwachung

			// Raised before the combo box and check boxes are rebuilt, so their change events do
			// nothing while they are refilled.
			InSelection = true;
			paneCaption1.Caption = Sprache.tx[81];

			project = p;
			// Removes the check boxes from any earlier call, so calling Initialize again does not
			// stack a second set.
			gbEA.Controls.Clear();

			cbxAusl.Enabled = true;
			cbxAusl.Items.Clear();
			int top = 24;
			// Functions of type SF become check boxes and functions of type AF become combo
			// entries; functions of any other type are skipped.
			foreach(AF_SF af_sf in Ausgang.Funktionen)
			{
				af_sf.Text = Sprache.tx[af_sf.Textindex];

				if(af_sf.Typ == AF_SF.AF_SFTyp.SF)
					top = CreateCheckButton(top, af_sf.Text, af_sf.Value);
				else if(af_sf.Typ == AF_SF.AF_SFTyp.AF) 
					cbxAusl.Items.Add(af_sf);
			}

			ausgangListe.Bind(Sprache.tx[95], "Info", project.FilterBy(typeof(Ausgang)), "ImageIndex");
			InSelection = false;
		}

		/// <summary>
		/// Adds a check box at the given top with its bit value in Tag, and returns the top for the
		/// next one. For example, with the start of 24 the boxes land at 24, 53, 82; once top
		/// passes the group's height of 72, the group grows to top + 10 (92).
		/// </summary>
		private int CreateCheckButton(int top, string text, int val)
		{
			int width = 200;
			int height = 24;

			CheckBox cb = new CheckBox();
			cb.Top = top;
			cb.Left = 10;
			cb.Width = width;
			cb.Height = height;
			cb.Text = text;
			cb.Tag = val;
			cb.FlatStyle = FlatStyle.System;
			cb.CheckedChanged += new EventHandler(cb_CheckedChanged);			
			gbEA.Controls.Add(cb);

			top += height + 5;

			if(top > gbEA.Height)
				gbEA.Height = top + 10;

			return top;
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.ausgangListe = new SimpleList();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.tcAusgang = new System.Windows.Forms.TabControl();
			this.tpAusgang = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cB_Drahtbruch = new System.Windows.Forms.CheckBox();
			this.lbl_fbf = new System.Windows.Forms.Label();
			this.neVerz = new NumEdit();
			this.gbEA = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.cbxAusl = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtAusg = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.neImpuls = new NumEdit();
			this.label6 = new System.Windows.Forms.Label();
			this.tpSteuer = new System.Windows.Forms.TabPage();
			this.strgAusg = new SteuerungEdit();
			this.tcAusgang.SuspendLayout();
			this.tpAusgang.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tpSteuer.SuspendLayout();
			this.SuspendLayout();
			// 
			// paneCaption1
			// 
			this.paneCaption1.Active = false;
			this.paneCaption1.AllowActive = false;
			this.paneCaption1.AntiAlias = false;
			this.paneCaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.paneCaption1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.paneCaption1.Location = new System.Drawing.Point(0, 0);
			this.paneCaption1.Name = "paneCaption1";
			this.paneCaption1.Size = new System.Drawing.Size(632, 24);
			this.paneCaption1.TabIndex = 2;
			// 
			// ausgangListe
			// 
			this.ausgangListe.Dock = System.Windows.Forms.DockStyle.Left;
			this.ausgangListe.DockPadding.Right = 20;
			this.ausgangListe.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ausgangListe.Location = new System.Drawing.Point(0, 24);
			this.ausgangListe.MultiSelect = true;
			this.ausgangListe.Name = "ausgangListe";
			this.ausgangListe.Size = new System.Drawing.Size(120, 504);
			this.ausgangListe.TabIndex = 1;
			this.ausgangListe.SelectionAltered += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SimpleList.SelectionAlteredEventHandler(this.ausgangListe_SelectionAltered);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(120, 24);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 504);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// tcAusgang
			// 
			this.tcAusgang.Controls.Add(this.tpAusgang);
			this.tcAusgang.Controls.Add(this.tpSteuer);
			this.tcAusgang.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcAusgang.Location = new System.Drawing.Point(123, 24);
			this.tcAusgang.Name = "tcAusgang";
			this.tcAusgang.SelectedIndex = 0;
			this.tcAusgang.Size = new System.Drawing.Size(509, 504);
			this.tcAusgang.TabIndex = 5;
			this.tcAusgang.SelectedIndexChanged += new System.EventHandler(this.tcAusgang_SelectedIndexChanged);
			// 
			// tpAusgang
			// 
			this.tpAusgang.Controls.Add(this.groupBox1);
			this.tpAusgang.Controls.Add(this.lbl_fbf);
			this.tpAusgang.Controls.Add(this.neVerz);
			this.tpAusgang.Controls.Add(this.gbEA);
			this.tpAusgang.Controls.Add(this.label4);
			this.tpAusgang.Controls.Add(this.label3);
			this.tpAusgang.Controls.Add(this.cbxAusl);
			this.tpAusgang.Controls.Add(this.label2);
			this.tpAusgang.Controls.Add(this.txtAusg);
			this.tpAusgang.Controls.Add(this.label1);
			this.tpAusgang.Controls.Add(this.label5);
			this.tpAusgang.Controls.Add(this.neImpuls);
			this.tpAusgang.Controls.Add(this.label6);
			this.tpAusgang.Location = new System.Drawing.Point(4, 22);
			this.tpAusgang.Name = "tpAusgang";
			this.tpAusgang.Size = new System.Drawing.Size(501, 478);
			this.tpAusgang.TabIndex = 0;
			this.tpAusgang.Text = "Ausgang";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cB_Drahtbruch);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(8, 136);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(360, 56);
			this.groupBox1.TabIndex = 16;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Überwachung";
			// 
			// cB_Drahtbruch
			// 
			this.cB_Drahtbruch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cB_Drahtbruch.Location = new System.Drawing.Point(16, 24);
			this.cB_Drahtbruch.Name = "cB_Drahtbruch";
			this.cB_Drahtbruch.Size = new System.Drawing.Size(208, 16);
			this.cB_Drahtbruch.TabIndex = 0;
			this.cB_Drahtbruch.Tag = "1";
			this.cB_Drahtbruch.Text = "Aus";
			this.cB_Drahtbruch.CheckedChanged += new System.EventHandler(this.cB_Drahtbruch_CheckedChanged);
			// 
			// lbl_fbf
			// 
			this.lbl_fbf.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lbl_fbf.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_fbf.Location = new System.Drawing.Point(56, 88);
			this.lbl_fbf.Name = "lbl_fbf";
			this.lbl_fbf.Size = new System.Drawing.Size(360, 88);
			this.lbl_fbf.TabIndex = 9;
			this.lbl_fbf.Visible = false;
			// 
			// neVerz
			// 
			this.neVerz.Location = new System.Drawing.Point(128, 80);
			this.neVerz.Maximum = 250;
			this.neVerz.Minimum = 0;
			this.neVerz.Name = "neVerz";
			this.neVerz.ReadOnly = false;
			this.neVerz.Size = new System.Drawing.Size(40, 21);
			this.neVerz.TabIndex = 7;
			this.neVerz.Value = 0;
			this.neVerz.ValueChanged += new NumEdit.ValueChangedEventHandler(this.neVerz_ValueChanged);
			// 
			// gbEA
			// 
			this.gbEA.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbEA.Location = new System.Drawing.Point(8, 200);
			this.gbEA.Name = "gbEA";
			this.gbEA.Size = new System.Drawing.Size(360, 72);
			this.gbEA.TabIndex = 8;
			this.gbEA.TabStop = false;
			this.gbEA.Text = "Ein- / Ausschalten";
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(176, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 23);
			this.label4.TabIndex = 6;
			this.label4.Text = "Sekunden";
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(8, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "Auslöseverzögerung";
			// 
			// cbxAusl
			// 
			this.cbxAusl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxAusl.Location = new System.Drawing.Point(128, 48);
			this.cbxAusl.Name = "cbxAusl";
			this.cbxAusl.Size = new System.Drawing.Size(248, 21);
			this.cbxAusl.TabIndex = 6;
			this.cbxAusl.SelectedIndexChanged += new System.EventHandler(this.cbxAusl_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.TabIndex = 2;
			this.label2.Text = "Auslösefunktion";
			// 
			// txtAusg
			// 
			this.txtAusg.Location = new System.Drawing.Point(128, 16);
			this.txtAusg.MaxLength = 40;
			this.txtAusg.Name = "txtAusg";
			this.txtAusg.Size = new System.Drawing.Size(248, 21);
			this.txtAusg.TabIndex = 5;
			this.txtAusg.Text = "";
			this.txtAusg.TextChanged += new System.EventHandler(this.txtAusg_TextChanged);
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "Text";
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(8, 112);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 23);
			this.label5.TabIndex = 10;
			this.label5.Text = "Auslöseimpuls";
			// 
			// neImpuls
			// 
			this.neImpuls.Location = new System.Drawing.Point(128, 112);
			this.neImpuls.Maximum = 250;
			this.neImpuls.Minimum = 0;
			this.neImpuls.Name = "neImpuls";
			this.neImpuls.ReadOnly = false;
			this.neImpuls.Size = new System.Drawing.Size(40, 21);
			this.neImpuls.TabIndex = 11;
			this.neImpuls.Value = 0;
			this.neImpuls.ValueChanged += new NumEdit.ValueChangedEventHandler(this.neImpuls_ValueChanged);
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(176, 112);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 23);
			this.label6.TabIndex = 12;
			this.label6.Text = "Sekunden";
			// 
			// tpSteuer
			// 
			this.tpSteuer.Controls.Add(this.strgAusg);
			this.tpSteuer.Location = new System.Drawing.Point(4, 22);
			this.tpSteuer.Name = "tpSteuer";
			this.tpSteuer.Size = new System.Drawing.Size(501, 478);
			this.tpSteuer.TabIndex = 1;
			this.tpSteuer.Text = "Steuerung";
			// 
			// strgAusg
			// 
			this.strgAusg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.strgAusg.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.strgAusg.Location = new System.Drawing.Point(0, 0);
			this.strgAusg.Name = "strgAusg";
			this.strgAusg.Size = new System.Drawing.Size(501, 478);
			this.strgAusg.TabIndex = 0;
			// 
			// AusgangEdit
			// 
			this.Controls.Add(this.tcAusgang);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.ausgangListe);
			this.Controls.Add(this.paneCaption1);
			this.Name = "AusgangEdit";
			this.Size = new System.Drawing.Size(632, 528);
			this.tcAusgang.ResumeLayout(false);
			this.tpAusgang.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tpSteuer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// With exactly one item selected while the Steuerung tab is shown, the control editor is
		/// set up for that output. Otherwise the first item's values fill the fields, and each
		/// later item clears any field it disagrees with.
		/// </summary>
		private void ausgangListe_SelectionAltered(ListView.SelectedListViewItemCollection selection) 
		{
			InSelection = true;

			if(tcAusgang.SelectedTab == tpSteuer && selection.Count == 1)
			{
				Ausgang	a	= (Ausgang)selection[0].Tag;
				strgAusg.Initialize(project, a.EATypCode, 0, 0, a.Nummer, 255);
				InSelection = false;
			}
			else
			{
				bool first = true;
				// Reads the first Parameter block in the project, or a default one if none exists;
				// only para.Typen[0].Value is used below.
				PrgBlock[] o = project.FilterBy(typeof(Parameter));

				if(o.Length > 0)
					para = (Parameter)o[0];
				else
					para = new Parameter();

				BMZ bmz = new BMZ();

				foreach(ListViewItem item in selection)
				{
					Ausgang a = (Ausgang)item.Tag;

					// Überprüfen ob nur den auslösenden Grund anzeigen
					if(a.EATypCode == AuslEreig.EATypCode.OC_Ausgang)
						if(bmz.BMZtyp == "F1" && 
							((a.Nummer <= 6 && para.Typen[0].Value == 1) || (a.Nummer <= 7 && para.Typen[0].Value == 2)) ||
							((bmz.BMZtyp == "F2" && 
							a.Nummer >= 9 && ((a.Nummer <= 14 && para.Typen[0].Value == 1) || (a.Nummer <= 15 && para.Typen[0].Value == 2)))))
						{
							// Disables editing for output numbers the panel type fixes. For
							// example, BMZ type "F1" with Typen[0] = 2 fixes outputs 1–7, and "F2"
							// with Typen[0] = 1 fixes 9–14. Only OC_Ausgang items change this, and
							// the last such item in the selection decides.
							tcAusgang.Enabled		= false;
							lbl_fbf.Visible			= true;
						}
						else
						{
							tcAusgang.Enabled		= true;
							lbl_fbf.Visible			= false;
						}
					
					// Drahtbruchüberwachung nur bei Steuerlinie einblenden
					if(a.EATypCode == AuslEreig.EATypCode.Steuerlinie)
						groupBox1.Visible = true;
					else
						groupBox1.Visible = false;

					// The visibility of the wire-break group is also decided per item, so the last
					// selected item sets it.
					if(first)
					{
						txtAusg.Text		= a.Text;
						neVerz.Value		= a.Verzoegerung;
						neImpuls.Value	= a.Impuls;

						// Selects the combo entry whose Value matches the block's trigger
						// function.
						foreach(AF_SF af_sf in  cbxAusl.Items)
							if(af_sf.Value == a.Ausloesefunktion)
							{
								cbxAusl.SelectedItem = af_sf;
								break;
							}

						// A box is checked when its Tag bit is set in Schaltfunktion. For example,
						// with Schaltfunktion 5, the box with Tag 4 is checked (5 & 4 = 4) and the
						// box with Tag 2 is not (5 & 2 = 0).
						foreach(Control c in gbEA.Controls)
							if(c.GetType() == typeof(CheckBox))
							{
								CheckBox cb = (CheckBox)c;
								int val = int.Parse(cb.Tag.ToString());
								int chk = a.Schaltfunktion & val;
								if(chk > 0)
								{
									cb.CheckState = CheckState.Checked;
									cb.Checked = true;
								}
								else
								{
									cb.CheckState = CheckState.Unchecked;
									cb.Checked = false;
								}
							}

						foreach(Control c in groupBox1.Controls)
							if(c.GetType() == typeof(CheckBox))
							{
								CheckBox cb = (CheckBox)c;
								
								// Bit 128 of Schaltfunktion holds wire-break monitoring, kept
								// apart from the gbEA bits.
								if((a.Schaltfunktion & 128) != 0)
								{
									cb.CheckState = CheckState.Checked;
									cb.Checked = true;
								}
								else
								{
									cb.CheckState = CheckState.Unchecked;
									cb.Checked = false;
								}
							}

						first = false;
					}
					else
					{
						// Mismatches leave the text empty, the number editors empty and the combo
						// box unselected. Check boxes that disagree go Indeterminate, which
						// cb_CheckedChanged then ignores.
						if(txtAusg.Text != a.Text)
							txtAusg.Text = "";

						if(!neVerz.IsEmpty && neVerz.Value != a.Verzoegerung)
							neVerz.SetEmpty();

						if(!neImpuls.IsEmpty && neImpuls.Value != a.Impuls)
							neImpuls.SetEmpty();

						if(cbxAusl.SelectedIndex != -1)
						{
							AF_SF af_sf = (AF_SF)cbxAusl.SelectedItem;

							if(af_sf.Value != a.Ausloesefunktion)
								cbxAusl.SelectedIndex = -1;
						}

						foreach(Control c in gbEA.Controls)
							if(c.GetType() == typeof(CheckBox))
							{
								CheckBox cb = (CheckBox)c;
								int val = int.Parse(cb.Tag.ToString());
								int chk = a.Schaltfunktion & val;
								if(chk == 0)
								{
									if(cb.Checked)
										cb.CheckState = CheckState.Indeterminate;
								}
								else if(chk > 0 && !cb.Checked)
									cb.CheckState = CheckState.Indeterminate;
							}
					}
				}
				InSelection = false;
			}//if else
		}

		private void cb_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!InSelection && tcAusgang.SelectedTab == tpAusgang)
			{
				CheckBox cb = (CheckBox)sender;
				// An indeterminate box stands for mixed values, so nothing is written for it.
				if(cb.CheckState == CheckState.Indeterminate)
					return;

				// Tag holds the bit this box controls. Checking sets that bit in every selected
				// block, and unchecking clears only that bit.
				int val = int.Parse(cb.Tag.ToString());

				ListView.SelectedListViewItemCollection selection = ausgangListe.SelectedItems;

				foreach(ListViewItem item in selection)
				{
					Ausgang	a = (Ausgang)item.Tag;
			
					// Ändern
					if(cb.Checked)
						a.Schaltfunktion |= val;
					else
						a.Schaltfunktion &= ~val;
				}

				ausgangListe.ListRefresh(selection);
			}
		}

		private void txtAusg_TextChanged(object sender, System.EventArgs e)
		{
			if(!InSelection && tcAusgang.SelectedTab == tpAusgang)
			{
				ListView.SelectedListViewItemCollection selection = ausgangListe.SelectedItems;

				foreach(ListViewItem item in selection)
				{
					Ausgang	a = (Ausgang)item.Tag;
					// Ändern
					a.Text = txtAusg.Text;
				}

				ausgangListe.ListRefresh(selection);
			}
		}

		private void cbxAusl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index -1 comes from blanking a mixed selection and is not written back.
			if(!InSelection && tcAusgang.SelectedTab == tpAusgang && cbxAusl.SelectedIndex != -1)
			{
				AF_SF af_sf = (AF_SF)cbxAusl.SelectedItem;

				ListView.SelectedListViewItemCollection selection = ausgangListe.SelectedItems;

				foreach(ListViewItem item in selection)
				{
					Ausgang	a = (Ausgang)item.Tag;
					// Überprüfen ob nicht schon im AuslEreig vorhanden, einen die eigene Nummer.
					PrgBlock[] p = project.FilterBy(typeof(AuslEreig));
					bool exists = false;
					foreach(PrgBlock pr in p)
					{
						AuslEreig ae = (AuslEreig)pr;
						if(ae.Adresse == 0 && ae.Segment == 0 && ae.EATypcode == a.EATypCode && ae.EANummer == a.Nummer)
							exists = true;
					}

					if(exists == false)
					{
						// Ändern
						if(af_sf.Value != 128 || (a.Typ == Sprache.tx[95] && a.Nummer <= 16))
							a.Ausloesefunktion = af_sf.Value;
						else
							MessageBox.Show(Sprache.tx[417], Sprache.tx[21], MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
						cbxAusl.SelectedIndex = 0;
				}
				ausgangListe.ListRefresh(selection);
			}
		}

		private void neVerz_ValueChanged(int newValue)
		{
			if(!InSelection && tcAusgang.SelectedTab == tpAusgang)
			{
				ListView.SelectedListViewItemCollection selection = ausgangListe.SelectedItems;

				foreach(ListViewItem item in selection)
				{
					Ausgang	a = (Ausgang)item.Tag;
					// Ändern
					a.Verzoegerung = newValue;
				}
				ausgangListe.ListRefresh(selection);
			}
		}

		private void tcAusgang_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(tcAusgang.SelectedTab == tpSteuer)
			{
				// The list narrows to a fifteenth of the screen width to give the control editor
				// room.
				ausgangListe.Width = Screen.PrimaryScreen.WorkingArea.Width / 15;
				ListView.SelectedListViewItemCollection selection = ausgangListe.SelectedItems;
				if(selection.Count > 0)
				{
					Ausgang	a	= (Ausgang)selection[0].Tag;

					// Überprüfen ob Einstellung Typenabhängig ist
					if((a.Ausloesefunktion & 0x7F) != 0 || (a.Typ == Sprache.tx[95] && a.Nummer <= 16 && (a.Ausloesefunktion & 0x80) != 0))
						tcAusgang.SelectedTab = tpAusgang;
					else
						strgAusg.Initialize(project, a.EATypCode, 0, 0, a.Nummer, 255);
				}
				else
					tcAusgang.SelectedTab = tpAusgang;
			}
			else
				ausgangListe.Width = Screen.PrimaryScreen.WorkingArea.Width / 5;
		}

		private void neImpuls_ValueChanged(int newValue)
		{
			if(!InSelection && tcAusgang.SelectedTab == tpAusgang)
			{
				ListView.SelectedListViewItemCollection selection = ausgangListe.SelectedItems;

				foreach(ListViewItem item in selection)
				{
					Ausgang	a = (Ausgang)item.Tag;
					// Ändern
					a.Impuls = newValue;
				}
				ausgangListe.ListRefresh(selection);
			}
		}

		/// <summary>
		/// Sets bit 128 when checked. Unchecking masks with 127, which keeps only the low seven
		/// bits of Schaltfunktion.
		/// </summary>
		private void cB_Drahtbruch_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!InSelection && tcAusgang.SelectedTab == tpAusgang)
			{
				ListView.SelectedListViewItemCollection selection = ausgangListe.SelectedItems;

				foreach(ListViewItem item in selection)
				{
					Ausgang	a = (Ausgang)item.Tag;
			
					// Ändern
					if(cB_Drahtbruch.Checked)
						a.Schaltfunktion |= 128;
					else
						a.Schaltfunktion &= 127;
				}

				ausgangListe.ListRefresh(selection);
			}
		}
	}
}
