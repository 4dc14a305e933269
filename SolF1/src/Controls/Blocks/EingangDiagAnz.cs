/*
 * Shows a captioned list of every Eingang_Diag block in a project, filling the list when
 * Initialize receives the Project. The caption and the column headers come from Sprache.tx. Each
 * header is paired by index with the name of the property whose value fills that column.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;


namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Zusammenfassung für EingangDiagAnz.
	/// </summary>
	public class EingangDiagAnz : TELLERIO.SELVEVIK.SolF1.Controls.Blocks.BlockEdit
	{
		private TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption paneCaption1;
		private SimpleList eingangListe;
		/// <summary>
		///Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EingangDiagAnz()
		{
			// Dieser Aufruf ist für den Windows.Forms-Formulárdesigner erforderlich.
			InitializeComponent();
			// The width is set after InitializeComponent, so it replaces the designer's width of
			// 120. For example, a primary screen with a working area 1600 pixels wide makes the
			// list 800 pixels wide.
			eingangListe.Width =  System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width / 2;
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Vom Komponentendesigner generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.eingangListe = new SimpleList();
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
			this.paneCaption1.TabIndex = 4;
			// 
			// eingangListe
			// 
			this.eingangListe.Dock = System.Windows.Forms.DockStyle.Left;
			this.eingangListe.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.eingangListe.Location = new System.Drawing.Point(0, 24);
			this.eingangListe.MultiSelect = true;
			this.eingangListe.Name = "eingangListe";
			this.eingangListe.Size = new System.Drawing.Size(120, 504);
			this.eingangListe.TabIndex = 5;
			// 
			// EingangDiagAnz
			// 
			this.Controls.Add(this.eingangListe);
			this.Controls.Add(this.paneCaption1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Name = "EingangDiagAnz";
			this.Size = new System.Drawing.Size(632, 528);
			this.ResumeLayout(false);

		}
		#endregion

		private Project project = null;
		/// <summary>
		/// Caption and rows are filled only here, so the pane stays empty until Initialize is
		/// called. The project is also kept in the project field.
		/// </summary>
		public override void Initialize(Project p)
		{
			this.paneCaption1.Caption = Sprache.tx[80];
			project = p;
			string[] cols = 
			{
					Sprache.tx[109],
					Sprache.tx[397],
					Sprache.tx[69],
					Sprache.tx[452]
			};
			// Must stay the same length and order as cols, because entry i in this array supplies
			// the values for column header i.
			string[] name = {"Info", "Status", "Verz", "Spannung"};
			
			// Only the blocks returned by p.FilterBy for the type Eingang_Diag are listed, and
			// "ImageIndex" is passed to Bind as its last argument.
			eingangListe.Bind(cols,name,p.FilterBy(typeof(Eingang_Diag)),"ImageIndex");
		}

	}
}
