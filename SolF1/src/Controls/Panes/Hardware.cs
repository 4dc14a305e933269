/*
 * Builds a tree of a project's panel hardware and lets the user add or remove ring cards. Traverse
 * must run first: it sets the project, the mode in pd, RingMaximum and comPort, and the selection
 * handlers, NextRing, InsertRing and RemoveRing all depend on them. Each node's Tag holds the
 * editor or diagnosis view for that node. Selecting a node raises NodeChanging before the change
 * and NodeClick after it, with the editor initialized against the project. In project mode,
 * inserting a ring also adds its eight outputs to the project, and removing one deletes that
 * ring's outputs and Melder blocks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Blocks;
using TELLERIO.SELVEVIK.Rs232;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Panes
{
	public class Hardware : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TreeView tvDevice;
		public PaneCaption paneCaption1;
		public delegate void NodeChangingEventHandler(TreeNode n);
		public delegate void NodeClickEventHandler(TreeNode n, BlockEdit e);

		private NodeChangingEventHandler nodeChangingHandler;
		/// <summary>
		/// The custom accessors lock on the control, so adding and removing subscribers are
		/// serialized with each other.
		/// </summary>
		public event NodeChangingEventHandler NodeChanging
		{
			add {lock(this){nodeChangingHandler+=value;}}
			remove {lock(this){nodeChangingHandler-=value;}}
		}
		private NodeClickEventHandler nodeClickHandler;
		public event NodeClickEventHandler NodeClick
		{
			add {lock(this){nodeClickHandler+=value;}}
			remove {lock(this){nodeClickHandler-=value;}}
		}
		/// <summary>
		/// Mode passed to Traverse: 0 builds the project tree and allows ring editing, and any
		/// other value builds the diagnosis tree.
		/// </summary>
		public int pd;
		private System.Windows.Forms.ContextMenu ctxMenuRing;
		private System.Windows.Forms.MenuItem miAddKarte;
		private System.Windows.Forms.MenuItem miRemKarte;
		/// <summary>
		/// Highest ring number InsertRing accepts: 9 for type F1, 1 for F2, 0 otherwise. The ring
		/// context menu needs at least 2.
		/// </summary>
		private int RingMaximum;
		private TELLERIO.SELVEVIK.Rs232.Rs232 comPort;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Project project = null;
 
		public Hardware()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Replaces the designer's fixed caption with the localized text.
			paneCaption1.Caption = Sprache.tx[101];
		}
 
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Text of the root node, which Traverse sets to the project title. With an empty tree the
		/// indexer throws, so the getter returns "" and the setter does nothing.
		/// </summary>
		public string Projektname
		{
			get
			{
				try
				{
					return tvDevice.Nodes[0].Text;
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
					tvDevice.Nodes[0].Text = value;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Rebuilds the whole tree from p. Rings come first under the panel node and the fixed
		/// category nodes follow, because InsertRing inserts a ring at index ring-1 and NextRing
		/// scans the panel node's children from the start.
		/// </summary>
		public void Traverse(Project p, TELLERIO.SELVEVIK.Rs232.Rs232 serPort, int modus, string usb)
		{
			this.miAddKarte.Text=Sprache.tx[164];
			this.miRemKarte.Text=Sprache.tx[165];
			this.ctxMenuRing.MenuItems.Add(0,miAddKarte);
			this.ctxMenuRing.MenuItems.Add(1,miRemKarte);

			TELLERIO.SELVEVIK.SolF1.PrgBlocks.BMZ bmzBlock= new TELLERIO.SELVEVIK.SolF1.PrgBlocks.BMZ();
			// The type comes from a newly created BMZ block, not from a block in p.
			if (bmzBlock.BMZtyp== "F1")RingMaximum=9;
			else if (bmzBlock.BMZtyp=="F2")RingMaximum=1;
			else RingMaximum=0;

			// && binds tighter than ||, so the port is kept when usb is "", or when usb is null
			// and serPort is not null.
			if (usb=="" || usb==null && serPort!=null)
				comPort=serPort;

			pd=modus;
			tvDevice.Tag = "DEVICE";
			this.project = p;
			tvDevice.Nodes.Clear();
			TreeNode root = tvDevice.Nodes.Add(p.Titel);
			TreeNode ringAusg = null;
			TreeNode sensEing = null;
			TreeNode sonders = null;
			TreeNode gruppLed = null;
			TreeNode steuerung = null;
			TreeNode feiertag = null;
			TreeNode zeitpgr = null;
			TreeNode uart = null;
			TreeNode bmz = null;
			TreeNode fat=null;
			TreeNode netwerk=null;
			TreeNode ledTab=null;
			if (modus==0)
			{
				// The first BMZ or LED_Tableau block in list order becomes the panel node, and
				// only one is used.
				foreach (PrgBlock pb in p.BlockListe)
				{
					if (pb.GetType()==typeof(BMZ))
					{
						bmz = pb.DeviceNode;
						bmz.Tag = new BMZEdit();
						root.Nodes.Add(bmz);
						break;
					}
					else if (pb.GetType()==typeof(LED_Tableau))
					{
						bmz = pb.DeviceNode;
						bmz.Tag = new LedTabEdit();
						root.Nodes.Add(bmz);
						break;
					}
				}
 
				if (bmz!=null)
				{
					if (bmzBlock.BMZtyp!="LED")
					{
						PrgBlock[] pbArray = project.FilterBy(typeof(TELLERIO.SELVEVIK.SolF1.PrgBlocks.Melder));
						// lastRing starts at 0, so the first Melder always starts a ring lookup. A
						// repeated ring only triggers another lookup when the ring number changes
						// between consecutive blocks.
						int lastRing=0;
						foreach (PrgBlock pb in pbArray)
						{
							TELLERIO.SELVEVIK.SolF1.PrgBlocks.Melder melder = (Melder)pb;
							int ring= melder.Ring;
							int segm= melder.Segment;
							if (ring!=lastRing)
							{
								lastRing=ring;
								string strRing=Sprache.tx[166]+ ring.ToString(FormatStrings.F1);
								TreeNode t=null;
								// The search by label keeps a ring that comes back later in the
								// list from getting a second node.
								foreach (TreeNode tn in bmz.Nodes)
								{
									if (tn.Text==strRing)
									{
										t= tn;
										break;
									}
								}
								// Each new ring node gets two segment children forming a pair
								// around the Melder's segment. An even segment 4 gives segments 3
								// and 4, and an odd segment 5 gives segments 5 and 6.
								if (t==null)
								{
									t=new TreeNode(strRing);
									MelderEdit mfE= new MelderEdit(false);
									mfE.RingFilter= ring;
									t.Tag= mfE;
									bmz.Nodes.Add(t);
									MelderEdit mf2= new MelderEdit(false);
									mf2.SegmentFilter=segm;
									if (segm%2==0)
									{
										string strSegm=Sprache.tx[59]+ (segm-1).ToString(FormatStrings.F1);
										string strSegm2=Sprache.tx[59]+ (segm).ToString(FormatStrings.F1);
										MelderEdit mfe2= new MelderEdit(false);
										mfe2.SegmentFilter=segm-1;
										TreeNode t1=new TreeNode(strSegm);
										t1.Tag= mfe2;
										t.Nodes.Add(t1);
										TreeNode t2=new TreeNode(strSegm2);
										t2.Tag=mf2;
										t.Nodes.Add(t2);
									}
										
									else
									{
										string strSegm1=Sprache.tx[59]+ (segm).ToString(FormatStrings.F1);
										string strSegm2=Sprache.tx[59]+ (segm+1).ToString(FormatStrings.F1);
										TreeNode tsegm1=new TreeNode(strSegm1);
										tsegm1.Tag= mf2;
										t.Nodes.Add(tsegm1);
										MelderEdit me2= new MelderEdit(false);
										TreeNode tsegm2=new TreeNode(strSegm2);
										me2.SegmentFilter=segm+1;
										tsegm2.Tag=me2;
										t.Nodes.Add(tsegm2);
									}
								}
							}
						}
					}
					// Category nodes are added after the rings, so ring nodes keep the lowest
					// indices under the panel node.
					uart = bmz.Nodes.Add(Sprache.tx[170]);
					uart.Tag=new UARTEdit();
					ringAusg = bmz.Nodes.Add(Sprache.tx[81]);
					ringAusg.Tag=new AusgangEdit();
					sensEing = bmz.Nodes.Add(Sprache.tx[80]);
					sensEing.Tag=new EingangEdit();
					if (bmzBlock.BMZtyp!="LED") 
					{
						sonders = bmz.Nodes.Add(Sprache.tx[151]);//Sondermelder
						sonders.Tag = new SondertasteEdit();
						gruppLed = bmz.Nodes.Add(Sprache.tx[407]);
						gruppLed.Tag = new GruppenLEDEdit();
					}
					else
					{
						// LED panels get a fixed table node with four adapter children numbered 1
						// to 4.
						ledTab= bmz.Nodes.Add(Sprache.tx[508]);
						ledTab.Tag= new LedTabEdit();
						TreeNode ledAdapter1=new TreeNode(Sprache.tx[508]+" 1");
						LedAdapterEdit led1= new LedAdapterEdit();
						led1.LedAdapterNr=1;
						ledAdapter1.Tag=led1;
						ledTab.Nodes.Add(ledAdapter1);
						TreeNode ledAdapter2=new TreeNode(Sprache.tx[508]+" 2");
						LedAdapterEdit led2= new LedAdapterEdit();
						led2.LedAdapterNr=2;
						ledAdapter2.Tag=led2;
						ledTab.Nodes.Add(ledAdapter2);
						TreeNode ledAdapter3=new TreeNode(Sprache.tx[508]+" 3");
						LedAdapterEdit led3= new LedAdapterEdit();
						led3.LedAdapterNr=3;
						ledAdapter3.Tag=led3;
						ledTab.Nodes.Add(ledAdapter3);
						TreeNode ledAdapter4=new TreeNode(Sprache.tx[508]+" 4");
						LedAdapterEdit led4= new LedAdapterEdit();
						led4.LedAdapterNr=4;
						ledAdapter4.Tag=led4;
						ledTab.Nodes.Add(ledAdapter4);
					}
					steuerung = bmz.Nodes.Add(Sprache.tx[47]);//Steuereingänge
					steuerung.Tag = new SteuerungEdit();
					if (bmzBlock.BMZtyp!="LED")
					{
						feiertag = bmz.Nodes.Add(Sprache.tx[77]);
						feiertag.Tag = new FeiertagEdit();
						zeitpgr = bmz.Nodes.Add(Sprache.tx[76]);
						zeitpgr.Tag = new ZeitprogrammEdit();
						TreeNode ereignis= new TreeNode(Sprache.tx[163]);
						ereignis.Tag= new EreignisEdit(this.comPort);
						bmz.Nodes.Add(ereignis);
					}
				}
			}
			else
			{ //Diagnose
				// Diagnosis mode uses the first BMZ_Diag block as the panel node.
				foreach (PrgBlock pb in p.BlockListe)
				{
					if (pb.GetType()==typeof(BMZ_Diag))
					{
						bmz = pb.DeviceNode;
						bmz.Tag = new BMZDiagAnz(this.comPort);
						root.Nodes.Add(bmz);
						break;
					}
				}
				if (bmz!=null)
				{
					PrgBlock[] pb1Array = project.FilterBy(typeof(TELLERIO.SELVEVIK.SolF1.PrgBlocks.Baugruppe_Diag));
					foreach (PrgBlock pb in pb1Array )
					{
						TELLERIO.SELVEVIK.SolF1.PrgBlocks.Baugruppe_Diag baugr= (Baugruppe_Diag)pb;
						for (int i=1;i<=2;i++)
						{
							// Each Baugruppe_Diag block number n gives segments 2n-1 and 2n. For
							// example, n=3 gives segments 5 and 6.
							int segm= (baugr.Nr-1)*2+i;
							// This label uses the plain number without FormatStrings.F1, unlike
							// the project-mode ring labels.
							string strRing=Sprache.tx[166]+ baugr.Nr;
							string strSegm=Sprache.tx[59]+ (segm).ToString(FormatStrings.F1);
							
							TreeNode t=null;
							foreach (TreeNode tn in bmz.Nodes)
							{
								if (tn.Text==strRing)
								{
									t= tn;
									break;
								}
							}
							if (t==null)
							{
								t=new TreeNode(strRing);
								BaugruppeDiagAnz bau= new BaugruppeDiagAnz();
								bau.BauGruppenFilter= baugr.Nr;
								t.Tag= bau;
								bmz.Nodes.Add(t);
							}
							TreeNode tsegm=new TreeNode(strSegm);
							MelderDiagAnz mbau= new MelderDiagAnz(this.comPort);
							mbau.SegmentFilter=segm;
							tsegm.Tag=mbau;
							t.Nodes.Add(tsegm);
						}
						// For F2 and LED only the first Baugruppe_Diag block gets nodes.
						if (bmzBlock.BMZtyp=="F2" || bmzBlock.BMZtyp=="LED")
							break;//F2 hat nur 1 Baugruppe diag.
					}
					ringAusg = bmz.Nodes.Add(Sprache.tx[81]);
					ringAusg.Tag=new AusgangDiagAnz();
					sensEing = bmz.Nodes.Add(Sprache.tx[80]);
					sensEing.Tag=new EingangDiagAnz();
					fat= bmz.Nodes.Add(Sprache.tx[465]);
					fat.Tag=new FatDiagAnz();
					// The network node is added only for F1.
					if (bmzBlock.BMZtyp=="F1")
					{
						netwerk=bmz.Nodes.Add(Sprache.tx[357]);
						netwerk.Tag= new NetzwerkDiagAnz();
					}
					steuerung = bmz.Nodes.Add(Sprache.tx[47]);
					steuerung.Tag = new SteuerungDiagAnz();
					TreeNode ereignis= new TreeNode(Sprache.tx[163]);
					ereignis.Tag= new EreignisEdit(this.comPort);
					bmz.Nodes.Add(ereignis);
				}
			}

			// Expands all nodes so that every ring and segment is visible after the rebuild.
			tvDevice.ExpandAll();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.paneCaption1 = new PaneCaption();
			this.tvDevice = new System.Windows.Forms.TreeView();
			this.ctxMenuRing = new System.Windows.Forms.ContextMenu();
			this.miAddKarte = new System.Windows.Forms.MenuItem();
			this.miRemKarte = new System.Windows.Forms.MenuItem();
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
			this.paneCaption1.InactiveGradientHighColor = System.Drawing.Color.CornflowerBlue;
			this.paneCaption1.InactiveGradientLowColor = System.Drawing.Color.MediumBlue;
			this.paneCaption1.Location = new System.Drawing.Point(0, 0);
			this.paneCaption1.Name = "paneCaption1";
			this.paneCaption1.Size = new System.Drawing.Size(264, 24);
			this.paneCaption1.TabIndex = 0;
			// 
			// tvDevice
			// 
			this.tvDevice.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tvDevice.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvDevice.ImageIndex = -1;
			this.tvDevice.Location = new System.Drawing.Point(0, 24);
			this.tvDevice.Name = "tvDevice";
			this.tvDevice.SelectedImageIndex = -1;
			this.tvDevice.Size = new System.Drawing.Size(264, 432);
			this.tvDevice.TabIndex = 1;
			this.tvDevice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvDevice_KeyDown);
			this.tvDevice.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvDevice_AfterSelect);
			this.tvDevice.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvDevice_BeforeSelect);
			this.tvDevice.Enter += new System.EventHandler(this.tvDevice_Enter);
			// 
			// ctxMenuRing
			// 
			this.ctxMenuRing.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.miAddKarte,
																						this.miRemKarte});
			// 
			// miAddKarte
			// 
			this.miAddKarte.Index = 0;
			this.miAddKarte.Text = "Ringkarte hinzufügen";
			this.miAddKarte.Click += new System.EventHandler(this.miAddKarte_Click);
			// 
			// miRemKarte
			// 
			this.miRemKarte.Index = 1;
			this.miRemKarte.Text = "Ringkarte entfernen";
			this.miRemKarte.Click += new System.EventHandler(this.miRemKarte_Click);
			// 
			// Hardware
			// 
			this.Controls.Add(this.tvDevice);
			this.Controls.Add(this.paneCaption1);
			this.Name = "Hardware";
			this.Size = new System.Drawing.Size(264, 456);
			this.ResumeLayout(false);

		}
		#endregion
		#region Event Handling Methods

		/// <summary>
		/// Passes the selected node and its editor to NodeClick, then decides whether the ring
		/// context menu applies.
		/// </summary>
		private void tvDevice_AfterSelect(object sender,System.Windows.Forms.TreeViewEventArgs e)
		{
			if(nodeClickHandler != null)
			{
				BlockEdit be=null;
				// Only a Tag whose direct base class is BlockEdit is reused. A plain BlockEdit, a
				// deeper subclass, or no Tag at all gets a fresh BlockEdit. Either way the editor
				// is initialized with the current project before the handler runs.
				if (e.Node.Tag!=null && e.Node.Tag.GetType().BaseType==typeof(BlockEdit))
				{
					be= (BlockEdit)e.Node.Tag;
				}
				else
					be= new BlockEdit();
				be.Initialize(this.project);
				nodeClickHandler(e.Node,be);
			}
			// The ring context menu is offered only in project mode when at least two rings are
			// allowed, and only on ring nodes or on nodes starting with the caption text.
			if(this.RingMaximum>=2 && pd==0)
				if (e.Node.Text.StartsWith(Sprache.tx[166]) || e.Node.Text.StartsWith(Sprache.tx[101]))
			{
				tvDevice.ContextMenu= this.ctxMenuRing;
				return;
			}
			tvDevice.ContextMenu= null;

		}
		/// <summary>
		/// e.Node is the node about to become selected, and the current selection has not changed
		/// yet.
		/// </summary>
		private void tvDevice_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			if(nodeChangingHandler != null)
				nodeChangingHandler(e.Node);
		}

		private void tvDevice_Enter(object sender, System.EventArgs e)
		{
		}


		#endregion

		#region Menümethoden
		/// <summary>
		/// Liefert die Nummer der nächsten freien Ringkarte.
		/// </summary>
		private int NextRing
		{
			get
			{
				int nd=1;
				// Reads the children of the panel node, which is the first child of the root.
				// Throws if Traverse has not built one.
				TreeNodeCollection tnc = tvDevice.Nodes[0].Nodes[0].Nodes;
				foreach (TreeNode tn in tnc)
				{
					// Only ring nodes carry a MelderEdit with RingFilter above 0. Other category
					// tags and MelderEdits without a ring filter are skipped.
					if (tn.Tag.GetType()== typeof(MelderEdit))
					{
						MelderEdit m= (MelderEdit)tn.Tag;
						// Counts consecutive ring numbers from 1 and stops at the first gap. Rings
						// 1, 2 and 4 give 3, and rings 1 and 2 give 3.
						if (m.RingFilter>0)
							if (nd==m.RingFilter)
								nd++;
							else
								break;
					}
				}
				return nd;
			}
		}
		/// <summary>
		/// Entfernt eine Ringkarte aus der Konfig, wenn der selektierte Node ein Ring ist.
		/// </summary>
		private void RemoveRing()
		{
			TreeNode tn= this.tvDevice.SelectedNode;
			if (tn!=null && tn.Text.StartsWith(Sprache.tx[166]))
			{
				MelderEdit meditRing = (MelderEdit)tn.Tag;
				// Ring 1 is never removed.
				if (meditRing.RingFilter==1) return;
				//Ausgängetabelle anpassen
				int start= 16 + (meditRing.RingFilter-1)*8+1;
				int end= start+7;
				PrgBlock[] pbArray= project.FilterBy(typeof(TELLERIO.SELVEVIK.SolF1.PrgBlocks.Ausgang));
				foreach (PrgBlock pb in pbArray)
				{
					TELLERIO.SELVEVIK.SolF1.PrgBlocks.Ausgang ausg= (TELLERIO.SELVEVIK.SolF1.PrgBlocks.Ausgang)pb;
					if (ausg.Nummer>= start && ausg.Nummer<= end && ausg.Art== TELLERIO.SELVEVIK.SolF1.PrgBlocks.Ausgang.AusgArt.Ausgang)
						project.RemoveBlock(ausg);
				}
				//Melderadaptertabelle anpassen
				PrgBlock[] pbArrayAdapt= project.FilterBy(typeof(TELLERIO.SELVEVIK.SolF1.PrgBlocks.Melder));
				foreach (PrgBlock pb in pbArrayAdapt)
				{
					TELLERIO.SELVEVIK.SolF1.PrgBlocks.Melder melderAdapt= (TELLERIO.SELVEVIK.SolF1.PrgBlocks.Melder)pb;
					// Every Melder block on the removed ring leaves the project as well.
					if (melderAdapt.Ring==meditRing.RingFilter)project.RemoveBlock(melderAdapt);
				}

				//Note aus Tree entfernen
				tn.Remove();
			}
		}
		/// <summary>
		/// Fügt eine Ringkarte in die Konfig, wenn der selektierte Node der Blocktree ist.
		/// </summary>
		private void InsertRing()
		{
			// Without a panel node (no tree yet, or no panel block) there is nothing to add to.
			if (tvDevice.Nodes.Count==0 || tvDevice.Nodes[0].Nodes.Count==0) return;
			int nextRing = NextRing;
			// NextRing fills the lowest gap first. The ring is not created if that number is above
			// RingMaximum, so with F2 (maximum 1) nothing is ever added.
			if (nextRing>RingMaximum) return;
			TreeNode root = tvDevice.Nodes[0].Nodes[0];
			string strRing=Sprache.tx[166]+ (nextRing).ToString(FormatStrings.F1);
			// Rings occupy the first positions under the panel node, so ring n goes to index n-1
			// and stays ahead of the category nodes.
			int pos = nextRing-1;
			TreeNode tn=new TreeNode(strRing);
			MelderEdit mfE= new MelderEdit(true);
			mfE.RingFilter= nextRing;
			tn.Tag= mfE;
			root.Nodes.Insert(pos,tn);
			// Ring n gets segments 2n-1 and 2n. Ring 3 gets segments 5 and 6.
			int segm= nextRing*2-1;
			TreeNode tsegm=new TreeNode(Sprache.tx[59]+ (segm).ToString(FormatStrings.F1));
			MelderEdit mfsegm= new MelderEdit(true);
			mfsegm.SegmentFilter=segm;
			tsegm.Tag= mfsegm;
			segm++;//wg ungerade segment wird das Segment pro Ring +1 eingefügt.
			TreeNode tsegm2=new TreeNode(Sprache.tx[59]+ (segm).ToString(FormatStrings.F1));
			MelderEdit mfsegm2= new MelderEdit(true);
			mfsegm2.SegmentFilter=segm;
			tsegm2.Tag= mfsegm2;
			tn.Nodes.Add(tsegm);
			tn.Nodes.Add(tsegm2);
			//Ausgängetabelle anpassen
			PrgBlock[] pbArray= project.FilterBy(typeof(TELLERIO.SELVEVIK.SolF1.PrgBlocks.Ausgang));
			// Only the ring's first output number is checked. For ring 3 that is 33, and if it
			// exists none of outputs 33 to 40 are added.
			int iSet=0;
			foreach (PrgBlock pb in pbArray)
			{
				TELLERIO.SELVEVIK.SolF1.PrgBlocks.Ausgang ausg= (TELLERIO.SELVEVIK.SolF1.PrgBlocks.Ausgang)pb;
				if (ausg.Nummer==16+(nextRing-1)*8+1)
					iSet=1;
			}
			if (iSet==0)
				for (int i=1;i<=8;i++)
					project.AddBlock(new Ausgang(16+(nextRing-1)*8+i, TELLERIO.SELVEVIK.SolF1.PrgBlocks.Ausgang.AusgArt.Ausgang));
				
			//Änderungen wirksam machen
			tn.ExpandAll();
			tn.EnsureVisible();
			// Selecting the new ring runs tvDevice_AfterSelect, which raises NodeClick for it and
			// sets the context menu.
			tvDevice.SelectedNode=tn;
		}

		#endregion
		#region Eventhandler

		/// <summary>
		/// Behandelt die Keyboard-Events
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tvDevice_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Besides Add and Insert, key value Oemplus also inserts a ring. Besides Delete and
			// Subtract, OemMinus also removes one. Rings are added and removed in project mode only.
			if (pd!=0) return;
			if (e.KeyCode == Keys.Add || e.KeyCode == Keys.Insert || e.KeyValue==(int)Keys.Oemplus) this.InsertRing();
			if(e.KeyCode == Keys.Delete || e.KeyCode == Keys.Subtract || e.KeyValue==(int)Keys.OemMinus) this.RemoveRing();
		
		}
		/// <summary>
		/// Context menu entry that adds the next free ring.
		/// </summary>
		private void miAddKarte_Click(object sender, System.EventArgs e)
		{
			this.InsertRing();
		}

		/// <summary>
		/// Context menu entry that removes the selected ring.
		/// </summary>
		private void miRemKarte_Click(object sender, System.EventArgs e)
		{
			this.RemoveRing();
		}
		#endregion
	}
}
