/*
 * Wraps a details-view ListView in a user control that shows an array of objects as rows, reading
 * each column's text from a named property by reflection. Each Bind overload passes header and
 * property names to BindInternal, which rebuilds the columns, picks an image for each row and
 * stores the source object in the row's Tag. ListRefresh and AddItem later reread those properties
 * through the recorded column list, so a Bind call must come first or they fill no text. Sort
 * installs a per-column comparer and sizes the columns, and mouse and selection input is passed on
 * through two events and DoDragDrop.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using Melder=TELLERIO.SELVEVIK.SolF1.PrgBlocks.Melder;
using Melder_Diag=TELLERIO.SELVEVIK.SolF1.PrgBlocks.Melder_Diag;
using LED=TELLERIO.SELVEVIK.SolF1.PrgBlocks.LED;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Summary description for SimpleList.
	/// </summary>
	public class SimpleList : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Pairs a column's header text with the property it shows and the subitem slot it writes
		/// to. Instances are kept only in the columns collection; the ListView gets its own plain
		/// headers.
		/// </summary>
		public class SLColHeader : ColumnHeader
		{
			
			//FIELDS
			private	string				property	= null;
			/// <summary>
			/// Position in ListViewItem.SubItems. Slot 0 is the item's own text, so the first
			/// column writes there too.
			/// </summary>
			private	int					subItemIndex= -1;



			public SLColHeader(string text, int subIndex, string prop,
				int width, HorizontalAlignment align) : base() 
			{
				this.property	= prop;
				this.Text		= text;
				this.Width		= width;
				this.TextAlign	= align;
				this.subItemIndex=subIndex;
			}

			public string Property 
			{
				get { return this.property; }
			}

			public int SubItemIndex
			{
				get { return this.subItemIndex; }
			}

		} //class SLColHeader
		
		
		/// <summary>
		/// Typed list of SLColHeader records. ListRefresh walks it in insertion order, which
		/// BindInternal makes match the subitem order.
		/// </summary>
		public class SLColHeaderCollection : CollectionBase
		{
			public SLColHeaderCollection() : base() {}

			public SLColHeader this[int index] 
			{
				get { return (SLColHeader) List[index]; }
			}

			public void Add(string text, int subIndex, string prop, int width, HorizontalAlignment align)
			{
				SLColHeader h = new SLColHeader(text, subIndex, prop, width, align);
				List.Add(h);
			}
			public void Add(SLColHeader h) 
			{
				List.Add(h); 
			}

		} //class SLColHeaderCollection
		
		//------------------------------
		//----- events-----------------
		//------------------------------
		public delegate void SelectionAlteredEventHandler(ListView.SelectedListViewItemCollection selection);
		/// <summary>
		/// Raised only when exactly one row is selected, not when the selection is cleared or
		/// several rows are chosen.
		/// </summary>
		public event SelectionAlteredEventHandler	SelectionAltered;
		
		public delegate void ListDoubleClickedEventHandler(object sender, EventArgs e);
		/// <summary>
		/// Raised on a double click and also on a right mouse button press in the list.
		/// </summary>
		public event ListDoubleClickedEventHandler ListDoubleClicked;


		//------------------------------
		//--- parts of simple list -----
		//------------------------------
		private ListView lvItems;
		private ImageList listViewImages;
		private System.ComponentModel.IContainer components;
		private ColumnHeader colHeader1;
		private ImageList imageListMelder;
		/// <summary>
		/// Values are cast to int and used as positions in listViewImages. Empty (-1) leaves a row
		/// without an image.
		/// </summary>
		public enum ImageIndex {Empty	= -1,
				  Uhr = 0,
				  UART=1,
				  Melder=2, 
				  SchraubSchl=3,
				  Ausgang=4,
				  Relais=5,
				  Steuerlinie=6,
				  Gruppe=7,
				  Eingang=8,
				  Taste=9,
				  Alarmabh=10,
				  Steuerung=11,
				  FAT=12,
				  LEDrot=13,
				  LEDgelb=14};
		public enum ImageMelder{Empty=-1,AutomatikH=0, MCP=1, ModulH=2,
				   SireneH=3, SockelsireneH=4, BlitzleuchteH=5,Unbekannt=6,ListecSec15=7};
		
		//-----------------------------
		//--- fields ------------------
		//-----------------------------
		/// <summary>
		/// Sortiert auf- oder absteigend
		/// </summary>
		public bool aufwaerts;

		/// <summary>
		/// Set by BindInternal, and stays null until the first Bind. While it is null, the per-item
		/// ListRefresh does nothing.
		/// </summary>
		private SLColHeaderCollection	columns			= null;
		/// <summary>
		/// Name of a property that returns an ImageIndex. When it is set, it decides each row's
		/// image on refresh.
		/// </summary>
		private string					imageProperty	= null;
		/// <summary>
		/// Default image for refreshed rows whose Tag is neither a Melder nor a Melder_Diag.
		/// </summary>
		private ImageIndex				imageIndex		= ImageIndex.Empty;


		public SimpleList()
		{
			InitializeComponent();
		}

		
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null ) 
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <value>Mehrfachselektion wird gekennzeichnet</value>
		public bool MultiSelect
		{
			set	{this.lvItems.MultiSelect=value;	}
			get {return this.lvItems.MultiSelect;	}
		}


		/// <summary>
		/// Liste von allen Items befreien
		/// </summary>
		public void ListClear()
		{
			this.lvItems.Items.Clear();
		}


		/// <summary>
		/// Aktualisiert alle angezeigten Items in der Liste
		/// </summary>
		public void ListRefresh()
		{
			// The control is hidden while all rows are rewritten and resorted, and it is shown
			// again at the end.
			Hide();
			foreach(ListViewItem it	in	this.lvItems.Items)
			{
				ListRefresh(it);	
			}	
			// After a full refresh the rows are always sorted ascending by the first column.
			Sort (0,true);
			Show();
		}


		
		
		/// <summary>
		/// Aktualisiert alle Texte in der Liste für ein Item
		/// </summary>
		private void ListRefresh(ListViewItem it)
		{
			// Starts from the image given to Bind. Melder and Melder_Diag objects replace it with
			// their type object's image.
			int image =(int)imageIndex;
			if (columns !=null) //Columnzuordnungen	vorhanden
			{
				object o = it.Tag;
				// Exact type checks, so subclasses of Melder are not matched here.
				if (o.GetType() == typeof(Melder))
				{
					Melder mel = (Melder)o;
					image = mel.TypObject.Image;
				}
				else if (o.GetType() == typeof(Melder_Diag))
				{
					Melder_Diag	mel	= (Melder_Diag)o;
					image = mel.TypObject.Image;	
				}//---------------------------------

				// A named image property takes precedence. In that branch the computed image value
				// is not used at all.
				if(this.imageProperty !=null)
				{
				PropertyInfo pi = null;
				pi = o.GetType().GetProperty(imageProperty);
				try
				{
				// If the property is missing or write-only, the row keeps its current image. A
				// read or cast error is reported after Show, because the control may be hidden by
				// the caller.
				if(pi !=null && pi.CanRead)
				{
					ImageIndex index = (ImageIndex)pi.GetValue(o,null);
					it.ImageIndex =	(int)	index;
				}
				}catch(Exception e){Show();MessageBox.Show(e.Message);}
				}else
				it.ImageIndex = image;


				// Each recorded column rereads its property from the Tag object and writes the
				// text into its SubItemIndex slot.
				foreach(SLColHeader h in columns)
				{
					PropertyInfo propInfo;
					propInfo = o.GetType().GetProperty(h.Property);
					if(propInfo != null	&& propInfo.CanRead)
					{
						string	text=	Convert.ToString(propInfo.GetValue(o,null));
						if(text != null)
						{	
							try{
								// Fails if the row has fewer subitems than the column index, for
								// example when it was added with fewer values. The error is shown
								// rather than thrown.
								it.SubItems[ h.SubItemIndex ].Text = text;
							}catch(Exception e){this.Show();MessageBox.Show(e.Message);}
						}
					}	
				}
			}
		}

		
		/// <summary>
		/// Refreshes only the given rows, without the hide, sort and show steps of the full
		/// refresh.
		/// </summary>
		public void ListRefresh (ListView.SelectedListViewItemCollection itemList)
		{
			foreach(ListViewItem it	in	itemList)
			{
				ListRefresh(it);	
			}	
		}


		/// <summary>
		/// Spalte und Richtung kann vorgeben werden
		/// </summary>
		/// <param name="sortColumn">Spalte (ab 0)</param>
		/// <param name="aufw">true für aufsteigend
		/// false für absteigend</param>
		public void Sort(int sortColumn,bool aufw)
		{
			// The control stays hidden while it sorts and resizes, and Show at the end makes it
			// visible again even if it was hidden before the call.
			Hide();
			// A negative column skips sorting and only resizes the columns. BindInternal uses -1
			// for exactly this.
			if(sortColumn >=	0)
			{
				if(aufw)
					lvItems.Sorting	= SortOrder.Ascending;
				else
					lvItems.Sorting	= SortOrder.Descending;
				// Sorts with the comparer already installed, if any. Assigning ListViewItemSorter
				// on the next line makes the ListView sort again with the new column and order.
				lvItems.Sort();
				lvItems.ListViewItemSorter	=	new ListViewItemComparer(sortColumn, lvItems.Sorting);
			}
			
			// With a single column the width set by BindInternal or lvItems_Resize is kept.
			if(this.lvItems.Columns.Count	>	1)
			{
				//Spaltenbreiten
				foreach (ColumnHeader col in lvItems.Columns)
				{
					// Width -1 sizes a column to its content and -2 to its header. Reading Width
					// back gives the pixels that were applied.
					col.Width	= -1;
					int	autocol	=	col.Width;
					col.Width	= -2;
					int	autoheader	=	col.Width;
					
					// The wider fit wins. For example, content 80 and header 120 keeps -2. If -2
					// reads back unchanged, no real width was available, so header sizing is kept.
					if((autoheader	== -2) || (autocol < autoheader))
						col.Width	= -2;
					else
						col.Width	= -1;
				}
			}
			this.Refresh();
			Show();
		}


		
		/// <summary>
		/// Erstellt eine Liste anhand der	bereitgestellten	Daten,
		/// Spaltenueberschriften und Eigenschaften werden kommagetrennt angegeben
		/// </summary>
		public void Bind(	string columnHeaders, string propert, object[] data, 
			string imgProp)
		{
			// Names are split on commas only. Surrounding spaces are trimmed later, for the header
			// text and the property lookup.
			string[]	cHeaders	=	columnHeaders.Split(',');
			string[]	properties	=	propert.Split(',');
			this.BindInternal(cHeaders, properties, data, ImageIndex.Empty, imgProp);
		}


		/// <summary>
		/// Erstellt eine Liste anhand der	bereitgestellten	Daten,
		/// Spaltenueberschriften und Eigenschaften werden kommagetrennt angegeben
		/// </summary>
		public void Bind(	string columnHeaders, string propert, object[] data, 
			ImageIndex image)
		{
			string[]	cHeaders	=	columnHeaders.Split(',');
			string[]	properties	=	propert.Split(',');
			this.BindInternal(cHeaders, properties, data, image, null);
		}


		/// <summary>
		/// Erstellt eine mehr spaltige Liste
		/// </summary>
		/// <param name="columnHeaders">Spaltenüberschrift</param>
		/// <param name="properties">Anzuzeigende Objekteigenschaft</param>
		/// <param name="data">Anzuzeigende Daten</param>
		/// <param name="imgProp">Eigenschaft mit dem Bildindex	fuer	die	erste	Spalte</param>
		public void Bind(	string[] columnHeaders, string[] properties, 
			object[] data, string imgProp)
		{
			this.BindInternal(columnHeaders, properties, data, ImageIndex.Empty, imgProp);
		}
		public void Bind(	string[] columnHeaders, string[] properties, object[] data, 
			ImageIndex image)
		{
			this.BindInternal(columnHeaders, properties, data, image, null);	
		}


		private void BindInternal	(string[] columnHeaders, string[] properties, object[] data, 
			 ImageIndex image, string imgProp)
		{
			// Mismatched header and property counts leave the list unchanged and visible.
			if (columnHeaders.Length != properties.Length)
        return;

		
			Hide();

			// ListView.Clear removes the columns as well as the items, so the designer column is
			// dropped and replaced.
			lvItems.Clear();
			lvItems.SmallImageList = listViewImages;
			columns=new SLColHeaderCollection();
			imageProperty	= imgProp;
			imageIndex	=	image;
			int	imageI		=	(int)image;

			if (columnHeaders !=null)
			{
				
				lvItems.FullRowSelect = true;
				for	(int i=0;	i<properties.Length;	i++) //Spaeltenueberschriften
				{
					// The visible header and the SLColHeader record are added in the same order,
					// so column i maps to subitem i.
					lvItems.Columns.Add(columnHeaders[i].Trim(), -2, HorizontalAlignment.Center);
					this.columns.Add(columnHeaders[i].Trim(), i, properties[i], -1, HorizontalAlignment.Left);
				}

				// A single column gets no header and is stretched to the control's width minus a
				// 12-pixel margin.
				if (columnHeaders.Length ==	1)
				{
					this.lvItems.HeaderStyle	= ColumnHeaderStyle.None;
					Rectangle	r = this.ClientRectangle;
					this.lvItems.Columns[0].Width = r.Width - 12;
				}
				else
					this.lvItems.HeaderStyle	= ColumnHeaderStyle.Clickable;

				// An empty array ends the bind early with 100-pixel columns, with no sort and no
				// selection.
				if(data.Length==0)
					{
					foreach(ColumnHeader	ch	in	lvItems.Columns)
						ch.Width = 100;

					Show();
					return;
					}
				lvItems.AllowColumnReorder = true;
	
				if (data != null && data.Length >	0)
				{
					// The first element's type is used to look up properties for every element, so
					// all elements are expected to share it.
					Type type = data[0].GetType();
					PropertyInfo	imgProperty = null;
					
					if(imgProp !=	null)
						imgProperty	= type.GetProperty(imgProp);
					
					foreach (object o in	data)
					{
							// Image per row: Melder, Meldertyp and Melder_Diag take it from their
							// type data. An LED computes it only when LEDgelb was passed, and any
							// other type keeps the passed image.
							if(type == typeof(Melder))
						{
							Melder	mel	=	(Melder)o;
							
							imageI = mel.TypObject.Image;
						}
						else
							if(type ==	typeof(Meldertyp))
						{
							Meldertyp	mel	=	(Meldertyp)o;
							
							imageI = mel.Image;
						}
						else
						if(type ==	typeof(Melder_Diag))
						{
							Melder_Diag mel	=	(Melder_Diag)o;

							imageI = mel.TypObject.Image;
						}
						else
							if(type==typeof(LED))
							if(image == ImageIndex.LEDgelb)
							{
							LED	led	=	(LED)o;
							// LEDs alternate colour in blocks of eight numbers. Nr 1 to 8 gives
							// basis 0, which is even, so the image is LEDrot. Nr 9 to 16
							// gives basis 1, which is odd, so the image is LEDgelb. This
							// applies only when the caller passed ImageIndex.LEDgelb.
							int basis=(led.Nr-1)/	8;
							if(basis%2==0)
							{
							  imageI=(int)ImageIndex.LEDrot;
							   	}
							else
							{
								imageI=(int)ImageIndex.LEDgelb;
							}
							}

						// The first non-null property value creates the row and later values
						// become its subitems, so property order sets column order.
						ListViewItem lvi = null;
						foreach (string propStr	in	properties)
						{
							PropertyInfo	propInfo;
							// A missing or unreadable property falls back to the object's
							// ToString, so that text still fills the column.
							propInfo = type.GetProperty(propStr.Trim());
							string value = null;
							if(propInfo != null && propInfo.CanRead)
								value = Convert.ToString(propInfo.GetValue(o,null));
							else	value	= o.ToString();
							
							if (value != null)
							{
								if (lvi == null) //Adden
								{
									try
									{
										// The image property, when present, overrides the
										// type-based choice. Errors are shown and the earlier
										// image is kept.
										if(imgProperty != null && imgProperty.CanRead)
										{
											image = (ImageIndex)imgProperty.GetValue(o, null);
											imageI = (int) image;
										}
									}
									catch	(Exception ex)
									{
										MessageBox.Show(ex.Message);
									}
	
									// Uses the field set from the original argument, not a value
									// read from the image property, to choose between the two
									// image lists.
									if(imageIndex == ImageIndex.Melder)
									{
										this.lvItems.SmallImageList = imageListMelder;
										lvi	=	lvItems.Items.Add(	value,	imageI );
									}
									else
									{
										this.lvItems.SmallImageList=listViewImages;
										lvi	=	lvItems.Items.Add(	value,	imageI );
									}
									// The source object is stored in the Tag, which is what
									// ListRefresh, DeleteItem and the drag data rely on.
									lvi.Tag	= o;
								}
								else //Subitem setzen
									lvi.SubItems.Add(	value );
							}
						}
					}
				}
			}
			// Resizes the columns without sorting, keeping the array's order, then selects the
			// first row.
			this.Sort(-1,true);
			SelectFirstItem();
			Show();
		}


		/// <summary>
		/// Adds a blank row with one empty subitem per current column, then fills it from the
		/// object's properties through the column records.
		/// </summary>
		public ListViewItem AddItem(object o)
		{
			ListViewItem	lvi	=	this.lvItems.Items.Add			("");
			lvi.Tag						=	o;
			for(int i=1;	i<	this.lvItems.Columns.Count;	i++)
				lvi.SubItems.Add("");
			this.ListRefresh(lvi);
			return lvi;
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SimpleList));
			this.lvItems = new System.Windows.Forms.ListView();
			this.colHeader1 = new System.Windows.Forms.ColumnHeader();
			this.listViewImages = new System.Windows.Forms.ImageList(this.components);
			this.imageListMelder = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// lvItems
			// 
			this.lvItems.AccessibleDescription = ((string)(resources.GetObject("lvItems.AccessibleDescription")));
			this.lvItems.AccessibleName = ((string)(resources.GetObject("lvItems.AccessibleName")));
			this.lvItems.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("lvItems.Alignment")));
			this.lvItems.AllowDrop = true;
			this.lvItems.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lvItems.Anchor")));
			this.lvItems.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lvItems.BackgroundImage")));
			this.lvItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.colHeader1});
			this.lvItems.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lvItems.Dock")));
			this.lvItems.Enabled = ((bool)(resources.GetObject("lvItems.Enabled")));
			this.lvItems.Font = ((System.Drawing.Font)(resources.GetObject("lvItems.Font")));
			this.lvItems.FullRowSelect = true;
			this.lvItems.GridLines = true;
			this.lvItems.HideSelection = false;
			this.lvItems.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lvItems.ImeMode")));
			this.lvItems.LabelWrap = ((bool)(resources.GetObject("lvItems.LabelWrap")));
			this.lvItems.Location = ((System.Drawing.Point)(resources.GetObject("lvItems.Location")));
			this.lvItems.MultiSelect = false;
			this.lvItems.Name = "lvItems";
			this.lvItems.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lvItems.RightToLeft")));
			this.lvItems.Size = ((System.Drawing.Size)(resources.GetObject("lvItems.Size")));
			this.lvItems.SmallImageList = this.listViewImages;
			this.lvItems.TabIndex = ((int)(resources.GetObject("lvItems.TabIndex")));
			this.lvItems.Text = resources.GetString("lvItems.Text");
			this.lvItems.View = System.Windows.Forms.View.Details;
			this.lvItems.Visible = ((bool)(resources.GetObject("lvItems.Visible")));
			this.lvItems.Resize += new System.EventHandler(this.lvItems_Resize);
			this.lvItems.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvItems_MouseDown);
			this.lvItems.DoubleClick += new System.EventHandler(this.lvItems_DoubleClick);
			this.lvItems.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvItems_ColumnClick);
			this.lvItems.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvItems_MouseMove);
			this.lvItems.SelectedIndexChanged += new System.EventHandler(this.lvItems_SelectedIndexChanged);
			// 
			// colHeader1
			// 
			this.colHeader1.Text = resources.GetString("colHeader1.Text");
			this.colHeader1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("colHeader1.TextAlign")));
			this.colHeader1.Width = ((int)(resources.GetObject("colHeader1.Width")));
			// 
			// listViewImages
			// 
			this.listViewImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.listViewImages.ImageSize = ((System.Drawing.Size)(resources.GetObject("listViewImages.ImageSize")));
			this.listViewImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("listViewImages.ImageStream")));
			this.listViewImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imageListMelder
			// 
			this.imageListMelder.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListMelder.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageListMelder.ImageSize")));
			this.imageListMelder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMelder.ImageStream")));
			this.imageListMelder.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// SimpleList
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lvItems);
			this.DockPadding.Right = 20;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "SimpleList";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Enter += new System.EventHandler(this.SimpleList_Enter);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// This runs for each change while rows are selected or deselected. The event only fires in
		/// the state where a single row remains.
		/// </summary>
		private void lvItems_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.SelectionAltered != null)
				if(this.lvItems.SelectedItems.Count == 1)
				this.SelectionAltered(this.lvItems.SelectedItems);
		}
		/// <summary>
		/// The list takes focus so that the selected first row is shown highlighted and keyboard
		/// navigation starts there.
		/// </summary>
		public void SelectFirstItem()
		{
			if(this.lvItems.Items.Count	>	0)
			{
				this.lvItems.Focus();
				this.lvItems.Items[0].Focused = true;
				this.lvItems.Items[0].Selected = true;
			}
		}
		public void SelectItem(ListViewItem it)
		{
			it.Selected = true;
		}
		public void SelectLastItem()
		{
			int index = this.lvItems.Items.Count-1;
			if(index >=0)
			{
				this.lvItems.Focus();
				this.lvItems.Items[index].Focused = true;
				this.lvItems.Items[index].Selected = true;
			}
		}
		/// <summary>
		/// Deselects every selected row. Each deselection raises SelectedIndexChanged.
		/// </summary>
		public void ResetSelection()
		{
			foreach(ListViewItem it in this.lvItems.SelectedItems)
				it.Selected = false;			
		}
		public ListView.SelectedListViewItemCollection SelectedItems
		{
			get { return this.lvItems.SelectedItems; }
		}
		/// <summary>
		/// Removes only the first row whose Tag has the same ID. A Tag that is not a PrgBlock stops
		/// the search with a message box.
		/// </summary>
		public void DeleteItem(PrgBlock b)
		{
			try
			{
				foreach (ListViewItem it in this.lvItems.Items)
				{
					PrgBlock b2=(PrgBlock)it.Tag;
					if(b2.ID == b.ID)
					{
						it.Remove();
						break;
					}
				}
			}catch(Exception e){	MessageBox.Show(e.Message); }
		}
		private void lvItems_Resize(object sender, System.EventArgs e)
		{
			try
			{
				Rectangle	r	=	this.ClientRectangle;
				// Sizes the column created in InitializeComponent to the control's width minus 12
				// pixels, the same margin BindInternal uses for a single column.
				this.colHeader1.Width	= r.Width - 12;
			}catch	(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		private void lvItems_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ListView.SelectedListViewItemCollection item	=	
				lvItems.SelectedItems;
			if(item	!=	null)
			{
				if(e.Button	==	MouseButtons.Left)
				{
					// Any move with the left button held starts a drag. The data is the live
					// selected-items collection, offered for move, copy or scroll.
					DoDragDrop(item,
						DragDropEffects.Move	|	DragDropEffects.Copy	|	DragDropEffects.Scroll);
				}
			}
		}
		private void SimpleList_Enter(	object sender, System.EventArgs e)
		{
			this.lvItems.Focus();
		}
		private void lvItems_MouseDown(	object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ListView.SelectedListViewItemCollection item	=	
				lvItems.SelectedItems;
			try
			{
				if (item!=null)
				{
					// A right click is reported through the double-click event, so handlers cannot
					// tell the two apart by event alone.
					if	(e.Button	==	MouseButtons.Right)
						if(ListDoubleClicked != null)
							this.ListDoubleClicked(sender,e);
				}
			}
			catch	(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Each header click reverses the shared direction before sorting. The column that was
		/// clicked does not reset it.
		/// </summary>
		private void lvItems_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			if(aufwaerts)
				aufwaerts = false;
			else
				aufwaerts = true;
			this.Sort(e.Column, aufwaerts);
		}
		/// <summary>
		/// The event is raised even when no row is selected, since SelectedItems is a collection
		/// and is never null here.
		/// </summary>
		private void lvItems_DoubleClick(object sender, EventArgs e)
		{
			ListView.SelectedListViewItemCollection item	=
				lvItems.SelectedItems;
		try
		{
			if (item!=null && ListDoubleClicked != null)
				this.ListDoubleClicked(sender,e);
		}catch(Exception ex)
		{
		MessageBox.Show(ex.Message);
		}
		}

		//--------------------
		public int Count
		{
			get {return lvItems.Items.Count;}
		}

		/// <summary>
		/// ListViewItemComparer
		/// </summary>
		private class ListViewItemComparer	:	IComparer
		{	
			/// <summary>
			/// Index of the subitem that is compared. Rows are ordered by this one column only.
			/// </summary>
			private	int				col;
			private	SortOrder	order;
			/// <summary>
			/// Once any text in the column fails to parse as an integer, this comparer compares as
			/// strings for the rest of its life.
			/// </summary>
			bool stringspalte=false;

			public ListViewItemComparer()
			{
				col	=	0;
			}


			public ListViewItemComparer(int column, SortOrder order)
			{
				col	=	column;
				this.order	=	order;
			}
		
		
	
			/// <summary>
			/// Comparisonmethod
			/// </summary>
			/// <param name="x">object</param>
			/// <param name="y">object</param>
			/// <returns>int</returns>
			public int Compare(object x, object y)
			{
			
					// Rows with different subitem counts compare as equal, leaving their relative
					// order to the sort.
					bool inumeric=false;
					int test=0;
					if(((ListViewItem)x).SubItems.Count == ((ListViewItem)y).SubItems.Count)
					{
						string	sx	=	((ListViewItem)x).SubItems[col].Text;
						string	sy	=	((ListViewItem)y).SubItems[col].Text;
					
						int	ix	=	0;
						int	iy	=	0;
						try
						{
							// Numeric order puts "9" before "10", whereas string order would put
							// "10" first.
							if(!stringspalte)
							{
								ix	=	int.Parse(sx);
								iy	=	int.Parse(sy);
								inumeric=true;
							}
						}catch(Exception)
						{
							inumeric=false;
							stringspalte=true;
						}
					
						if(inumeric)
						{
							if (ix	==	iy)
								test=0;	
							else	
								if	(ix	>	iy)
								test=1;
							else
								test=-1;
						}
						else
							test	=	string.Compare(sx,sy);	
					}

					// Descending order negates the result, so for the numbers 10 and 9 the result
					// becomes -1 and 10 sorts first.
					if(order == System.Windows.Forms.SortOrder.Descending)
						test		*=	-1;
					return	test; 
			}	
		}
	}
}
