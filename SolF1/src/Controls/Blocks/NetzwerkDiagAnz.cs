/*
 * Shows a project's Netzwerk_Diag blocks in a list under a caption bar, beside two group boxes
 * that each hold three disabled status labels. Initialize discards all existing child controls and
 * rebuilds them, applies the translated texts, and then binds the list to the project's blocks.
 * InitializeTexte has to run after InitializeComponent.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Read-only view that lists the Netzwerk_Diag blocks of a project.
	/// </summary>
	public class NetzwerkDiagAnz : BlockEdit
	{
		private PaneCaption paneCaption1;
		private SimpleList netListe;
		private GroupBox gB_Arc2;
		private Label label23;
		private Label label24;
		private Label label25;
		private GroupBox gB_Arc1;
		private Label label12;
		private Label label11;
		private Label label10;

		private Container components = null;
	
		public NetzwerkDiagAnz()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Disposes and rebuilds all controls so that repeated Initialize calls don't stack
		/// duplicates. The texts must be set after InitializeComponent, or the designer defaults
		/// overwrite them.
		/// </summary>
		public override void Initialize(Project p)
		{
			// Runs from the end because disposing a control removes it from Controls, which would
			// shift the indices of a forward loop.
			for (int i = Controls.Count - 1; i >= 0; i--) Controls[i].Dispose();
			Controls.Clear();
			InitializeComponent();
			InitializeTexte();
	
			// Stored before Bind because the list's rows come from project.FilterBy on this field.
			project = p;
			// Header texts and property names are paired by position, so both arrays must keep the
			// same order and length.
			netListe.Bind(new string[]{	Sprache.tx[106],
										  Sprache.tx[354],
										  Sprache.tx[140],
										  Sprache.tx[353],	
										  Sprache.tx[69],
										  Sprache.tx[124],
										  Sprache.tx[222]},
									new string[]{	"Nummer",
													"Dev_Typ",
													"BMZ",
													"Offset",
													"Verz",
													"Alarme",
													"Voralarme"}, project.FilterBy(typeof(Netzwerk_Diag)), SimpleList.ImageIndex.FAT);
			// Set after Bind, so it overrides the designer width of 336 with half the width of the
			// primary screen's working area.
			this.netListe.Width = Screen.PrimaryScreen.WorkingArea.Width/2;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.netListe = new SimpleList();
			this.gB_Arc2 = new System.Windows.Forms.GroupBox();
			this.label23 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.gB_Arc1 = new System.Windows.Forms.GroupBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.gB_Arc2.SuspendLayout();
			this.gB_Arc1.SuspendLayout();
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
			this.paneCaption1.Size = new System.Drawing.Size(760, 24);
			this.paneCaption1.TabIndex = 8;
			// 
			// netListe
			// 
			this.netListe.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.netListe.Location = new System.Drawing.Point(0, 24);
			this.netListe.MultiSelect = false;
			this.netListe.Name = "netListe";
			this.netListe.Size = new System.Drawing.Size(336, 496);
			this.netListe.TabIndex = 9;
			// 
			// gB_Arc2
			// 
			this.gB_Arc2.Controls.Add(this.label23);
			this.gB_Arc2.Controls.Add(this.label24);
			this.gB_Arc2.Controls.Add(this.label25);
			this.gB_Arc2.Location = new System.Drawing.Point(192, 544);
			this.gB_Arc2.Name = "gB_Arc2";
			this.gB_Arc2.Size = new System.Drawing.Size(168, 96);
			this.gB_Arc2.TabIndex = 17;
			this.gB_Arc2.TabStop = false;
			this.gB_Arc2.Text = "Arcnet Karte 2";
			// 
			// label23
			// 
			this.label23.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label23.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label23.Enabled = false;
			this.label23.Location = new System.Drawing.Point(8, 64);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(136, 16);
			this.label23.TabIndex = 18;
			this.label23.Text = "ID fehlt";
			// 
			// label24
			// 
			this.label24.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label24.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label24.Enabled = false;
			this.label24.Location = new System.Drawing.Point(8, 48);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(136, 16);
			this.label24.TabIndex = 17;
			this.label24.Text = "ID neu";
			// 
			// label25
			// 
			this.label25.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label25.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label25.Enabled = false;
			this.label25.Location = new System.Drawing.Point(8, 32);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(136, 16);
			this.label25.TabIndex = 16;
			this.label25.Text = "Störung";
			// 
			// gB_Arc1
			// 
			this.gB_Arc1.Controls.Add(this.label12);
			this.gB_Arc1.Controls.Add(this.label11);
			this.gB_Arc1.Controls.Add(this.label10);
			this.gB_Arc1.Location = new System.Drawing.Point(16, 544);
			this.gB_Arc1.Name = "gB_Arc1";
			this.gB_Arc1.Size = new System.Drawing.Size(168, 96);
			this.gB_Arc1.TabIndex = 18;
			this.gB_Arc1.TabStop = false;
			this.gB_Arc1.Text = "Arcnet Karte 1";
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label12.Enabled = false;
			this.label12.Location = new System.Drawing.Point(8, 64);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(136, 16);
			this.label12.TabIndex = 18;
			this.label12.Text = "ID fehlt";
			// 
			// label11
			// 
			this.label11.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label11.Enabled = false;
			this.label11.Location = new System.Drawing.Point(8, 48);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(136, 16);
			this.label11.TabIndex = 17;
			this.label11.Text = "ID neu";
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label10.Enabled = false;
			this.label10.Location = new System.Drawing.Point(8, 32);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(136, 16);
			this.label10.TabIndex = 16;
			this.label10.Text = "Störung";
			// 
			// NetzwerkDiagAnz
			// 
			this.Controls.Add(this.gB_Arc1);
			this.Controls.Add(this.gB_Arc2);
			this.Controls.Add(this.netListe);
			this.Controls.Add(this.paneCaption1);
			this.Name = "NetzwerkDiagAnz";
			this.Size = new System.Drawing.Size(760, 680);
			this.gB_Arc2.ResumeLayout(false);
			this.gB_Arc1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Stays null until Initialize runs.
		/// </summary>
		Project project = null;
		private void InitializeTexte()
		{
			this.paneCaption1.Caption = Sprache.tx[357];

			// The card number is appended to a translated prefix. Both cards share the same three
			// status texts.
			gB_Arc1.Text = Sprache.tx[471] + "1";
			gB_Arc2.Text = Sprache.tx[471] + "2";
			// The labels pair up by position, not by number: 10 and 25 are the top rows at y 32,
			// 11 and 24 sit at y 48, and 12 and 23 at y 64, so each text goes to one label in each
			// box.
			label10.Text = Sprache.tx[123];
			label25.Text = Sprache.tx[123];
			label11.Text = Sprache.tx[472];
			label24.Text = Sprache.tx[472];
			label12.Text = Sprache.tx[473];
			label23.Text = Sprache.tx[473];
		}
	}
}
