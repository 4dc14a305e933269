using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Read-only view that lists the FAT_Diag blocks (fire brigade devices) of a project.
	/// </summary>
	public class FatDiagAnz : BlockEdit
	{
		private PaneCaption paneCaption1;
		private SimpleList fatListe;

		private Container components = null;

		public FatDiagAnz()
		{
			InitializeComponent();
		}

		public override void Initialize(Project p)
		{
			this.paneCaption1.Caption = Sprache.tx[465];
			// Header texts and property names are paired by position, so both arrays must keep the
			// same order and length.
			fatListe.Bind(new string[]{	Sprache.tx[106],
										  Sprache.tx[354],
										  Sprache.tx[395],
										  Sprache.tx[397],
										  "Kanal",
										  "FAT",
										  "FBF"},
									new string[]{	"Nummer",
													"DevTyp",
													"SW_Vers",
													"FAT_Status",
													"Kanal",
													"FAT_Zst",
													"FBF_Zst"}, p.FilterBy(typeof(FAT_Diag)), SimpleList.ImageIndex.FAT);
			// Set after Bind, so it overrides the designer width with half the width of the
			// primary screen's working area.
			this.fatListe.Width = Screen.PrimaryScreen.WorkingArea.Width/2;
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
			this.fatListe = new SimpleList();
			this.SuspendLayout();
			// 
			// paneCaption1
			// 
			this.paneCaption1.Active = false;
			this.paneCaption1.AllowActive = false;
			this.paneCaption1.AntiAlias = false;
			this.paneCaption1.Caption = "Feuerwehrmelder";
			this.paneCaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.paneCaption1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.paneCaption1.Location = new System.Drawing.Point(0, 0);
			this.paneCaption1.Name = "paneCaption1";
			this.paneCaption1.Size = new System.Drawing.Size(760, 24);
			this.paneCaption1.TabIndex = 8;
			// 
			// fatListe
			// 
			this.fatListe.Dock = System.Windows.Forms.DockStyle.Left;
			this.fatListe.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.fatListe.Location = new System.Drawing.Point(0, 24);
			this.fatListe.MultiSelect = false;
			this.fatListe.Name = "fatListe";
			this.fatListe.Size = new System.Drawing.Size(336, 496);
			this.fatListe.TabIndex = 9;
			// 
			// FatDiagAnz
			// 
			this.Controls.Add(this.fatListe);
			this.Controls.Add(this.paneCaption1);
			this.Name = "FatDiagAnz";
			this.Size = new System.Drawing.Size(760, 520);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
