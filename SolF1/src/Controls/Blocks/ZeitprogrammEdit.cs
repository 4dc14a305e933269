/*
 * A user control for editing the project's weekly time programs, with a list of Zeitprogramm
 * blocks on the left and seven day panels, Monday to Sunday, on the right. Selecting programs
 * loads the first one into the panels, and each further selected program is compared with
 * CheckWith. Editing a slot on a panel writes that slot into the same weekday of every program
 * selected at that moment. The InSelection flag is shared by the selection handler and the seven
 * ValueChanged handlers, so loading data into the panels does not write back to the programs.
 * Initialize must run with a Project before the list holds anything, and the two check boxes are
 * held in fixed states as a colour legend.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Resources;
using System.Windows.Forms;

using TELLERIO.SELVEVIK.SolF1.Controls;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Bearbeitung der Wochen-Zeitprogramme.
	/// </summary>
	public class ZeitprogrammEdit: BlockEdit
	{
		/// <summary>
		/// Set to true only while Initialize or zeitPrgListe_SelectionAltered is running, and
		/// tested by each of the seven ValueChanged handlers before it writes anything.
		/// </summary>
		private bool InSelection= false;
		private TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption paneCaption1;
		private SimpleList zeitPrgListe;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// One panel per weekday, each paired with the weekday property of the same name on a
		/// program, such as zpSo with Sonntag, and each with its own ValueChanged handler.
		/// </summary>
		private ZPTag zpSo;
		private ZPTag zpSa;
		private ZPTag zpFr;
		private ZPTag zpDo;
		private ZPTag zpMi;
		private ZPTag zpDi;
		private ZPTag zpMo;
		private CheckBox checkBox1;
		private CheckBox checkBox2;
		private Label label1;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent has to run first, because it creates label1, the check boxes and the
		/// day panels that the following lines assign texts to.
		/// </summary>
		public ZeitprogrammEdit()
		{
			//
			// Erforderlich für die Windows.Forms-Klassenstruktur
			//
			InitializeComponent();

            // Replaces the designer texts with the language table entries, so the German texts in
            // InitializeComponent are never shown.
            label1.Text = Sprache.tx[152];
            checkBox2.Text = Sprache.tx[153];
            checkBox1.Text = Sprache.tx[154];
            zpSo.Wochentag = Sprache.tx[155];
            zpSa.Wochentag = Sprache.tx[156];
            zpFr.Wochentag = Sprache.tx[157];
            zpDo.Wochentag = Sprache.tx[158];
            zpMi.Wochentag = Sprache.tx[159];
            zpDi.Wochentag = Sprache.tx[160];
            zpMo.Wochentag = Sprache.tx[161];
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is released only on explicit disposal, while base.Dispose
			// runs in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The designer sets Di, Do and Sa to orange, and these lines set the other days to blue,
		/// so the day captions alternate in colour.
		/// </summary>
		public override void Initialize(Project p)
		{
			// Guards the binding so any selection events raised while the list is filled don't
			// write to the programs.
			InSelection= true;
			// The caption text comes from entry 76 of the language table, like the other visible
			// texts.
			paneCaption1.Caption= Sprache.tx[76];
			zpMo.CaptionColor= TELLERIO.SELVEVIK.SolF1.Controls.Blocks.ZPTag.Colors.Blue;
			zpMi.CaptionColor= TELLERIO.SELVEVIK.SolF1.Controls.Blocks.ZPTag.Colors.Blue;
			zpFr.CaptionColor= TELLERIO.SELVEVIK.SolF1.Controls.Blocks.ZPTag.Colors.Blue;
			zpSo.CaptionColor= TELLERIO.SELVEVIK.SolF1.Controls.Blocks.ZPTag.Colors.Blue;
			// Only Zeitprogramm blocks of the project are listed; each item's Tag holds the
			// program and is cast back in the handlers.
			zeitPrgListe.Bind("Programm", "Info", p.FilterBy(typeof(TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm)), SimpleList.ImageIndex.Uhr);
			InSelection= false;
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.zeitPrgListe = new SimpleList();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.zpSo = new ZPTag();
			this.zpSa = new ZPTag();
			this.zpFr = new ZPTag();
			this.zpDo = new ZPTag();
			this.zpMi = new ZPTag();
			this.zpDi = new ZPTag();
			this.zpMo = new ZPTag();
			this.panel1.SuspendLayout();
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
			this.paneCaption1.Size = new System.Drawing.Size(864, 24);
			this.paneCaption1.TabIndex = 10;
			// 
			// zeitPrgListe
			// 
			this.zeitPrgListe.Dock = System.Windows.Forms.DockStyle.Left;
			this.zeitPrgListe.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.zeitPrgListe.Location = new System.Drawing.Point(0, 24);
			this.zeitPrgListe.MultiSelect = true;
			this.zeitPrgListe.Name = "zeitPrgListe";
			this.zeitPrgListe.Size = new System.Drawing.Size(152, 416);
			this.zeitPrgListe.TabIndex = 0;
			this.zeitPrgListe.SelectionAltered += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SimpleList.SelectionAlteredEventHandler(this.zeitPrgListe_SelectionAltered);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(152, 24);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 416);
			this.splitter1.TabIndex = 19;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.checkBox2);
			this.panel1.Controls.Add(this.checkBox1);
			this.panel1.Controls.Add(this.zpSo);
			this.panel1.Controls.Add(this.zpSa);
			this.panel1.Controls.Add(this.zpFr);
			this.panel1.Controls.Add(this.zpDo);
			this.panel1.Controls.Add(this.zpMi);
			this.panel1.Controls.Add(this.zpDi);
			this.panel1.Controls.Add(this.zpMo);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(155, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(709, 416);
			this.panel1.TabIndex = 20;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 160);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(176, 24);
			this.label1.TabIndex = 10;
			this.label1.Text = "Bedeutung";
			// 
			// checkBox2
			// 
			this.checkBox2.Checked = true;
			this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox2.Location = new System.Drawing.Point(24, 216);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(208, 16);
			this.checkBox2.TabIndex = 9;
			this.checkBox2.Text = "Umschaltung auf Tag/verzögert";
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(24, 192);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(224, 16);
			this.checkBox1.TabIndex = 8;
			this.checkBox1.Text = "Umschaltung auf Nacht/unverzögert";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// zpSo
			// 
			this.zpSo.EA1 = false;
			this.zpSo.EA2 = false;
			this.zpSo.EA3 = false;
			this.zpSo.EA4 = false;
			this.zpSo.Location = new System.Drawing.Point(544, 16);
			this.zpSo.Name = "zpSo";
			this.zpSo.Size = new System.Drawing.Size(88, 120);
			this.zpSo.TabIndex = 7;
			this.zpSo.Wochentag = "Sonntag";
			this.zpSo.Zeit1 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpSo.Zeit2 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpSo.Zeit3 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpSo.Zeit4 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpSo.ValueChanged += new ZPTag.ValueChangedEventHandler(this.zpSo_ValueChanged);
			// 
			// zpSa
			// 
			this.zpSa.CaptionColor = TELLERIO.SELVEVIK.SolF1.Controls.Blocks.ZPTag.Colors.Orange;
			this.zpSa.EA1 = false;
			this.zpSa.EA2 = false;
			this.zpSa.EA3 = false;
			this.zpSa.EA4 = false;
			this.zpSa.Location = new System.Drawing.Point(456, 16);
			this.zpSa.Name = "zpSa";
			this.zpSa.Size = new System.Drawing.Size(88, 120);
			this.zpSa.TabIndex = 6;
			this.zpSa.Wochentag = "Samstag";
			this.zpSa.Zeit1 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpSa.Zeit2 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpSa.Zeit3 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpSa.Zeit4 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpSa.ValueChanged += new ZPTag.ValueChangedEventHandler(this.zpSa_ValueChanged);
			// 
			// zpFr
			// 
			this.zpFr.EA1 = false;
			this.zpFr.EA2 = false;
			this.zpFr.EA3 = false;
			this.zpFr.EA4 = false;
			this.zpFr.Location = new System.Drawing.Point(368, 16);
			this.zpFr.Name = "zpFr";
			this.zpFr.Size = new System.Drawing.Size(88, 120);
			this.zpFr.TabIndex = 5;
			this.zpFr.Wochentag = "Freitag";
			this.zpFr.Zeit1 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpFr.Zeit2 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpFr.Zeit3 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpFr.Zeit4 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpFr.ValueChanged += new ZPTag.ValueChangedEventHandler(this.zpFr_ValueChanged);
			// 
			// zpDo
			// 
			this.zpDo.CaptionColor = TELLERIO.SELVEVIK.SolF1.Controls.Blocks.ZPTag.Colors.Orange;
			this.zpDo.EA1 = false;
			this.zpDo.EA2 = false;
			this.zpDo.EA3 = false;
			this.zpDo.EA4 = false;
			this.zpDo.Location = new System.Drawing.Point(280, 16);
			this.zpDo.Name = "zpDo";
			this.zpDo.Size = new System.Drawing.Size(88, 120);
			this.zpDo.TabIndex = 4;
			this.zpDo.Wochentag = "Donnerstag";
			this.zpDo.Zeit1 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpDo.Zeit2 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpDo.Zeit3 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpDo.Zeit4 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpDo.ValueChanged += new ZPTag.ValueChangedEventHandler(this.zpDo_ValueChanged);
			// 
			// zpMi
			// 
			this.zpMi.EA1 = false;
			this.zpMi.EA2 = false;
			this.zpMi.EA3 = false;
			this.zpMi.EA4 = false;
			this.zpMi.Location = new System.Drawing.Point(192, 16);
			this.zpMi.Name = "zpMi";
			this.zpMi.Size = new System.Drawing.Size(88, 120);
			this.zpMi.TabIndex = 3;
			this.zpMi.Wochentag = "Mittwoch";
			this.zpMi.Zeit1 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpMi.Zeit2 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpMi.Zeit3 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpMi.Zeit4 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpMi.ValueChanged += new ZPTag.ValueChangedEventHandler(this.zpMi_ValueChanged);
			// 
			// zpDi
			// 
			this.zpDi.CaptionColor = TELLERIO.SELVEVIK.SolF1.Controls.Blocks.ZPTag.Colors.Orange;
			this.zpDi.EA1 = false;
			this.zpDi.EA2 = false;
			this.zpDi.EA3 = false;
			this.zpDi.EA4 = false;
			this.zpDi.Location = new System.Drawing.Point(104, 16);
			this.zpDi.Name = "zpDi";
			this.zpDi.Size = new System.Drawing.Size(88, 120);
			this.zpDi.TabIndex = 2;
			this.zpDi.Wochentag = "Dienstag";
			this.zpDi.Zeit1 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpDi.Zeit2 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpDi.Zeit3 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpDi.Zeit4 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpDi.ValueChanged += new ZPTag.ValueChangedEventHandler(this.zpDi_ValueChanged);
			// 
			// zpMo
			// 
			this.zpMo.EA1 = false;
			this.zpMo.EA2 = false;
			this.zpMo.EA3 = false;
			this.zpMo.EA4 = false;
			this.zpMo.Location = new System.Drawing.Point(16, 16);
			this.zpMo.Name = "zpMo";
			this.zpMo.Size = new System.Drawing.Size(88, 120);
			this.zpMo.TabIndex = 1;
			this.zpMo.Wochentag = "Montag";
			this.zpMo.Zeit1 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpMo.Zeit2 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpMo.Zeit3 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpMo.Zeit4 = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.zpMo.ValueChanged += new ZPTag.ValueChangedEventHandler(this.zpMo_ValueChanged);
			// 
			// ZeitprogrammEdit
			// 
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.zeitPrgListe);
			this.Controls.Add(this.paneCaption1);
			this.Name = "ZeitprogrammEdit";
			this.Size = new System.Drawing.Size(864, 440);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Expects z.zeiten to hold at least four entries; slot n maps to Zeit n and EA n.
		/// </summary>
		private void FromTagSchaltZeit(TELLERIO.SELVEVIK.SolF1.PrgBlocks.TagSchaltZeit z, ZPTag control)
		{
			// This method is called only from zeitPrgListe_SelectionAltered while InSelection is
			// true, so any ValueChanged these assignments raise is ignored by the handlers. Index
			// 0 to 3 of zeiten becomes Zeit1 to Zeit4, and each entry's Ein flag becomes EA1 to
			// EA4.
			control.Zeit1= z.zeiten[0].ToDateTime();
			control.EA1= z.zeiten[0].Ein;
			control.Zeit2= z.zeiten[1].ToDateTime();
			control.EA2= z.zeiten[1].Ein;
			control.Zeit3= z.zeiten[2].ToDateTime();
			control.EA3= z.zeiten[2].Ein;
			control.Zeit4= z.zeiten[3].ToDateTime();
			control.EA4= z.zeiten[3].Ein;
		}

		/// <summary>
		/// nr selects slot 1 to 4; any other value writes nothing.
		/// </summary>
		private void ToTagSchaltZeit(TELLERIO.SELVEVIK.SolF1.PrgBlocks.TagSchaltZeit z, ZPTag control, int nr)
		{
			// For example, nr 3 writes control.Zeit3 and EA3 into z.zeiten[2] through FromDateTime
			// and leaves indices 0, 1 and 3 unchanged.
			if(nr== 1)
				z.zeiten[0].FromDateTime(control.Zeit1, control.EA1);
			else if(nr== 2)
				z.zeiten[1].FromDateTime(control.Zeit2, control.EA2);
			else if(nr== 3)
				z.zeiten[2].FromDateTime(control.Zeit3, control.EA3);
			else if(nr== 4)
				z.zeiten[3].FromDateTime(control.Zeit4, control.EA4);
		}

		/// <summary>
		/// The first selected program fills the seven day panels, and every further one is compared
		/// with CheckWith so the panels can mark differing values. With an empty selection nothing
		/// runs and the panels keep their previous contents.
		/// </summary>
		private void zeitPrgListe_SelectionAltered(System.Windows.Forms.ListView.SelectedListViewItemCollection selection)
		{
			// While this flag is set, ValueChanged from the panels writes nothing back. Without
			// it, loading the first program could copy its values into every selected program.
			InSelection= true;
			// The order of the selection collection decides which program becomes the reference
			// that fills the panels.
			bool first= true;
			foreach (ListViewItem lvi in selection)
			{
                // The cast assumes every item's Tag holds the Zeitprogramm that Bind stored in
                // Initialize.
                TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm zp= (TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm) lvi.Tag;
				if(first)
				{	// zeitwerte zuweisen
					FromTagSchaltZeit(zp.Montag, zpMo);
					FromTagSchaltZeit(zp.Dienstag, zpDi);
					FromTagSchaltZeit(zp.Mittwoch, zpMi);
					FromTagSchaltZeit(zp.Donnerstag, zpDo);
					FromTagSchaltZeit(zp.Freitag, zpFr);
					FromTagSchaltZeit(zp.Samstag, zpSa);
					FromTagSchaltZeit(zp.Sonntag, zpSo);
					first= false;
				}
				else
				{
                    // This branch runs for every program after the first. With three programs
                    // selected, the first fills the panels and the second and third are each
                    // compared day by day.
                    zpMo.CheckWith(zp.Montag);
                    zpDi.CheckWith(zp.Dienstag);
                    zpMi.CheckWith(zp.Mittwoch);
                    zpDo.CheckWith(zp.Donnerstag);
                    zpFr.CheckWith(zp.Freitag);
                    zpSa.CheckWith(zp.Samstag);
                    zpSo.CheckWith(zp.Sonntag);
				}
			}
			// The flag is cleared after the loop, so edits the user makes afterwards in the panels
			// are written back again.
			InSelection= false;
		}

		/// <summary>
		/// Only slot nr of the changed panel is written to each selected program. The other slots
		/// keep their own values, so programs that differ elsewhere stay different.
		/// </summary>
		private void zpMo_ValueChanged(int nr)
		{
			// Skips writes raised while the panels are being filled from data.
			if(!InSelection)
			{
				// The handler reads the list's current SelectedItems, so an edit reaches every
				// program selected now. With nothing selected, nothing is written.
				System.Windows.Forms.ListView.SelectedListViewItemCollection selection= zeitPrgListe.SelectedItems;
				foreach (ListViewItem lvi in selection)
				{
					TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm zp= (TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm) lvi.Tag;
					ToTagSchaltZeit(zp.Montag, zpMo, nr);
				}
			}
		}

		/// <summary>
		/// The handlers from Dienstag to Sonntag repeat the Montag pattern, each pairing its panel
		/// with the weekday property of the same name. A mismatched pair would write one day's
		/// times into another day.
		/// </summary>
		private void zpDi_ValueChanged(int nr)
		{
			if(!InSelection)
			{
				System.Windows.Forms.ListView.SelectedListViewItemCollection selection= zeitPrgListe.SelectedItems;
				foreach (ListViewItem lvi in selection)
				{
					TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm zp= (TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm) lvi.Tag;
					ToTagSchaltZeit(zp.Dienstag, zpDi, nr);
				}
			}
		}

		private void zpMi_ValueChanged(int nr)
		{
			if(!InSelection)
			{
				System.Windows.Forms.ListView.SelectedListViewItemCollection selection= zeitPrgListe.SelectedItems;
				foreach (ListViewItem lvi in selection)
				{
					TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm zp= (TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm) lvi.Tag;
					ToTagSchaltZeit(zp.Mittwoch, zpMi, nr);
				}
			}
		}

		private void zpDo_ValueChanged(int nr)
		{
			if(!InSelection)
			{
				System.Windows.Forms.ListView.SelectedListViewItemCollection selection= zeitPrgListe.SelectedItems;
				foreach (ListViewItem lvi in selection)
				{
					TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm zp= (TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm) lvi.Tag;
					ToTagSchaltZeit(zp.Donnerstag, zpDo, nr);
				}
			}
		}

		private void zpFr_ValueChanged(int nr)
		{
			if(!InSelection)
			{
				System.Windows.Forms.ListView.SelectedListViewItemCollection selection= zeitPrgListe.SelectedItems;
				foreach (ListViewItem lvi in selection)
				{
					TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm zp= (TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm) lvi.Tag;
					ToTagSchaltZeit(zp.Freitag, zpFr, nr);
				}
			}
		}

		private void zpSa_ValueChanged(int nr)
		{
			if(!InSelection)
			{
				System.Windows.Forms.ListView.SelectedListViewItemCollection selection= zeitPrgListe.SelectedItems;
				foreach (ListViewItem lvi in selection)
				{
					TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm zp= (TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm) lvi.Tag;
					ToTagSchaltZeit(zp.Samstag, zpSa, nr);
				}
			}
		}

		private void zpSo_ValueChanged(int nr)
		{
			if(!InSelection)
			{
				System.Windows.Forms.ListView.SelectedListViewItemCollection selection= zeitPrgListe.SelectedItems;
				foreach (ListViewItem lvi in selection)
				{
					TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm zp= (TELLERIO.SELVEVIK.SolF1.PrgBlocks.Zeitprogramm) lvi.Tag;
					// The Sunday panel writes only into zp.Sonntag, with the same InSelection
					// guard and the same use of the current selection as the other days.
					ToTagSchaltZeit(zp.Sonntag, zpSo, nr);
				}
			}
		}

		/// <summary>
		/// Setting Checked inside its own handler re-raises CheckedChanged once, but the second
		/// call changes nothing, so the box always stays unchecked and works as a read-only legend
		/// entry.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			this.checkBox1.Checked = false;
		}

		/// <summary>
		/// The counterpart of checkBox1: it is always forced back to checked, so both boxes only
		/// explain the two caption colours.
		/// </summary>
		private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
		{
			this.checkBox2.Checked = true;
		}
	}
}
