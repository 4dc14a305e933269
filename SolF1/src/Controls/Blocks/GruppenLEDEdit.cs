/*
 * Lets the user edit the LED records of a project in a multi-select list, using five number
 * fields. Initialize stores the project, sets the captions and binds the list. A selection then
 * fills the fields, and a user edit to a field writes into every selected lamp and refreshes those
 * rows. The shared InSelection flag tells code-driven field changes apart from user edits, so any
 * code that sets field values or rebinds the list must set it first and clear it afterwards. The
 * designer shows only the first two fields; the other three fields and their labels start hidden.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	public class GruppenLEDEdit : BlockEdit
	{
		private System.Windows.Forms.Label lblNetID;
		private System.Windows.Forms.Label lblvG;
		private System.Windows.Forms.Label lblbG;
		private NumEdit numEdit1;
		private NumEdit numEdit2;
		private NumEdit numEdit3;
		private System.Windows.Forms.Label lblbM;
		private System.Windows.Forms.Label lblvM;
		private NumEdit numEdit5;
		private NumEdit numEdit4;
		private TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption paneCaption1;
		private SimpleList LedListe;
		/// <summary>
		/// Stays null until Initialize runs, and BindLEDList binds nothing while it is null.
		/// </summary>
		private Project project=null;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GruppenLEDEdit()
		{
			InitializeComponent();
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

		/// <summary>
		/// True while the fields or the list are being filled by code rather than by the user;
		/// every ValueChanged handler writes nothing while it is set.
		/// </summary>
		bool InSelection=false;
		
		/// <summary>
		/// Binds the project's LED objects with three column headers from the language table,
		/// paired by position with the keys in the second array.
		/// </summary>
		private void BindLEDList() {
			// Fits the list below the caption bar on each rebind.
			LedListe.Height=Height-paneCaption1.Height;
			if (project!=null) {
				// Binding can raise SelectionAltered, which must not write field values into
				// lamps.
				InSelection=true;
				LedListe.Bind(
					new string[] {Sprache.tx[106],Sprache.tx[351],Sprache.tx[63]},
					new string[] {"Nr","Net_ID","Von_Grup"},
					project.FilterBy(typeof(LED)),
					SimpleList.ImageIndex.LEDrot
				);
				InSelection=false;
			}
		}

		/// <summary>
		/// Sets the captions in the chosen language before binding, so the list headers and labels
		/// match.
		/// </summary>
		public override void Initialize(Project p) {			
			paneCaption1.Caption=Sprache.tx[407];
			project=p;
			lblNetID.Text=Sprache.tx[351];
			lblvG.Text=Sprache.tx[63];
			lblvM.Text=Sprache.tx[108];
			lblbG.Text=Sprache.tx[142];
			lblbM.Text=Sprache.tx[107];
			// Repeats the designer setting, so the per-field loops below can meet several lamps.
			LedListe.MultiSelect=true;
			InSelection=true;
			BindLEDList();	
			InSelection=false;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.LedListe = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SimpleList();
			this.lblNetID = new System.Windows.Forms.Label();
			this.lblvG = new System.Windows.Forms.Label();
			this.lblbG = new System.Windows.Forms.Label();
			this.numEdit1 = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.numEdit2 = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.numEdit3 = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.lblbM = new System.Windows.Forms.Label();
			this.lblvM = new System.Windows.Forms.Label();
			this.numEdit5 = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.numEdit4 = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.SuspendLayout();
			// 
			// LedListe
			// 
			this.LedListe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.LedListe.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.LedListe.Location = new System.Drawing.Point(1, 25);
			this.LedListe.MultiSelect = true;
			this.LedListe.Name = "LedListe";
			this.LedListe.Size = new System.Drawing.Size(607, 590);
			this.LedListe.TabIndex = 7;
			this.LedListe.SelectionAltered += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SimpleList.SelectionAlteredEventHandler(this.LedListe_SelectionAltered);
			// 
			// lblNetID
			// 
			this.lblNetID.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblNetID.Location = new System.Drawing.Point(624, 48);
			this.lblNetID.Name = "lblNetID";
			this.lblNetID.Size = new System.Drawing.Size(104, 24);
			this.lblNetID.TabIndex = 1;
			this.lblNetID.Text = "Netzwerk-ID";
			// 
			// lblvG
			// 
			this.lblvG.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblvG.Location = new System.Drawing.Point(624, 72);
			this.lblvG.Name = "lblvG";
			this.lblvG.Size = new System.Drawing.Size(104, 24);
			this.lblvG.TabIndex = 2;
			this.lblvG.Text = "von Gruppe";
			// 
			// lblbG
			// 
			this.lblbG.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblbG.Location = new System.Drawing.Point(624, 120);
			this.lblbG.Name = "lblbG";
			this.lblbG.Size = new System.Drawing.Size(104, 24);
			this.lblbG.TabIndex = 3;
			this.lblbG.Text = "bis Gruppe ";
			this.lblbG.Visible = false;
			// 
			// numEdit1
			// 
			this.numEdit1.Location = new System.Drawing.Point(728, 48);
			this.numEdit1.Maximum = 128;
			this.numEdit1.Minimum = 0;
			this.numEdit1.Name = "numEdit1";
			this.numEdit1.ReadOnly = false;
			this.numEdit1.Size = new System.Drawing.Size(48, 24);
			this.numEdit1.TabIndex = 1;
			this.numEdit1.Value = 0;
			this.numEdit1.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.numEdit1_ValueChanged);
			// 
			// numEdit2
			// 
			this.numEdit2.Location = new System.Drawing.Point(728, 72);
			this.numEdit2.Maximum = 1024;
			this.numEdit2.Minimum = 0;
			this.numEdit2.Name = "numEdit2";
			this.numEdit2.ReadOnly = false;
			this.numEdit2.Size = new System.Drawing.Size(48, 24);
			this.numEdit2.TabIndex = 2;
			this.numEdit2.Value = 0;
			this.numEdit2.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.numEdit2_ValueChanged);
			// 
			// numEdit3
			// 
			this.numEdit3.Location = new System.Drawing.Point(728, 96);
			this.numEdit3.Maximum = 254;
			this.numEdit3.Minimum = 0;
			this.numEdit3.Name = "numEdit3";
			this.numEdit3.ReadOnly = false;
			this.numEdit3.Size = new System.Drawing.Size(48, 24);
			this.numEdit3.TabIndex = 3;
			this.numEdit3.Value = 0;
			this.numEdit3.Visible = false;
			this.numEdit3.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.numEdit3_ValueChanged);
			// 
			// lblbM
			// 
			this.lblbM.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblbM.Location = new System.Drawing.Point(624, 144);
			this.lblbM.Name = "lblbM";
			this.lblbM.Size = new System.Drawing.Size(104, 24);
			this.lblbM.TabIndex = 5;
			this.lblbM.Text = "bis Melder";
			this.lblbM.Visible = false;
			// 
			// lblvM
			// 
			this.lblvM.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblvM.Location = new System.Drawing.Point(624, 96);
			this.lblvM.Name = "lblvM";
			this.lblvM.Size = new System.Drawing.Size(104, 24);
			this.lblvM.TabIndex = 4;
			this.lblvM.Text = "von Melder";
			this.lblvM.Visible = false;
			// 
			// numEdit5
			// 
			this.numEdit5.Location = new System.Drawing.Point(728, 144);
			this.numEdit5.Maximum = 254;
			this.numEdit5.Minimum = 0;
			this.numEdit5.Name = "numEdit5";
			this.numEdit5.ReadOnly = false;
			this.numEdit5.Size = new System.Drawing.Size(48, 24);
			this.numEdit5.TabIndex = 5;
			this.numEdit5.Value = 0;
			this.numEdit5.Visible = false;
			this.numEdit5.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.numEdit5_ValueChanged);
			// 
			// numEdit4
			// 
			this.numEdit4.Location = new System.Drawing.Point(728, 120);
			this.numEdit4.Maximum = 1024;
			this.numEdit4.Minimum = 0;
			this.numEdit4.Name = "numEdit4";
			this.numEdit4.ReadOnly = false;
			this.numEdit4.Size = new System.Drawing.Size(48, 24);
			this.numEdit4.TabIndex = 4;
			this.numEdit4.Value = 0;
			this.numEdit4.Visible = false;
			this.numEdit4.ValueChanged += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit.ValueChangedEventHandler(this.numEdit4_ValueChanged);
			// 
			// paneCaption1
			// 
			this.paneCaption1.Active = false;
			this.paneCaption1.AllowActive = false;
			this.paneCaption1.AntiAlias = false;
			this.paneCaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.paneCaption1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.paneCaption1.Location = new System.Drawing.Point(1, 1);
			this.paneCaption1.Name = "paneCaption1";
			this.paneCaption1.Size = new System.Drawing.Size(782, 24);
			this.paneCaption1.TabIndex = 6;
			// 
			// GruppenLEDEdit
			// 
			this.Controls.Add(this.paneCaption1);
			this.Controls.Add(this.numEdit5);
			this.Controls.Add(this.numEdit4);
			this.Controls.Add(this.numEdit3);
			this.Controls.Add(this.numEdit2);
			this.Controls.Add(this.numEdit1);
			this.Controls.Add(this.lblbM);
			this.Controls.Add(this.lblvM);
			this.Controls.Add(this.lblbG);
			this.Controls.Add(this.lblvG);
			this.Controls.Add(this.lblNetID);
			this.Controls.Add(this.LedListe);
			this.DockPadding.All = 1;
			this.Name = "GruppenLEDEdit";
			this.Size = new System.Drawing.Size(784, 592);
			this.ResumeLayout(false);

		}
		#endregion

		private void LedListe_SelectionAltered(System.Windows.Forms.ListView.SelectedListViewItemCollection selection) {
			// Setting the fields here fires their ValueChanged handlers; the flag stops those
			// handlers from writing the shown values back into the selected lamps.
			InSelection=true;
			// Marks the first lamp, which fills the fields instead of being compared with them.
			bool first=true;
			foreach (ListViewItem l in selection) {
				// The cast requires every row's Tag to hold an LED; any other Tag throws here.
				LED led=(LED)l.Tag;
				// The first selected lamp fills every field; each later lamp that differs in a
				// value blanks that field, so a field that still shows a number means all selected
				// lamps share it.
				if (first) {
					numEdit1.Value=led.Net_ID;
					numEdit2.Value=led.Von_Grup;
					numEdit3.Value=led.Von_Meld;
					numEdit4.Value=led.Bis_Grup;
					numEdit5.Value=led.Bis_Meld;
					first=false;
				}
				else {
					if (numEdit1.Value!=led.Net_ID) numEdit1.SetEmpty();
					if (numEdit2.Value!=led.Von_Grup) numEdit2.SetEmpty();
					if (numEdit3.Value!=led.Von_Meld) numEdit3.SetEmpty();
					if (numEdit4.Value!=led.Bis_Grup) numEdit4.SetEmpty();
					if (numEdit5.Value!=led.Bis_Meld) numEdit5.SetEmpty();
				}
			}
			// An empty selection skips the loop, so the fields keep their previous values.
			InSelection=false;
		}

		/// <summary>
		/// Writes the same network address into every selected lamp, then redraws only those rows.
		/// </summary>
		private void numEdit1_ValueChanged(int newValue)
		{
			if (!InSelection) {
				// The handler reads the live selection at the time of the edit; with no rows
				// selected nothing is written.
				System.Windows.Forms.ListView.SelectedListViewItemCollection selection=LedListe.SelectedItems;
				foreach (ListViewItem l in selection) {
					LED led=(LED)l.Tag;
					// Uses the field's Value instead of newValue, so every lamp gets whatever the
					// field holds after the change.
					led.Net_ID=numEdit1.Value;
				}
				LedListe.ListRefresh(selection);
			}
		}

		/// <summary>
		/// Gives the selected lamps consecutive group numbers in selection order, starting at the
		/// entered value: with 3 lamps selected and 10 entered, they get 10, 11 and 12. The
		/// increment is not bounded by the field's maximum of 1024.
		/// </summary>
		private void numEdit2_ValueChanged(int newValue)
		{
			if (!InSelection) {
				System.Windows.Forms.ListView.SelectedListViewItemCollection selection=LedListe.SelectedItems;
				// Counts from the entered value, so the result depends on the order of
				// SelectedItems.
				int val=numEdit2.Value;
				foreach (ListViewItem l in selection) {
					LED led=(LED)l.Tag;
					led.Von_Grup=val;
					val++;
				}
				LedListe.ListRefresh(selection);
			}
		}

		/// <summary>
		/// Follows the same pattern as numEdit1_ValueChanged: every selected lamp gets the same
		/// Von_Meld.
		/// </summary>
		private void numEdit3_ValueChanged(int newValue)
		{
			if (!InSelection) {
				System.Windows.Forms.ListView.SelectedListViewItemCollection selection=LedListe.SelectedItems;
				foreach (ListViewItem l in selection) {
					LED led=(LED)l.Tag;
					led.Von_Meld=numEdit3.Value;
				}
				LedListe.ListRefresh(selection);
			}
		}

		/// <summary>
		/// Unlike numEdit2, this gives every selected lamp the same Bis_Grup and does not count
		/// upward.
		/// </summary>
		private void numEdit4_ValueChanged(int newValue)
		{
			if (!InSelection) {
				System.Windows.Forms.ListView.SelectedListViewItemCollection selection=LedListe.SelectedItems;
				foreach (ListViewItem l in selection) {
					LED led=(LED)l.Tag;
					led.Bis_Grup=numEdit4.Value;
				}
				LedListe.ListRefresh(selection);
			}
		}

		/// <summary>
		/// Copies the single field value into Bis_Meld of every selected lamp and then refreshes
		/// only those rows.
		/// </summary>
		private void numEdit5_ValueChanged(int newValue)
		{
			if (!InSelection) {
				System.Windows.Forms.ListView.SelectedListViewItemCollection selection=LedListe.SelectedItems;
				foreach (ListViewItem l in selection) {
					LED led=(LED)l.Tag;
					led.Bis_Meld=numEdit5.Value;
				}
				LedListe.ListRefresh(selection);
			}
		}
	}
}
