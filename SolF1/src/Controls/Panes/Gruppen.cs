/*
 * Shows a project as a tree: the root is the project title, under it one device node, and under
 * that a node listing every Gruppe. Each node's Tag carries the editor or display control for that
 * node. Traverse must run first. Display, InsertGroup, RefreshData and the drag handlers reach the
 * group list through Nodes[0].Nodes[0].Nodes[0], so they need the groups node to be the device
 * node's first child. Selecting a node raises NodeChanging, then NodeClick with a BlockEdit
 * initialized for the project. In mode 0, keys add groups, and Melder items dragged from a
 * ListView can be dropped onto a group.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.Rs232;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Blocks;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Panes
{
	/// <summary>
	/// Zusammenfassung für Gruppen.
	/// </summary>
	public class Gruppen : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// NodeChanging comes from BeforeSelect, and NodeClick comes from AfterSelect and Enter.
		/// MelderDropped fires only after a confirmed renumbering in tvSettings_DragDrop.
		/// </summary>
		public delegate void MelderDroppedEventHandler();
		public event MelderDroppedEventHandler MelderDropped;
		public delegate void NodeChangingEventHandler(TreeNode n);
		public event NodeChangingEventHandler NodeChanging;
		public delegate void NodeClickEventHandler(TreeNode n, BlockEdit e);
		public event NodeClickEventHandler NodeClick;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the modus passed to Traverse. Only 0 enables group insertion by key.
		/// </summary>
		public int pd;
		private Project project = null;
		public PaneCaption paneCaption1;		
		public System.Windows.Forms.TreeView tvSettings;

		/// <summary>
		/// Passed to the diagnostic display controls. It is replaced only under the condition
		/// checked in Traverse.
		/// </summary>
		private Rs232.Rs232 comPort;

		public Gruppen()
		{
			InitializeComponent();
			paneCaption1.Caption = Sprache.tx[162];
			this.Name = Sprache.tx[130];
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.tvSettings = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// paneCaption1
			// 
			this.paneCaption1.Active = false;
			this.paneCaption1.AllowActive = false;
			this.paneCaption1.AntiAlias = false;
			this.paneCaption1.Caption = "Gruppierung";
			this.paneCaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.paneCaption1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.paneCaption1.InactiveGradientHighColor = System.Drawing.Color.CornflowerBlue;
			this.paneCaption1.InactiveGradientLowColor = System.Drawing.Color.MediumBlue;
			this.paneCaption1.Location = new System.Drawing.Point(0, 0);
			this.paneCaption1.Name = "paneCaption1";
			this.paneCaption1.Size = new System.Drawing.Size(264, 24);
			this.paneCaption1.TabIndex = 0;
			// 
			// tvSettings
			// 
			this.tvSettings.AllowDrop = true;
			this.tvSettings.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tvSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvSettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tvSettings.ImageIndex = -1;
			this.tvSettings.Location = new System.Drawing.Point(0, 24);
			this.tvSettings.Name = "tvSettings";
			this.tvSettings.SelectedImageIndex = -1;
			this.tvSettings.Size = new System.Drawing.Size(264, 480);
			this.tvSettings.TabIndex = 2;
			this.tvSettings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvSettings_KeyDown);
			this.tvSettings.DragOver += new System.Windows.Forms.DragEventHandler(this.tvSettings_DragOver);
			this.tvSettings.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvSettings_AfterSelect);
			this.tvSettings.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvSettings_BeforeSelect);
			this.tvSettings.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvSettings_DragDrop);
			this.tvSettings.Enter += new System.EventHandler(this.tvSettings_Enter);
			// 
			// Gruppen
			// 
			this.Controls.Add(this.tvSettings);
			this.Controls.Add(this.paneCaption1);
			this.Name = "Gruppen";
			this.Size = new System.Drawing.Size(264, 504);
			this.ResumeLayout(false);
		}
		#endregion

		public void Traverse (Project p, Rs232.Rs232 serPort, int modus, string usb)
		{			
			tvSettings.Tag = "SETTINGS";
			project = p;
			pd = modus;
			tvSettings.Nodes.Clear ();

			TreeNode root = tvSettings.Nodes.Add (p.Titel);
			TreeNode device = null;
			string devtype = "";
			// comPort takes serPort only when usb is empty, or when usb is null and serPort is
			// not. Otherwise the earlier value stays.
			if (usb == "" || (usb == null && serPort != null))
				comPort = serPort;
				
			if (pd == 0)
			{
				// Only the first BMZ or LED_Tableau in BlockListe becomes the device node. The
				// type check is exact, so subclasses do not match.
				foreach (PrgBlock b in p.BlockListe)
				{
					if (b.GetType () == typeof (BMZ))
					{
						device = b.DeviceNode;
						device.Tag = new BMZEdit ();
						root.Nodes.Add (device);
						devtype = "bmz";
						break;
					}
					else if (b.GetType () == typeof (LED_Tableau))
					{
						device = b.DeviceNode;
						device.Tag = new LedTabEdit ();
						root.Nodes.Add (device);
						devtype = "led";
						break;
					}
				}
				// An LED_Tableau device gets no groups node, so the Nodes[0].Nodes[0].Nodes[0]
				// lookups elsewhere fail or reach something else.
				if (device != null && devtype == "bmz") //Gruppen nur bei der BMZ
				{
					TreeNode grpdevice = device.Nodes.Add (Sprache.tx[130]);
					GruppenEdit grpedit = new GruppenEdit ();
					grpedit.GruppenPane = this;
					grpdevice.Tag = grpedit;
					PrgBlock[] groups=project.FilterBy(typeof(Gruppe));
					foreach(PrgBlock pb in groups)
					{
						Gruppe g=(Gruppe)pb;
						TreeNode gn=new TreeNode(g.NodeText);
						MelderEdit me=new MelderEdit(false);
						me.GruppenFilter=g.Nummer;
						gn.Tag=me;
						grpdevice.Nodes.Add(gn);
					}
					grpdevice.Expand();
				}
			}
			else
			{
				// For any modus other than 0, nodes get diagnostic displays bound to comPort
				// instead of editors.
				foreach (PrgBlock b in p.BlockListe)
				{
					if (b.GetType () == typeof (BMZ_Diag))
					{
						device = b.DeviceNode;
						device.Tag = new BMZDiagAnz (comPort);
						root.Nodes.Add (device);
						break;
					}
				}
				if (device != null)
				{
					TreeNode grpdevice = device.Nodes.Add (Sprache.tx[130]);
					PrgBlock[] groups=project.FilterBy(typeof(Gruppe));
					foreach(PrgBlock pb in groups)
					{
						Gruppe g=(Gruppe)pb;
						TreeNode gn=new TreeNode(g.NodeText);
						MelderDiagAnz da=new MelderDiagAnz(comPort);
						da.GruppenFilter=g.Nummer;
						gn.Tag=da;
						grpdevice.Nodes.Add(gn);
					}
					grpdevice.Expand();
				}
			}
			tvSettings.ExpandAll ();
		}

		/// <summary>
		/// Replaces the group children with one MelderEdit node per entry in grp. This happens
		/// whatever the mode. Each entry is cast to Gruppe without a check.
		/// </summary>
		public void Display (PrgBlock[] grp)
		{
			TreeNode root=null;
			try
			{
				root=tvSettings.Nodes[0].Nodes[0].Nodes[0];				
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
			if (root!=null)
			{
				root.Nodes.Clear();
				foreach(PrgBlock pb in grp)
				{
					Gruppe g=(Gruppe)pb;
					TreeNode gn=new TreeNode(g.NodeText);
					MelderEdit me=new MelderEdit(false);
					me.GruppenFilter=g.Nummer;
					gn.Tag=me;
					root.Nodes.Add(gn);
				}
				root.ExpandAll();
			}
		}

		/// <summary>
		/// Reads or writes the root node's text. The getter returns "" and the setter does nothing
		/// while the tree is empty.
		/// </summary>
		public string Projektname
		{
			get
			{
				try
				{
					return tvSettings.Nodes[0].Text;
				}
				catch
				{
					return "";
				}
			}
			set
			{
				try
				{
					tvSettings.Nodes[0].Text=value;
				}
				catch
				{

				}
			}
		}

		private void tvSettings_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			if (NodeChanging!=null)			
				NodeChanging(e.Node);			
		}

		private void tvSettings_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (NodeClick!=null)
			{
				BlockEdit edt=null;
				// BaseType matches only direct subclasses of BlockEdit. Any other Tag yields a
				// fresh empty BlockEdit. Initialize runs on every selection.
				if (e.Node.Tag!=null && e.Node.Tag.GetType().BaseType==typeof(BlockEdit))
					edt=(BlockEdit)(e.Node.Tag);
				else
					edt=new BlockEdit();					
				
				edt.Initialize(project);
				NodeClick(e.Node,edt);
			}
		}

		/// <summary>
		/// Raises NodeClick again for the current node when the tree regains focus.
		/// </summary>
		private void tvSettings_Enter(object sender, System.EventArgs e)
		{
			if (NodeClick!=null && tvSettings.SelectedNode!=null)
			{
				TreeNode tn=tvSettings.SelectedNode;
				BlockEdit edt=null;
				if (tn.Tag!=null && tn.Tag.GetType().BaseType==typeof(BlockEdit))
					edt=(BlockEdit)(tn.Tag);
				else
					edt=new BlockEdit();					
				
				edt.Initialize(project);
				NodeClick(tn,edt);
			}		
		}

		private void InsertGroup()
		{
			TreeNode root=null;
			try
			{
				root=tvSettings.Nodes[0].Nodes[0].Nodes[0];				
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
			if (root!=null)
			{
				// The new number is the highest existing Nummer plus one. For groups 1, 2 and 5 it
				// is 6; with no groups it is 1. Gaps are not reused.
				int newNr=0;
				PrgBlock[] groups=project.FilterBy(typeof(Gruppe));
				if (groups!=null && groups.Length>0)
				{
					foreach(PrgBlock pb in groups)
					{
						Gruppe g=(Gruppe)pb;
						newNr=Math.Max(newNr,g.Nummer);
					}
				}
				Gruppe gnew=new Gruppe();
				gnew.Nummer=newNr+1;
				project.AddBlock(gnew);
				
				TreeNode gn=new TreeNode(gnew.NodeText);
				MelderEdit me=new MelderEdit(true);
				me.GruppenFilter=gnew.Nummer;
				gn.Tag=me;
				root.Nodes.Add(gn);
				gn.EnsureVisible();
				// Setting SelectedNode triggers BeforeSelect and AfterSelect, so NodeClick shows
				// the new group's editor.
				tvSettings.SelectedNode=gn;
			}
		}

		private void tvSettings_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Oemplus, Insert and numpad Add all insert a zone, in project mode only.
			if (pd==0 && (e.KeyCode==System.Windows.Forms.Keys.Oemplus ||
				e.KeyCode==System.Windows.Forms.Keys.Insert  ||
				e.KeyCode==System.Windows.Forms.Keys.Add))
				this.InsertGroup();
		}

	
		private void tvSettings_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only the first dragged item decides whether the drag is handled.
			System.Windows.Forms.ListView.SelectedListViewItemCollection x =(System.Windows.Forms.ListView.SelectedListViewItemCollection) e.Data.GetData(typeof(System.Windows.Forms.ListView.SelectedListViewItemCollection));
			Melder m =null;
			if ( x!=null && x.Count>0 && x[0].Tag.GetType()==typeof(Melder))
				m =(Melder)x[0].Tag;
			if (m!=null)
			{
				try
				{
					// Clears the highlight on every group node before marking the one under the
					// cursor.
					foreach (TreeNode tn in tvSettings.Nodes[0].Nodes[0].Nodes[0].Nodes)					
						if (tn.BackColor!=SystemColors.Window)
							tn.BackColor=SystemColors.Window;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				// e.X and e.Y are screen coordinates and must be converted before the hit test.
				TreeNode t=tvSettings.GetNodeAt(tvSettings.PointToClient(new Point(e.X, e.Y)));	
				if (t!=null && t.Tag!=null && t.Tag.GetType()==typeof(MelderEdit))
				{
					MelderEdit me=(MelderEdit)t.Tag;
					// A target with GruppenFilter 0 or below is not highlighted, and e.Effect is
					// left as it was.
					if (me.GruppenFilter>0)
					{
						if (t.BackColor != Color.LightBlue)
							t.BackColor =  Color.LightBlue;
						e.Effect = DragDropEffects.Copy;
					}
				}
				else
					e.Effect=DragDropEffects.None;
			}
		}

		private void tvSettings_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			System.Windows.Forms.ListView.SelectedListViewItemCollection x =(System.Windows.Forms.ListView.SelectedListViewItemCollection) e.Data.GetData(typeof(System.Windows.Forms.ListView.SelectedListViewItemCollection));
			Boolean change = false;
			TreeNode t=null;
			int newgr=0;
			int newnr=1;
			// Each Melder item gets the group of the node under the drop point. That node is the
			// same for every item.
			foreach (ListViewItem lvi in x)
				if (lvi.Tag.GetType()==typeof(Melder))
				{
					Melder m = (Melder)lvi.Tag;	
					t=tvSettings.GetNodeAt(tvSettings.PointToClient(new Point(e.X, e.Y)));	
					if (t!=null && t.Tag!=null && t.Tag.GetType()==typeof(MelderEdit))
					{
						MelderEdit me=(MelderEdit)t.Tag;
						if (me.GruppenFilter>0)
						{
							t.BackColor=SystemColors.Window;
							m.Gruppe=me.GruppenFilter;
							newgr = me.GruppenFilter;
							change=true;
						}
					}
				}
			// The group change is already applied here. Answering No only skips the renumbering.
			if (change && MessageBox.Show(Sprache.tx[605], 
				Sprache.tx[491], MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
			{
				
				// Renumbers every Melder in the target group from 1 in FilterBy order, including
				// those already there. For example, numbers 4, 7 and 9 become 1, 2 and 3.
				foreach(PrgBlock pb in project.FilterBy(typeof(Melder)))
				{					
					Melder m=(Melder)pb;
					if (m.Gruppe == newgr) m.Nummer=newnr++;
				}
				tvSettings.Focus();
				if (t!=null)
					tvSettings.SelectedNode=t;
				if (MelderDropped!=null)
					MelderDropped();
			}
		}

		/// <summary>
		/// Updates the text of the group node whose MelderEdit filter equals g.Nummer. Nodes with
		/// other Tag types are skipped.
		/// </summary>
		public void RefreshData(Gruppe g)
		{
			foreach(TreeNode node in tvSettings.Nodes[0].Nodes[0].Nodes[0].Nodes)			
			{
				if (node.Tag.GetType()==typeof(MelderEdit))
				{
					MelderEdit me=(MelderEdit)node.Tag;
					if (me.GruppenFilter==g.Nummer)
					{
						node.Text=g.NodeText;
					}
				}
			}	
		}
	}
}
