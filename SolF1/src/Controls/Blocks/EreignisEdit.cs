/*
 * Views, filters, saves and prints an event log. The raw log text is held in one buffer, which can
 * be filled from a USB device, from the serial port or from an .ELG file. Every path that fills
 * the buffer then calls FilterChanged. FilterChanged rebuilds the filtered Ereignis list shown in
 * the grid, plus a matching print text. Initialize must run before Store or Print, because both
 * read the project set there.
 */
#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.Rs232;
using TELLERIO.SELVEVIK.SolF1.Menu;
using TELLERIO.SELVEVIK.SolF1.USB;

#endregion

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Editor pane holding the raw event text, the filtered event objects and the print text
	/// derived from them; all three are rebuilt from the raw text together.
	/// </summary>
	public class EreignisEdit : BlockEdit
	{
		/// <summary>
		/// Reread on every toolbar click, so a USB device plugged in later is used instead of the
		/// serial port.
		/// </summary>
		private string usbName = "";
		
		private Project project = null;
		/// <summary>
		/// Raw event text exactly as received or loaded; FilterChanged parses it and Store writes
		/// it unchanged.
		/// </summary>
		private string buffer = "";
		/// <summary>
		/// Filtered, human-readable copy of the events, rebuilt by FilterChanged and handed to the
		/// print dialog.
		/// </summary>
		private string printbuffer = "";
		private PaneCaption paneCaption1;
		private ToolBar tbEreig;
		private ToolBarButton tbbRefresh;
		private ToolBarButton tbbStore;
		private ImageList toolbarImages;
		private GroupBox gbFilter;
		private CheckBox cbAlarm;
		private CheckBox cbStoerung;
		private CheckBox cbEA;
		private CheckBox cbRest;
		private ToolBarButton tbbOpen;
		private ToolBarButton toolBarButton1;
		private ToolBarButton tbbPrint;
		private System.ComponentModel.IContainer components;
		private ArrayList eventList = null;

		private CheckBox cbTestalarm;
		private SimpleList ereignisListe;
		private TELLERIO.SELVEVIK.Rs232.Rs232 comPort;

		public EreignisEdit(TELLERIO.SELVEVIK.Rs232.Rs232 serPort)
		{
			usbName = new USB_Device_Name ().USB_Name;

			ComPara comPara = new ComPara (serPort);

			// The serial port is only kept, opened and listened to when no USB device name is
			// found and the port setting is not "keine"; otherwise comPort stays null.
			if(usbName == "" || usbName == null)
				if(comPara.ComName != "keine")
				{
					this.comPort = serPort;
					if(!this.comPort.IsOpen)
						this.comPort.Open();
					// Incoming characters are appended to buffer by comPort_CommEvent for as long
					// as the subscription lasts.
					this.comPort.CommEvent += new TELLERIO.SELVEVIK.Rs232.Rs232.CommEventHandler(comPort_CommEvent);
				}

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Replaces the designer's German texts with entries from the Sprache text table.
			tbbRefresh.Text = Sprache.tx[118];
			tbbRefresh.ToolTipText = Sprache.tx[119];
			tbbStore.Text = Sprache.tx[4];
			tbbStore.ToolTipText = Sprache.tx[120];
			gbFilter.Text = Sprache.tx[121];
			cbRest.Text = Sprache.tx[122];
			cbEA.Text = Sprache.tx[96];
			cbStoerung.Text = Sprache.tx[123];
			cbAlarm.Text = Sprache.tx[124];
			cbTestalarm.Text = Sprache.tx[425];
			tbbOpen.Text = Sprache.tx[2];
			tbbOpen.ToolTipText = Sprache.tx[125];
			tbbPrint.Text = Sprache.tx[6];
			tbbPrint.ToolTipText = Sprache.tx[7];
			buffer =  "";
		}

		/// <summary>
		/// Stores the project that Store uses for the default file name and Print passes on, so it
		/// must run before either button is used.
		/// </summary>
		public override void Initialize(Project p)
		{
			paneCaption1.Caption = Sprache.tx[126];
			project = p;
			eventList = new ArrayList();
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
				// Unsubscribes so the serial port no longer calls back into a disposed pane.
				if (comPort != null)
					comPort.CommEvent -= new TELLERIO.SELVEVIK.Rs232.Rs232.CommEventHandler(comPort_CommEvent);
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Reads events over the serial port through a modal progress dialog; on OK the dialog's
		/// text replaces buffer, and the list is then refiltered.
		/// </summary>
		private void ReceiveEvents()
		{
			ProgressForm progressForm = new ProgressForm(ProgressForm.SE_Modus.EventRead, "", 0, comPort);
			progressForm.ShowDialog();
			if(progressForm.Result == System.Windows.Forms.DialogResult.OK)
			{
				buffer = progressForm.Buffer;
				// Clears the dialog's copy once it has been taken over into buffer.
				progressForm.Buffer = "";
				FilterChanged (null, null);
			}
		}

		/// <summary>
		/// Same as the serial variant, but reads from the named USB device.
		/// </summary>
		private void ReceiveEvents(string _USB_CompleteDeviceName)
		{
			ProgressForm progressForm = new ProgressForm(ProgressForm.SE_Modus.EventRead, "", 0, _USB_CompleteDeviceName);

			progressForm.ShowDialog();
			if(progressForm.Result == System.Windows.Forms.DialogResult.OK)
			{
				buffer = progressForm.Buffer;
				progressForm.Buffer = "";
				FilterChanged (null, null);
			}
		}

		/// <summary>
		/// Replaces buffer with the whole content of a chosen file; a read error shows a message
		/// and leaves buffer and the list unchanged.
		/// </summary>
		private void OpenFile()
		{
			OpenFileDialog openDialog = new OpenFileDialog();

			openDialog.RestoreDirectory = true;
			openDialog.Multiselect = false;
			openDialog.DefaultExt = "ELG";
			openDialog.Filter = Sprache.tx[116];
			openDialog.Title = Sprache.tx[127];
            
			if(openDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					StreamReader streamReader = File.OpenText(openDialog.FileName);

					buffer = streamReader.ReadToEnd ();
					streamReader.Close ();
					FilterChanged (null, null);
				}
				catch(Exception e)
				{
					MessageBox.Show(Sprache.tx[115] + e.Message, Sprache.tx[21], MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		/// <summary>
		/// Does nothing while buffer is empty, so a save is only offered once events have been
		/// received or loaded.
		/// </summary>
		private void Store()
		{
			if(buffer != string.Empty)
			{
				SaveFileDialog saveDialog = new SaveFileDialog();

				saveDialog.RestoreDirectory = true;
				saveDialog.DefaultExt = "ELG";
				saveDialog.OverwritePrompt = true;
				saveDialog.CheckPathExists = true;
				saveDialog.Filter = Sprache.tx[116];
				saveDialog.Title = Sprache.tx[117];

				if(project.HasFile)
				{
					DateTime time = DateTime.Now;
					// The default name is the project file name plus the current year, month and
					// day, formatted with FormatStrings.F4 and F2, for example
					// Anlage_yyyy-mm-dd.ELG.
					string name = Path.GetFileNameWithoutExtension(project.ProjectFile) + "_@y-@m-@d.ELG";
					name = name.Replace("@y", time.Year.ToString(FormatStrings.F4));
					name = name.Replace("@m", time.Month.ToString(FormatStrings.F2));
					name = name.Replace("@d", time.Day.ToString(FormatStrings.F2));
					saveDialog.FileName = name;
				}

				if(saveDialog.ShowDialog()==DialogResult.OK)
				{
					// The file is overwritten, and the finally block closes it even if the write
					// throws.
					StreamWriter writer = File.CreateText(saveDialog.FileName);
					try
					{
						writer.Write(buffer);
						writer.Flush();
					}
					finally
					{
						writer.Close();
					}
				}
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EreignisEdit));
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.tbEreig = new System.Windows.Forms.ToolBar();
			this.tbbRefresh = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.tbbOpen = new System.Windows.Forms.ToolBarButton();
			this.tbbStore = new System.Windows.Forms.ToolBarButton();
			this.tbbPrint = new System.Windows.Forms.ToolBarButton();
			this.toolbarImages = new System.Windows.Forms.ImageList(this.components);
			this.gbFilter = new System.Windows.Forms.GroupBox();
			this.cbTestalarm = new System.Windows.Forms.CheckBox();
			this.cbRest = new System.Windows.Forms.CheckBox();
			this.cbEA = new System.Windows.Forms.CheckBox();
			this.cbStoerung = new System.Windows.Forms.CheckBox();
			this.cbAlarm = new System.Windows.Forms.CheckBox();
			this.ereignisListe = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.SimpleList();
			this.gbFilter.SuspendLayout();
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
			this.paneCaption1.Size = new System.Drawing.Size(672, 24);
			this.paneCaption1.TabIndex = 0;
			// 
			// tbEreig
			// 
			this.tbEreig.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbEreig.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.tbbRefresh,
																					   this.toolBarButton1,
																					   this.tbbOpen,
																					   this.tbbStore,
					 this.tbbPrint});
			this.tbEreig.DropDownArrows = true;
			this.tbEreig.ImageList = this.toolbarImages;
			this.tbEreig.Location = new System.Drawing.Point(0, 24);
			this.tbEreig.Name = "tbEreig";
			this.tbEreig.ShowToolTips = true;
			this.tbEreig.Size = new System.Drawing.Size(672, 36);
			this.tbEreig.TabIndex = 1;
			this.tbEreig.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.tbEreig.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbEreig_ButtonClick);
			// 
			// tbbRefresh
			// 
			this.tbbRefresh.ImageIndex = 0;
			this.tbbRefresh.Text = "Aktualisieren";
			this.tbbRefresh.ToolTipText = "Ereignisse holen";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbOpen
			// 
			this.tbbOpen.ImageIndex = 1;
			this.tbbOpen.Text = "Öffnen";
			this.tbbOpen.ToolTipText = "Öffnet eine vorhandene Datei mit Ereignissen";
			// 
			// tbbStore
			// 
			this.tbbStore.ImageIndex = 2;
			this.tbbStore.Text = "Speichern";
			this.tbbStore.ToolTipText = "Ereignisprotokoll speichern";
			// 
			// tbbPrint
			// 
			this.tbbPrint.ImageIndex = 3;
			this.tbbPrint.Text = "Drucken";
			// 
			// toolbarImages
			// 
			this.toolbarImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.toolbarImages.ImageSize = new System.Drawing.Size(24, 24);
			this.toolbarImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolbarImages.ImageStream")));
			this.toolbarImages.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// gbFilter
			// 
			this.gbFilter.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.cbTestalarm,
																				   this.cbRest,
																				   this.cbEA,
																				   this.cbStoerung,
																				   this.cbAlarm});
			this.gbFilter.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbFilter.Location = new System.Drawing.Point(0, 60);
			this.gbFilter.Name = "gbFilter";
			this.gbFilter.Size = new System.Drawing.Size(672, 44);
			this.gbFilter.TabIndex = 2;
			this.gbFilter.TabStop = false;
			this.gbFilter.Text = "Filter";
			// 
			// cbTestalarm
			// 
			this.cbTestalarm.Checked = true;
			this.cbTestalarm.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbTestalarm.Location = new System.Drawing.Point(128, 16);
			this.cbTestalarm.Name = "cbTestalarm";
			this.cbTestalarm.TabIndex = 4;
			this.cbTestalarm.Text = "Testalarm";
			this.cbTestalarm.CheckedChanged += new System.EventHandler(this.FilterChanged);
			// 
			// cbRest
			// 
			this.cbRest.Checked = true;
			this.cbRest.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbRest.Location = new System.Drawing.Point(520, 16);
			this.cbRest.Name = "cbRest";
			this.cbRest.TabIndex = 3;
			this.cbRest.Text = "Sonstige";
			this.cbRest.CheckStateChanged += new System.EventHandler(this.FilterChanged);
			// 
			// cbEA
			// 
			this.cbEA.Checked = true;
			this.cbEA.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbEA.Location = new System.Drawing.Point(376, 16);
			this.cbEA.Name = "cbEA";
			this.cbEA.Size = new System.Drawing.Size(128, 24);
			this.cbEA.TabIndex = 2;
			this.cbEA.Text = "Ein-/Ausschalten";
			this.cbEA.CheckedChanged += new System.EventHandler(this.FilterChanged);
			// 
			// cbStoerung
			// 
			this.cbStoerung.Checked = true;
			this.cbStoerung.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbStoerung.Location = new System.Drawing.Point(256, 16);
			this.cbStoerung.Name = "cbStoerung";
			this.cbStoerung.TabIndex = 1;
			this.cbStoerung.Text = "Störung";
			this.cbStoerung.CheckedChanged += new System.EventHandler(this.FilterChanged);
			// 
			// cbAlarm
			// 
			this.cbAlarm.Checked = true;
			this.cbAlarm.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAlarm.Location = new System.Drawing.Point(16, 16);
			this.cbAlarm.Name = "cbAlarm";
			this.cbAlarm.TabIndex = 0;
			this.cbAlarm.Text = "Alarm";
			this.cbAlarm.CheckedChanged += new System.EventHandler(this.FilterChanged);
			// 
			// ereignisListe
			// 
			this.ereignisListe.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ereignisListe.DockPadding.Right = 20;
			this.ereignisListe.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ereignisListe.Location = new System.Drawing.Point(0, 104);
			this.ereignisListe.MultiSelect = false;
			this.ereignisListe.Name = "ereignisListe";
			this.ereignisListe.Size = new System.Drawing.Size(672, 392);
			this.ereignisListe.TabIndex = 3;
			// 
			// EreignisEdit
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ereignisListe,
																		  this.gbFilter,
																		  this.tbEreig,
																		  this.paneCaption1});
			this.Name = "EreignisEdit";
			this.Size = new System.Drawing.Size(672, 496);
			this.Load += new System.EventHandler(this.EreignisEdit_Load);
			this.gbFilter.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Dispatches the toolbar buttons; for Refresh, USB takes priority over the serial port,
		/// and FehlerBMZ runs when neither is available.
		/// </summary>
		private void tbEreig_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			usbName = new USB_Device_Name ().USB_Name;
			
			ComPara comPara = new ComPara (comPort);

			if(e.Button == tbbRefresh)
			{
				if(usbName != "" && usbName != null )
				{
					ReceiveEvents (usbName); 
				}
				else
				{
					if(comPara.ComName != "keine")
						ReceiveEvents ();
					else
						comPara.FehlerBMZ ();
				}
            }
			else if(e.Button == tbbStore) Store();
			else if(e.Button == tbbOpen)  OpenFile();
			else if(e.Button == tbbPrint)
			{
				// The check is on the raw buffer, but the filtered printbuffer is what gets
				// printed.
				if(buffer != string.Empty)
				{
					DruckPara printPara = new DruckPara(project,printbuffer,1);
					printPara.ShowDialog (this);
				}
			}
		}

		/// <summary>
		/// Rebuilds eventList, the grid and printbuffer from buffer using the current checkboxes.
		/// It is also called directly with null arguments after new data arrives.
		/// </summary>
		private void FilterChanged(object sender, EventArgs ea)
		{   
			printbuffer = "";
			// Normalises separators so that records are split by '\n' and fields by '\r'. Example:
			// "A\r\nB\r\n\r\nC\r\nD" becomes "A\rB\nC\rD", which gives the records A|B and C|D.
			string input = buffer.Replace("\r\n\r\n", "\n");
			input = input.Replace("\n\r\n", "\n");
			input = input.Replace("\r\n", "\r");
			eventList = new ArrayList();
			int n = 1;
			string[] lines, data, header, cols;
			foreach(string line in input.Split('\n'))
			{
				data = line.Split('\r');
				lines = new string[5];
				// Pads missing fields with "", so a record with 2 to 4 fields still fills all five
				// constructor arguments; fields after the fifth are dropped.
				if(data.Length >= 5) lines[4] = data[4]; else lines[4] = "";
				if(data.Length >= 4) lines[3] = data[3]; else lines[3] = "";
				if(data.Length >= 3) lines[2] = data[2]; else lines[2] = "";
				if(data.Length >= 2) lines[1] = data[1]; else lines[1] = "";
				if(data.Length >= 1) lines[0] = data[0]; else lines[0] = "";
				// Records with fewer than two fields, such as blank lines or stray text, are
				// skipped.
				if(data.Length >= 2)
				{
					Ereignis e = new Ereignis(n, lines[0], lines[1], lines[2], lines[3], lines[4]);
					if((cbAlarm.Checked && e.IsAlarm)
						|| (cbTestalarm.Checked && e.IsTestalarm)
						|| (cbEA.Checked && e.IsEA)
						|| (cbStoerung.Checked && e.IsStoerung)
						|| (cbRest.Checked && e.IsRest))
					{
						// The number is only advanced for accepted events, so Nr is the position
						// in the filtered list: if the 2nd of three records is filtered out, the
						// 3rd gets Nr 2.
						n++;
						eventList.Add(e);
						// Text and Info lines are only added when they are non-empty, and each
						// event ends with a blank line.
						printbuffer +=  e.Zeit + PrgBlock.CRLF + e.Typ + PrgBlock.CRLF + e.EreignisInfo + PrgBlock.CRLF;
						if(e.Text != "")
							printbuffer +=  e.Text + PrgBlock.CRLF;
						if(e.Info != "")
							printbuffer +=  e.Info + PrgBlock.CRLF;
						printbuffer +=  PrgBlock.CRLF;
					}
				}
			}

			header = new string[] { Sprache.tx[106], Sprache.tx[53], Sprache.tx[131], Sprache.tx[173], Sprache.tx[175], Sprache.tx[99]};
			cols = new string[] { "Nr", "Zeit", "Typ", "EreignisInfo", "Info", "Text"};
			// The column keys must match Ereignis property names, in the same order as the header
			// texts.
			ereignisListe.Bind(header, cols, eventList.ToArray(), SimpleList.ImageIndex.Empty);
		}

		private void comPort_CommEvent(TELLERIO.SELVEVIK.Rs232.Rs232 source, TELLERIO.SELVEVIK.Rs232.Rs232.EventMasks Mask)
		{
			// Only received-character events append to buffer; the list is not refreshed here.
			if((Mask & TELLERIO.SELVEVIK.Rs232.Rs232.EventMasks.RXCHAR) > 0 )
				buffer = buffer + comPort.InputStreamString;
		}

		private void EreignisEdit_Load(object sender, System.EventArgs e)
		{
		
		}
	}

	#region class Ereignis

	/// <summary>
	/// One parsed record from the event log; its category flags are derived from Typ by substring
	/// search against Sprache text entries.
	/// </summary>
	public class Ereignis
	{
		private int nr;
		private string zeit;
		private string typ;
		private string ereignis;
		private string info;
		private string text;

		public Ereignis(int n, string z, string tp, string e, string i, string txt)
		{
			nr = n;
			zeit = z;
			typ = tp;
			ereignis = e;
			info = i;
			text = txt;
		}

		/// <summary>
		/// Laufende Nummer des Ereignisses in der gefilterten Liste
		/// </summary>
		public int Nr
		{
			get{return nr;}
		}

		/// <summary>
		/// Datum Uhrzeit des Auftretens
		/// </summary>
		public string Zeit
		{
			get{return zeit;}
		}

		/// <summary>
		/// Typinformationen
		/// </summary>
		public string Typ
		{
			get{return typ;}
		}

		/// <summary>
		/// Freier Text der an das Ereignis gebunden ist
		/// </summary>
		public string Text
		{
			get{return text;}
		}
 
		/// <summary>
		/// Ereignis welches aufgetreten ist
		/// </summary>
		public string EreignisInfo
		{
			get{return ereignis;}
		}

		/// <summary>
		/// Plaintext, Info
		/// </summary>
		public string Info
		{
			get{return info;}
		}

		public bool IsStoerung
		{
			// Uses the same text entry as the Störung filter checkbox label.
			get{return Typ.IndexOf(Sprache.tx[123]) >= 0;}
		}

		public bool IsEA
		{
			get{return (Typ.IndexOf(Sprache.tx[290]) >= 0 || Typ.IndexOf(Sprache.tx[325]) >= 0);}
		}

		public bool IsAlarm
		{
			get{
				// A Typ that contains the test-alarm text is never an alarm, so IsAlarm and
				// IsTestalarm never both hold.
				return (Typ.IndexOf(Sprache.tx[124]) >= 0 || 
						Typ.IndexOf(Sprache.tx[222]) >= 0 ||
						Typ.IndexOf(Sprache.tx[294]) >= 0 ||
						Typ.IndexOf(Sprache.tx[409]) >= 0)
					&& Typ.IndexOf(Sprache.tx[425]) == -1;}
		}

		public bool IsTestalarm
		{
			get{return (Typ.IndexOf(Sprache.tx[425]) >= 0);}
		}

		public bool IsRest
		{
			// A catch-all category, so every event matches exactly one of Rest or at least one
			// other flag.
			get{return !IsEA && !IsStoerung && !IsAlarm && !IsTestalarm;}
		}
	}

	#endregion class Ereignis
}
