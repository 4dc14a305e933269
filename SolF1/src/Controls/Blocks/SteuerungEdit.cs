/*
 * Edits the control-event blocks (AuslEreig) of a Project in a list with a detail panel. One of
 * three Initialize overloads rebuilds the controls and binds the list to all blocks, to blocks of
 * one EA type, or to one device's blocks. Selecting a row copies the first selected block into
 * numeric fields and into radio buttons generated from AuslEreig.Parameter. Edits then write back
 * to every selected block. The shared InSelection flag keeps the numeric handlers from writing
 * while values are loaded or blocks are added or deleted. cb_CheckedChanged recomputes which
 * fields and options show, based on EA type, Kennung, output type and BMZ.BMZtyp.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Summary description for SteuerungEdit.
	/// </summary>
	public class SteuerungEdit : TELLERIO.SELVEVIK.SolF1.Controls.Blocks.BlockEdit
	{
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.AddDelToolbar tbAddDel;
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SimpleList strgListe;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// True while code itself is filling or changing the list or the numeric fields. Every
		/// NumEdit ValueChanged and Leave handler checks it and then skips writing to the selected
		/// blocks.
		/// </summary>
		private bool InSelection = false;
		private Project project=null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblEA;
		private System.Windows.Forms.GroupBox gbVerk;
		private System.Windows.Forms.GroupBox gbKng;
		private System.Windows.Forms.GroupBox gbEATyp;
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit neEANr;
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit neAdresse;
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit neSegment;
		private System.Windows.Forms.GroupBox gbAusTyp;
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit neBMZ;
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit neVonGrp;
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit neVonMldr;
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit neVonAusg;
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit neBisGrp;
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit neBisMldr;
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit neBisAusg;
		private System.Windows.Forms.Label lblSeg;
		private System.Windows.Forms.Label lbl_BisAusg;
		private System.Windows.Forms.Label lbl_VonAusg;
		private System.Windows.Forms.Label lbl_BMZ;
		private System.Windows.Forms.Label lbl_VonGrp;
		private System.Windows.Forms.Label lbl_VonMldr;
		private System.Windows.Forms.Label lbl_BisGrp;
		private System.Windows.Forms.Label lbl_BisMldr;
		private System.Windows.Forms.Label lblAdr;
		/// <summary>
		/// Context from the device Initialize overload; tbAddDel_NewClicked copies eatyp, segment,
		/// adresse and eanr into each new block. eatyp also limits the filter and decides whether
		/// gbEATyp is editable; it is set by both typed overloads, and Initialize(Project) leaves
		/// it unchanged.
		/// </summary>
		private int eatyp=0;
		private int segment=0;
		private int adresse=0;
		private int eanr=0;
		/// <summary>
		/// Device type from the caller; used only in EAtyp_auswerten to choose the label text for
		/// type 4. The default 255 matches none of the values tested there.
		/// </summary>
		private int meldertyp = 255;

		// Öffentlicher Konstruktor
		public SteuerungEdit()
		{
			InitializeComponent();
			InitializeTexte();
		}

		/// <summary>
		/// Shows only the blocks whose EATyp equals the given code, through a filter string such as
		/// "EATyp=4". The controls are rebuilt first, so each call starts from a fresh designer
		/// layout.
		/// </summary>
		public void Initialize( Project p, AuslEreig.EATypCode EATyp)
		{
			// Disposing a control also removes it from Controls, so the loop runs from the end so
			// that no index is skipped. Clear and InitializeComponent then rebuild all fields.
			for(int i=Controls.Count-1;i>=0;i--) Controls[i].Dispose();
			Controls.Clear();  
			InitializeComponent();
			InitializeTexte();

			eatyp = (int)EATyp;
			project=p;
			string[] w1;
			string[] w2;
			w1 = new String[] {Sprache.tx[172],Sprache.tx[173],Sprache.tx[144]};
			w2 = new String[] {"Nummer","Info","Operator_Info"};

			// The two arrays are parallel: localized column captions first, then the matching
			// member names, in the same order.
			strgListe.Bind(w1,w2, project.FilterBy(typeof(AuslEreig),"EATyp="+eatyp.ToString()),SimpleList.ImageIndex.Steuerung);
			// The detail panel is hidden when the list has no rows, because there is no block to
			// show.
			panel1.Visible=strgListe.Count>0;
		}

		/// <summary>
		/// Shows the blocks of one device: same EA type, segment and address, and the same EA
		/// number unless EANr is 0. Segment, address and EA number become the defaults for blocks
		/// added later.
		/// </summary>
		public void Initialize( Project p, AuslEreig.EATypCode EATyp, int Segment, int Adresse, int EANr, int mtyp) 
		{
			for(int i=Controls.Count-1;i>=0;i--) Controls[i].Dispose();
			Controls.Clear();  
			InitializeComponent();
			InitializeTexte();
			eatyp = (int)EATyp;
			segment = Segment;
			adresse = Adresse;
			meldertyp = mtyp;
			eanr = EANr;
			neSegment.ReadOnly=true;
			neAdresse.ReadOnly=true;
			// Segment and address are always fixed here. The next statement unlocks the EA number
			// only for types other than 4 and 5, and only when EANr is 0, so an unset number can
			// be edited.
			neEANr.ReadOnly=true;
			//Sondertaste und Transponderlesestelle?
			if(eatyp != 4 && eatyp != 5) neEANr.ReadOnly=eanr>0;

			
			project=p;
			PrgBlock[] pb1=project.FilterBy(typeof(AuslEreig),"EATyp="+eatyp.ToString());
			ArrayList pb2 = new ArrayList();
			// Example: Segment 2, Adresse 5, EANr 0 keeps every block at 2/5 of this type. EANr 3
			// keeps only those blocks with EANummer 3.
			foreach(PrgBlock pb in pb1)
			{
				AuslEreig ae=(AuslEreig)pb;
				if(ae.Segment==segment && ae.Adresse==adresse)
				{
					if(eanr==0 || ae.EANummer==eanr)
					{
						pb2.Add(ae);
					}
				}
			}
			PrgBlock[] p3 = (PrgBlock[])pb2.ToArray(typeof(PrgBlock));
			string[] w1 = new String[] {Sprache.tx[172],Sprache.tx[173],Sprache.tx[144]};
			string[] w2 = new String[] {"Nummer","Info","Operator_Info"};
			strgListe.Bind(w1,w2,p3,SimpleList.ImageIndex.Steuerung);
			panel1.Visible=strgListe.Count>0;
		}

		/// <summary>
		/// Lists every AuslEreig in the project with no filter. The eatyp field is not reset here.
		/// </summary>
		public override void Initialize(Project p)
		{
			for(int i=Controls.Count-1;i>=0;i--) Controls[i].Dispose();
			Controls.Clear();  
			InitializeComponent();
			InitializeTexte();
	
			project=p;
		
			string[] w1, w2;
			w1 = new String[] {Sprache.tx[172],Sprache.tx[173],Sprache.tx[144]};
			w2 = new String[] {"Nummer","Info","Operator_Info"};
			
			strgListe.Bind(w1,w2, project.FilterBy(typeof(AuslEreig)),SimpleList.ImageIndex.Steuerung);
			panel1.Visible=strgListe.Count>0;

		}

		private void InitializeTexte()
		{
			tbAddDel.Title = Sprache.tx[47];  //Texte aus Spachdatei
			lbl_BisAusg.Text=Sprache.tx[95];
			lbl_VonAusg.Text= Sprache.tx[95];
			lbl_BMZ.Text= Sprache.tx[351];
			lbl_VonGrp.Text=Sprache.tx[141];
			lbl_VonMldr.Text=Sprache.tx[64];
			lbl_BisMldr.Text=Sprache.tx[64];
			lbl_BisGrp.Text=Sprache.tx[142];
			lblSeg.Text = Sprache.tx[59];
			lblAdr.Text=Sprache.tx[60];
			lblEA.Text = Sprache.tx[143];
			gbVerk.Text = Sprache.tx[144];
			gbKng.Text = Sprache.tx[145];
			gbEATyp.Text = Sprache.tx[146];
			gbAusTyp.Text = Sprache.tx[131];
			//Wert für die Geräte-Nr. in der Kennungsgruppe setzen							
			BMZ bmz =new BMZ();
			// The group range depends on the BMZ type: any type other than "LED" allows 1024,
			// "LED" allows 65535. This overrides the designer value each time the texts are set.
			if(bmz.BMZtyp != "LED")
			{
				neVonGrp.Maximum = 1024;
				neBisGrp.Maximum = 1024;
			}
			else
			{
				neVonGrp.Maximum = 65535;
				neBisGrp.Maximum = 65535;
			}
			
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbAddDel = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.AddDelToolbar();
			this.strgListe = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SimpleList();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.neBisAusg = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.neBisMldr = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.neBisGrp = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.neVonAusg = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.neVonMldr = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.neVonGrp = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.neBMZ = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.lbl_BisAusg = new System.Windows.Forms.Label();
			this.lbl_VonAusg = new System.Windows.Forms.Label();
			this.lbl_BMZ = new System.Windows.Forms.Label();
			this.lbl_VonGrp = new System.Windows.Forms.Label();
			this.lbl_VonMldr = new System.Windows.Forms.Label();
			this.lbl_BisMldr = new System.Windows.Forms.Label();
			this.lbl_BisGrp = new System.Windows.Forms.Label();
			this.lblSeg = new System.Windows.Forms.Label();
			this.neSegment = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.neAdresse = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.neEANr = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.lblAdr = new System.Windows.Forms.Label();
			this.lblEA = new System.Windows.Forms.Label();
			this.gbVerk = new System.Windows.Forms.GroupBox();
			this.gbKng = new System.Windows.Forms.GroupBox();
			this.gbEATyp = new System.Windows.Forms.GroupBox();
			this.gbAusTyp = new System.Windows.Forms.GroupBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbAddDel
			// 
			this.tbAddDel.Dock = System.Windows.Forms.DockStyle.Top;
			this.tbAddDel.Location = new System.Drawing.Point(0, 0);
			this.tbAddDel.Name = "tbAddDel";
			this.tbAddDel.Size = new System.Drawing.Size(2216, 38);
			this.tbAddDel.TabIndex = 1;
			this.tbAddDel.Title = "Steuerung";
			this.tbAddDel.NewClicked += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.AddDelToolbar.NewClickedEventHandler(this.tbAddDel_NewClicked);
			this.tbAddDel.DelClicked += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.AddDelToolbar.DelClickedEventHandler(this.tbAddDel_DelClicked);
			// 
			// strgListe
			// 
			this.strgListe.Dock = System.Windows.Forms.DockStyle.Top;
			this.strgListe.DockPadding.Right = 20;
			this.strgListe.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.strgListe.Location = new System.Drawing.Point(0, 28);
			this.strgListe.MultiSelect = true;
			this.strgListe.Name = "strgListe";
			this.strgListe.Size = new System.Drawing.Size(824, 164);
			this.strgListe.TabIndex = 0;
			this.strgListe.SelectionAltered += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SimpleList.SelectionAlteredEventHandler(this.strgListe_SelectionAltered);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 192);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(824, 3);
			this.splitter1.TabIndex = 6;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.neBisAusg);
			this.panel1.Controls.Add(this.neBisMldr);
			this.panel1.Controls.Add(this.neBisGrp);
			this.panel1.Controls.Add(this.neVonAusg);
			this.panel1.Controls.Add(this.neVonMldr);
			this.panel1.Controls.Add(this.neVonGrp);
			this.panel1.Controls.Add(this.neBMZ);
			this.panel1.Controls.Add(this.lbl_BisAusg);
			this.panel1.Controls.Add(this.lbl_VonAusg);
			this.panel1.Controls.Add(this.lbl_BMZ);
			this.panel1.Controls.Add(this.lbl_VonGrp);
			this.panel1.Controls.Add(this.lbl_VonMldr);
			this.panel1.Controls.Add(this.lbl_BisMldr);
			this.panel1.Controls.Add(this.lbl_BisGrp);
			this.panel1.Controls.Add(this.lblSeg);
			this.panel1.Controls.Add(this.neSegment);
			this.panel1.Controls.Add(this.neAdresse);
			this.panel1.Controls.Add(this.neEANr);
			this.panel1.Controls.Add(this.lblAdr);
			this.panel1.Controls.Add(this.lblEA);
			this.panel1.Controls.Add(this.gbVerk);
			this.panel1.Controls.Add(this.gbKng);
			this.panel1.Controls.Add(this.gbEATyp);
			this.panel1.Controls.Add(this.gbAusTyp);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 195);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(824, 405);
			this.panel1.TabIndex = 9;
			// 
			// neBisAusg
			// 
			this.neBisAusg.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.neBisAusg.Location = new System.Drawing.Point(656, 312);
			this.neBisAusg.Maximum = 8;
			this.neBisAusg.Minimum = 0;
			this.neBisAusg.Name = "neBisAusg";
			this.neBisAusg.ReadOnly = false;
			this.neBisAusg.Size = new System.Drawing.Size(56, 21);
			this.neBisAusg.TabIndex = 10;
			this.neBisAusg.Value = 0;
			this.neBisAusg.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.neBisAusg_ValueChanged);
			// 
			// neBisMldr
			// 
			this.neBisMldr.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.neBisMldr.Location = new System.Drawing.Point(656, 288);
			this.neBisMldr.Maximum = 255;
			this.neBisMldr.Minimum = 0;
			this.neBisMldr.Name = "neBisMldr";
			this.neBisMldr.ReadOnly = false;
			this.neBisMldr.Size = new System.Drawing.Size(56, 21);
			this.neBisMldr.TabIndex = 9;
			this.neBisMldr.Value = 0;
			this.neBisMldr.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.neBisMldr_ValueChanged);
			// 
			// neBisGrp
			// 
			this.neBisGrp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.neBisGrp.Location = new System.Drawing.Point(656, 264);
			this.neBisGrp.Maximum = 1024;
			this.neBisGrp.Minimum = 0;
			this.neBisGrp.Name = "neBisGrp";
			this.neBisGrp.ReadOnly = false;
			this.neBisGrp.Size = new System.Drawing.Size(56, 21);
			this.neBisGrp.TabIndex = 8;
			this.neBisGrp.Value = 0;
			this.neBisGrp.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.neBisGrp_ValueChanged);
			// 
			// neVonAusg
			// 
			this.neVonAusg.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.neVonAusg.Location = new System.Drawing.Point(656, 240);
			this.neVonAusg.Maximum = 8;
			this.neVonAusg.Minimum = 0;
			this.neVonAusg.Name = "neVonAusg";
			this.neVonAusg.ReadOnly = false;
			this.neVonAusg.Size = new System.Drawing.Size(56, 21);
			this.neVonAusg.TabIndex = 7;
			this.neVonAusg.Value = 0;
			this.neVonAusg.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.neVonAusg_ValueChanged);
			this.neVonAusg.Leave += new System.EventHandler(this.neVonAusg_Leave);
			// 
			// neVonMldr
			// 
			this.neVonMldr.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.neVonMldr.Location = new System.Drawing.Point(656, 216);
			this.neVonMldr.Maximum = 255;
			this.neVonMldr.Minimum = 0;
			this.neVonMldr.Name = "neVonMldr";
			this.neVonMldr.ReadOnly = false;
			this.neVonMldr.Size = new System.Drawing.Size(56, 21);
			this.neVonMldr.TabIndex = 6;
			this.neVonMldr.Value = 0;
			this.neVonMldr.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.neVonMldr_ValueChanged);
			this.neVonMldr.Leave += new System.EventHandler(this.neVonMldr_Leave);
			// 
			// neVonGrp
			// 
			this.neVonGrp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.neVonGrp.Location = new System.Drawing.Point(656, 192);
			this.neVonGrp.Maximum = 1024;
			this.neVonGrp.Minimum = 0;
			this.neVonGrp.Name = "neVonGrp";
			this.neVonGrp.ReadOnly = false;
			this.neVonGrp.Size = new System.Drawing.Size(56, 21);
			this.neVonGrp.TabIndex = 5;
			this.neVonGrp.Value = 0;
			this.neVonGrp.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.neVonGrp_ValueChanged);
			this.neVonGrp.Leave += new System.EventHandler(this.neVonGrp_Leave);
			// 
			// neBMZ
			// 
			this.neBMZ.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.neBMZ.Location = new System.Drawing.Point(656, 168);
			this.neBMZ.Maximum = 128;
			this.neBMZ.Minimum = 0;
			this.neBMZ.Name = "neBMZ";
			this.neBMZ.ReadOnly = false;
			this.neBMZ.Size = new System.Drawing.Size(56, 21);
			this.neBMZ.TabIndex = 4;
			this.neBMZ.Value = 0;
			this.neBMZ.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.neBMZ_ValueChanged);
			// 
			// lbl_BisAusg
			// 
			this.lbl_BisAusg.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_BisAusg.Location = new System.Drawing.Point(568, 312);
			this.lbl_BisAusg.Name = "lbl_BisAusg";
			this.lbl_BisAusg.Size = new System.Drawing.Size(88, 24);
			this.lbl_BisAusg.TabIndex = 82;
			this.lbl_BisAusg.Text = "Ausgang";
			// 
			// lbl_VonAusg
			// 
			this.lbl_VonAusg.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbl_VonAusg.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_VonAusg.Location = new System.Drawing.Point(568, 240);
			this.lbl_VonAusg.Name = "lbl_VonAusg";
			this.lbl_VonAusg.Size = new System.Drawing.Size(80, 24);
			this.lbl_VonAusg.TabIndex = 81;
			this.lbl_VonAusg.Text = "Ausgang";
			// 
			// lbl_BMZ
			// 
			this.lbl_BMZ.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbl_BMZ.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_BMZ.Location = new System.Drawing.Point(568, 168);
			this.lbl_BMZ.Name = "lbl_BMZ";
			this.lbl_BMZ.Size = new System.Drawing.Size(80, 16);
			this.lbl_BMZ.TabIndex = 76;
			this.lbl_BMZ.Text = "Geräte-Nr.";
			// 
			// lbl_VonGrp
			// 
			this.lbl_VonGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbl_VonGrp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_VonGrp.Location = new System.Drawing.Point(568, 192);
			this.lbl_VonGrp.Name = "lbl_VonGrp";
			this.lbl_VonGrp.Size = new System.Drawing.Size(80, 23);
			this.lbl_VonGrp.TabIndex = 77;
			this.lbl_VonGrp.Text = "von Gruppe";
			// 
			// lbl_VonMldr
			// 
			this.lbl_VonMldr.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbl_VonMldr.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_VonMldr.Location = new System.Drawing.Point(568, 216);
			this.lbl_VonMldr.Name = "lbl_VonMldr";
			this.lbl_VonMldr.Size = new System.Drawing.Size(80, 23);
			this.lbl_VonMldr.TabIndex = 78;
			this.lbl_VonMldr.Text = "Melder";
			// 
			// lbl_BisMldr
			// 
			this.lbl_BisMldr.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbl_BisMldr.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_BisMldr.Location = new System.Drawing.Point(568, 288);
			this.lbl_BisMldr.Name = "lbl_BisMldr";
			this.lbl_BisMldr.Size = new System.Drawing.Size(80, 16);
			this.lbl_BisMldr.TabIndex = 79;
			this.lbl_BisMldr.Text = "Melder";
			// 
			// lbl_BisGrp
			// 
			this.lbl_BisGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbl_BisGrp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_BisGrp.Location = new System.Drawing.Point(568, 264);
			this.lbl_BisGrp.Name = "lbl_BisGrp";
			this.lbl_BisGrp.Size = new System.Drawing.Size(80, 16);
			this.lbl_BisGrp.TabIndex = 80;
			this.lbl_BisGrp.Text = "bis Gruppe";
			// 
			// lblSeg
			// 
			this.lblSeg.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSeg.Location = new System.Drawing.Point(176, 128);
			this.lblSeg.Name = "lblSeg";
			this.lblSeg.Size = new System.Drawing.Size(69, 16);
			this.lblSeg.TabIndex = 50;
			this.lblSeg.Text = "Segment";
			// 
			// neSegment
			// 
			this.neSegment.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.neSegment.Location = new System.Drawing.Point(248, 128);
			this.neSegment.Maximum = 18;
			this.neSegment.Minimum = 0;
			this.neSegment.Name = "neSegment";
			this.neSegment.ReadOnly = false;
			this.neSegment.Size = new System.Drawing.Size(56, 21);
			this.neSegment.TabIndex = 1;
			this.neSegment.Value = 0;
			this.neSegment.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.neSegment_ValueChanged);
			// 
			// neAdresse
			// 
			this.neAdresse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.neAdresse.Location = new System.Drawing.Point(248, 152);
			this.neAdresse.Maximum = 255;
			this.neAdresse.Minimum = 0;
			this.neAdresse.Name = "neAdresse";
			this.neAdresse.ReadOnly = false;
			this.neAdresse.Size = new System.Drawing.Size(56, 21);
			this.neAdresse.TabIndex = 2;
			this.neAdresse.Value = 0;
			this.neAdresse.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.neAdresse_ValueChanged);
			// 
			// neEANr
			// 
			this.neEANr.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.neEANr.Location = new System.Drawing.Point(248, 176);
			this.neEANr.Maximum = 255;
			this.neEANr.Minimum = 0;
			this.neEANr.Name = "neEANr";
			this.neEANr.ReadOnly = false;
			this.neEANr.Size = new System.Drawing.Size(56, 21);
			this.neEANr.TabIndex = 3;
			this.neEANr.Value = 0;
			this.neEANr.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.neEANr_ValueChanged);
			// 
			// lblAdr
			// 
			this.lblAdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblAdr.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAdr.Location = new System.Drawing.Point(176, 152);
			this.lblAdr.Name = "lblAdr";
			this.lblAdr.Size = new System.Drawing.Size(72, 23);
			this.lblAdr.TabIndex = 43;
			this.lblAdr.Text = "Adresse";
			// 
			// lblEA
			// 
			this.lblEA.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblEA.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblEA.Location = new System.Drawing.Point(176, 176);
			this.lblEA.Name = "lblEA";
			this.lblEA.Size = new System.Drawing.Size(72, 23);
			this.lblEA.TabIndex = 45;
			this.lblEA.Text = "Ein-/Ausgang";
			// 
			// gbVerk
			// 
			this.gbVerk.Location = new System.Drawing.Point(8, 256);
			this.gbVerk.Name = "gbVerk";
			this.gbVerk.Size = new System.Drawing.Size(304, 88);
			this.gbVerk.TabIndex = 11;
			this.gbVerk.TabStop = false;
			this.gbVerk.Text = "Verknüpfung";
			// 
			// gbKng
			// 
			this.gbKng.Location = new System.Drawing.Point(320, 8);
			this.gbKng.Name = "gbKng";
			this.gbKng.Size = new System.Drawing.Size(232, 336);
			this.gbKng.TabIndex = 10;
			this.gbKng.TabStop = false;
			this.gbKng.Text = "Kennung";
			// 
			// gbEATyp
			// 
			this.gbEATyp.Location = new System.Drawing.Point(8, 8);
			this.gbEATyp.Name = "gbEATyp";
			this.gbEATyp.Size = new System.Drawing.Size(304, 240);
			this.gbEATyp.TabIndex = 13;
			this.gbEATyp.TabStop = false;
			this.gbEATyp.Text = "Eingang - Ausgang - Sondertaste";
			// 
			// gbAusTyp
			// 
			this.gbAusTyp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.gbAusTyp.Location = new System.Drawing.Point(560, 8);
			this.gbAusTyp.Name = "gbAusTyp";
			this.gbAusTyp.Size = new System.Drawing.Size(168, 336);
			this.gbAusTyp.TabIndex = 12;
			this.gbAusTyp.TabStop = false;
			this.gbAusTyp.Text = "Typ";
			// 
			// SteuerungEdit
			// 
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.strgListe);
			this.Controls.Add(this.tbAddDel);
			this.Name = "SteuerungEdit";
			this.Size = new System.Drawing.Size(824, 600);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Optionsknöpfe für die Parameter generien
		/// </summary>
		private int CreateOption(GroupBox gb, int top, int width, StrgParam p, int val, int kenn) 
		{
			// Adds one radio button at the given top and returns the top for the next one. Each
			// button is 15 high with a 3-pixel gap, so starting at 24 the tops run 24, 42, 60. The
			// Tag holds p.Value; the handlers later read it back with int.Parse(Tag.ToString()).
			int th=15;
			RadioButton rb=new RadioButton();
			rb.Top=top;
			rb.Left=16;
			rb.Width=width;
			rb.Height=th;
			p.Bezeichnung=Sprache.tx[p.Textindex];
			rb.Text=p.Bezeichnung;
			rb.Tag=p.Value;
			rb.FlatStyle=FlatStyle.System;
			gb.Controls.Add(rb);
			rb.CheckedChanged+=new EventHandler(cb_CheckedChanged);
			// Checked is set after the CheckedChanged handler is attached, so a button whose value
			// matches raises cb_CheckedChanged while it is being built.
			rb.Checked = (val==p.Value);
			top+=th+3;
			// The group box grows to fit the last button plus 10 pixels of margin, and never
			// shrinks here.
			if(top>gb.Height) gb.Height=top+10;
			return top;
		}

		/// <summary>
		/// Einstellungen in der gewählten Zeile
		/// </summary>
		/// <param name="selection"></param>
		private void strgListe_SelectionAltered(ListView.SelectedListViewItemCollection selection) 
		{
			// Set before any field is filled, so loading a block's values is not written back to
			// the selection.
			InSelection=true;
			bool f=true;
			
			foreach(ListViewItem lvi in selection)
			{
				AuslEreig ae=(AuslEreig)lvi.Tag;
				
				// Only the first selected block fills the panel; later items in the selection are
				// skipped through f.
				if(f)
				{
					StrgParam[] spk = AuslEreig.Parameter(StrgParam.ParamTyp.Kennung);
					int t=24;
					// The buttons from the previous selection are disposed in reverse order and
					// then cleared, so each selection gets a fresh set.
					for(int i=gbKng.Controls.Count-1;i>=0;i--) gbKng.Controls[i].Dispose();
					gbKng.Controls.Clear();
					foreach(StrgParam sp in spk) 
					{
						t=CreateOption(gbKng,t,190,sp,ae.Kennung, ae.Kennung);
					}
					StrgParam[] spo = AuslEreig.Parameter(StrgParam.ParamTyp.Operator);
					t=24;
					for(int i=gbVerk.Controls.Count-1;i>=0;i--) gbVerk.Controls[i].Dispose();
					gbVerk.Controls.Clear();
					foreach(StrgParam sp in spo) 
					{
						t=CreateOption(gbVerk,t,120,sp,ae.Operator, ae.Kennung);
					}

					StrgParam[] sp2 = AuslEreig.Parameter(StrgParam.ParamTyp.EATyp);
					t=24;
					for(int i=gbEATyp.Controls.Count-1;i>=0;i--) gbEATyp.Controls[i].Dispose();
					gbEATyp.Controls.Clear();
					foreach(StrgParam sp in sp2) 
					{
						 t=CreateOption(gbEATyp,t,120,sp,ae.EATyp, ae.Kennung);
					}
					// Runs right after gbEATyp is rebuilt, because it enables the new buttons
					// according to BMZ type.
					EATyp_button_set();
					StrgParam[] sp3 = AuslEreig.Parameter(StrgParam.ParamTyp.Ausgangstyp);
					t=24;
					for(int i=gbAusTyp.Controls.Count-1;i>=0;i--) gbAusTyp.Controls[i].Dispose();
					gbAusTyp.Controls.Clear();
					foreach(StrgParam sp in sp3) 
					{
						 t=CreateOption(gbAusTyp,t,120,sp,ae.Ausgangstyp, ae.Kennung);
					}
					// EA-type choices can be edited only when the editor was not narrowed to one
					// EA type (eatyp zero or less).
					gbEATyp.Enabled=eatyp<=0;

					// These assignments happen while InSelection is true, so the ValueChanged
					// handlers do not rewrite the blocks.
					neSegment.Value=ae.Segment;
					neAdresse.Value=ae.Adresse;
					neEANr.Value=ae.EANummer;
					neBMZ.Value=ae.BMZ;
					neVonGrp.Value=ae.Gruppe1;
					neBisGrp.Value=ae.Gruppe2;
					neVonMldr.Value=ae.Melder1;
					neBisMldr.Value=ae.Melder2;
					neVonAusg.Value=ae.Ausg1;
					neBisAusg.Value=ae.Ausg2;
					


					// einmal ist genug
					f=false;
					// Runs after gbAusTyp is filled; it reads the first selected block's Kennung
					// to block output types that do not fit it.
					AusgTyp_button_set();
				}
			}
			InSelection=false;
		}

        /// <summary>
        /// Hides every device and range field and disables the Kennung and output-type groups.
        /// cb_CheckedChanged calls this first, so that EAtyp_auswerten and kenn_auswerten only
        /// switch on what applies.
        /// </summary>
        private void EAtyp_unbekannt()
		{
			neBMZ.Visible=false;
			neSegment.Visible=false;
			neAdresse.Visible=false;
			neEANr.Visible=false;
			lbl_BMZ.Visible=false;
			lblSeg.Visible=false;
			lblAdr.Visible=false;
			lblEA.Visible=false;
			gbAusTyp.Enabled=false;
			gbKng.Enabled=false;
			//Steuerungen
			neVonGrp.Visible=false;
			neVonMldr.Visible = false;
			neBisGrp.Visible = false;
			neBisMldr.Visible = false;
			neVonAusg.Visible = false;
			neBisAusg.Visible = false;
			lbl_VonGrp.Visible =false;
			lbl_VonMldr.Visible=false;
			lbl_BisGrp.Visible =false;
			lbl_BisMldr.Visible=false;
			lbl_VonAusg.Visible=false;
			lbl_BisAusg.Visible=false;
			// Restores the default captions, because kenn_auswerten may relabel these fields for
			// Kennung 128/130/133.
			lbl_VonGrp.Text=Sprache.tx[141];
			lbl_BisGrp.Text=Sprache.tx[142];
			lbl_VonMldr.Text=Sprache.tx[64];
			lbl_BisMldr.Text=Sprache.tx[64];
		}

		/// <summary>
		/// Eingabefelder je nach Eingang sichbar schalten und texte anschpassen
		/// </summary>
		private void EAtyp_auswerten(int typ, int kenn)
		{
			// einschränkung stays true unless the BMZ and software version are in the older range
			// tested below. It only affects the label for type 4.
			bool einschränkung = true;
			int sw_version;
			BMZ bmz = new BMZ();
			// The version is read from characters 5–6 of project.SW when the string has at least
			// 10 characters; shorter strings count as version 10. For example, "07" at that
			// position gives 7.
			if(project.SW.Length>=10) sw_version = int.Parse(project.SW.Substring(5,2));
			else sw_version = 10;
			// F1 below version 10 or F2 below version 1 turns einschränkung off. Example: F1 with
			// version 7 gives false, so type 4 always gets label tx[95].
			if((bmz.BMZtyp == "F1" && sw_version<10) || (bmz.BMZtyp == "F2" && sw_version<1))einschränkung = false;

			// Turns on the device fields for the EA type and sets the EA caption. Type 0 hides
			// everything; types not listed here change nothing in the switch.
			switch (typ)
			{
				case 0:
					EAtyp_unbekannt();
					break;
				case 1 ://Eingangsmodul
				case 2 ://Eingang
				case 3 ://Eingangslinie
				case 6 ://Ausgangsmodul
				case 7 ://Ausgang
				case 8 ://Ausgangslinie
					if(typ == 1) lblEA.Text=Sprache.tx[95];
					else if(typ == 2) lblEA.Text=Sprache.tx[168];
					else if(typ == 3) lblEA.Text=Sprache.tx[169];
					else if(typ == 6 ||typ == 7) lblEA.Text=Sprache.tx[109];
					else if(typ == 8) lblEA.Text=Sprache.tx[174];
					neEANr.Visible=true;
					lblEA.Visible=true;
					break;
				case 4 ://Sondertaste
				case 5 ://Transponderlesestelle
					// For type 4 with einschränkung, device types in the listed set get caption
					// tx[572] and all others get tx[95]. Type 5 always gets tx[109].
					if(typ == 4)
					{
						if(einschränkung)
						{
							if(meldertyp == 94 || meldertyp == 10 ||
								meldertyp == 91 || meldertyp == 21 ||
								meldertyp == 29	||
								meldertyp == 90 || meldertyp == 20 ||
								meldertyp == 92 || meldertyp == 22 ||
								meldertyp == 145 || meldertyp == 105 )lblEA.Text=Sprache.tx[572];
							else  lblEA.Text=Sprache.tx[95];
						}
						else  lblEA.Text=Sprache.tx[95];
					}
					else lblEA.Text=Sprache.tx[109];
					lblAdr.Text=Sprache.tx[60];
					neSegment.Visible=true;
					neAdresse.Visible=true;
					neEANr.Visible=true;
					lblSeg.Visible=true;
					lblAdr.Visible=true;
					lblEA.Visible=true;
					break;
				// IDG types use address and EA number with their own captions; the segment stays
				// hidden.
				case 9 ://IDG
				case 10 ://IDG-Kette
					lblEA.Text=Sprache.tx[408];
					lblAdr.Text=Sprache.tx[508];
					neAdresse.Visible=true;
					neEANr.Visible=true;
					lblAdr.Visible=true;
					lblEA.Visible=true;
					break;
			}
			// Every known non-zero type shows the BMZ number. Kennung stays disabled only for type
			// 10.
			if(typ!=0)
			{
				neBMZ.Visible=true;
				lbl_BMZ.Visible=true;
				if(typ == 10) gbKng.Enabled=false;
				else gbKng.Enabled=true;
			}
		}

		/// <summary>
		/// Shows the group, Melder and output range fields that fit the Kennung, given the EA type
		/// and output type. Kennung values not listed leave the fields as EAtyp_unbekannt set them.
		/// </summary>
		private void kenn_auswerten(int kenn, int typ, int atyp)
		{
			BMZ bmz = new BMZ();

			switch (kenn)
			{
				case 0://Aktualalarmierung
				case 1://Generalalarmierung 
				case 2://Brandfallsteuerung
				case 3://Brandalarm/NSL
				case 4://Pilotalarm
				case 15://ZÜ
				case 16://ZÜ Quittung
				case 18://ZÜ-EP
				case 129://Brandalarm/NSL (Freigabe-Echo)
						 

					lbl_VonGrp.Visible=true;
					neVonGrp.Visible=true;
					// Kennung 15 and EA type 10 use groups only, without Melder numbers.
					if(kenn!=15 && typ!=10)
					{
						lbl_VonMldr.Visible=true;
						neVonMldr.Visible=true;
					}
					// The "bis" range is hidden for EA types 5, 6 and 7, unless a non-LED BMZ uses
					// Kennung 129. Example: Kennung 2 with type 6 shows only "von" group and
					// Melder.
					if((typ!=5 && typ!=6 && typ!=7) || (bmz.BMZtyp!="LED" && kenn==129))
					{
						lbl_BisGrp.Visible=true;
						neBisGrp.Visible=true;
						if(kenn!=15 && typ!=10)
						{
							lbl_BisMldr.Visible=true;
							neBisMldr.Visible=true;
						}
					}
					break;
				case 128://Melder
				case 130://Ausgang
				case 133://Ausgang/NSL
					// With output type 0, Kennung 128 shows a group and Melder range and Kennung
					// 133 a group range only. The "bis" fields need a non-LED BMZ.
					if(atyp == 0 && (kenn==128 || kenn==133))
					{
						lbl_VonGrp.Visible=true;
						neVonGrp.Visible=true;
						if(kenn==128)
						{
							lbl_VonMldr.Visible=true;
							neVonMldr.Visible=true;
						}
						if(bmz.BMZtyp!="LED")
						{
							lbl_BisGrp.Visible=true;
							neBisGrp.Visible=true;
							if(kenn==128)
							{
								lbl_BisMldr.Visible=true;
								neBisMldr.Visible=true;
							}
						}
					}

					else
					{
						// Output type 4 with Kennung 130 on a non-LED BMZ relabels the fields and
						// shows Melder and output ranges. All other output-type-4 cases keep the
						// default captions.
						if(atyp==4)
						{
							if(bmz.BMZtyp!="LED" && kenn==130)//LSN
							{
								lbl_VonGrp.Text=Sprache.tx[147];
								lbl_BisGrp.Text=Sprache.tx[148];
								lbl_VonMldr.Text=Sprache.tx[60];
								lbl_BisMldr.Text=Sprache.tx[60];
								lbl_VonMldr.Visible=true;
								lbl_BisMldr.Visible=true;
								lbl_VonAusg.Visible=true;
								lbl_BisAusg.Visible=true;
								neVonMldr.Visible=true;
								neBisMldr.Visible=true;
								neVonAusg.Visible=true;
								neBisAusg.Visible=true;
							}
						}

						else
						{
							// Other output types only change the group captions, to
							// tx[149]/tx[150] or, on LED, tx[106].
							if(bmz.BMZtyp!="LED")
							{
								lbl_VonGrp.Text=Sprache.tx[149];
								lbl_BisGrp.Text=Sprache.tx[150];
							}
							else lbl_VonGrp.Text=Sprache.tx[106];
						}
					}
					// Runs for all three Kennungen after the branches above: output type stays
					// disabled for 133, the "von" group always shows, and the "bis" group shows
					// for non-LED.
					if(kenn!=133) gbAusTyp.Enabled=true;
					lbl_VonGrp.Visible=true;
					neVonGrp.Visible=true;
					if(bmz.BMZtyp!="LED")
					{
						lbl_BisGrp.Visible=true;
						neBisGrp.Visible=true;
					}
					break;

				// Störung and the Freigabe Kennungen show no range fields.
				case 17://Störung
					break;
				case 131://Freigabe-Anforderung
					break;
				case 132://Freigabequitung
					break;
			}	
		}

		/// <summary>
		/// Enables the Kennung buttons allowed for an EA type. Type 0 disables every button. EA
		/// types not handled in the switch leave each button's state unchanged.
		/// </summary>
		private void Kennung_button_set(int EAtyp)
		{
			bool brk1  = false;
			BMZ bmz = new BMZ();
			foreach(Control ctr in gbKng.Controls)
			{
				if(ctr.GetType() == typeof(RadioButton))
				{
					RadioButton rb = (RadioButton)ctr;
					int tag = int.Parse(rb.Tag.ToString());
					switch (EAtyp)
					{
						case 0://elemente ausblenden
							rb.Enabled = false;
							break;
						//alle Melder, außer TLS
						case 1://Eingangsmodul
						case 2://Eingang
						case 3://Eingangslinie
						case 4://Sondertaste
						case 9://IDG
							// IDG (9) follows the input rule except that Kennung 5 is disabled and
							// Kennung 131 is enabled.
							if(EAtyp == 9 && (tag==5||tag==131))
							{
								if(tag==5)rb.Enabled = false;
								if(tag==131)rb.Enabled = true;
							}
							else if(tag>=0 && tag<=18) rb.Enabled = true;
							else rb.Enabled = false;
							break;
						//TLS
						case 5:
						case 6:
						case 7:
							// EA types 5–7 allow Kennung 0–3 and 128. On non-LED they also allow
							// 129–133; on LED they add only 130.
							if(bmz.BMZtyp != "LED")
							{
								if((tag>=128 && tag<=133)|| (tag >= 0 && tag <=3))rb.Enabled = true;
								else rb.Enabled = false;
							}
							else
							{
								if(tag == 128 || tag == 130 || (tag >= 0 && tag <= 3))rb.Enabled = true;
								else rb.Enabled = false;
							}
							break;
						// Type 8 allows 128–130 and 133. If a disabled button was checked, 128 is
						// checked instead, but only if 128 comes after that button in
						// gbKng.Controls, because brk1 is set while the loop runs.
						case 8:
							if(tag>=128 && tag<=130 || tag==133)
							{
								rb.Enabled = true;
								if(tag == 128)
								{
									if(brk1)rb.Checked = true; 
								}
							}
							else
							{
								rb.Enabled = false;
								if(rb.Checked) brk1 = true;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Disables output types that do not fit the first selected block's Kennung and checks a
		/// replacement. Example: Kennung 130 disables tag 0 and checks tag 1. Kennung 133 disables
		/// every tag except 0 and checks 0. Without a selected row, selection[0] throws.
		/// </summary>
		private void AusgTyp_button_set()
		{
			BMZ bmz = new BMZ();
			int brk2 = 99;
				
			foreach(Control ctr in gbAusTyp.Controls)
			{
				if(ctr.GetType() == typeof(RadioButton))
				{
					
					RadioButton rb = (RadioButton)ctr;
					int tag = int.Parse(rb.Tag.ToString());

					ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
					AuslEreig ae=(AuslEreig)selection[0].Tag;

					rb.Enabled=true;
					// The LED rule disables every output type except 0 for Kennung 128. On other
					// BMZ types, 128 disables only tag 4.
					if(ae.Kennung ==130 && tag==0 ||
						(ae.Kennung==128 && tag==4) ||
						(ae.Kennung==133 && tag!=0) ||
						(bmz.BMZtyp=="LED" && ae.Kennung == 128 && tag != 0))
					{
						rb.Enabled = false;
						if(ae.Kennung == 130 && tag == 0) brk2 = 1;
						else brk2 = 0;
					}
				}
			}
			// 99 means no button was disabled, so the current choice is kept.
			if(brk2 != 99)
			{
				foreach(Control ctr in gbAusTyp.Controls)
				{
					if(ctr.GetType() == typeof(RadioButton))
					{
						
						RadioButton rb = (RadioButton)ctr;
						int tag = int.Parse(rb.Tag.ToString());
						if(brk2 == tag ) rb.Checked = true;
					}
				}
			}
		}

		/// <summary>
		/// Enables EA-type buttons by BMZ type. F1/F2 allow everything except 9 and 10, LED allows
		/// only 1, 2, 3, 6, 9 and 10, and any other BMZ type disables them all.
		/// </summary>
		private void EATyp_button_set()
		{
			BMZ bmz = new BMZ();
			foreach(Control ctr in gbEATyp.Controls)
			{
				if(ctr.GetType() == typeof(RadioButton))
				{
					RadioButton rb = (RadioButton)ctr;
					int tag = int.Parse(rb.Tag.ToString());
					rb.Enabled = true;
					switch (bmz.BMZtyp)
					{
						case "F1":
						case "F2":
							if(tag == 9 ||tag == 10)rb.Enabled = false;
							else rb.Enabled = true;
							break;
						case "LED":
							switch (tag)
							{
								case 1:
								case 2:
								case 3:
								case 6:
								case 9:
								case 10:
									rb.Enabled = true;
									break;
								default:
									rb.Enabled = false;
									break;
							}
							break;
						default:
							rb.Enabled = false;
							break;
					}
				}
				
			}
		}

		/// <summary>
		/// Shared by every generated radio button. It writes the button's Tag into the matching
		/// field of each selected block and then recomputes field visibility and the enabled
		/// Kennung buttons. It does not check InSelection.
		/// </summary>
		private void cb_CheckedChanged(object sender, EventArgs e)
		{
			BMZ bmz = new BMZ();
			RadioButton cb = (RadioButton)sender;
			// Reset first, so the evaluation below starts from a blank panel.
			EAtyp_unbekannt();
			int typ;
			// An EA-type click first limits the Kennung buttons to the clicked type. The same call
			// repeats per block at the end of the loop.
			if(cb.Parent == gbEATyp)
			{
				typ = int.Parse(cb.Tag.ToString());
				Kennung_button_set(typ);
			}

			ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
			foreach(ListViewItem lvi in selection)
			{
				typ = int.Parse(cb.Tag.ToString());
				AuslEreig ae=(AuslEreig)lvi.Tag;
				// The first else belongs to the inner if, so an output-type click sets the tag
				// only for Kennung 130 or 128 and otherwise forces 0. The following else branches
				// belong to the outer if and test the other group boxes.
				if(cb.Parent == gbAusTyp) if(ae.Kennung == 130 || ae.Kennung == 128) ae.Ausgangstyp=typ;
				else ae.Ausgangstyp = 0;
				
				else if(cb.Parent == gbEATyp) ae.EATyp=typ;
				
				
				else if(cb.Parent == gbKng)
				{
					ae.Kennung=typ;
					AusgTyp_button_set();
				}

				
				else if(cb.Parent == gbVerk) ae.Operator=typ;

				// On LED, output type 4 is disabled again for Kennung 130 after any change.
				if(bmz.BMZtyp == "LED" && ae.Kennung == 130)
				{
					foreach(Control ctr in gbAusTyp.Controls)
					{
						if(ctr.GetType() == typeof(RadioButton))
						{
							RadioButton rb = (RadioButton)ctr;
							int tmp = int.Parse(rb.Tag.ToString());
							if(tmp == 4) ctr.Enabled = false;
						}
					}
				}
					
				// Visibility follows the block's stored EATypcode, not the clicked tag, and
				// kenn_auswerten runs only for non-zero types.
				EAtyp_auswerten((int)ae.EATypcode,ae.Kennung);// Eigenschaftengruppe einblenden
				if((int)ae.EATypcode !=0)
				kenn_auswerten(ae.Kennung,(int)ae.EATypcode, ae.Ausgangstyp);//EA-Typ abhängige Eingabefelder einblenden

				//Verknüpfung nicht bei Eingangstypen + Sondertaste möglich
				if(ae.EATypcode==AuslEreig.EATypCode.Eingangsmodul ||
					ae.EATypcode==AuslEreig.EATypCode.Eingang ||
					ae.EATypcode==AuslEreig.EATypCode.Eingangslinie ||
					ae.EATypcode==AuslEreig.EATypCode.Sondertaste
					)
					gbVerk.Enabled=false;
				else gbVerk.Enabled=true;
				// Runs for each selected block, so with several selected the last block's EA type
				// decides the Kennung buttons.
				Kennung_button_set((int)ae.EATypcode);
			}
			// Only the affected rows are redrawn.
			strgListe.ListRefresh(selection);
		}

		/// <summary>
		/// Removes the selected blocks from project and list, then closes the numbering gap. The
		/// control stays hidden and InSelection is true during the change.
		/// </summary>
		private void tbAddDel_DelClicked()
		{
			Hide();
			InSelection=true;
			ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
			// 300000 means nothing was removed; any real Nummer is lower, and then the renumbering
			// runs.
			int lowest=300000;

			foreach(ListViewItem lvi in selection)
			{
				AuslEreig ae=(AuslEreig)lvi.Tag;
				lowest=Math.Min(lowest,ae.Nummer);
				project.RemoveBlock(ae);
				strgListe.DeleteItem(ae);
			}

			PrgBlock[] pb=project.FilterBy(typeof(AuslEreig));
			if(lowest<300000)
			{
				// Blocks at or above the lowest deleted number are numbered consecutively from it,
				// in the order FilterBy returns them. Example: 1–6, delete 2 and 4; if returned
				// ascending, 3, 5, 6 become 2, 3, 4.
				int i=lowest;
				foreach(PrgBlock p in pb)
				{
					AuslEreig ae=(AuslEreig)p;
					if(ae.Nummer>=lowest) ae.Nummer=i++;
				}
			}
			this.panel1.Visible=strgListe.Count>0;
			Show();
			strgListe.ListRefresh();
			InSelection=false;

		}

		/// <summary>
		/// Asks for a count and inserts that many blocks after the first selected block, or after
		/// the highest number when nothing is selected. Later numbers are shifted to make room.
		/// </summary>
		private void tbAddDel_NewClicked()
		{
			AddObjectForm aof=new AddObjectForm(1);
			aof.Text=Sprache.tx[201];
			BMZ b= new BMZ();
			// The upper limit in the dialog depends on BMZ type. Other types keep the dialog's own
			// limit.
			if(b.BMZtyp=="F1")
			{
				aof.MaxVon=2048;
				aof.MaxBis=2048;
			}
			else if (b.BMZtyp=="F2")
			{
				aof.MaxVon=512;
				aof.MaxBis=512;
			}
			else if(b.BMZtyp=="LED")
			{
				aof.MaxVon=500;
				aof.MaxBis=500;
			}

			if(aof.ShowDialog()==DialogResult.OK)
			{
				Hide();
				InSelection=true;

				PrgBlock[] pb=project.FilterBy(typeof(AuslEreig));

				ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
				// Adds only if the total stays within MaxBis. Example: 498 existing on LED with
				// count 3 gives 501 > 500, so nothing is added, but the list is still sorted and
				// refreshed.
				if(pb.Length+aof.Anzahl<=aof.MaxBis)
				{
					// höchste Nummer suchen oder eine ausgewählte verwenden
					int nummer=0;
					if(selection.Count>0)
					{
						AuslEreig ae=(AuslEreig)selection[0].Tag;
						nummer=ae.Nummer;
					}
					else
					{
						foreach(PrgBlock p in pb)
						{
							AuslEreig ae=(AuslEreig)p;
							nummer=Math.Max(nummer,ae.Nummer);
						}
					}

					// zugehörige Nummern nach vorne verschieben
					foreach(PrgBlock p in pb)
					{
						// Example: 1–5 with 3 selected and count 2: 4 and 5 become 6 and 7, and
						// the new blocks take 4 and 5.
						AuslEreig ae=(AuslEreig)p;
						if(ae.Nummer>nummer) ae.Nummer+=aof.Anzahl;
					}

					// neue Blöcke erzeugen und initialisieren
					ListViewItem lvi=null;


					strgListe.ResetSelection();
					for(int i=1;i<=aof.Anzahl;i++)
					{
						// New blocks take segment, address, EA type and EA number from the device
						// Initialize overload, with BMZ 1. Each is selected, and the first is
						// selected again after focus moves to the list.
						AuslEreig ae=new AuslEreig(nummer+i);
						ae.Segment=segment;
						ae.Adresse=adresse;
						ae.EATyp=eatyp;
						ae.EANummer = eanr;
						ae.BMZ=1;
						project.AddBlock(ae);
						ListViewItem lviNew=strgListe.AddItem(ae);
						if(lvi==null) lvi=lviNew;
						lviNew.Selected=true;

					}

					this.panel1.Visible=strgListe.Count>0;
					strgListe.Focus();
					if(lvi!=null) lvi.Selected=true;
				}
				// Sorts by column 0 ascending so the shifted and new numbers appear in order.
				strgListe.Sort(0,true);
				strgListe.ListRefresh();

				InSelection=false;
				Show();
			}
		}

		/// <summary>
		/// The ValueChanged handlers share one pattern: unless InSelection is set, the new value
		/// goes to every selected block, and then those rows are refreshed.
		/// </summary>
		private void neBMZ_ValueChanged(int newValue)
		{
			if(!InSelection) 
			{
				ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
				foreach(ListViewItem lvi in selection)
				{
					AuslEreig ae=(AuslEreig)lvi.Tag;
					ae.BMZ=newValue;
				}
				strgListe.ListRefresh(selection);
			}

		}

		private void neVonGrp_ValueChanged(int newValue)
		{
			if(!InSelection) 
			{
				ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
				foreach(ListViewItem lvi in selection)
				{
					AuslEreig ae=(AuslEreig)lvi.Tag;
					ae.Gruppe1=newValue;
				}
				strgListe.ListRefresh(selection);
			}
		}
		private void neVonMldr_ValueChanged(int newValue)
		{
			if(!InSelection) 
			{
				ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
				foreach(ListViewItem lvi in selection)
				{
					AuslEreig ae=(AuslEreig)lvi.Tag;
					ae.Melder1=newValue;
				}
				strgListe.ListRefresh(selection);
			}
		}

		private void neVonAusg_ValueChanged(int newValue)
		{
			if(!InSelection) 
			{
				ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
				foreach(ListViewItem lvi in selection)
				{
					AuslEreig ae=(AuslEreig)lvi.Tag;
					ae.Ausg1=newValue;
				}
				strgListe.ListRefresh(selection);
			}
		}

		/// <summary>
		/// For Kennung 128 a "bis" group different from Gruppe1 clears both Melder numbers, because
		/// a Melder range is kept within one group.
		/// </summary>
		private void neBisGrp_ValueChanged(int newValue)
		{
			if(!InSelection) 
			{
				ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
				foreach(ListViewItem lvi in selection)
				{
					AuslEreig ae=(AuslEreig)lvi.Tag;
					if(ae.Kennung==128 && newValue!=ae.Gruppe1)
					{
						ae.Melder1=0;
						neVonMldr.Value=0;
						ae.Melder2=0;
						neBisMldr.Value=0;
					}
					ae.Gruppe2=newValue;
				}
				strgListe.ListRefresh(selection);
			}
		}

		private void neBisMldr_ValueChanged(int newValue)
		{
			if(!InSelection) 
			{
				ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
				foreach(ListViewItem lvi in selection)
				{
					AuslEreig ae=(AuslEreig)lvi.Tag;
					// After storing Melder2, Kennung 128 pulls the "bis" group back to Gruppe1, so
					// the Melder range stays in one group.
					ae.Melder2=newValue;
					if(ae.Kennung==128 && ae.Gruppe2!=ae.Gruppe1)
					{
						ae.Gruppe2=ae.Gruppe1;
						neBisGrp.Value=ae.Gruppe1;
					}
				}
				strgListe.ListRefresh(selection);
			}
		}

		private void neBisAusg_ValueChanged(int newValue)
		{
			if(!InSelection) 
			{
				ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
				foreach(ListViewItem lvi in selection)
				{
					AuslEreig ae=(AuslEreig)lvi.Tag;
					ae.Ausg2 = newValue;
				}
				strgListe.ListRefresh(selection);
			}
		}

		private void neSegment_ValueChanged(int newValue)
		{
			if(!InSelection) 
			{
				ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
				foreach(ListViewItem lvi in selection)
				{
					AuslEreig ae=(AuslEreig)lvi.Tag;
					ae.Segment=newValue;
				}
				strgListe.ListRefresh(selection);
			}

		}

		private void neAdresse_ValueChanged(int newValue)
		{
			if(!InSelection) 
			{
				ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
				foreach(ListViewItem lvi in selection)
				{
					AuslEreig ae=(AuslEreig)lvi.Tag;
					ae.Adresse=newValue;
				}
				strgListe.ListRefresh(selection);
			}

		}

		private void neEANr_ValueChanged(int newValue)
		{
			if(!InSelection) 
			{
				ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
				foreach(ListViewItem lvi in selection)
				{
					AuslEreig ae=(AuslEreig)lvi.Tag;
					ae.EANummer=newValue;
				}
				strgListe.ListRefresh(selection);
			}
		}

		/// <summary>
		/// Leaving "von" group copies it into an unset Gruppe2 (0). Otherwise, Kennung 128 with
		/// differing groups clears the Melder numbers.
		/// </summary>
		private void neVonGrp_Leave(object sender, EventArgs e)
		{
			if(!InSelection) 
			{
				ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
				foreach(ListViewItem lvi in selection)
				{
					AuslEreig ae=(AuslEreig)lvi.Tag;
					if(ae.Gruppe2==0)
					{
						ae.Gruppe2=ae.Gruppe1;
						neBisGrp.Value =ae.Gruppe1;
					}
					else if (ae.Kennung==128 && ae.Gruppe1!=ae.Gruppe2)
					{
						ae.Melder1=0;
						neVonMldr.Value=0;
						ae.Melder2=0;
						neBisMldr.Value=0;
					}
				}
				strgListe.ListRefresh(selection);
			}

		}

		/// <summary>
		/// Leaving "von" Melder copies it into an unset Melder2 and, for Kennung 128, aligns
		/// Gruppe2 with Gruppe1.
		/// </summary>
		private void neVonMldr_Leave(object sender, EventArgs e)
		{
			if(!InSelection) 
			{
				ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
				foreach(ListViewItem lvi in selection)
				{
					AuslEreig ae=(AuslEreig)lvi.Tag;
					if(ae.Melder2==0)
					{
						ae.Melder2=ae.Melder1;
						neBisMldr.Value =ae.Melder1;
					}
					if(ae.Kennung==128 && ae.Gruppe2!=ae.Gruppe1)
					{
						ae.Gruppe2=ae.Gruppe1;
						neBisGrp.Value=ae.Gruppe1;
					}
				}
				strgListe.ListRefresh(selection);
			}

		}
		/// <summary>
		/// Leaving "von" output copies it into an unset Ausg2, so a single output needs only one
		/// entry.
		/// </summary>
		private void neVonAusg_Leave(object sender, EventArgs e)
		{
			if(!InSelection) 
			{
				ListView.SelectedListViewItemCollection selection = strgListe.SelectedItems;
				foreach(ListViewItem lvi in selection)
				{
					AuslEreig ae=(AuslEreig)lvi.Tag;
					if(ae.Ausg2==0)
					{
						ae.Ausg2=ae.Ausg1;
						neBisAusg.Value =ae.Ausg1;
					}
				}
				strgListe.ListRefresh(selection);
			}

		}
	}
}
