/*
 * Edits the input blocks of a project: a list on the left shows the project's Eingang blocks, and
 * a tab control on the right holds an input-settings page and a page hosting a SteuerungEdit.
 * Initialize must run first, since it localises the texts, fills the switch-function combo and
 * binds the list to the project. Selecting list items loads the first selected block into the
 * controls and marks values on which later selected blocks differ as indeterminate or empty. Each
 * change handler then writes its control's value into every selected block and refreshes the list.
 * The InSelection flag, shared by all handlers, keeps that loading from being written back.
 */
using System;
using System.Windows.Forms;

using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	public class EingangEdit : BlockEdit
	{
		#region components
		private Controls.Panes.PaneCaption paneCaption1;
		private SimpleList eingangListe;
		private NumEdit neEntprell;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.TabControl tcEingang;
		private System.Windows.Forms.TabPage tpEingang;
		private System.Windows.Forms.TabPage tpSteuer;
		private SteuerungEdit strgEing;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// The project's first Parameter block, fetched again on every non-empty selection; its
		/// Typen[0] value decides whether some inputs are locked.
		/// </summary>
		private Parameter para;
		#endregion
		private Project project=null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton rb_schalter;
		private System.Windows.Forms.RadioButton rb_taster;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cbxSchalt;
		private System.Windows.Forms.Label lbl_fbf;
		private System.Windows.Forms.TextBox txtEing;
		private System.Windows.Forms.Label lb_txtEing;
		/// <summary>
		/// Only disposed in Dispose; the designer code never adds anything to it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EingangEdit()
		{
			InitializeComponent();
			// The list starts at a fifth of the primary screen's working width, e.g. 1920 px gives
			// 384 px; the tab handler switches between this and a fifteenth.
			this.eingangListe.Width=System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width/5;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox cB_Drahtbruch;
		private System.Windows.Forms.CheckBox cB_Stw;

		/// <summary>
		/// S-Block Liste aktualisieren
		/// </summary>
		public override void Initialize(Project p)
		{
			tpEingang.Text= Sprache.tx[109];
			lbl_fbf.Text= Sprache.tx[110];
			rb_schalter.Text= Sprache.tx[111];
			rb_taster.Text= Sprache.tx[112];
			label1.Text= Sprache.tx[96];
			label3.Text= Sprache.tx[97];
			label4.Text= Sprache.tx[71];
			tpSteuer.Text= Sprache.tx[47];

			groupBox1.Text= Sprache.tx[113];
			cB_Drahtbruch.Text= Sprache.tx[442];
			cB_Stw.Text= Sprache.tx[443];

			// Raised while the combo is refilled, so cbxSchalt_SelectedIndexChanged returns at
			// once instead of writing into selected blocks.
			this.InSelection=true;
			this.paneCaption1.Caption= Sprache.tx[80];
			this.project=p;
			this.cbxSchalt.Items.Clear();
			foreach (SF sf in Eingang.Funktionen) 
			{
				// Each SF gets its display text from its own text index before it is added, so the
				// combo shows the current language.
				sf.Text=Sprache.tx[sf.Textindex];
				this.cbxSchalt.Items.Add(sf);
			}
			
			this.eingangListe.Bind(Sprache.tx[109],"Info",project.FilterBy(typeof(TELLERIO.SELVEVIK.SolF1.PrgBlocks.Eingang)), SimpleList.ImageIndex.Eingang);
			this.InSelection=false;
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.eingangListe = new SimpleList();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.tcEingang = new System.Windows.Forms.TabControl();
			this.tpEingang = new System.Windows.Forms.TabPage();
			this.lbl_fbf = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cB_Stw = new System.Windows.Forms.CheckBox();
			this.cB_Drahtbruch = new System.Windows.Forms.CheckBox();
			this.txtEing = new System.Windows.Forms.TextBox();
			this.lb_txtEing = new System.Windows.Forms.Label();
			this.cbxSchalt = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.rb_schalter = new System.Windows.Forms.RadioButton();
			this.rb_taster = new System.Windows.Forms.RadioButton();
			this.neEntprell = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tpSteuer = new System.Windows.Forms.TabPage();
			this.strgEing = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SteuerungEdit();
			this.tcEingang.SuspendLayout();
			this.tpEingang.SuspendLayout();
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
			this.paneCaption1.TabIndex = 0;
			// 
			// eingangListe
			// 
			this.eingangListe.Dock = System.Windows.Forms.DockStyle.Left;
			this.eingangListe.DockPadding.Right = 20;
			this.eingangListe.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.eingangListe.Location = new System.Drawing.Point(0, 24);
			this.eingangListe.MultiSelect = true;
			this.eingangListe.Name = "eingangListe";
			this.eingangListe.Size = new System.Drawing.Size(104, 504);
			this.eingangListe.TabIndex = 0;
			this.eingangListe.SelectionAltered += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SimpleList.SelectionAlteredEventHandler(this.eingangListe_SelectionAltered);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(104, 24);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 504);
			this.splitter1.TabIndex = 7;
			this.splitter1.TabStop = false;
			// 
			// tcEingang
			// 
			this.tcEingang.Controls.Add(this.tpEingang);
			this.tcEingang.Controls.Add(this.tpSteuer);
			this.tcEingang.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcEingang.Location = new System.Drawing.Point(107, 24);
			this.tcEingang.Name = "tcEingang";
			this.tcEingang.SelectedIndex = 0;
			this.tcEingang.Size = new System.Drawing.Size(525, 504);
			this.tcEingang.TabIndex = 8;
			this.tcEingang.SelectedIndexChanged += new System.EventHandler(this.tcEingang_SelectedIndexChanged);
			// 
			// tpEingang
			// 
			this.tpEingang.Controls.Add(this.lbl_fbf);
			this.tpEingang.Controls.Add(this.groupBox1);
			this.tpEingang.Controls.Add(this.txtEing);
			this.tpEingang.Controls.Add(this.lb_txtEing);
			this.tpEingang.Controls.Add(this.cbxSchalt);
			this.tpEingang.Controls.Add(this.label1);
			this.tpEingang.Controls.Add(this.rb_schalter);
			this.tpEingang.Controls.Add(this.rb_taster);
			this.tpEingang.Controls.Add(this.neEntprell);
			this.tpEingang.Controls.Add(this.label4);
			this.tpEingang.Controls.Add(this.label3);
			this.tpEingang.Location = new System.Drawing.Point(4, 22);
			this.tpEingang.Name = "tpEingang";
			this.tpEingang.Size = new System.Drawing.Size(517, 478);
			this.tpEingang.TabIndex = 0;
			this.tpEingang.Text = "Eingang";
			// 
			// lbl_fbf
			// 
			this.lbl_fbf.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lbl_fbf.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_fbf.Location = new System.Drawing.Point(48, 88);
			this.lbl_fbf.Name = "lbl_fbf";
			this.lbl_fbf.Size = new System.Drawing.Size(360, 88);
			this.lbl_fbf.TabIndex = 10;
			this.lbl_fbf.Text = "Eingang durch FBF belegt !";
			this.lbl_fbf.Visible = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cB_Stw);
			this.groupBox1.Controls.Add(this.cB_Drahtbruch);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(16, 56);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(248, 80);
			this.groupBox1.TabIndex = 15;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Überwachung";
			// 
			// cB_Stw
			// 
			this.cB_Stw.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cB_Stw.Location = new System.Drawing.Point(16, 48);
			this.cB_Stw.Name = "cB_Stw";
			this.cB_Stw.Size = new System.Drawing.Size(208, 16);
			this.cB_Stw.TabIndex = 1;
			this.cB_Stw.Tag = "32";
			this.cB_Stw.Text = "Störungsweiterleitung";
			this.cB_Stw.CheckedChanged += new System.EventHandler(this.cB_Stw_CheckedChanged);
			// 
			// cB_Drahtbruch
			// 
			this.cB_Drahtbruch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cB_Drahtbruch.Location = new System.Drawing.Point(16, 24);
			this.cB_Drahtbruch.Name = "cB_Drahtbruch";
			this.cB_Drahtbruch.Size = new System.Drawing.Size(208, 16);
			this.cB_Drahtbruch.TabIndex = 0;
			this.cB_Drahtbruch.Tag = "1";
			this.cB_Drahtbruch.Text = "Drahtbruch";
			this.cB_Drahtbruch.CheckedChanged += new System.EventHandler(this.cB_Drahtbruch_CheckedChanged);
			// 
			// txtEing
			// 
			this.txtEing.Location = new System.Drawing.Point(144, 24);
			this.txtEing.MaxLength = 40;
			this.txtEing.Name = "txtEing";
			this.txtEing.Size = new System.Drawing.Size(248, 21);
			this.txtEing.TabIndex = 14;
			this.txtEing.Text = "";
			this.txtEing.TextChanged += new System.EventHandler(this.txtEing_TextChanged);
			// 
			// lb_txtEing
			// 
			this.lb_txtEing.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lb_txtEing.Location = new System.Drawing.Point(16, 24);
			this.lb_txtEing.Name = "lb_txtEing";
			this.lb_txtEing.TabIndex = 13;
			this.lb_txtEing.Text = "Text";
			this.lb_txtEing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbxSchalt
			// 
			this.cbxSchalt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSchalt.Location = new System.Drawing.Point(152, 232);
			this.cbxSchalt.Name = "cbxSchalt";
			this.cbxSchalt.Size = new System.Drawing.Size(248, 21);
			this.cbxSchalt.TabIndex = 12;
			this.cbxSchalt.SelectedIndexChanged += new System.EventHandler(this.cbxSchalt_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 232);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 24);
			this.label1.TabIndex = 11;
			this.label1.Text = "Schaltfunktion";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rb_schalter
			// 
			this.rb_schalter.Location = new System.Drawing.Point(16, 144);
			this.rb_schalter.Name = "rb_schalter";
			this.rb_schalter.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.rb_schalter.Size = new System.Drawing.Size(168, 16);
			this.rb_schalter.TabIndex = 8;
			this.rb_schalter.Text = "Schalter";
			this.rb_schalter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.rb_schalter.CheckedChanged += new System.EventHandler(this.rb_schalter_CheckedChanged);
			// 
			// rb_taster
			// 
			this.rb_taster.Location = new System.Drawing.Point(16, 160);
			this.rb_taster.Name = "rb_taster";
			this.rb_taster.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.rb_taster.Size = new System.Drawing.Size(168, 16);
			this.rb_taster.TabIndex = 7;
			this.rb_taster.Text = "Taster";
			this.rb_taster.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.rb_taster.CheckedChanged += new System.EventHandler(this.rb_taster_CheckedChanged);
			// 
			// neEntprell
			// 
			this.neEntprell.Location = new System.Drawing.Point(168, 200);
			this.neEntprell.Maximum = 255;
			this.neEntprell.Minimum = 0;
			this.neEntprell.Name = "neEntprell";
			this.neEntprell.ReadOnly = false;
			this.neEntprell.Size = new System.Drawing.Size(48, 21);
			this.neEntprell.TabIndex = 4;
			this.neEntprell.Value = 0;
			this.neEntprell.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.neEntprell_ValueChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(232, 200);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 21);
			this.label4.TabIndex = 6;
			this.label4.Text = "Sek.";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(16, 200);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(144, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "Auslöseverzögerung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tpSteuer
			// 
			this.tpSteuer.Controls.Add(this.strgEing);
			this.tpSteuer.Location = new System.Drawing.Point(4, 22);
			this.tpSteuer.Name = "tpSteuer";
			this.tpSteuer.Size = new System.Drawing.Size(517, 478);
			this.tpSteuer.TabIndex = 1;
			this.tpSteuer.Text = "Steuerungen";
			this.tpSteuer.Visible = false;
			// 
			// strgEing
			// 
			this.strgEing.Dock = System.Windows.Forms.DockStyle.Fill;
			this.strgEing.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.strgEing.Location = new System.Drawing.Point(0, 0);
			this.strgEing.Name = "strgEing";
			this.strgEing.Size = new System.Drawing.Size(517, 478);
			this.strgEing.TabIndex = 1;
			// 
			// EingangEdit
			// 
			this.Controls.Add(this.tcEingang);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.eingangListe);
			this.Controls.Add(this.paneCaption1);
			this.Name = "EingangEdit";
			this.Size = new System.Drawing.Size(632, 528);
			this.tcEingang.ResumeLayout(false);
			this.tpEingang.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tpSteuer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// True while code, not the user, sets control values; every change handler returns at once
		/// while it is set.
		/// </summary>
		private bool InSelection=false;

		/// <summary>
		/// Elemente im Bearbeitungsbereich editieren
		/// </summary>
		private void eingangListe_SelectionAltered(System.Windows.Forms.ListView.SelectedListViewItemCollection selection)
		{
			InSelection=true;
			BMZ bmz = new BMZ();
			Eingang eg;
			int fBlocks;
			if(selection.Count==1)
			{
				eg=(Eingang)selection[0].Tag;

				// Inputs numbered above fBlocks are input lines: 8 by default, 12 for F2 and 4 for
				// LED. For example, F2 input 14 is passed to strgEing as Eingangslinie 14-12=2.
				fBlocks=8;
				if (bmz.BMZtyp=="F2") fBlocks=12;
				else if (bmz.BMZtyp=="LED") fBlocks=4;

				if(this.tcEingang.SelectedTab==this.tpSteuer)
				{
					// As in the tab handler, an input with a nonzero switch function is sent back to
					// the input tab.
					if(eg.Schaltfunktion!=0) this.tcEingang.SelectedTab=tpEingang;
					// prüfen, ob FSD im Projekt vorhanden
					if(bmz.BMZtyp=="F1" && eg.Nummer==9 || bmz.BMZtyp=="F2" && eg.Nummer==14)if(test_FSD(bmz.BMZtyp))this.tcEingang.SelectedTab=tpEingang;

					if(eg.Nummer > fBlocks )
						strgEing.Initialize(project,AuslEreig.EATypCode.Eingangslinie,0,0,eg.Nummer-fBlocks,255);
					else
						strgEing.Initialize(project,AuslEreig.EATypCode.Eingang,0,0,eg.Nummer,255);
				}

				// Set on either tab, so the input tab shows them right when it is shown again.
				//EingangsLinien obere Ebene
				if (eg.Nummer>fBlocks)
				{
					//Text
					cB_Drahtbruch.Text=Sprache.tx[289];
					cbxSchalt.Enabled=false;
					rb_taster.Enabled=false;
					rb_schalter.Enabled=false;
				}
				else   //Eingangsblöcke normal
				{
					cB_Drahtbruch.Text=Sprache.tx[442];
					cbxSchalt.Enabled=true;
					rb_taster.Enabled=true;
					rb_schalter.Enabled=true;
				}
			}
			else if(selection.Count==0)
			{
				// With no selected item, the editors keep whatever they showed before. Several
				// items go on to the loop below, which checks the lock for each of them, as the
				// handlers apply edits to the whole selection.
				InSelection=false;
				return;
			}
			// The first selected block fills the controls; later blocks only compare against what
			// the first one set.
			bool isNew=true;
			PrgBlock[] blks = project.FilterBy(typeof(Parameter));
			// Without a Parameter block, a new Parameter is used so that the Typen check below can
			// still run.
			if(blks.Length!=0) para = (Parameter) blks[0];
			else para=new Parameter();  //darf NIE auftreten

			foreach (ListViewItem lvi in selection)
			{
				Eingang eing = (Eingang)lvi.Tag;

				// When Typen[0] is 1 or 2, F1 inputs 1..5 and F2 inputs 5..9 are locked and the
				// label is shown instead. With several items, one locked input locks the tab.
				if ((para.Typen[0].Value == 1 || para.Typen[0].Value == 2)
					&& (	(bmz.BMZtyp=="F1" && eing.Nummer<= 5) 									//F1
						||	(bmz.BMZtyp=="F2" && eing.Nummer>= 5 && eing.Nummer<=9)))				//F2
				{
					this.tcEingang.Enabled = false;
					this.lbl_fbf.Visible = true;
				}
				else if(isNew)
				{
					this.tcEingang.Enabled = true;
					this.lbl_fbf.Visible = false;
				}

				if(isNew)
				{
					// Needed because setting Checked=true on an Indeterminate checkbox leaves it
					// Indeterminate, as Checked already reads true in that state.
					this.cB_Drahtbruch.CheckState=CheckState.Unchecked;
					this.cB_Drahtbruch.Checked=((eing.Parameter & Eingang.PARAM_ANALOGTEST) >0);
					//Befehl Stw nur wenn kein Drahtbruch
					if(cB_Drahtbruch.Checked)
					{
						cB_Stw.Checked=false;
						// Merely selecting a block whose Drahtbruch bit is set changes that block:
						// ANDing with 223 clears the bit of value 32, the mask in cB_Stw's Tag,
						// and also every bit above the low eight.
						eing.Parameter &= 223;
					}
					else
						this.cB_Stw.Checked=((eing.Parameter & Eingang.PARAM_STW) >0);

					this.rb_taster.Checked=((eing.Parameter & Eingang.PARAM_TASTER) > 0);
					this.rb_schalter.Checked=((eing.Parameter & Eingang.PARAM_SCHALTER) > 0);
					this.neEntprell.Value=eing.Verz;
					this.txtEing.Text=eing.Text;
					foreach(object o in this.cbxSchalt.Items)
					{
						SF sf=(SF) o;
						if(sf.Value==eing.Schaltfunktion)
						{
							this.cbxSchalt.SelectedItem=sf;
							break;
						}
					}
					isNew=false;
				}
				else
				{
					// Once a checkbox is Indeterminate its Checked reads true, so a later block
					// cannot turn it back to a definite state.
					if ((eing.Parameter & Eingang.PARAM_ANALOGTEST) == 0)
					{
						if (this.cB_Drahtbruch.Checked) this.cB_Drahtbruch.CheckState=CheckState.Indeterminate;
					}
					else
					{
						if (!this.cB_Drahtbruch.Checked) this.cB_Drahtbruch.CheckState=CheckState.Indeterminate;
					}
					if ((eing.Parameter & Eingang.PARAM_STW) == 0)
					{
						if (this.cB_Stw.Checked) this.cB_Stw.CheckState=CheckState.Indeterminate;
					}
					else
					{
						if (!this.cB_Stw.Checked) this.cB_Stw.CheckState=CheckState.Indeterminate;
					}
					// With differing delays, e.g. 5 on the first block and 7 on the second, the
					// number editor is emptied; once empty it stays empty for the rest of the
					// loop.
					if(!this.neEntprell.IsEmpty && this.neEntprell.Value!=eing.Verz) this.neEntprell.SetEmpty();
					if(this.cbxSchalt.SelectedIndex!=-1)
					{
						SF sf0 = (SF) this.cbxSchalt.SelectedItem;
						// A differing switch function clears the combo; the combo handler ignores
						// index -1, so nothing is written.
						if(sf0.Value!=eing.Schaltfunktion) this.cbxSchalt.SelectedIndex=-1;
					}
				}
			}
			
			InSelection=false;
		}

		/// <summary>
		/// Eventhandler für Edierung nach Änderung
		/// </summary>
		private void cb_CheckedChanged(object sender, System.EventArgs e)
		{
			if(InSelection) return;
			if (tcEingang.SelectedTab != tpEingang) return;

			CheckBox cb = (CheckBox) sender;
			if(cb.CheckState==CheckState.Indeterminate) return;

			int mask=-1;
			try
			{
				mask=int.Parse(cb.Tag.ToString());
			}
			catch(Exception ee)
			{
				MessageBox.Show(ee.Message);
			}
			if(mask!=-1)
			{
				
				ListView.SelectedListViewItemCollection selection=eingangListe.SelectedItems;
				foreach (ListViewItem lvi in selection)
				{
					Eingang eing = (Eingang)lvi.Tag;

					if(cb.Checked)
						eing.Parameter|=mask;
					else
						eing.Parameter&=~mask;
				}

				eingangListe.ListRefresh(selection);
			}
		}

		/// <summary>
		/// Eventhandler für Edierung nach Änderung
		/// </summary>
		/// <param name="newValue"></param>
		private void neEntprell_ValueChanged(int newValue)
		{
			if(InSelection) return;
			if (tcEingang.SelectedTab != tpEingang) return;
			ListView.SelectedListViewItemCollection selection=eingangListe.SelectedItems;
			foreach (ListViewItem lvi in selection)
			{
				Eingang eing = (Eingang)lvi.Tag;
				eing.Verz=newValue;
			}

			eingangListe.ListRefresh(selection);
		}

		private void tcEingang_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.tcEingang.SelectedTab==this.tpSteuer ) //steuerung
			{
				// The list narrows to a fifteenth of the working width, e.g. 1920 px gives 128 px,
				// to leave room for the control editor.
				eingangListe.Width=System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width /15 ;
				ListView.SelectedListViewItemCollection selection=eingangListe.SelectedItems;
				if(selection.Count>0)
				{
					Eingang eing = (Eingang)selection[0].Tag;
					// Setting SelectedTab here raises this handler again, which widens the list
					// back; this outer call still goes on to initialise strgEing.
					if(eing.Schaltfunktion!=0) tcEingang.SelectedTab=tpEingang; // von fremder Editierung
					int fBlocks;
					BMZ bmz = new BMZ();
					fBlocks=8;
					if (bmz.BMZtyp=="F2") fBlocks=12;
					else if (bmz.BMZtyp=="LED") fBlocks=4;

					// prüfen, ob FSD im Projekt vorhanden
					if(bmz.BMZtyp=="F1" && eing.Nummer==9 || bmz.BMZtyp=="F2" && eing.Nummer==14)if(test_FSD(bmz.BMZtyp))this.tcEingang.SelectedTab=tpEingang;

					if(eing.Nummer > fBlocks )
						strgEing.Initialize(project,AuslEreig.EATypCode.Eingangslinie,0,0,eing.Nummer-fBlocks,255);
					else
						strgEing.Initialize(project,AuslEreig.EATypCode.Eingang,0,0,eing.Nummer,255);

					return;
				}
				else tcEingang.SelectedTab=tpEingang;
			}
			else eingangListe.Width=System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width /5 ;
		}

		private void rb_taster_CheckedChanged(object sender, System.EventArgs e)
		{
			if(InSelection) return;
			if (tcEingang.SelectedTab != tpEingang) return;
			ListView.SelectedListViewItemCollection selection=eingangListe.SelectedItems;
			foreach (ListViewItem lvi in selection)
			{
				Eingang eing = (Eingang)lvi.Tag;
				if(rb_taster.Checked)
				{
					// 253 clears the bit of value 2 and 251 the bit of value 4; each also clears
					// every bit above the low eight before the named flag is set.
					eing.Parameter&=253;
					eing.Parameter|=Eingang.PARAM_TASTER;
				}
				else
				{
					eing.Parameter&=251;
					eing.Parameter|=Eingang.PARAM_SCHALTER;
				}
			}
			eingangListe.ListRefresh(selection);
		}

		private void rb_schalter_CheckedChanged(object sender, System.EventArgs e)
		{
			if(InSelection) return;
			if (tcEingang.SelectedTab != tpEingang) return;
			ListView.SelectedListViewItemCollection selection=eingangListe.SelectedItems;
			foreach (ListViewItem lvi in selection)
			{
				Eingang eing = (Eingang)lvi.Tag;
				// This handler mirrors rb_taster_CheckedChanged, so the pair of radio buttons
				// writes the same result whichever event fires.
				if(!rb_schalter.Checked)
				{
					eing.Parameter&=253;
					eing.Parameter|=Eingang.PARAM_TASTER;
				}
				else
				{
					eing.Parameter&=251;
					eing.Parameter|=Eingang.PARAM_SCHALTER;
				}
			}
			eingangListe.ListRefresh(selection);
		}

		private void cbxSchalt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(InSelection) return;
			if (tcEingang.SelectedTab != tpEingang) return;
			// Index -1 means a multi-selection with differing switch functions, so no value is
			// applied.
			if(this.cbxSchalt.SelectedIndex==-1) return;

			SF sf=(SF)this.cbxSchalt.SelectedItem;
			ListView.SelectedListViewItemCollection selection=eingangListe.SelectedItems;
			foreach (ListViewItem lvi in selection)
			{
				Eingang eing = (Eingang)lvi.Tag;
				eing.Schaltfunktion=sf.Value;
			}
			eingangListe.ListRefresh(selection);
		
		}

		private void txtEing_TextChanged(object sender, System.EventArgs e)
		{
			if(InSelection) return;
			if (tcEingang.SelectedTab != tpEingang) return;
			ListView.SelectedListViewItemCollection selection=eingangListe.SelectedItems;
			foreach (ListViewItem lvi in selection)
			{
				Eingang eing = (Eingang)lvi.Tag;
				// Every selected block gets the same text; the designer limits it to 40
				// characters.
				eing.Text=this.txtEing.Text;
			}
			eingangListe.ListRefresh(selection);		
		}

		private void cB_Drahtbruch_CheckedChanged(object sender, System.EventArgs e)
		{
			if(InSelection) return;
			if (tcEingang.SelectedTab != tpEingang) return;

			CheckBox cb = (CheckBox) sender;
			// An Indeterminate box stands for mixed values and applies nothing.
			if(cb.CheckState==CheckState.Indeterminate) return;

			int mask=-1;
			try
			{
				// The mask comes from the Tag string, "1" here; if parsing fails, a message is
				// shown and mask stays -1, so no block changes.
				mask=int.Parse(cb.Tag.ToString());
			}
			catch(Exception ee)
			{
				MessageBox.Show(ee.Message);
			}
			if(mask!=-1)
			{
				
				ListView.SelectedListViewItemCollection selection=eingangListe.SelectedItems;
				foreach (ListViewItem lvi in selection)
				{
					Eingang eing = (Eingang)lvi.Tag;

					if(cb.Checked)
					{
						// Setting this bit clears the Stw bit (value 32) in the same block.
						// Unchecking cB_Stw raises its handler, which clears its own mask in all
						// selected blocks.
						eing.Parameter|=mask;
						eing.Parameter&=223;
						cB_Stw.Checked=false;
					}
					else
						eing.Parameter&=~mask;
				}

				eingangListe.ListRefresh(selection);
			}
		}

		private void cB_Stw_CheckedChanged(object sender, System.EventArgs e)
		{
			if(InSelection) return;
			if (tcEingang.SelectedTab != tpEingang) return;

			CheckBox cb = (CheckBox) sender;
			if(cb.CheckState==CheckState.Indeterminate) return;

			int mask=-1;
			try
			{
				mask=int.Parse(cb.Tag.ToString());
			}
			catch(Exception ee)
			{
				MessageBox.Show(ee.Message);
			}
			if(mask!=-1)
			{
				
				ListView.SelectedListViewItemCollection selection=eingangListe.SelectedItems;
				foreach (ListViewItem lvi in selection)
				{
					Eingang eing = (Eingang)lvi.Tag;

					if(cb.Checked)
					{
						eing.Parameter|=mask;
						// 254 clears the bit of value 1, the Drahtbruch mask from its Tag,
						// together with every bit above the low eight. Unchecking cB_Drahtbruch
						// then clears its mask in all selected blocks.
						eing.Parameter&=254;
						cB_Drahtbruch.Checked=false;
					}
					else
						eing.Parameter&=~mask;
				}

				eingangListe.ListRefresh(selection);
			}
		}

		/// <summary>
		/// Returns true when the project holds an Stl output numbered 1 for F1, or 4 for F2, whose
		/// Ausloesefunktion has the bit of value 32 set. Any other type yields false.
		/// </summary>
		private bool test_FSD(string bmztyp)
		{
			PrgBlock[] blks_a = project.FilterBy(typeof(Ausgang));

			foreach(PrgBlock p1 in blks_a)
			{
				Ausgang a=(Ausgang) p1;
				if(bmztyp=="F1")
				{
					if(a.Art==Ausgang.AusgArt.Stl&& a.Nummer==1 && (a.Ausloesefunktion & 32) !=0 )return true;
				}
				else
				{
					if(bmztyp=="F2" && a.Art==Ausgang.AusgArt.Stl && a.Nummer==4 && (a.Ausloesefunktion & 32) !=0 )return true;
				}
			}
			return false;
		}
	}
}
