/*
 * Edits the project's Gruppe blocks through three parts: a list of all groups, a text box for the
 * selected groups' text, and a group box of alarm option check boxes built from the "GruppenEdit"
 * configuration section. Initialize must run before use, since it builds the boxes and binds the
 * list. Selecting groups loads their shared text and option bits into the controls. Editing the
 * text or checking a box writes back to every selected group. The InSelection and DoCheckEvents
 * flags are shared by all handlers, so controls changed in code are neither written back nor
 * processed twice.
 */
using System;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;
using System.Configuration;
using System.Xml;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Summary description for GruppenEdit.
	/// </summary>
	public class GruppenEdit : TELLERIO.SELVEVIK.SolF1.Controls.Blocks.BlockEdit
	{
		#region Events
			public delegate void TextAlteredEventHandler(Gruppe g);
			private TextAlteredEventHandler textAltered;
			
			/// <summary>
			/// Raised once per selected group from txtGrp_TextChanged, after that group's Text has
			/// been updated.
			/// </summary>
			public event TextAlteredEventHandler TextAltered
			{
				add { textAltered += value; }
				remove { textAltered -= value; }
			}
		#endregion

		private TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption paneCaption1;
		private AddDelToolbar tbGruppe;
		private SimpleList grpListe;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// True while controls are filled from data (initialization, selection loading, adding,
		/// deleting); the handlers then skip writing to the groups.
		/// </summary>
		private bool InSelection=false;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox gbAlarm;
		private System.Windows.Forms.TextBox txtGrp;
		/// <summary>
		/// The box created for config value 0, which is stored as bit 256.
		/// </summary>
		private System.Windows.Forms.CheckBox cbFirst=null;
		private System.Windows.Forms.Label label1;
		private Project project=null;
	
		/// <summary>
		/// False while check boxes are changed in code, so cb_CheckedChanged skips its exclusivity
		/// logic instead of re-running it for its own nested Checked changes.
		/// </summary>
		private bool DoCheckEvents=true;
		private Gruppen grpPane=null;

		#region Properties
			public Gruppen GruppenPane
			{
				get {return grpPane;}
				set {grpPane=value;}
			}
		#endregion
			
		public GruppenEdit() { InitializeComponent(); }
		
		public override void Initialize(Project p) { 
			tbGruppe.Title =Sprache.tx[63]; // Gruppe
			label1.Text =Sprache.tx[99]; // Text
			project=p;
			paneCaption1.Caption =Sprache.tx[130]; // Gruppen
			// Both flags are set so that setting AlarmValue below writes nothing back to groups.
			InSelection=true;
			DoCheckEvents=false;
			// Alarm-/Abhängigkeit Optionen auslesen, aus config-file
			gbAlarm.Controls.Clear();
			XmlNode node=(XmlNode)ConfigurationSettings.GetConfig("GruppenEdit");
			if(node!=null) {
				XmlNodeList options; 
			
				XmlAttributeCollection attr;
				attr=node.Attributes;
				gbAlarm.Text =Sprache.tx[int.Parse(attr["name"].Value)];
				options=node.SelectNodes("./Option");
				// Boxes are stacked from y=24, each 29 pixels below the last (24 high plus a 5
				// pixel gap).
				int top=24;
				foreach(XmlNode option in options) {
					attr=option.Attributes; 
					top=CreateCheckBox(top,Sprache.tx[int.Parse(attr["prompt"].Value)],int.Parse(attr["value"].Value));   
				}
				// A value of 0 maps to bit 256, so this checks the cbFirst box as the default.
				AlarmValue=0;
			}

			string[] columns={
								 Sprache.tx[63], // Gruppe
								 Sprache.tx[99], // Text
								 Sprache.tx[46]  // Abhängigkeit
							 };
			string[] fields={
								"Info",
								"Text",
								"AlarmAbhText"
							};
			grpListe.Bind(columns,fields,p.FilterBy(typeof(Gruppe)),SimpleList.ImageIndex.Gruppe);
			InSelection=false;
			DoCheckEvents=true;
		}
		/// <summary>
		/// Returns the next free top position. Example: with the designer height of 72, the first
		/// box at 24 returns 53; the second at 53 returns 82, which exceeds 72, so the group box
		/// grows to 92.
		/// </summary>
		private int CreateCheckBox(int top,string text,int val)
		{
			// Erzeugen und einbinden einer CheckBox
			int width=200; 
			int height=24; 
			CheckBox cb;
			cb=new CheckBox();
			if(val==0) // kleinste Option muß in jeder Konfiguration auf 0 gesetzt werden !!!
			{
				val=256; // Nummer im Multibit-Verfahren reserviert
				cbFirst=cb;
			}
			cb.Top=top;
			cb.Left=10;
			cb.Width=width;
			cb.Height=height;
			cb.Text=text;
			cb.Tag=val;
			cb.FlatStyle=FlatStyle.System;
			cb.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
			top+=height+5; // + Abstand
			if(top>gbAlarm.Height) 
			{
				gbAlarm.Height=top+10; // Scrollable nicht einstellbar ist, wird das GroupBox-Objekt einfach lang gezogen
			}
			gbAlarm.Controls.Add(cb);
			return top;
		}


		/// <summary>
		/// The getter ORs the Tag bits of checked boxes. A WinForms box in the Indeterminate state
		/// also reports Checked, so such boxes are excluded by their CheckState. Whenever the
		/// running value is exactly 256 it is turned back into 0, so the cbFirst bit alone reads as
		/// 0. The setter maps 0 to 256 and only checks boxes that share a bit with the value; it
		/// clears none.
		/// </summary>
		private int AlarmValue
		{
			get 
			{
				int v;
				v=0;
				foreach(Control c in this.gbAlarm.Controls)
				{
					if(c.GetType()==typeof(CheckBox))
					{
						CheckBox cb=(CheckBox)c;
						if(cb.Checked && cb.CheckState!=CheckState.Indeterminate)
						{
							try
							{
								v|=int.Parse(cb.Tag.ToString());
								if(v==256) v=0;
							}
							catch(Exception ex)
							{
								// A Tag that is not an integer shows the error and resets the
								// value to 0.
								MessageBox.Show(ex.Message);
								v=0;
							}
						}
					}
				}
				return v;
			}
			set 
			{
				if(value==0) value=256;
				foreach(Control c in this.gbAlarm.Controls)
				{
					if(c.GetType()==typeof(CheckBox))
					{
						CheckBox cb=(CheckBox)c;
						if(cb.CheckState!=CheckState.Indeterminate)
						{
							int cbv=int.Parse(cb.Tag.ToString());
							if((value & cbv) !=0) cb.Checked=true;
						}
					}
				}
			}
		}


		/// <summary>
		/// Clean up any resources being used.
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
	
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.tbGruppe = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.AddDelToolbar();
			this.grpListe = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SimpleList();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbAlarm = new System.Windows.Forms.GroupBox();
			this.txtGrp = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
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
			this.paneCaption1.Size = new System.Drawing.Size(712, 24);
			this.paneCaption1.TabIndex = 0;
			// 
			// tbGruppe
			// 
			this.tbGruppe.Dock = System.Windows.Forms.DockStyle.Top;
			this.tbGruppe.Location = new System.Drawing.Point(0, 24);
			this.tbGruppe.Name = "tbGruppe";
			this.tbGruppe.Size = new System.Drawing.Size(712, 28);
			this.tbGruppe.TabIndex = 0;
			this.tbGruppe.Title = "Gruppe";
			this.tbGruppe.NewClicked += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.AddDelToolbar.NewClickedEventHandler(this.tbGruppe_NewClicked);
			this.tbGruppe.DelClicked += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.AddDelToolbar.DelClickedEventHandler(this.tbGruppe_DelClicked);
			// 
			// grpListe
			// 
			this.grpListe.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpListe.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grpListe.Location = new System.Drawing.Point(0, 52);
			this.grpListe.MultiSelect = true;
			this.grpListe.Name = "grpListe";
			this.grpListe.Size = new System.Drawing.Size(712, 236);
			this.grpListe.TabIndex = 1;
			this.grpListe.SelectionAltered += new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SimpleList.SelectionAlteredEventHandler(this.grpListe_SelectionAltered);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 288);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(712, 3);
			this.splitter1.TabIndex = 6;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gbAlarm);
			this.panel1.Controls.Add(this.txtGrp);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 291);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(712, 173);
			this.panel1.TabIndex = 8;
			// 
			// gbAlarm
			// 
			this.gbAlarm.Location = new System.Drawing.Point(72, 56);
			this.gbAlarm.Name = "gbAlarm";
			this.gbAlarm.Size = new System.Drawing.Size(256, 72);
			this.gbAlarm.TabIndex = 3;
			this.gbAlarm.TabStop = false;
			// 
			// txtGrp
			// 
			this.txtGrp.Location = new System.Drawing.Point(72, 24);
			this.txtGrp.MaxLength = 40;
			this.txtGrp.Name = "txtGrp";
			this.txtGrp.Size = new System.Drawing.Size(256, 21);
			this.txtGrp.TabIndex = 2;
			this.txtGrp.Text = "";
			this.txtGrp.TextChanged += new System.EventHandler(this.txtGrp_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Text";
			// 
			// GruppenEdit
			// 
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.grpListe);
			this.Controls.Add(this.tbGruppe);
			this.Controls.Add(this.paneCaption1);
			this.Name = "GruppenEdit";
			this.Size = new System.Drawing.Size(712, 464);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void cb_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox cb=(CheckBox)sender;
			if(this.DoCheckEvents)
			{
				this.DoCheckEvents=false;
				// Any box the user changes ends up Checked, so a click never leaves it cleared.
				if(cb.CheckState!=CheckState.Checked)
				{
					cb.Checked=true;
					cb.CheckState=CheckState.Checked;
				}
				if(cb.Checked==false)
				{
					cbFirst.Checked=true;
				}
				else
				{
					// Other boxes are cleared according to which option was checked, matched by
					// its localized caption. tx[210], tx[212] and tx[213] keep only tx[216];
					// tx[216] keeps only those three; tx[36], tx[211], tx[214] and tx[215] clear
					// every other box.
					foreach(Control ctr in this.gbAlarm.Controls)
					{
						if(ctr.GetType()==typeof(CheckBox))
						{
							CheckBox cb2=(CheckBox)ctr;
							if(cb2!=cb && cb.Checked==true)
							{
								if((cb.Text==Sprache.tx[210] && cb2.Text!=Sprache.tx[216])|| // Interpretieren
								   (cb.Text==Sprache.tx[212] && cb2.Text!=Sprache.tx[216])|| // Automatik mit Opt. Aktion
								   (cb.Text==Sprache.tx[213] && cb2.Text!=Sprache.tx[216])|| // Nur Automatik
								   (cb.Text==Sprache.tx[216] && 
								       (cb2.Text!=Sprache.tx[210] 
								     && cb2.Text!=Sprache.tx[213] 
									 && cb2.Text!=Sprache.tx[212]))|| // gesperrt
								   (cb.Text==Sprache.tx[36] || // aktiv
								    cb.Text==Sprache.tx[211] || // Optional Aktuell
								    cb.Text==Sprache.tx[214] || // oder priorisiert alarmiert
								    cb.Text==Sprache.tx[215]) // priorisiert alarmiert
															  ) cb2.Checked=false;
							}
						}
					}
				}
				this.DoCheckEvents=true;
			}
			// Writes the combined bits to every selected group, but only for a box that ends up
			// checked outside selection loading. Boxes cleared by the logic above re-enter here
			// unchecked and write nothing.
			if(InSelection==false && cb.Checked==true && cb.CheckState!=CheckState.Indeterminate)
			{
				ListView.SelectedListViewItemCollection list;
				list=this.grpListe.SelectedItems;
				foreach(ListViewItem lvi in list)
				{
					Gruppe grp=(Gruppe)lvi.Tag;
					grp.AlarmAbh=this.AlarmValue;
				}
				grpListe.ListRefresh(list);
			}
		}

		/// <summary>
		/// val collects the bits that any selected group has, and alle the bits that all of them
		/// have; AlarmAbh 0 counts as 256 in both. Example: groups with 0 and 3 give val 259 and
		/// alle 0, so a box with Tag 1 or 256 becomes indeterminate and a box with Tag 4 unchecked.
		/// </summary>
		private void grpListe_SelectionAltered(ListView.SelectedListViewItemCollection selection)
		{
			InSelection=true;
			bool first=true;
			int val=0;
			int alle=0;
			foreach(ListViewItem lvi in selection)
			{
				Gruppe grp=(Gruppe)lvi.Tag;
					
				if(first==true) {
					txtGrp.Text=grp.Text;
					// DoCheckEvents is still true here, so cb_CheckedChanged's exclusivity logic
					// applies, but InSelection blocks the write-back.
					AlarmValue=grp.AlarmAbh;  // sollte nur das anzeigen, was gemeinsam ist
					val=grp.AlarmAbh==0?256:grp.AlarmAbh;
					alle=val;
					first=false;
				}
				else 
				{
					// The text stays only if every selected group has the same text.
					if(txtGrp.Text!=grp.Text) txtGrp.Text="";
					val|=(grp.AlarmAbh==0?256:grp.AlarmAbh);
					alle&=(grp.AlarmAbh==0?256:grp.AlarmAbh);
				}
			}
			// With an empty selection, val and alle stay 0, so every box is unchecked and the text
			// box keeps its last value.
			DoCheckEvents=false;
			foreach(Control c in this.gbAlarm.Controls) {
				if(c.GetType()==typeof(CheckBox))
				{
					CheckBox cb=(CheckBox)c;
					int cbv=int.Parse(cb.Tag.ToString());
					// A box whose bits every selected group has is fully checked. A box sharing
					// bits with only some groups is shown indeterminate, and AlarmValue then skips
					// it, so mixed options are not written back to the groups.
					if((cbv & alle)==cbv) 
					{
						cb.CheckState=CheckState.Checked;
						cb.Checked=true;
					}
					else if((cbv & val) ==0) 
					{
						cb.CheckState=CheckState.Unchecked;
						cb.Checked= false;
					}
					else
						cb.CheckState=CheckState.Indeterminate;
				}
			}
			DoCheckEvents=true;
			InSelection=false;
		}

		#region Toolbar
			/// <summary>
			/// Adds one Gruppe for each number from Von to Bis inclusive, with the dialog limited
			/// to 1024, then rebinds the whole list and refreshes the pane. InSelection keeps
			/// selection events from writing to groups during the rebuild.
			/// </summary>
			private void tbGruppe_NewClicked()
			{
				AddObjectForm aof=new AddObjectForm();
				aof.Text=Sprache.tx[200]; // Gruppen hinzufügen
				aof.MaxVon=1024;
				aof.MaxBis=1024;
				this.GruppenPane.SuspendLayout();
				if(aof.ShowDialog()==DialogResult.OK)
				{
					InSelection=true;
					grpListe.ResetSelection();
					grpListe.SuspendLayout();
					for(int nr=aof.Von;nr<=aof.Bis;nr++)
					{
						Gruppe grp=new Gruppe(nr);
						project.AddBlock(grp);					
					}
					grpListe.ListClear();
					string[] columns={
										 Sprache.tx[63], // Gruppe
										 Sprache.tx[99], // Text
										 Sprache.tx[46]  // Abhängigkeit
									 };
					string[] fields={
										"Info",
										"Text",
										"AlarmAbhText"
									};
					PrgBlock[] list=project.FilterBy(typeof(Gruppe));
					grpListe.Bind(columns,fields,list,SimpleList.ImageIndex.Gruppe);
					grpListe.ResumeLayout(false);
					if(this.GruppenPane!=null) this.GruppenPane.Display(list);
					grpListe.Focus();
					this.GruppenPane.ResumeLayout(false);
					InSelection=false;
				}
				else
				{
					this.GruppenPane.ResumeLayout(false);
				}
			}

			/// <summary>
			/// The control stays hidden while the selected groups are removed from the project and
			/// the list; the pane is then redisplayed with the groups that remain.
			/// </summary>
			private void tbGruppe_DelClicked()
			{
				Hide();
				InSelection=true;
				ListView.SelectedListViewItemCollection list;
				list=grpListe.SelectedItems;
				foreach(ListViewItem lvi in list)
				{
					Gruppe grp=(Gruppe)lvi.Tag;
					project.RemoveBlock(grp);
					grpListe.DeleteItem(grp);
				}
				if(this.GruppenPane!=null) this.GruppenPane.Display(project.FilterBy(typeof(Gruppe)));
				InSelection=false;
				Show();
			}
		#endregion

		/// <summary>
		/// Copies the text to every selected group and raises TextAltered for each one; skipped
		/// while the text box is filled during selection loading.
		/// </summary>
		private void txtGrp_TextChanged(object sender, System.EventArgs e)
		{
			if(InSelection==false)
			{
				ListView.SelectedListViewItemCollection lstview;
				lstview=this.grpListe.SelectedItems;
				foreach(ListViewItem lvi in lstview) // sollte nur eine Gruppe im GruppenEdit-Mode verwaltet werden
				{
					Gruppe grp=(Gruppe)lvi.Tag;
					grp.Text=txtGrp.Text;
					if(textAltered!=null) textAltered(grp);
				}
				grpListe.ListRefresh(lstview);
			}
		}
	}
}
