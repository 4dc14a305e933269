/*
 * Edits the UART blocks of a project: a list of UARTs sits beside two radio-button groups for
 * protocol and baud rate, which are built at run time from UART.Protokolle and UART.Baudraten.
 * Initialize builds the buttons once, enables or locks the groups according to the BMZ type, and
 * binds the list to the project's UART blocks. When the list selection changes,
 * uartListe_SelectionAltered checks the buttons that match the selected UART. When the user checks
 * a button, the CheckedChanged handlers write its Tag value into the selected UART, and the
 * InSelection flag keeps programmatic checks from writing back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;


namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	public class UARTEdit : BlockEdit
	{
		private SimpleList uartListe;
		private GroupBox gbProtocol;
		private GroupBox gbBaudrate;
		private PaneCaption paneCaption1;
		private Label lbRS485;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// True while code sets the radio buttons itself, so the CheckedChanged handlers change no
		/// UART.
		/// </summary>
		private bool InSelection = false;

		public UARTEdit()
		{
			InitializeComponent();
			InitializeTexte();
		}

		private void InitializeTexte()
		{
			gbProtocol.Text = Sprache.tx[35];
			gbBaudrate.Text = Sprache.tx[31];
		}

		public override void Initialize(Project p)
		{
			// Raised before buttons are added and the list is bound, so CheckedChanged events
			// fired meanwhile write nothing.
			InSelection = true;
			paneCaption1.Caption = Sprache.tx[170];

			// Auswahl der Übertragungsprotokolle wird einmalig aufgebaut.
			if (gbProtocol.Controls.Count == 0)
			{
				// Buttons stack with a step of 32 (height 24 plus gap 8) from y=24. With height
				// 264, the eighth button moves top to 280, so the box grows to 290.
				int top = 24;
				UART.Protokolle.Initialize();
				foreach (UARTProtokoll up in UART.Protokolle)
				{
					RadioButton rb = new RadioButton();
					rb.FlatStyle = FlatStyle.System;
					// The protocol name is taken from the language table through its Textindex
					// before it becomes the button text.
					up.Name = Sprache.tx[up.Textindex];
					rb.Text = up.Name;
					// Tag holds the key, which the handlers turn back into the stored int with
					// int.Parse.
					rb.Tag = up.Key;
					rb.Left = 8;
					rb.Top = top;
					rb.Width = gbProtocol.Width - 15;
					rb.Height = 24;
					rb.CheckedChanged += new EventHandler(protocol_CheckedChanged);
					top += rb.Height + 8;
					gbProtocol.Controls.Add(rb);
					if (top > gbProtocol.Height)
						gbProtocol.Height = top + 10;
				}
			}

			// Auswahl der Baudraten wird einmalig aufgebaut.
			if (gbBaudrate.Controls.Count == 0)
			{
				int top = 24;
				foreach (UARTBaudrate ub in UART.Baudraten)
				{
					RadioButton rb = new RadioButton();
					rb.FlatStyle = FlatStyle.System;
					rb.Text = ub.Name;
					rb.Tag = ub.Key;
					rb.Left = 8;
					rb.Top = top;
					rb.Width = gbBaudrate.Width - 15;
					rb.Height = 24;
					rb.CheckedChanged += new EventHandler(baudrate_CheckedChanged);
					top += rb.Height + 8;
					gbBaudrate.Controls.Add(rb);
					if (top > gbBaudrate.Height)
						gbBaudrate.Height = top + 10;
				}
			}

			// Bei LED-Zentralen ist keine Auswahl möglich.
			BMZ bmz = new BMZ();
			// This is checked on every call, not only when the buttons are first built: type "LED"
			// locks both groups and shows the RS485 label.
			if (bmz.BMZtyp == "LED")
			{
				gbProtocol.Enabled = false;
				gbBaudrate.Enabled = false;
				lbRS485.Visible = true;
			}
			else
			{
				gbProtocol.Enabled = true;
				gbBaudrate.Enabled = true;
				lbRS485.Visible = false;
			}

			uartListe.Bind("UART", "Info", p.FilterBy(typeof(UART)), SimpleList.ImageIndex.UART);
			InSelection = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.uartListe = new SimpleList();
			this.gbProtocol = new GroupBox();
			this.gbBaudrate = new GroupBox();
			this.paneCaption1 = new PaneCaption();
			this.lbRS485 = new Label();
			this.SuspendLayout();
			// 
			// uartListe
			// 
			this.uartListe.DockPadding.Right = 20;
			this.uartListe.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.uartListe.Location = new Point(8, 40);
			this.uartListe.MultiSelect = false;
			this.uartListe.Name = "uartListe";
			this.uartListe.Size = new Size(112, 256);
			this.uartListe.TabIndex = 0;
			this.uartListe.SelectionAltered += new SimpleList.SelectionAlteredEventHandler(this.uartListe_SelectionAltered);
			// 
			// gbProtocol
			// 
			this.gbProtocol.FlatStyle = FlatStyle.System;
			this.gbProtocol.Location = new Point(160, 32);
			this.gbProtocol.Name = "gbProtocol";
			this.gbProtocol.Size = new Size(160, 264);
			this.gbProtocol.TabIndex = 1;
			this.gbProtocol.TabStop = false;
			this.gbProtocol.Text = "Protokoll";
			// 
			// gbBaudrate
			// 
			this.gbBaudrate.FlatStyle = FlatStyle.System;
			this.gbBaudrate.Location = new Point(336, 32);
			this.gbBaudrate.Name = "gbBaudrate";
			this.gbBaudrate.Size = new Size(160, 264);
			this.gbBaudrate.TabIndex = 2;
			this.gbBaudrate.TabStop = false;
			this.gbBaudrate.Text = "Baudrate";
			// 
			// paneCaption1
			// 
			this.paneCaption1.Active = false;
			this.paneCaption1.AllowActive = false;
			this.paneCaption1.AntiAlias = false;
			this.paneCaption1.Dock = DockStyle.Top;
			this.paneCaption1.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			this.paneCaption1.Location = new Point(0, 0);
			this.paneCaption1.Name = "paneCaption1";
			this.paneCaption1.Size = new Size(728, 24);
			this.paneCaption1.TabIndex = 5;
			// 
			// lbRS485
			// 
			this.lbRS485.BackColor = SystemColors.ActiveCaptionText;
			this.lbRS485.BorderStyle = BorderStyle.Fixed3D;
			this.lbRS485.Location = new Point(104, 40);
			this.lbRS485.Name = "lbRS485";
			this.lbRS485.Size = new Size(48, 16);
			this.lbRS485.TabIndex = 6;
			this.lbRS485.Text = "RS485";
			this.lbRS485.TextAlign = ContentAlignment.MiddleCenter;
			this.lbRS485.Visible = false;
			// 
			// UARTEdit
			// 
			this.Controls.Add(this.lbRS485);
			this.Controls.Add(this.paneCaption1);
			this.Controls.Add(this.gbBaudrate);
			this.Controls.Add(this.gbProtocol);
			this.Controls.Add(this.uartListe);
			this.Name = "UARTEdit";
			this.Size = new Size(728, 472);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Stores the checked baud rate and protocol into the previously selected UART. The first
		/// checked button in each group wins; if none is checked, that value stays unchanged.
		/// </summary>
		private void uartListe_SelectionChanged(Object oldSelection, Object newSelection, string text)
		{
			// Wenn vorher selektiert war, bisherige Auswahl speichern.
			if (oldSelection != null)
			{
				UART u = (UART)oldSelection;

				// Baudrate wird zugewiesen.
				foreach (Control c in gbBaudrate.Controls)
					if (c.GetType() == typeof(RadioButton))
					{
						RadioButton rb = (RadioButton)c;
						if (rb.Checked)
						{
							// A Tag that is not numeric makes int.Parse throw a FormatException.
							u.Baudrate = int.Parse(rb.Tag.ToString());
							break;
						}
					}
				// Übertragungsprotokoll wird zugewiesen.
				foreach (Control c in gbProtocol.Controls)
					if (c.GetType() == typeof(RadioButton))
					{
						RadioButton rb = (RadioButton)c;
						if (rb.Checked)
						{
							u.Protokoll = int.Parse(rb.Tag.ToString());
							break;
						}
					}
			}
		}
		/// <summary>
		/// Gewählte UART wird textuell verändert
		/// </summary>
		/// <param name="selection"></param>
		private void uartListe_SelectionAltered(ListView.SelectedListViewItemCollection selection)
		{
			// Veränderung erfolgt durch Auswahl.
			InSelection = true;
			// Alle selektierten UARTs durchgehen.
			foreach (ListViewItem lvi in selection)
			{
				// Referenz auf das UART-Objekt zwischenspeichern.
				UART u = (UART)lvi.Tag;
				// Baudratenauswahl wird angepasst.
				foreach (Control c in this.gbBaudrate.Controls)
					if (c.GetType() == typeof(RadioButton))
					{
						RadioButton rb = (RadioButton)c;
						// If no button matches the UART's value, the previous check stays; with
						// several UARTs selected, the last one's values end up checked.
						if (int.Parse(rb.Tag.ToString()) == u.Baudrate)
						{
							rb.Checked = true;
							break;
						}
					}
				// Protokollauswahl wird angepasst.
				foreach (Control c in this.gbProtocol.Controls)
					if (c.GetType() == typeof(RadioButton))
					{
						RadioButton rb = (RadioButton)c;
						if (int.Parse(rb.Tag.ToString()) == u.Protokoll)
						{
							rb.Checked = true;
							break;
						}
					}

				// Runs once per selected UART and enables every control in the baud-rate group.
				foreach (Control c in this.gbBaudrate.Controls)
					c.Enabled = true;
			}
			// Auswahl ist abgeschlossen.
			InSelection = false;
		}
		/// <summary>
		/// Fires for both the button being unchecked and the one being checked; only the checked
		/// one writes.
		/// </summary>
		private void protocol_CheckedChanged(object sender, EventArgs e)
		{
			// Veränderung ist nicht durch Auswahl erfolgt.
			if (!InSelection)
			{
				// Sender-Object zwischenspeichern.
				RadioButton br = (RadioButton)sender;
				// Alle selektierten Objekte durchgehen.
				ListView.SelectedListViewItemCollection _llist = this.uartListe.SelectedItems;
				foreach (ListViewItem lvi in _llist)
				{
					// Zugewiesenen Block in Object wandeln.
					UART u = (UART)lvi.Tag;

					// Zuweisung eines Übertragungsprotokolls
					if (br.Checked)
					{
						u.Protokoll = int.Parse(br.Tag.ToString());
						// The break ends the loop after the first selected item, so only that UART
						// receives the protocol.
						break;
					}
				}
			}
		}
		/// <summary>
		/// Works like protocol_CheckedChanged, but sets Baudrate.
		/// </summary>
		private void baudrate_CheckedChanged(object sender, EventArgs e)
		{
			// Veränderung ist nicht durch Auswahl erfolgt.
			if (!InSelection)
			{
				// Sender-Object zwischenspeichern.
				RadioButton br = (RadioButton)sender;
				// Alle selektierten Objekte durchgehen.
				ListView.SelectedListViewItemCollection _llist = this.uartListe.SelectedItems;
				foreach (ListViewItem lvi in _llist)
				{
					// Zugewiesenen Block in Object wandeln.
					UART u = (UART)lvi.Tag;

					// Zuweisung einer neuen Baudrate
					if (br.Checked)
					{
						u.Baudrate = int.Parse(br.Tag.ToString());
						break;
					}
				}
			}
		}
	}
}
