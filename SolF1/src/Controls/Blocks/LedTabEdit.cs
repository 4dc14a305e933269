/*
 * Builds the editor for the LED tableau. Initialize shows the software version from the project,
 * falling back to the single LED_Tableau block, and lists the types of the single Parameter block
 * after giving each a display name. Choosing a list entry replaces the right panel with a
 * ParamEdit for that type, and leaving the version box writes its text back to the project.
 */
namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using TELLERIO.SELVEVIK.SolF1.Controls.Panes;
	using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

	/// <summary>
	///	editiert das LED-Tableau
	/// </summary>
	public class LedTabEdit : BlockEdit
	{
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.TextBox text_SW;
		private TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption paneCaption1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Panel paramPanel;
		private SimpleList paramList;
		private LED_Tableau			ledTableau = null;
		private Project				project = null;

		private System.ComponentModel.Container components = null;


		/// <summary>
		///	Standardkonstruktor
		/// </summary>
		public LedTabEdit()
		{
			InitializeComponent();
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




		/// <summary>
		///	Editor soll die in dem Modul enthaltene Information anzeigen.
		/// </summary>
		///	<param name="p"></param>
		public override void Initialize(Project p)
		{
			this.groupBox3.Text			= Sprache.tx[102];
			this.groupBox7.Text		= Sprache.tx[395];
			this.paneCaption1.Caption = Sprache.tx[412];

			project = p;

			TELLERIO.SELVEVIK.SolF1.PrgBlocks.PrgBlock[]
				blocks = p.FilterBy( typeof( TELLERIO.SELVEVIK.SolF1.PrgBlocks.LED_Tableau));

			// The tableau is used only when exactly one exists; otherwise ledTableau stays null
			// and the version box keeps its text.
			if( blocks != null && blocks.Length == 1)		// LED_Tableau ist einmalig
			{
				this.ledTableau = (TELLERIO.SELVEVIK.SolF1.PrgBlocks.LED_Tableau) blocks[0];
				// A non-empty project version takes priority over the one stored in the tableau
				// block.
				if(p.SW != "") this.text_SW.Text = p.SW;
				else this.text_SW.Text = this.ledTableau.SW;
			}

			blocks = p.FilterBy( typeof( TELLERIO.SELVEVIK.SolF1.PrgBlocks.Parameter));

			if( blocks != null && blocks.Length == 1)
			{
				TELLERIO.SELVEVIK.SolF1.PrgBlocks.Parameter pa = 
					(TELLERIO.SELVEVIK.SolF1.PrgBlocks.Parameter) blocks[0];
				// Names are stored on the ParamTyp objects themselves, overwriting any earlier
				// name.
				foreach( TELLERIO.SELVEVIK.SolF1.PrgBlocks.ParamTyp param in pa.Typen)
				{
					param.Name = Sprache.tx[param.Textindex];
					// Types 4 to 7 share one text and get a suffix from 1 to 4, so Nummer 5
					// becomes the text plus " 2".
					if(param.Nummer >= 4 && param.Nummer <= 7)	param.Name = param.Name + " " + (param.Nummer - 3).ToString();

				}
				// The list shows each type's Name property.
				paramList.Bind( "#BMZ", "Name", pa.Typen, 
					SimpleList.ImageIndex.SchraubSchl);
			}
		}



		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		///	Erforderliche Methode für die Designerunterstützung.
		///	Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.text_SW = new System.Windows.Forms.TextBox();
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.paramPanel = new System.Windows.Forms.Panel();
			this.paramList = new SimpleList();
			this.groupBox7.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.text_SW);
			this.groupBox7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox7.Location = new System.Drawing.Point(40, 48);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(328, 48);
			this.groupBox7.TabIndex = 31;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Softwareversion";
			// 
			// text_SW
			// 
			this.text_SW.Location = new System.Drawing.Point(128, 17);
			this.text_SW.Name = "text_SW";
			this.text_SW.Size = new System.Drawing.Size(184, 21);
			this.text_SW.TabIndex = 0;
			this.text_SW.Text = "";
			this.text_SW.Leave += new System.EventHandler(this.text_SW_Leave);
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
			this.paneCaption1.Size = new System.Drawing.Size(744, 24);
			this.paneCaption1.TabIndex = 32;
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(100, 100);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.TabIndex = 0;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.paramPanel);
			this.groupBox3.Controls.Add(this.paramList);
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox3.Location = new System.Drawing.Point(40, 112);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(440, 344);
			this.groupBox3.TabIndex = 35;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Parameter";
			// 
			// paramPanel
			// 
			this.paramPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paramPanel.DockPadding.All = 4;
			this.paramPanel.Location = new System.Drawing.Point(232, 17);
			this.paramPanel.Name = "paramPanel";
			this.paramPanel.Size = new System.Drawing.Size(205, 324);
			this.paramPanel.TabIndex = 13;
			// 
			// paramList
			// 
			this.paramList.Dock = System.Windows.Forms.DockStyle.Left;
			this.paramList.DockPadding.All = 4;
			this.paramList.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.paramList.Location = new System.Drawing.Point(3, 17);
			this.paramList.MultiSelect = false;
			this.paramList.Name = "paramList";
			this.paramList.Size = new System.Drawing.Size(229, 324);
			this.paramList.TabIndex = 12;
			this.paramList.SelectionAltered += new SimpleList.SelectionAlteredEventHandler(this.paramList_SelectionAltered);
			// 
			// LedTabEdit
			// 
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.paneCaption1);
			this.Controls.Add(this.groupBox7);
			this.Name = "LedTabEdit";
			this.Size = new System.Drawing.Size(744, 526);
			this.groupBox7.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion




		private void paramList_SelectionAltered( System.Windows.Forms.ListView.SelectedListViewItemCollection selection)
		{
			TELLERIO.SELVEVIK.SolF1.PrgBlocks.ParamTyp param = null;

			// Any failure reading the first selected item or casting its Tag is shown in a message
			// box and leaves param null, so the panel stays as it is.
			try
			{
				ListViewItem item = selection[0];
				param = (TELLERIO.SELVEVIK.SolF1.PrgBlocks.ParamTyp) item.Tag;
			}
			catch( Exception ex)
			{
				MessageBox.Show( ex.Message);
			}

			if( param != null) 
			{
				// Only one ParamEdit is shown at a time; the previous one is disposed first.
				if (paramPanel.Controls.Count > 0)
					paramPanel.Controls[0].Dispose();
				paramPanel.Controls.Clear();

				ParamEdit pe = new ParamEdit();

				// Initializing is true while the editor loads the parameter and is cleared only
				// after the editor has been added and docked.
				pe.Initializing	= true;
				pe.Initialize( param);
				paramPanel.Controls.Add( pe);
				pe.Dock			= DockStyle.Fill;
				pe.Initializing	= false;
			}
		}

		/// <summary>
		/// The project's version is updated when focus leaves the box, not on each keystroke.
		/// </summary>
		private void text_SW_Leave(object sender, System.EventArgs e)
		{
			project.SW = this.text_SW.Text;
		}
	}
}
