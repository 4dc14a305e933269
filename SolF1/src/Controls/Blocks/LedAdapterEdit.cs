/*
 * Builds an editor for one LED adapter. Initialize reads the adapter type from the project's
 * Parameter blocks, creates 64, 40 or no LED objects, marks each as group or freely programmable
 * from the project's AuslEreig entries, and binds them to the left list. Selecting a LED sets the
 * radio buttons to match it. When the selected LED is the second of a pair whose partner is a
 * group LED, the selection also locks the tab control. The radio handlers write the choice back
 * into the selected LED object, and ledtyp and lednrakt carry the current selection into the
 * control editor whenever its tab is shown. Initialize must run before any selection, since the
 * selection handler reads project and leds.
 */
namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	///	Editiert einen Adapter
	/// </summary>
	public class LedAdapterEdit : BlockEdit
	{
		#region Member


		/// <summary>
		/// Adapter address, set by the caller through LedAdapterNr before Initialize; it selects
		/// the parameter entry at index ledadapternr+2 and is matched against AuslEreig.Adresse.
		/// </summary>
		private int	ledadapternr = 0;

		/// <summary>
		/// -1 until Initialize; type 0 has no LEDs, 1 has 64, 2 and 4 have 40, and any other value
		/// leaves the list unbound.
		/// </summary>
		private int adaptertyp = -1;		// Adaptertyp
	
		private TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption paneCaption1;
        private SimpleList ledListe;
		/// <summary>
		/// The LED last selected in the list, or null before any selection.
		/// </summary>
		TELLERIO.SELVEVIK.SolF1.PrgBlocks.LED	LedIntern;

		private System.ComponentModel.IContainer components;
	
		private System.Windows.Forms.TabControl	tcLEDadapt;
		private System.Windows.Forms.TabPage	tpLED;
		private System.Windows.Forms.TabPage	tpSteuer;
		private SteuerungEdit					strgLED;

		private System.Windows.Forms.RadioButton	rbLEDgrup;
		private System.Windows.Forms.RadioButton	rbLEDfrei;

		private Project		project = null;

		/// <summary>
		/// LED objects built by Initialize, LED n at index n-1.
		/// </summary>
		TELLERIO.SELVEVIK.SolF1.PrgBlocks.PrgBlock[]	leds;
		/// <summary>
		/// Code passed to strgLED; it follows the selected LED's Art or the last radio button
		/// clicked.
		/// </summary>
		private TELLERIO.SELVEVIK.SolF1.PrgBlocks.AuslEreig.EATypCode	ledtyp;
		private System.Windows.Forms.PictureBox pbInfo;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lbInfo;

		/// <summary>
		/// Number of the selected LED, passed to strgLED; 0 until a LED is selected.
		/// </summary>
		int lednrakt;

		#endregion Member


		/// <summary>
		///	Konstruktor
		/// </summary>
		public LedAdapterEdit()
		{
			InitializeComponent();
			// Overrides the designer width so the list takes a tenth of the primary screen's
			// working area.
			ledListe.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width / 10;
		}


		#region Properties

		public int LedAdapterNr
		{
			get
			{ 
				return ledadapternr;
			}

			set
			{ 
				ledadapternr = value;
			}
		}

		#endregion Properties



		/// <summary>
		///	Editor soll die in dem Modul enthaltene Information anzeigen.
		/// </summary>
		///	<param name="p"></param>
		public override void Initialize(Project p)
		{
			tpLED.Text		= Sprache.tx[508];
			tpSteuer.Text	= Sprache.tx[47];

			rbLEDgrup.Text	= Sprache.tx[535];
			rbLEDfrei.Text	= Sprache.tx[536];
			lbInfo.Text		= Sprache.inftx[0];

			project = p;

			int anz = 0;

			TELLERIO.SELVEVIK.SolF1.PrgBlocks.PrgBlock[]
					parameter = this.project.FilterBy( typeof( TELLERIO.SELVEVIK.SolF1.PrgBlocks.Parameter));

			foreach( TELLERIO.SELVEVIK.SolF1.PrgBlocks.PrgBlock pb in parameter)
			{
				TELLERIO.SELVEVIK.SolF1.PrgBlocks.Parameter param = (TELLERIO.SELVEVIK.SolF1.PrgBlocks.Parameter) pb;
				// With several Parameter blocks the last one read wins; with none, adaptertyp
				// keeps its previous value, -1 on first use.
				adaptertyp = param.Typen[ledadapternr+2].Value;
			}

			// ein Adapter mit einer LED
			if( adaptertyp == 0)
			{
				anz = 0;
				this.paneCaption1.Caption	= Sprache.tx[508] + " " + ledadapternr +
					"  ("+ Sprache.tx[266] + ")"; 
				// Type 0 has no LEDs to edit, so the whole tab control is disabled.
				this.tcLEDadapt.Enabled		= false;
			}

			// ein Adapter mit 64 LEDs
			else if( adaptertyp == 1)
			{
				anz = 64;
				this.paneCaption1.Caption	= Sprache.tx[508] + " " + ledadapternr +
					"  (" + Sprache.tx[509] + ")";
				this.tcLEDadapt.Enabled		= true;
			}

			// ein Adapter mit 40 LEDs
			else if( adaptertyp == 2 || adaptertyp == 4)
			{
                anz = 40;
				this.paneCaption1.Caption	= Sprache.tx[508] + " " + ledadapternr +
					"  (" + Sprache.tx[510] + ")";
				this.tcLEDadapt.Enabled		= true;
			}

			// The same LED objects end up in leds and in the bound list, so a LED reached through
			// a list item's Tag is the entry in leds.
			System.Collections.ArrayList	newList = new System.Collections.ArrayList();
            
			// Info
			TELLERIO.SELVEVIK.SolF1.PrgBlocks.PrgBlock[]
					ausler = project.FilterBy( typeof( TELLERIO.SELVEVIK.SolF1.PrgBlocks.AuslEreig));


			// Abbildung des LED-Indikatormoduls
			for( int i = 1; i <= anz; ++i)
			{
				TELLERIO.SELVEVIK.SolF1.PrgBlocks.LED led = new TELLERIO.SELVEVIK.SolF1.PrgBlocks.LED();

				// LED numbers are 1-based; leds holds LED n at index n-1, which the pair
				// lookups in ledListe_SelectionAltered rely on.
				led.Nr		= i;
		
				foreach ( TELLERIO.SELVEVIK.SolF1.PrgBlocks.PrgBlock pb in ausler)
				{
					TELLERIO.SELVEVIK.SolF1.PrgBlocks.AuslEreig	ae = (TELLERIO.SELVEVIK.SolF1.PrgBlocks.AuslEreig)pb;

					// Only events on this adapter with this LED number count; the first one of
					// LEDgrup or LED type decides, and a LED with no match keeps the Art given by
					// its constructor.
					if( ae.Adresse == ledadapternr && ae.EANummer == i)
					{
                        if (ae.EATyp == (int)TELLERIO.SELVEVIK.SolF1.PrgBlocks.AuslEreig.EATypCode.LEDgrup)
                        {
                            led.Art = 0;
                            break;
                        }
                        else if (ae.EATyp == (int)TELLERIO.SELVEVIK.SolF1.PrgBlocks.AuslEreig.EATypCode.LED)
                        {
                            led.Art = 1;
                            break;
                        }
                    }
                   
				}

			    newList.Add( led);
			}

			leds = (TELLERIO.SELVEVIK.SolF1.PrgBlocks.PrgBlock[]) newList.ToArray( typeof( TELLERIO.SELVEVIK.SolF1.PrgBlocks.PrgBlock));

			// Type 1 lists get yellow icons and types 2 and 4 red ones; for any other type the
			// list is not bound.
			if ( adaptertyp == 1)
				ledListe.Bind(Sprache.tx[408], "Info",
						(object[]) newList.ToArray( typeof( TELLERIO.SELVEVIK.SolF1.PrgBlocks.PrgBlock)),
							SimpleList.ImageIndex.LEDgelb);
			else if ( adaptertyp == 2 || adaptertyp == 4)
				ledListe.Bind(Sprache.tx[408], "Info",
					(object[]) newList.ToArray( typeof( TELLERIO.SELVEVIK.SolF1.PrgBlocks.PrgBlock)),
						SimpleList.ImageIndex.LEDrot);
		}


		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if( disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LedAdapterEdit));
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.ledListe = new SimpleList();
			this.tcLEDadapt = new System.Windows.Forms.TabControl();
			this.tpLED = new System.Windows.Forms.TabPage();
			this.lbInfo = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.rbLEDfrei = new System.Windows.Forms.RadioButton();
			this.rbLEDgrup = new System.Windows.Forms.RadioButton();
			this.tpSteuer = new System.Windows.Forms.TabPage();
			this.strgLED = new SteuerungEdit();
			this.pbInfo = new System.Windows.Forms.PictureBox();
			this.tcLEDadapt.SuspendLayout();
			this.tpLED.SuspendLayout();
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
			this.paneCaption1.TabIndex = 1;
			// 
			// ledListe
			// 
			this.ledListe.Dock = System.Windows.Forms.DockStyle.Left;
			// 
			// ledListe.DockPadding
			// 
			this.ledListe.DockPadding.Right = 20;
			this.ledListe.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ledListe.Location = new System.Drawing.Point(0, 24);
			this.ledListe.MultiSelect = false;
			this.ledListe.Name = "ledListe";
			this.ledListe.Size = new System.Drawing.Size(104, 504);
			this.ledListe.TabIndex = 2;
			this.ledListe.SelectionAltered += new SimpleList.SelectionAlteredEventHandler(this.ledListe_SelectionAltered);
			// 
			// tcLEDadapt
			// 
			this.tcLEDadapt.Controls.Add(this.tpLED);
			this.tcLEDadapt.Controls.Add(this.tpSteuer);
			this.tcLEDadapt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcLEDadapt.Location = new System.Drawing.Point(104, 24);
			this.tcLEDadapt.Name = "tcLEDadapt";
			this.tcLEDadapt.SelectedIndex = 0;
			this.tcLEDadapt.Size = new System.Drawing.Size(528, 504);
			this.tcLEDadapt.TabIndex = 4;
			this.tcLEDadapt.SelectedIndexChanged += new System.EventHandler(this.tcLEDadapt_SelectedIndexChanged);
			// 
			// tpLED
			// 
			this.tpLED.Controls.Add(this.lbInfo);
			this.tpLED.Controls.Add(this.pictureBox1);
			this.tpLED.Controls.Add(this.rbLEDfrei);
			this.tpLED.Controls.Add(this.rbLEDgrup);
			this.tpLED.Location = new System.Drawing.Point(4, 22);
			this.tpLED.Name = "tpLED";
			this.tpLED.Size = new System.Drawing.Size(520, 478);
			this.tpLED.TabIndex = 0;
			this.tpLED.Text = "LED";
			// 
			// lbInfo
			// 
			this.lbInfo.BackColor = System.Drawing.Color.White;
			this.lbInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbInfo.Cursor = System.Windows.Forms.Cursors.Default;
			this.lbInfo.Image = ((System.Drawing.Image)(resources.GetObject("lbInfo.Image")));
			this.lbInfo.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.lbInfo.Location = new System.Drawing.Point(232, 32);
			this.lbInfo.Name = "lbInfo";
			this.lbInfo.Size = new System.Drawing.Size(176, 104);
			this.lbInfo.TabIndex = 7;
			this.lbInfo.Text = "Info";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(208, 32);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(24, 24);
			this.pictureBox1.TabIndex = 6;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
			this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
			// 
			// rbLEDfrei
			// 
			this.rbLEDfrei.Location = new System.Drawing.Point(24, 64);
			this.rbLEDfrei.Name = "rbLEDfrei";
			this.rbLEDfrei.Size = new System.Drawing.Size(168, 32);
			this.rbLEDfrei.TabIndex = 1;
			this.rbLEDfrei.Text = "frei programmierbare LED";
			this.rbLEDfrei.Click += new System.EventHandler(this.rbLEDfrei_Click);
			// 
			// rbLEDgrup
			// 
			this.rbLEDgrup.Location = new System.Drawing.Point(24, 32);
			this.rbLEDgrup.Name = "rbLEDgrup";
			this.rbLEDgrup.Size = new System.Drawing.Size(160, 24);
			this.rbLEDgrup.TabIndex = 0;
			this.rbLEDgrup.Text = "Gruppen LED";
			this.rbLEDgrup.Click += new System.EventHandler(this.rbLEDgrup_Click);
			// 
			// tpSteuer
			// 
			this.tpSteuer.Controls.Add(this.strgLED);
			this.tpSteuer.Location = new System.Drawing.Point(4, 22);
			this.tpSteuer.Name = "tpSteuer";
			this.tpSteuer.Size = new System.Drawing.Size(520, 478);
			this.tpSteuer.TabIndex = 1;
			this.tpSteuer.Text = "Steuerung";
			// 
			// strgLED
			// 
			this.strgLED.Dock = System.Windows.Forms.DockStyle.Fill;
			this.strgLED.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.strgLED.Location = new System.Drawing.Point(0, 0);
			this.strgLED.Name = "strgLED";
			this.strgLED.Size = new System.Drawing.Size(520, 478);
			this.strgLED.TabIndex = 4;
			// 
			// pbInfo
			// 
			this.pbInfo.Location = new System.Drawing.Point(0, 0);
			this.pbInfo.Name = "pbInfo";
			this.pbInfo.TabIndex = 0;
			this.pbInfo.TabStop = false;
			// 
			// LedAdapterEdit
			// 
			this.Controls.Add(this.tcLEDadapt);
			this.Controls.Add(this.ledListe);
			this.Controls.Add(this.paneCaption1);
			this.Name = "LedAdapterEdit";
			this.Size = new System.Drawing.Size(632, 528);
			this.tcLEDadapt.ResumeLayout(false);
			this.tpLED.ResumeLayout(false);
			this.tpSteuer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		private void ledListe_SelectionAltered( System.Windows.Forms.ListView.SelectedListViewItemCollection selection)
		{
			if (selection.Count > 0)
			{
				TELLERIO.SELVEVIK.SolF1.PrgBlocks.LED led = (TELLERIO.SELVEVIK.SolF1.PrgBlocks.LED) selection[0].Tag;
				TELLERIO.SELVEVIK.SolF1.PrgBlocks.LED nled;

				// The radio button handlers write Art into this same object, which is also the
				// entry in leds.
				LedIntern = led;
				lednrakt = led.Nr;

				TELLERIO.SELVEVIK.SolF1.PrgBlocks.PrgBlock[]
					ausler = project.FilterBy( typeof( TELLERIO.SELVEVIK.SolF1.PrgBlocks.AuslEreig));

				bool	isdual = false;

				// LED im ungeraden Achterblock, dann teilen sich gleiche Elemente
				if (adaptertyp == 1)
				{
					// The 64 LEDs form blocks of eight, and each LED in an odd block pairs with
					// the LED eight below it; LED 12 gives divled 1 and checks leds[3], which is
					// LED 4.
					int divled = (led.Nr-1) / 8;

					if( divled % 2 != 0)
					{
						nled = (TELLERIO.SELVEVIK.SolF1.PrgBlocks.LED)leds[led.Nr-9];

						if( nled.Art == 0)
						{
							// wird als allen ausgewählt für gleiche Elemente
							isdual = true;
						}
					}
				}
				else if (adaptertyp == 2 || adaptertyp == 4)
				{
					// On 40-LED adapters each even LED pairs with the odd LED before it; LED 6
					// checks leds[4], which is LED 5.
					if( led.Nr % 2 == 0)
					{
						nled = (TELLERIO.SELVEVIK.SolF1.PrgBlocks.LED)leds[led.Nr-2];
						if( nled.Art == 0)
						{
							// wird als allen ausgewählt für gleiche Elemente
							isdual = true;
						}
					}
				}

				// If Art is neither 0 nor 1, the radio buttons and ledtyp keep their previous
				// state.
				if( led.Art == 0)
				{
					rbLEDgrup.Checked	= true;
					ledtyp = TELLERIO.SELVEVIK.SolF1.PrgBlocks.AuslEreig.EATypCode.LEDgrup;
				}
				else if( led.Art == 1)
				{
					rbLEDfrei.Checked	= true;
					ledtyp = TELLERIO.SELVEVIK.SolF1.PrgBlocks.AuslEreig.EATypCode.LED;
				}

					// When the partner is a group LED, this LED cannot be set to free, so the view
					// returns to the LED tab and the whole tab control is locked.
					if( isdual == true)
					{
						rbLEDfrei.Enabled	= false;

						// selektierte zu Gruppen LED	
						if( tcLEDadapt.SelectedTab == tpSteuer)
							tcLEDadapt.SelectedTab = tpLED;

						tcLEDadapt.Enabled		= false;
					}
					else
					{
						rbLEDfrei.Enabled	= true;
						tcLEDadapt.Enabled	= true;
						tpSteuer.Show();
					}

				// The control editor is refreshed here only while its tab is open; otherwise
				// tcLEDadapt_SelectedIndexChanged does it when the tab is opened.
				if( tcLEDadapt.SelectedTab == tpSteuer)
					strgLED.Initialize(project, ledtyp, 0, ledadapternr, lednrakt, 0xff);
			}
		}

		/// <summary>
		/// Marks the selected LED as a group LED; because that object is also in leds, pair checks
		/// on later selections see the change.
		/// </summary>
		private void rbLEDgrup_Click(object sender, System.EventArgs e)
		{
			// Before any LED has been selected LedIntern is still null, and there is no LED to set.
			rbLEDgrup.Checked = true;
			ledtyp = TELLERIO.SELVEVIK.SolF1.PrgBlocks.AuslEreig.EATypCode.LEDgrup;

			if (LedIntern != null)
				LedIntern.Art	= 0;
		}

		/// <summary>
		/// Counterpart of rbLEDgrup_Click, marking the selected LED as freely programmable.
		/// </summary>
		private void rbLEDfrei_Click(object sender, System.EventArgs e)
		{
			rbLEDfrei.Checked = true;
			ledtyp = TELLERIO.SELVEVIK.SolF1.PrgBlocks.AuslEreig.EATypCode.LED;
			if (LedIntern != null)
				LedIntern.Art	= 1;
		}

		private void tcLEDadapt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Uses the ledtyp and lednrakt left by the last selection or radio click; before any
			// selection lednrakt is 0.
			if (tcLEDadapt.SelectedTab == tpSteuer)
				strgLED.Initialize(project, ledtyp, 0, ledadapternr, lednrakt, 0xff);
		}

		/// <summary>
		/// Hovering over the small picture shows the info text, and leaving it hides the text
		/// again.
		/// </summary>
		private void pictureBox1_MouseEnter(object sender, System.EventArgs e)
		{
			lbInfo.Visible = true;
		}

		private void pictureBox1_MouseLeave(object sender, System.EventArgs e)
		{
			lbInfo.Visible = false;
		}
	}
}
