/*
 * Fills a Windows Forms panel with the diagnostic data of one module. The caller sets
 * BauGruppenFilter, then calls Initialize with a Project. Initialize asks the project for its
 * Baugruppe_Diag blocks and copies the block whose Nr matches into the software version label and
 * the caption. It also fills three status groups, where bits of ZST, SYS and SCHIRM decide which
 * label is enabled to mark the current state. All visible texts are looked up by index in
 * Sprache.tx. The constructor builds the controls that Initialize later writes to.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Shows the diagnostic data of one module.
	/// </summary>
	public class BaugruppeDiagAnz:BlockEdit
	{
        /// <summary>
        /// The default of -1 matches only a block whose Nr is -1, so BauGruppenFilter has to be set
        /// before Initialize for the panel to show any module data.
        /// </summary>
        private int baugruppenFilter = -1;

        /// <summary>
        /// Docked caption across the top; Initialize sets its Caption from the block's KTYP.
        /// </summary>
        private TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption paneCaption1;
        /// <summary>
        /// Shows the SW string of the matching block; lab_SW beside it is only the heading.
        /// </summary>
        private System.Windows.Forms.Label lab_SW_Anz;
        private System.Windows.Forms.Label lab_SW;
        /// <summary>
        /// Holds four labels for ZST; on each match Initialize enables exactly one of them.
        /// </summary>
        private System.Windows.Forms.GroupBox gBxStatus;
        private System.Windows.Forms.Label lab_Status_Anz4;
        private System.Windows.Forms.Label lab_Status_Anz3;
        private System.Windows.Forms.Label lab_Status_Anz2;
        private System.Windows.Forms.Label lab_Status_Anz1;
        /// <summary>
        /// Holds five labels for SYS: label 1 is OK, and labels 2 to 5 stand for bits 0 to 3.
        /// </summary>
        private System.Windows.Forms.GroupBox gBxSysSt;
        private System.Windows.Forms.Label lab_Status_Intern_Anz5;
        private System.Windows.Forms.Label lab_Status_Intern_Anz4;
        private System.Windows.Forms.Label lab_Status_Intern_Anz3;
        private System.Windows.Forms.Label lab_Status_Intern_Anz2;
        private System.Windows.Forms.Label lab_Status_Intern_Anz1;
        /// <summary>
        /// Holds five labels for SCHIRM: label 1 is OK, and labels 2 to 5 stand for bits 0, 1, 4
        /// and 5.
        /// </summary>
        private System.Windows.Forms.GroupBox gBxStSchirm;
        private System.Windows.Forms.Label lab_Status_Schirm_Anz5;
        private System.Windows.Forms.Label lab_Status_Schirm_Anz4;
        private System.Windows.Forms.Label lab_Status_Schirm_Anz3;
        private System.Windows.Forms.Label lab_Status_Schirm_Anz2;
        private System.Windows.Forms.Label lab_Status_Schirm_Anz1;

        /// <summary>
        /// Keeps the Project passed to the most recent Initialize call.
        /// </summary>
        private Project project = null;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BaugruppeDiagAnz()
		{
			// Creates every label and group box, so the fields Initialize writes to exist before
			// any call to it.
			InitializeComponent();
		}

		/// <summary>
		/// Initialize reads this value, so set it before calling Initialize; changing it afterwards
		/// has no effect until Initialize runs again.
		/// </summary>
		public int  BauGruppenFilter
		{
			get{ return this.baugruppenFilter; }
			set{ this.baugruppenFilter = value; }
		}
		/// <summary>
		/// The components container is disposed only on an explicit dispose, not from a finalizer,
		/// and the base class handles the rest in both cases.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose (disposing);
		}
		
		#region Initialisieren
		/// <summary>
		/// Runs once per refresh of the panel, and the result depends on both p and the current
		/// BauGruppenFilter.
		/// </summary>
		public override void Initialize( Project p )
		{
            // The headings are localized before the block search, so they show translated text
            // even when no block matches or FilterBy returns null.
            lab_SW.Text = Sprache.tx[395];
            // These replace the designer texts Status, Systemstörung and Status Schirm with
            // entries 397, 422 and 401.
            gBxStatus.Text = Sprache.tx[397]; 
            gBxSysSt.Text = Sprache.tx[422]; 
            gBxStSchirm.Text = Sprache.tx[401]; 
            // Stored before the search, so it is kept even when FilterBy returns null or nothing
            // matches.
            this.project = p;
			PrgBlock[] Blocks;
			// FilterBy is called on p directly, so a null p throws NullReferenceException after
			// the headings are already set.
			Blocks = p.FilterBy( typeof( Baugruppe_Diag ) );
			// With a null result, only the headings are filled and every status label keeps its
			// previous text and state.
			if( Blocks != null ){
				Baugruppe_Diag myBlock;
				// An empty array skips the loop, so, as with null, the panel keeps whatever it
				// showed before.
				foreach( PrgBlock block in Blocks ){
					// Each element is cast, so an element of another type throws
					// InvalidCastException and stops the remaining updates.
					myBlock = (Baugruppe_Diag) block;
					// Each matching block overwrites all fields, so if several blocks share the
					// same Nr, the last one in the array is what the panel shows.
					if(myBlock.Nr == this.baugruppenFilter){

                        //Softwareversion
                        lab_SW_Anz.Text = myBlock.SW;

                        //Baugruppe
                        switch (myBlock.KTYP)
                        {
                            // KTYP values 1, 2 and 3 select caption entries 392, 393 and 394.
                            case 1:
                                paneCaption1.Caption =Sprache.tx[392];
                                break;
                            case 2:
                                paneCaption1.Caption = Sprache.tx[393];
                                break;
                            case 3:
                                paneCaption1.Caption = Sprache.tx[394];
                                break;
                            // An unknown KTYP leaves the caption as it was, which may be the
                            // caption of a previously shown module.
                            default:
                                break;
                        }


                        //Status
                        lab_Status_Anz1.Enabled = false;
                        // All four are cleared first, so a label enabled by an earlier call with
                        // different bits does not stay highlighted.
                        lab_Status_Anz2.Enabled = false;
                        lab_Status_Anz3.Enabled  = false;
                        lab_Status_Anz4.Enabled = false;

                        // The texts are set on every match rather than once in the designer, so
                        // they follow the current contents of the Sprache table.
                        lab_Status_Anz1.Text = Sprache.tx[399]; //Ok
                        lab_Status_Anz2.Text = Sprache.tx[123]; //Test
                        lab_Status_Anz3.Text = Sprache.tx[181]; //Demo
                        lab_Status_Anz4.Text =  Sprache.tx[398];//Update

                        // The checks run in priority order Test, Demo, Update, and only the first
                        // match is shown. For example, ZST = 160 (128 + 32) shows only Test. OK is
                        // shown only when bits 5, 7 and 3 are all clear.
                        if ((myBlock.ZST & 32) != 0) //BIT 5 - Test
                            lab_Status_Anz2.Enabled = true;
                        else if ((myBlock.ZST & 128) != 0)//BIT 7 - Demo
                            lab_Status_Anz3.Enabled = true;
                        else if ((myBlock.ZST & 8) != 0)//BIT 3 - Update
                            lab_Status_Anz4.Enabled = true;
                        else
                            lab_Status_Anz1.Enabled = true;
                            


                        //Status Intern
                        lab_Status_Intern_Anz1.Enabled = false;
                        // The labels are reset for the same reason as the status group, since at
                        // most one of them is enabled below.
                        lab_Status_Intern_Anz2.Enabled = false;
                        lab_Status_Intern_Anz3.Enabled = false;
                        lab_Status_Intern_Anz4.Enabled = false;
                        lab_Status_Intern_Anz5.Enabled = false;

                        // The OK text here is entry 36, whereas the status group uses entry 399
                        // for its OK label. The Schirm group below also uses entry 36.
                        lab_Status_Intern_Anz1.Text = Sprache.tx[36]; //Ok
                        lab_Status_Intern_Anz2.Text = Sprache.tx[402]; //Fehler 1
                        lab_Status_Intern_Anz3.Text = Sprache.tx[403]; //Fehler 2
                        lab_Status_Intern_Anz4.Text =  Sprache.tx[404];//Fehler 3
                        lab_Status_Intern_Anz5.Text = Sprache.tx[405];//Fehler 4   


                        // Zero means OK. A nonzero value with none of bits 0 to 3 set, for example
                        // SYS = 16, leaves all five labels disabled.
                        if (myBlock.SYS != 0)
                        {
                            
                            // The lowest set bit wins. For example, SYS = 6 shows only the label
                            // for bit 1.
                            if ((myBlock.SYS & 1) != 0) //BIT 0 - SYS_BIT0
                                lab_Status_Intern_Anz2.Enabled = true;
                            else if ((myBlock.SYS & 2) != 0)//BIT 1 -  SYS_BIT1
                                lab_Status_Intern_Anz3.Enabled = true;
                            else if ((myBlock.SYS & 4) != 0)//BIT 2 - SYS_BIT2
                                lab_Status_Intern_Anz4.Enabled = true;
                            else if ((myBlock.SYS & 8) != 0)//BIT 3 - SYS_BIT3
                                lab_Status_Intern_Anz5.Enabled = true;
                        }
                        else
                            lab_Status_Intern_Anz1.Enabled = true;
                    
                    
                        //Status Schirm
                        lab_Status_Schirm_Anz1.Enabled = false;
                        // The labels are reset so that only the result of this call is
                        // highlighted.
                        lab_Status_Schirm_Anz2.Enabled = false;
                        lab_Status_Schirm_Anz3.Enabled = false;
                        lab_Status_Schirm_Anz4.Enabled = false;
                        lab_Status_Schirm_Anz5.Enabled = false;

                        lab_Status_Schirm_Anz1.Text = Sprache.tx[36]; //Ok
                        // The text joins entry 442 twice with a space and then adds the number, so
                        // labels 2 and 3 differ only in the trailing 1 or 2.
                        lab_Status_Schirm_Anz2.Text = Sprache.tx[442] + " " + Sprache.tx[442] + " 1"; //Überstrom 1
                        lab_Status_Schirm_Anz3.Text = Sprache.tx[442] + " " + Sprache.tx[442] + " 2"; //Überstrom 2
                        // Labels 4 and 5 share entry 444 and differ only by the minus or plus sign
                        // added to it.
                        lab_Status_Schirm_Anz4.Text = Sprache.tx[444] + "-";//Kurzschluss-
                        lab_Status_Schirm_Anz5.Text = Sprache.tx[444] + "+";//Kurzschluss+

                        // The label is chosen from SCHIRM bits 0, 1, 4 and 5, with the first
                        // match winning. If SCHIRM is nonzero and none of those bits is set, all
                        // five labels stay disabled.
                        if (myBlock.SCHIRM != 0)
                        {

                            // For example, SCHIRM = 3 enables only label 2. SCHIRM = 48 (16 + 32)
                            // fails the first two tests and enables only label 4.
                            if ((myBlock.SCHIRM & 1) != 0) //BIT 0 - SCHIRM_BIT0
                                lab_Status_Schirm_Anz2.Enabled = true;
                            else if ((myBlock.SCHIRM & 2) != 0)//BIT 1 -  SCHIRM_BIT1
                                lab_Status_Schirm_Anz3.Enabled = true;
                            else if ((myBlock.SCHIRM & 16) != 0)//BIT 4 - SCHIRM_BIT4
                                lab_Status_Schirm_Anz4.Enabled = true;
                            else if ((myBlock.SCHIRM & 32) != 0)//BIT 5 - SCHIRM_BIT5
                                lab_Status_Schirm_Anz5.Enabled = true;
                        }
                        else
                            lab_Status_Schirm_Anz1.Enabled = true;
                    }
				}
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
            this.lab_SW_Anz = new System.Windows.Forms.Label();
            this.lab_SW = new System.Windows.Forms.Label();
            this.gBxStatus = new System.Windows.Forms.GroupBox();
            this.lab_Status_Anz4 = new System.Windows.Forms.Label();
            this.lab_Status_Anz3 = new System.Windows.Forms.Label();
            this.lab_Status_Anz2 = new System.Windows.Forms.Label();
            this.lab_Status_Anz1 = new System.Windows.Forms.Label();
            this.gBxSysSt = new System.Windows.Forms.GroupBox();
            this.lab_Status_Intern_Anz5 = new System.Windows.Forms.Label();
            this.lab_Status_Intern_Anz4 = new System.Windows.Forms.Label();
            this.lab_Status_Intern_Anz3 = new System.Windows.Forms.Label();
            this.lab_Status_Intern_Anz2 = new System.Windows.Forms.Label();
            this.lab_Status_Intern_Anz1 = new System.Windows.Forms.Label();
            this.gBxStSchirm = new System.Windows.Forms.GroupBox();
            this.lab_Status_Schirm_Anz5 = new System.Windows.Forms.Label();
            this.lab_Status_Schirm_Anz4 = new System.Windows.Forms.Label();
            this.lab_Status_Schirm_Anz3 = new System.Windows.Forms.Label();
            this.lab_Status_Schirm_Anz2 = new System.Windows.Forms.Label();
            this.lab_Status_Schirm_Anz1 = new System.Windows.Forms.Label();
            this.gBxStatus.SuspendLayout();
            this.gBxSysSt.SuspendLayout();
            this.gBxStSchirm.SuspendLayout();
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
            this.paneCaption1.Size = new System.Drawing.Size(752, 24);
            this.paneCaption1.TabIndex = 7;
            // 
            // lab_SW_Anz
            // 
            this.lab_SW_Anz.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.lab_SW_Anz.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_SW_Anz.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_SW_Anz.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_SW_Anz.Location = new System.Drawing.Point(192, 48);
            this.lab_SW_Anz.Name = "lab_SW_Anz";
            this.lab_SW_Anz.Size = new System.Drawing.Size(160, 24);
            this.lab_SW_Anz.TabIndex = 11;
            this.lab_SW_Anz.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lab_SW
            // 
            this.lab_SW.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lab_SW.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_SW.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_SW.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_SW.Location = new System.Drawing.Point(32, 48);
            this.lab_SW.Name = "lab_SW";
            this.lab_SW.Size = new System.Drawing.Size(160, 24);
            this.lab_SW.TabIndex = 10;
            this.lab_SW.Text = " Softwareversion";
            this.lab_SW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gBxStatus
            // 
            this.gBxStatus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gBxStatus.Controls.Add(this.lab_Status_Anz4);
            this.gBxStatus.Controls.Add(this.lab_Status_Anz3);
            this.gBxStatus.Controls.Add(this.lab_Status_Anz2);
            this.gBxStatus.Controls.Add(this.lab_Status_Anz1);
            this.gBxStatus.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.gBxStatus.Location = new System.Drawing.Point(32, 80);
            this.gBxStatus.Name = "gBxStatus";
            this.gBxStatus.Size = new System.Drawing.Size(320, 120);
            this.gBxStatus.TabIndex = 29;
            this.gBxStatus.TabStop = false;
            this.gBxStatus.Text = "Status";
            // 
            // lab_Status_Anz4
            // 
            this.lab_Status_Anz4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.lab_Status_Anz4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Status_Anz4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_Status_Anz4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_Status_Anz4.Location = new System.Drawing.Point(144, 88);
            this.lab_Status_Anz4.Name = "lab_Status_Anz4";
            this.lab_Status_Anz4.Size = new System.Drawing.Size(160, 24);
            this.lab_Status_Anz4.TabIndex = 24;
            this.lab_Status_Anz4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lab_Status_Anz3
            // 
            this.lab_Status_Anz3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(224)), ((System.Byte)(192)));
            this.lab_Status_Anz3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Status_Anz3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_Status_Anz3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_Status_Anz3.Location = new System.Drawing.Point(144, 64);
            this.lab_Status_Anz3.Name = "lab_Status_Anz3";
            this.lab_Status_Anz3.Size = new System.Drawing.Size(160, 24);
            this.lab_Status_Anz3.TabIndex = 23;
            this.lab_Status_Anz3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lab_Status_Anz2
            // 
            this.lab_Status_Anz2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lab_Status_Anz2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Status_Anz2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_Status_Anz2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_Status_Anz2.Location = new System.Drawing.Point(144, 40);
            this.lab_Status_Anz2.Name = "lab_Status_Anz2";
            this.lab_Status_Anz2.Size = new System.Drawing.Size(160, 24);
            this.lab_Status_Anz2.TabIndex = 22;
            this.lab_Status_Anz2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lab_Status_Anz1
            // 
            this.lab_Status_Anz1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lab_Status_Anz1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Status_Anz1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_Status_Anz1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_Status_Anz1.Location = new System.Drawing.Point(144, 16);
            this.lab_Status_Anz1.Name = "lab_Status_Anz1";
            this.lab_Status_Anz1.Size = new System.Drawing.Size(160, 24);
            this.lab_Status_Anz1.TabIndex = 21;
            this.lab_Status_Anz1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gBxSysSt
            // 
            this.gBxSysSt.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gBxSysSt.Controls.Add(this.lab_Status_Intern_Anz5);
            this.gBxSysSt.Controls.Add(this.lab_Status_Intern_Anz4);
            this.gBxSysSt.Controls.Add(this.lab_Status_Intern_Anz3);
            this.gBxSysSt.Controls.Add(this.lab_Status_Intern_Anz2);
            this.gBxSysSt.Controls.Add(this.lab_Status_Intern_Anz1);
            this.gBxSysSt.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.gBxSysSt.Location = new System.Drawing.Point(32, 208);
            this.gBxSysSt.Name = "gBxSysSt";
            this.gBxSysSt.Size = new System.Drawing.Size(320, 144);
            this.gBxSysSt.TabIndex = 30;
            this.gBxSysSt.TabStop = false;
            this.gBxSysSt.Text = "Systemstörung";
            // 
            // lab_Status_Intern_Anz5
            // 
            this.lab_Status_Intern_Anz5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lab_Status_Intern_Anz5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Status_Intern_Anz5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_Status_Intern_Anz5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_Status_Intern_Anz5.Location = new System.Drawing.Point(144, 112);
            this.lab_Status_Intern_Anz5.Name = "lab_Status_Intern_Anz5";
            this.lab_Status_Intern_Anz5.Size = new System.Drawing.Size(160, 24);
            this.lab_Status_Intern_Anz5.TabIndex = 29;
            this.lab_Status_Intern_Anz5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lab_Status_Intern_Anz4
            // 
            this.lab_Status_Intern_Anz4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lab_Status_Intern_Anz4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Status_Intern_Anz4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_Status_Intern_Anz4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_Status_Intern_Anz4.Location = new System.Drawing.Point(144, 88);
            this.lab_Status_Intern_Anz4.Name = "lab_Status_Intern_Anz4";
            this.lab_Status_Intern_Anz4.Size = new System.Drawing.Size(160, 24);
            this.lab_Status_Intern_Anz4.TabIndex = 28;
            this.lab_Status_Intern_Anz4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lab_Status_Intern_Anz3
            // 
            this.lab_Status_Intern_Anz3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lab_Status_Intern_Anz3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Status_Intern_Anz3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_Status_Intern_Anz3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_Status_Intern_Anz3.Location = new System.Drawing.Point(144, 64);
            this.lab_Status_Intern_Anz3.Name = "lab_Status_Intern_Anz3";
            this.lab_Status_Intern_Anz3.Size = new System.Drawing.Size(160, 24);
            this.lab_Status_Intern_Anz3.TabIndex = 27;
            this.lab_Status_Intern_Anz3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lab_Status_Intern_Anz2
            // 
            this.lab_Status_Intern_Anz2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lab_Status_Intern_Anz2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Status_Intern_Anz2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_Status_Intern_Anz2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_Status_Intern_Anz2.Location = new System.Drawing.Point(144, 40);
            this.lab_Status_Intern_Anz2.Name = "lab_Status_Intern_Anz2";
            this.lab_Status_Intern_Anz2.Size = new System.Drawing.Size(160, 24);
            this.lab_Status_Intern_Anz2.TabIndex = 26;
            this.lab_Status_Intern_Anz2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lab_Status_Intern_Anz1
            // 
            this.lab_Status_Intern_Anz1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lab_Status_Intern_Anz1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Status_Intern_Anz1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_Status_Intern_Anz1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_Status_Intern_Anz1.Location = new System.Drawing.Point(144, 16);
            this.lab_Status_Intern_Anz1.Name = "lab_Status_Intern_Anz1";
            this.lab_Status_Intern_Anz1.Size = new System.Drawing.Size(160, 24);
            this.lab_Status_Intern_Anz1.TabIndex = 25;
            this.lab_Status_Intern_Anz1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gBxStSchirm
            // 
            this.gBxStSchirm.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gBxStSchirm.Controls.Add(this.lab_Status_Schirm_Anz5);
            this.gBxStSchirm.Controls.Add(this.lab_Status_Schirm_Anz4);
            this.gBxStSchirm.Controls.Add(this.lab_Status_Schirm_Anz3);
            this.gBxStSchirm.Controls.Add(this.lab_Status_Schirm_Anz2);
            this.gBxStSchirm.Controls.Add(this.lab_Status_Schirm_Anz1);
            this.gBxStSchirm.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.gBxStSchirm.Location = new System.Drawing.Point(32, 360);
            this.gBxStSchirm.Name = "gBxStSchirm";
            this.gBxStSchirm.Size = new System.Drawing.Size(320, 152);
            this.gBxStSchirm.TabIndex = 31;
            this.gBxStSchirm.TabStop = false;
            this.gBxStSchirm.Text = "Status Schirm";
            // 
            // lab_Status_Schirm_Anz5
            // 
            this.lab_Status_Schirm_Anz5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lab_Status_Schirm_Anz5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Status_Schirm_Anz5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_Status_Schirm_Anz5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_Status_Schirm_Anz5.Location = new System.Drawing.Point(144, 116);
            this.lab_Status_Schirm_Anz5.Name = "lab_Status_Schirm_Anz5";
            this.lab_Status_Schirm_Anz5.Size = new System.Drawing.Size(160, 24);
            this.lab_Status_Schirm_Anz5.TabIndex = 33;
            this.lab_Status_Schirm_Anz5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lab_Status_Schirm_Anz4
            // 
            this.lab_Status_Schirm_Anz4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lab_Status_Schirm_Anz4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Status_Schirm_Anz4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_Status_Schirm_Anz4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_Status_Schirm_Anz4.Location = new System.Drawing.Point(144, 92);
            this.lab_Status_Schirm_Anz4.Name = "lab_Status_Schirm_Anz4";
            this.lab_Status_Schirm_Anz4.Size = new System.Drawing.Size(160, 24);
            this.lab_Status_Schirm_Anz4.TabIndex = 32;
            this.lab_Status_Schirm_Anz4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lab_Status_Schirm_Anz3
            // 
            this.lab_Status_Schirm_Anz3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lab_Status_Schirm_Anz3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Status_Schirm_Anz3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_Status_Schirm_Anz3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_Status_Schirm_Anz3.Location = new System.Drawing.Point(144, 68);
            this.lab_Status_Schirm_Anz3.Name = "lab_Status_Schirm_Anz3";
            this.lab_Status_Schirm_Anz3.Size = new System.Drawing.Size(160, 24);
            this.lab_Status_Schirm_Anz3.TabIndex = 31;
            this.lab_Status_Schirm_Anz3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lab_Status_Schirm_Anz2
            // 
            this.lab_Status_Schirm_Anz2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lab_Status_Schirm_Anz2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Status_Schirm_Anz2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_Status_Schirm_Anz2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_Status_Schirm_Anz2.Location = new System.Drawing.Point(144, 44);
            this.lab_Status_Schirm_Anz2.Name = "lab_Status_Schirm_Anz2";
            this.lab_Status_Schirm_Anz2.Size = new System.Drawing.Size(160, 24);
            this.lab_Status_Schirm_Anz2.TabIndex = 30;
            this.lab_Status_Schirm_Anz2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lab_Status_Schirm_Anz1
            // 
            this.lab_Status_Schirm_Anz1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lab_Status_Schirm_Anz1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Status_Schirm_Anz1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lab_Status_Schirm_Anz1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lab_Status_Schirm_Anz1.Location = new System.Drawing.Point(144, 20);
            this.lab_Status_Schirm_Anz1.Name = "lab_Status_Schirm_Anz1";
            this.lab_Status_Schirm_Anz1.Size = new System.Drawing.Size(160, 24);
            this.lab_Status_Schirm_Anz1.TabIndex = 29;
            this.lab_Status_Schirm_Anz1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BaugruppeDiagAnz
            // 
            this.Controls.Add(this.gBxStSchirm);
            this.Controls.Add(this.gBxSysSt);
            this.Controls.Add(this.gBxStatus);
            this.Controls.Add(this.lab_SW_Anz);
            this.Controls.Add(this.lab_SW);
            this.Controls.Add(this.paneCaption1);
            this.Name = "BaugruppeDiagAnz";
            this.Size = new System.Drawing.Size(752, 576);
            this.gBxStatus.ResumeLayout(false);
            this.gBxSysSt.ResumeLayout(false);
            this.gBxStSchirm.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
