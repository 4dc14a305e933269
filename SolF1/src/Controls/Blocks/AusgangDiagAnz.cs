/*
 * Shows a caption pane and, docked to its left, a multi-select list of the project's Ausgang_Diag
 * blocks. The list stays empty until Initialize receives a Project.
 */
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Summary description for Ausgang_Diag.
	/// </summary>
	public class AusgangDiagAnz : BlockEdit
	{
		private TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption paneCaption1;
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SimpleList ausgangListe;
		private System.ComponentModel.Container components = null;
		private Project project=null;

		public AusgangDiagAnz()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
			// This runs after InitializeComponent so that it replaces the designer width of 120.
			// On a 1280-wide working area the list becomes 640 wide.
			ausgangListe.Width=Screen.PrimaryScreen.WorkingArea.Width/2;

		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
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

		public override void Initialize(Project p)
		{
			paneCaption1.Caption=Sprache.tx[81];
			project = p;
			// headCaption and headText pair up by position, so the two arrays must keep the same
			// order and length.
			string[] headCaption={Sprache.tx[95],Sprache.tx[397], Sprache.tx[69], Sprache.tx[99]};
			string[] headText={"Info","Status","Verz","Text"};
			// Only objects that p.FilterBy selects for typeof(Ausgang_Diag) are bound.
			ausgangListe.Bind (headCaption,headText,p.FilterBy(typeof(Ausgang_Diag)), "ImageIndex");
		}


		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.ausgangListe = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SimpleList();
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
			this.paneCaption1.TabIndex = 3;
			// 
			// ausgangListe
			// 
			this.ausgangListe.Dock = System.Windows.Forms.DockStyle.Left;
			this.ausgangListe.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ausgangListe.Location = new System.Drawing.Point(0, 24);
			this.ausgangListe.MultiSelect = true;
			this.ausgangListe.Name = "ausgangListe";
			this.ausgangListe.Size = new System.Drawing.Size(120, 504);
			this.ausgangListe.TabIndex = 4;
			// 
			// AusgangDiagAnz
			// 
			this.Controls.Add(this.ausgangListe);
			this.Controls.Add(this.paneCaption1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "AusgangDiagAnz";
			this.Size = new System.Drawing.Size(632, 528);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
