/*
 * Edits the project's special-key blocks. The left list shows each Sondertaste block, and the tabs
 * edit the selected keys: the key tab sets the password level and the switching function, and the
 * controls tab hosts a SteuerungEdit for a single key. Initialize must run first, because it sets
 * the project, fills the switching-function box and binds the list that the handlers read. Each
 * edit handler writes the new value into every selected key, stores it again through
 * project.AddBlock and refreshes those list rows.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Summary description for SondertasteEdit.
	/// </summary>
	public class SondertasteEdit : BlockEdit
	{
		private TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption paneCaption1;
		private System.Windows.Forms.Splitter splitter1;
		private SimpleList tastenListe;
		private System.Windows.Forms.TabControl tcTasten;
		private SteuerungEdit strgTaste;
		private System.Windows.Forms.GroupBox gBPasswort;
		private System.Windows.Forms.RadioButton rb_Keins;
		private System.Windows.Forms.RadioButton rb_Betreiber;
		private System.Windows.Forms.RadioButton rb_Errichter;
		private System.Windows.Forms.TabPage tpTaste;
		private System.Windows.Forms.TabPage tpSteuer;
		private System.Windows.Forms.ComboBox cbxSchalt;
		private System.Windows.Forms.Label label1;
		private Project project = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set while the code itself checks radio buttons or fills the combo box, so that their
		/// change handlers return without writing those values back into the keys.
		/// </summary>
		private bool InSelection = false;

    #region Initialisierung

		public SondertasteEdit()
		{
			//
			// Required for Windows Form Designer support
			//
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

    public override void Initialize(Project p)
    {
      paneCaption1.Caption = Sprache.tx[151];
      project = p;
			tpTaste.Text = Sprache.tx[174];
			tpSteuer.Text = Sprache.tx[47];
			gBPasswort.Text = Sprache.tx[406];
			rb_Keins.Text = Sprache.tx[37];
			rb_Betreiber.Text = Sprache.tx[363];
			rb_Errichter.Text = Sprache.tx[364];
			label1.Text = Sprache.tx[96];
      tastenListe.MultiSelect = true;

			// Clearing and refilling the combo box can raise SelectedIndexChanged, and the flag
			// keeps that handler from writing to the selected keys during setup.
			InSelection = true;
			cbxSchalt.Items.Clear();
			foreach(SFST s in Sondertaste.Funktionen)
			{
				s.Text = Sprache.tx[s.Textindex];
				cbxSchalt.Items.Add(s);
			}

			PrgBlock[] Liste = project.FilterBy(typeof(Sondertaste));
			tastenListe.Bind("Tasten", "Info", Liste, SimpleList.ImageIndex.Taste);
			InSelection = false;
    }
    #endregion

		#region Vom Designer generiert
		private void InitializeComponent()
		{
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.tastenListe = new SimpleList();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.tcTasten = new System.Windows.Forms.TabControl();
			this.tpTaste = new System.Windows.Forms.TabPage();
			this.cbxSchalt = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.gBPasswort = new System.Windows.Forms.GroupBox();
			this.rb_Errichter = new System.Windows.Forms.RadioButton();
			this.rb_Betreiber = new System.Windows.Forms.RadioButton();
			this.rb_Keins = new System.Windows.Forms.RadioButton();
			this.tpSteuer = new System.Windows.Forms.TabPage();
			this.strgTaste = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SteuerungEdit();
			this.tcTasten.SuspendLayout();
			this.tpTaste.SuspendLayout();
			this.gBPasswort.SuspendLayout();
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
			this.paneCaption1.TabIndex = 2;
			// 
			// tastenListe
			// 
			this.tastenListe.Dock = System.Windows.Forms.DockStyle.Left;
			this.tastenListe.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tastenListe.Location = new System.Drawing.Point(0, 24);
			this.tastenListe.MultiSelect = true;
			this.tastenListe.Name = "tastenListe";
			this.tastenListe.Size = new System.Drawing.Size(80, 504);
			this.tastenListe.TabIndex = 0;
			this.tastenListe.SelectionAltered += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SimpleList.SelectionAlteredEventHandler(this.tastenListe_SelectionAltered);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(80, 24);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 504);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// tcTasten
			// 
			this.tcTasten.Controls.Add(this.tpTaste);
			this.tcTasten.Controls.Add(this.tpSteuer);
			this.tcTasten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcTasten.Location = new System.Drawing.Point(83, 24);
			this.tcTasten.Name = "tcTasten";
			this.tcTasten.SelectedIndex = 0;
			this.tcTasten.Size = new System.Drawing.Size(549, 504);
			this.tcTasten.TabIndex = 6;
			this.tcTasten.SelectedIndexChanged += new System.EventHandler(this.tcTasten_SelectedIndexChanged);
			// 
			// tpTaste
			// 
			this.tpTaste.Controls.Add(this.cbxSchalt);
			this.tpTaste.Controls.Add(this.label1);
			this.tpTaste.Controls.Add(this.gBPasswort);
			this.tpTaste.Location = new System.Drawing.Point(4, 22);
			this.tpTaste.Name = "tpTaste";
			this.tpTaste.Size = new System.Drawing.Size(541, 478);
			this.tpTaste.TabIndex = 0;
			this.tpTaste.Text = "Taste";
			// 
			// cbxSchalt
			// 
			this.cbxSchalt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSchalt.Location = new System.Drawing.Point(152, 184);
			this.cbxSchalt.Name = "cbxSchalt";
			this.cbxSchalt.Size = new System.Drawing.Size(248, 21);
			this.cbxSchalt.TabIndex = 14;
			this.cbxSchalt.SelectedIndexChanged += new System.EventHandler(this.cbxSchalt_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 184);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 24);
			this.label1.TabIndex = 13;
			this.label1.Text = "Schaltfunktion";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gBPasswort
			// 
			this.gBPasswort.Controls.Add(this.rb_Errichter);
			this.gBPasswort.Controls.Add(this.rb_Betreiber);
			this.gBPasswort.Controls.Add(this.rb_Keins);
			this.gBPasswort.Location = new System.Drawing.Point(16, 16);
			this.gBPasswort.Name = "gBPasswort";
			this.gBPasswort.Size = new System.Drawing.Size(352, 144);
			this.gBPasswort.TabIndex = 0;
			this.gBPasswort.TabStop = false;
			this.gBPasswort.Text = "Passwort";
			// 
			// rb_Errichter
			// 
			this.rb_Errichter.Location = new System.Drawing.Point(24, 80);
			this.rb_Errichter.Name = "rb_Errichter";
			this.rb_Errichter.Size = new System.Drawing.Size(144, 32);
			this.rb_Errichter.TabIndex = 2;
			this.rb_Errichter.Text = "Errichter";
			this.rb_Errichter.CheckedChanged += new System.EventHandler(this.rb_Errichter_CheckedChanged);
			// 
			// rb_Betreiber
			// 
			this.rb_Betreiber.Location = new System.Drawing.Point(24, 60);
			this.rb_Betreiber.Name = "rb_Betreiber";
			this.rb_Betreiber.Size = new System.Drawing.Size(144, 24);
			this.rb_Betreiber.TabIndex = 1;
			this.rb_Betreiber.Text = "Betreiber";
			this.rb_Betreiber.CheckedChanged += new System.EventHandler(this.rb_Betreiber_CheckedChanged);
			// 
			// rb_Keins
			// 
			this.rb_Keins.Location = new System.Drawing.Point(24, 32);
			this.rb_Keins.Name = "rb_Keins";
			this.rb_Keins.Size = new System.Drawing.Size(144, 24);
			this.rb_Keins.TabIndex = 0;
			this.rb_Keins.Text = "Kein";
			this.rb_Keins.CheckedChanged += new System.EventHandler(this.rb_Keins_CheckedChanged);
			// 
			// tpSteuer
			// 
			this.tpSteuer.Controls.Add(this.strgTaste);
			this.tpSteuer.Location = new System.Drawing.Point(4, 22);
			this.tpSteuer.Name = "tpSteuer";
			this.tpSteuer.Size = new System.Drawing.Size(541, 478);
			this.tpSteuer.TabIndex = 1;
			this.tpSteuer.Text = "Steuerungen";
			// 
			// strgTaste
			// 
			this.strgTaste.Dock = System.Windows.Forms.DockStyle.Fill;
			this.strgTaste.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.strgTaste.Location = new System.Drawing.Point(0, 0);
			this.strgTaste.Name = "strgTaste";
			this.strgTaste.Size = new System.Drawing.Size(541, 478);
			this.strgTaste.TabIndex = 6;
			// 
			// TasteEdit
			// 
			this.Controls.Add(this.tcTasten);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.tastenListe);
			this.Controls.Add(this.paneCaption1);
			this.Name = "TasteEdit";
			this.Size = new System.Drawing.Size(632, 528);
			this.tcTasten.ResumeLayout(false);
			this.tpTaste.ResumeLayout(false);
			this.gBPasswort.ResumeLayout(false);
			this.tpSteuer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

    #region Event Handler

		private void tastenListe_SelectionAltered(ListView.SelectedListViewItemCollection selection)
		{
			// The controls tab is reloaded only for a single selection; with several keys selected
			// it keeps its previous content. As on a tab change, a key with a switching function
			// goes back to the key tab.
			if(tcTasten.SelectedTab == tpSteuer && (selection.Count == 1))
			{
				Sondertaste t = (Sondertaste)selection[0].Tag;		// Auswahl auf Steuerungsflg. angeben
				if(t.Schaltfunktion==0)
				{
					strgTaste.Initialize(project, AuslEreig.EATypCode.Sondertaste, 0,0, t.Nr, 0xFF);
					tastenListe.Focus();
				}
				else
					tcTasten.SelectedTab = tpTaste;
			}

			// Only the first selected key sets the displayed password and switching function. With
			// several keys selected, the others are ignored here, but a later edit is applied to
			// all of them.
			bool first = true;
			InSelection = true;
			foreach(ListViewItem item in selection)
			{
        Sondertaste t = (Sondertaste)item.Tag;
				if(first)
				{
					// The bits are read separately. For example, a Parameter of 2 gives Keins
					// false, Betreiber false and Errichter true.
					rb_Keins.Checked = (t.Parameter == 0);
					rb_Betreiber.Checked = (t.Parameter & 1) > 0;
					rb_Errichter.Checked = (t.Parameter & 2) > 0;
					 
					// If no entry has a matching Value, the combo box keeps its previous
					// selection.
					foreach(object obj in cbxSchalt.Items)
					{
						SFST s=(SFST)obj;
						if(s.Value==t.Schaltfunktion)
						{
							cbxSchalt.SelectedItem=s;
							break;
						}
					}
					first = false;
				}
			}
			InSelection = false;
		}

    /// <summary>
    /// This handler fires both when the button is checked and when it is unchecked. The Checked
    /// test means only the newly chosen button writes, so each key gets a single write per change.
    /// </summary>
    private void rb_Keins_CheckedChanged(object sender, System.EventArgs e)
    {
      if (InSelection) return;

			// Writes happen only while the key tab is shown, because that is the tab holding these
			// buttons.
			if(tcTasten.SelectedTab == tpTaste)
			{
				ListView.SelectedListViewItemCollection selection = tastenListe.SelectedItems;
				foreach(ListViewItem i in selection)
				{
					Sondertaste t = (Sondertaste)i.Tag;
					// Parameter 0 stands for no password, matching the display rule where Keins is
					// checked only when Parameter equals 0.
					if (rb_Keins.Checked)
					{
						t.Parameter = 0;
						project.AddBlock(t);
					}
				}
				tastenListe.ListRefresh(selection);
			}
    }

    private void rb_Betreiber_CheckedChanged(object sender, System.EventArgs e)
    {
      if (InSelection) return;

			if(tcTasten.SelectedTab == tpTaste)
			{
				ListView.SelectedListViewItemCollection selection = tastenListe.SelectedItems;
				foreach(ListViewItem i in selection)
				{
					Sondertaste t = (Sondertaste)i.Tag;
					if (rb_Betreiber.Checked)
					{
						// The Betreiber button stores 1, the value that sets bit 0 when the
						// selection is displayed.
						t.Parameter = 1;
						project.AddBlock(t);
					}
				}
				tastenListe.ListRefresh(selection);
			}
		}

    private void rb_Errichter_CheckedChanged(object sender, System.EventArgs e)
    {
      if (InSelection) return;

			if(tcTasten.SelectedTab == tpTaste)
			{
				ListView.SelectedListViewItemCollection selection = tastenListe.SelectedItems;
				foreach(ListViewItem i in selection)
				{
					Sondertaste t = (Sondertaste)i.Tag;
					if (rb_Errichter.Checked)
					{
						// The Errichter button stores 2, the value that sets bit 1 when the
						// selection is displayed.
						t.Parameter = 2;
						project.AddBlock(t);
					}
				}
				tastenListe.ListRefresh(selection);
			}
		}

		private void tcTasten_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListView.SelectedListViewItemCollection selection = tastenListe.SelectedItems;// Sondertastenliste
			if(tcTasten.SelectedTab ==  tpSteuer)
			{
				// With zero or several keys selected, the controls tab keeps whatever it showed
				// before.
				if(selection.Count == 1)								// nur wenn eine Taste selektiert ist
				{
					Sondertaste t = (Sondertaste)selection[0].Tag;	// Auswahl auf Steuerungsflg. angeben
					// A key with a nonzero switching function is sent back to the key tab, so the
					// controls editor is loaded only for keys with function 0.
					if(t.Schaltfunktion==0)
					{
						strgTaste.Initialize(project, AuslEreig.EATypCode.Sondertaste, 0,0, t.Nr, 0xFF);
						tastenListe.Focus();
					}
					else
					{
						tcTasten.SelectedTab = tpTaste;
					}
				}
			}
		}

		private void cbxSchalt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(InSelection) return;
			
			// Nothing is selected after the box is cleared, and this return keeps the cast below
			// from running on a null item.
			if(cbxSchalt.SelectedIndex==-1) return;

			SFST s;
      s=(SFST)cbxSchalt.SelectedItem;
			ListView.SelectedListViewItemCollection selection = tastenListe.SelectedItems;
			foreach(ListViewItem i in selection)
			{
				Sondertaste t = (Sondertaste)i.Tag;
				// The chosen function is written to every selected key, not just the first one.
				t.Schaltfunktion=s.Value;
				project.AddBlock(t);
			}
			tastenListe.ListRefresh(selection);
		}

    #endregion
	}
}
