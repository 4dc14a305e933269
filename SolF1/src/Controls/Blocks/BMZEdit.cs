/*
 * Editor for the panel block: Initialize takes the project's single BMZ block, puts its two Kulo
 * lines into text boxes, and binds the types of the single Parameter block to a list. Edits in
 * either box are written straight back to that block through txtKulo_TextChanged, but only once
 * bmz is set. Choosing a list entry replaces the right-hand panel with a new ParamEdit for the
 * chosen ParamTyp.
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
	///	editiert die Zentrale: Kundenlogo und Parameter
	/// </summary>
	public class BMZEdit : BlockEdit
	{
		private TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption paneCaption1;
		private System.Windows.Forms.GroupBox gbKulo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtKulo1;
		private System.Windows.Forms.TextBox txtKulo2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Panel paramPanel;
		private SimpleList paramList;
		/// <summary>
		/// The block being edited; it stays null until Initialize finds exactly one BMZ block, and
		/// while it is null the text boxes change nothing.
		/// </summary>
		private BMZ					bmz = null;

		private System.ComponentModel.Container components = null;


		/// <summary>
		///	Standardkonstruktor
		/// </summary>
		public BMZEdit()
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
			this.paneCaption1.Caption = Sprache.tx[101];

			PrgBlock[] blocks = p.FilterBy( typeof( BMZ));

			// Kundenlogo is only edited when exactly one BMZ block exists.
			if( blocks.Length == 1)
			{
				// Cleared first, so filling the boxes does not write into the old block.
				this.bmz = null;
				this.txtKulo1.Text = ((BMZ) blocks[0]).Kulo1;
				this.txtKulo2.Text = ((BMZ) blocks[0]).Kulo2;
				this.bmz = (BMZ) blocks[0];
			}

			blocks = p.FilterBy( typeof( Parameter));

			// With no or several Parameter blocks the list is not bound and keeps its previous
			// content.
			if( blocks.Length == 1)
				paramList.Bind( "#BMZ", "Name", ((Parameter) blocks[0]).Typen, 
					SimpleList.ImageIndex.SchraubSchl);
		}


		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		///	Erforderliche Methode für die Designerunterstützung.
		///	Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.gbKulo = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtKulo1 = new System.Windows.Forms.TextBox();
			this.txtKulo2 = new System.Windows.Forms.TextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.paramPanel = new System.Windows.Forms.Panel();
			this.paramList = new SimpleList();
			this.gbKulo.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// paneCaption1
			// 
			this.paneCaption1.Active = false;
			this.paneCaption1.AllowActive = false;
			this.paneCaption1.AntiAlias = false;
			this.paneCaption1.Caption = "Zentrale";
			this.paneCaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.paneCaption1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.paneCaption1.Location = new System.Drawing.Point(0, 0);
			this.paneCaption1.Name = "paneCaption1";
			this.paneCaption1.Size = new System.Drawing.Size(744, 24);
			this.paneCaption1.TabIndex = 32;
			// 
			// gbKulo
			// 
			this.gbKulo.Controls.Add(this.label1);
			this.gbKulo.Controls.Add(this.txtKulo1);
			this.gbKulo.Controls.Add(this.label2);
			this.gbKulo.Controls.Add(this.txtKulo2);
			this.gbKulo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbKulo.Location = new System.Drawing.Point(40, 40);
			this.gbKulo.Name = "gbKulo";
			this.gbKulo.Size = new System.Drawing.Size(440, 80);
			this.gbKulo.TabIndex = 31;
			this.gbKulo.TabStop = false;
			this.gbKulo.Text = "Kundenlogo";
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(16, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Zeile 1";
			// 
			// txtKulo1
			// 
			this.txtKulo1.Location = new System.Drawing.Point(128, 17);
			this.txtKulo1.MaxLength = 40;
			this.txtKulo1.Name = "txtKulo1";
			this.txtKulo1.Size = new System.Drawing.Size(296, 21);
			this.txtKulo1.TabIndex = 1;
			this.txtKulo1.Text = "";
			this.txtKulo1.TextChanged += new System.EventHandler(this.txtKulo_TextChanged);
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 21);
			this.label2.TabIndex = 2;
			this.label2.Text = "Zeile 2";
			// 
			// txtKulo2
			// 
			this.txtKulo2.Location = new System.Drawing.Point(128, 45);
			this.txtKulo2.MaxLength = 40;
			this.txtKulo2.Name = "txtKulo2";
			this.txtKulo2.Size = new System.Drawing.Size(296, 21);
			this.txtKulo2.TabIndex = 3;
			this.txtKulo2.Text = "";
			this.txtKulo2.TextChanged += new System.EventHandler(this.txtKulo_TextChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.paramPanel);
			this.groupBox3.Controls.Add(this.paramList);
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox3.Location = new System.Drawing.Point(40, 136);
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
			// BMZEdit
			// 
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.paneCaption1);
			this.Controls.Add(this.gbKulo);
			this.Name = "BMZEdit";
			this.Size = new System.Drawing.Size(744, 526);
			this.gbKulo.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		private void paramList_SelectionAltered( System.Windows.Forms.ListView.SelectedListViewItemCollection selection)
		{
			// Only one ParamEdit is shown at a time; the previous one is disposed first.
			if (paramPanel.Controls.Count > 0)
				paramPanel.Controls[0].Dispose();
			paramPanel.Controls.Clear();

			// Uses the first selected item, so it relies on the list reporting a selection with at
			// least one item whose Tag holds a ParamTyp.
			ParamEdit pe = new ParamEdit();

			// Initializing is held true while the editor is filled, added and docked, and is
			// cleared only at the end.
			pe.Initializing	= true;
			pe.Initialize( (ParamTyp) selection[0].Tag);
			paramPanel.Controls.Add( pe);
			pe.Dock			= DockStyle.Fill;
			pe.Initializing	= false;
		}

		private void txtKulo_TextChanged(object sender, System.EventArgs e)
		{
			if( bmz != null)
			{
				// Both lines are copied on every change in either box, so after any edit the block
				// holds the text of both boxes.
				bmz.Kulo1 = txtKulo1.Text;
				bmz.Kulo2 = txtKulo2.Text;
			}
		}
	}
}
