/*
 * Shows a small modal dialog that runs one exchange with a panel, either over an Rs232 serial port
 * or over a USB device; which one depends on the constructor used, and a null
 * USB_CompleteDeviceName means serial. On first activation, ProgressForm_Activated picks the job
 * from the mode given to the constructor (receive, send, watch or reset). Each job first does a
 * handshake through InitPort for serial or InitUSB for USB, which may involve a password prompt.
 * Received text builds up in buff1 until an "[ENDE]" marker arrives. A send writes buff1 out,
 * waits for an ACK, reads everything back and compares it. The outcome is left in Result and the
 * version string in SW; the Cancel button sets result to Cancel, which every polling loop checks,
 * and Application.DoEvents keeps the form responsive instead of using threads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using TELLERIO.SELVEVIK.Rs232;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;
using TELLERIO.SELVEVIK.SolF1.Menu;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.SolF1.USB;

namespace TELLERIO.SELVEVIK.SolF1
{
	public class ProgressForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Progress bar ceilings for event, program and diagnosis reads. The receive loops set the
		/// bar value in kilobytes, so these are kilobyte counts.
		/// </summary>
		public  const short         MAX_FIFO           = 155;
		public  const short         MAX_PROG           = 1110;
		public  const short         MAX_DIAG           = 1110;

		/// <summary>
		/// One-byte codes written to the panel. ACK, NAK and PwAbfrage are also compared against
		/// the first byte of a reply.
		/// </summary>
		public  enum Command : byte
		{
			ACK          = 0x06, 
			NAK          = 0x15, 
			ReadAll      = 0x01, 
			ReadEvents   = 0x02, 
			BMZ_Init     = 0x04, 
			AlzRes       = 0x07, 
			ReadDiagAll  = 0x08, 
			SendAll      = 0x10, 
			BedienKom    = 0x20, 
			ReadBlock    = 0x30, 
			SendBlock    = 0x40, 
			Online_On	 = 0xF5, 
			Online_Off	 = 0xF6, 
			PwAbfrage	 = 0xF7, 
			Start	     = 0xF8, 
			Seca_Tunnel	 = 0xF9, 
			Mwatch_On	 = 0xFA, 
			Mwatch_Off	 = 0xFB, 
		}
	
		/// <summary>
		/// Selects the job ProgressForm_Activated runs. Only Receive, EventRead, Send, WatchOn,
		/// WatchOff and ResAlz have a branch there; any other value only sets the title, and the
		/// form closes on activation without any transfer.
		/// </summary>
		public enum SE_Modus { Receive = 0, Send = 1, EventRead = 2, Verify = 3, OnlineOn = 6, OnlineOff = 7, Kommando = 8, WatchOn = 9, WatchOff = 10, ResAlz = 11} 
		public enum PD_Modus { PROG, DIAG}
		private ProgressForm.SE_Modus  se_mod;
		/// <summary>
		/// When se_mod is Receive, 0 selects a full program read (ReadAll) and any other value a
		/// diagnosis read (ReadDiagAll).
		/// </summary>
		private int                    pd_mod;

		/// <summary>
		/// Created in ProgressForm_Load and used by the USB paths. Its handle is closed at the end
		/// of Activated and in bnCancel_Click.
		/// </summary>
		private TELLERIO.SELVEVIK.SolF1.USB.UsbBMZ USB;

        /// <summary>
        /// Shared text buffer. It holds the payload to send, the received text (appended by
        /// comPort_CommEvent or by the ReceiveUSB loop) and, during PasswortCheck, the password.
        /// Cancel empties it.
        /// </summary>
        string buff1 = "";
        string WatchMelder = "";
        /// <summary>
        /// Copy of the text that was sent, compared with the read-back once the panel has confirmed
        /// the send.
        /// </summary>
        string prgblocks = "";
        /// <summary>
        /// Version text from the last handshake reply that started with ACK 'S'. Exposed as SW.
        /// </summary>
        string swv = "";
        /// <summary>
        /// Activated fires every time the form regains focus, so this flag makes the job run only
        /// once.
        /// </summary>
        bool FirstTime = true;
        public string Buffer { get { return buff1; } set{ buff1 = value; } }
        public string SW { get { return swv; } set { swv = value; } }

		private System.Windows.Forms.ProgressBar pbInfo;
		private System.Windows.Forms.Button bnCancel;
		private System.ComponentModel.IContainer components;
		private TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption paneCaption1;
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// None after construction, Yes once the job starts, Cancel when the user cancels, and OK
		/// or Yes on success. Every wait loop polls it.
		/// </summary>
		private System.Windows.Forms.DialogResult result;
        /// <summary>
        /// Set only by the USB constructor. Null therefore selects the serial paths throughout the
        /// form.
        /// </summary>
        private string USB_CompleteDeviceName;
        private string bmztyp;
		private System.Windows.Forms.Label label1;
        private TELLERIO.SELVEVIK.Rs232.Rs232 comPort;

		/// <summary>
		/// Serial constructor. InitializeComponent has to run before bnCancel and paneCaption1 are
		/// touched. In Send mode daten becomes the payload in buff1; in the watch modes it is kept
		/// in WatchMelder.
		/// </summary>
		public ProgressForm(ProgressForm.SE_Modus m, string daten, int p, TELLERIO.SELVEVIK.Rs232.Rs232 serPort)
		{
            comPort = serPort;
            InitializeComponent();
			bnCancel.Text = Sprache.tx[40];
			result = DialogResult.None;
			se_mod = m;
			pd_mod = p;

            if(m== SE_Modus.Receive)
                    this.Text = Sprache.tx[85];
            else if(m== SE_Modus.EventRead)
                    this.Text = Sprache.tx[86];
            else if(m== SE_Modus.Send)
            {
                this.Text = Sprache.tx[87];
                    buff1 = daten;
            }
            else if(m== SE_Modus.Verify)
                this.Text = Sprache.tx[190];
            else if(m== SE_Modus.OnlineOn || m== SE_Modus.OnlineOff)
                this.Text = Sprache.tx[494];
            else if(m== SE_Modus.WatchOn || m== SE_Modus.WatchOff)
            {
                this.Text = Sprache.tx[544];
                WatchMelder = daten;
            }
            else if(m== SE_Modus.ResAlz)
                this.Text = Sprache.tx[87];

            paneCaption1.AllowActive = true;
			paneCaption1.Caption = Sprache.tx[181];
		}

		/// <summary>
		/// USB constructor. The panel type comes from which substring appears in the device name,
		/// tested in the order "b470", "b471", "b472"; a name containing "b471" gives "F1", and a
		/// name with none of them gives "unbekannt". comPort stays null here, which is why
		/// bnCancel_Click and the end of Activated test before touching it.
		/// </summary>
		public ProgressForm(ProgressForm.SE_Modus m, string daten, int p, string _USB_CompleteDeviceName)
		{
			USB_CompleteDeviceName = _USB_CompleteDeviceName;
			if (USB_CompleteDeviceName.IndexOf("b470", 0, USB_CompleteDeviceName.Length) >= 0)
				bmztyp = "F2";
			else
				if (USB_CompleteDeviceName.IndexOf("b471", 0, USB_CompleteDeviceName.Length) >= 0)
					bmztyp = "F1";
				else
					if (USB_CompleteDeviceName.IndexOf("b472", 0, USB_CompleteDeviceName.Length) >= 0)
						bmztyp = "LED";
					else
						bmztyp = "unbekannt";

			InitializeComponent();
			bnCancel.Text = Sprache.tx[40];
			result = DialogResult.None;
			se_mod = m;
			pd_mod = p;

			if(m== SE_Modus.Receive)
				this.Text = Sprache.tx[85];
			else if(m== SE_Modus.EventRead)
				this.Text = Sprache.tx[86];
			else if(m== SE_Modus.Send)
			{
				this.Text = Sprache.tx[87];
				buff1 = daten;
			}
			else if(m== SE_Modus.Verify)
				this.Text = Sprache.tx[190];
			else if(m== SE_Modus.ResAlz)
				this.Text = Sprache.tx[87];

			paneCaption1.AllowActive = true;
			paneCaption1.Caption = Sprache.tx[181];
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows-Formular-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pbInfo = new System.Windows.Forms.ProgressBar();
			this.bnCancel = new System.Windows.Forms.Button();
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pbInfo
			// 
			this.pbInfo.Location = new System.Drawing.Point(16, 40);
			this.pbInfo.Name = "pbInfo";
			this.pbInfo.Size = new System.Drawing.Size(440, 23);
			this.pbInfo.TabIndex = 0;
			// 
			// bnCancel
			// 
			this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.bnCancel.Location = new System.Drawing.Point(376, 72);
			this.bnCancel.Name = "bnCancel";
			this.bnCancel.Size = new System.Drawing.Size(88, 32);
			this.bnCancel.TabIndex = 1;
			this.bnCancel.Text = "Abbrechen";
			this.bnCancel.Click += new System.EventHandler(this.bnCancel_Click);
			// 
			// paneCaption1
			// 
			this.paneCaption1.Active = false;
			this.paneCaption1.ActiveGradientHighColor = System.Drawing.Color.Lime;
			this.paneCaption1.ActiveGradientLowColor = System.Drawing.Color.MediumSeaGreen;
			this.paneCaption1.AllowActive = false;
			this.paneCaption1.AntiAlias = false;
			this.paneCaption1.Caption = "Übertragung beendet";
			this.paneCaption1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.paneCaption1.InactiveGradientHighColor = System.Drawing.Color.Salmon;
			this.paneCaption1.InactiveGradientLowColor = System.Drawing.Color.Red;
			this.paneCaption1.Location = new System.Drawing.Point(16, 8);
			this.paneCaption1.Name = "paneCaption1";
			this.paneCaption1.Size = new System.Drawing.Size(448, 24);
			this.paneCaption1.TabIndex = 3;
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.AliceBlue;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Location = new System.Drawing.Point(176, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "label1";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label1.Visible = false;
			// 
			// ProgressForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bnCancel;
			this.ClientSize = new System.Drawing.Size(474, 120);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.paneCaption1);
			this.Controls.Add(this.bnCancel);
			this.Controls.Add(this.pbInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProgressForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Empfange Daten";
			this.Load += new System.EventHandler(this.ProgressForm_Load);
			this.Activated += new System.EventHandler(this.ProgressForm_Activated);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Wraps a single command code as a one-byte frame. For example, Command.Start gives
		/// {0xF8}.
		/// </summary>
		byte[] CreateCommand(ProgressForm.Command c)
		{
			byte[] buffer			= new byte[1];

			buffer[0]				= (byte)c;
			return(buffer);
		}

		/// <summary>
		/// Shown by InitPort whenever the handshake ends without success.
		/// </summary>
		private void com_fehler()
		{
			MessageBox.Show(Sprache.tx[209], Sprache.tx[179]);
		}

		/// <summary>
		/// Subscribed in ProgressForm_Load. It only delivers while InitPort or passwordsendCOM has
		/// enabled events. Each receive event appends the port's pending input to buff1, which is
		/// the text ReceiveCom scans for "[ENDE]".
		/// </summary>
		private void comPort_CommEvent(TELLERIO.SELVEVIK.Rs232.Rs232 source, TELLERIO.SELVEVIK.Rs232.Rs232.EventMasks Mask)
		{
			if((Mask & TELLERIO.SELVEVIK.Rs232.Rs232.EventMasks.Receive) > 0)
				buff1			    += comPort.InputStreamString;
		}

		/// <summary>
		/// Makes up to 10 attempts. Each attempt optionally sends Start, then reads up to lang
		/// bytes with a one-second timeout, so the worst case is about ten seconds. It returns
		/// whatever InputStream holds after the last attempt.
		/// </summary>
		private byte[] wartenACKcom(bool start, int lang)
		{
			byte[] Response			= new byte[0];
			int i;

			for (i=1; i<=10; i++)
			{  
				Application.DoEvents();
				if(start)
					comPort.Write(CreateCommand(ProgressForm.Command.Start));
				comPort.Timeout		= 1000;
				try
				{
					comPort.Read(lang);
				}
				catch (System.Exception e)
				{
					// A read timeout is the normal result of an attempt with no reply. It is
					// recognised by its message text and passes silently; any other exception
					// shows a message and the attempts continue.
					if(e.Message != "Read Timeout.")
						MessageBox.Show(Sprache.tx[179]);
				}
				Response	= comPort.InputStream;
				// A first byte of 0, ACK or PwAbfrage, or a cancel, sets i to 10, so the loop
				// increment ends the loop after this attempt.
				if(Response[0] == 0 
					|| Response[0] == (int)ProgressForm.Command.ACK 
					|| Response[0] == (int)ProgressForm.Command.PwAbfrage 
					|| this.result == DialogResult.Cancel)
					i			= 10;
			}
			return(Response);
		}

		/// <summary>
		/// Serial handshake that runs before any serial job. It sends Start until the panel answers
		/// ACK plus version text, then sends the command byte twice. For some versions it then
		/// waits for a second reply, which may be a password request. On success it re-enables port
		/// events so incoming data flows into buff1; otherwise it shows com_fehler.
		/// </summary>
		private bool InitPort(ProgressForm.Command c)
		{
			byte[] Response;
		    bool b = false;
			ComPara cp			= new ComPara(comPort);
			// With "keine" as the configured name, no port is opened here, and the handshake only
			// runs if the port is already open.
			if (cp.ComName != "keine")
				if (!comPort.IsOpen)
					comPort.Open();

			if (comPort.IsOpen)
            {
				comPort.Timeout	= 1000;

                // Online and watch commands run without a visible progress bar.
                if(c == ProgressForm.Command.Online_On
													|| c == ProgressForm.Command.Online_Off
													|| c == ProgressForm.Command.Mwatch_On
													|| c == ProgressForm.Command.Mwatch_Off )
                    pbInfo.Visible = false;
                else
                    pbInfo.Visible = true;
				pbInfo.Value	= 0;
				pbInfo.Maximum	= 10;
				// While the handshake runs, timer1_Tick advances the bar by one of its 10 steps
				// per second.
				timer1.Enabled	= true;
                comPort.ClearInputBuffer();
                comPort.Rts		= true;
                comPort.Dtr		= true;
                // Events stay off during the handshake so replies remain in the port buffer for
                // Read instead of being appended to buff1.
                comPort.DisableEvents();

                Response		= wartenACKcom(true, 11);
                // b ends up true only if the first reply is ACK followed by at least one more
                // byte.
                b				= (Response.Length >= 1);
                if(b)
                {
                    b			= false;

					if(Response[0] == (int)ProgressForm.Command.ACK)
					{
						pbInfo.Value	= pbInfo.Maximum;
						if(Response.Length > 1)
						{
							// The version is taken from byte 1 onward. An 11-byte reply of ACK
							// followed by ten characters starting with 'S' gives a 10-character
							// swv. If the second byte is not 'S', the fixed string below is
							// assumed.
							if(Response[1] == (byte)'S')
							{
								swv		= "";
								for (int i=1; i < Response.Length; i++)
									swv	= swv + (char)Response[i];
							}
							else
								swv		= "S040A06.00";

							b        = true;
						}

						comPort.Timeout = 1000;
						// The command byte is sent twice, with a half-second pause and a flush of
						// the input buffer before it and another pause after it.
						System.Threading.Thread.Sleep(500);
						comPort.ClearInputBuffer();
						comPort.Write(CreateCommand(c));
						comPort.Write(CreateCommand(c));
						System.Threading.Thread.Sleep(500);

						// These defaults stay in place when swv has fewer than 10 characters.
						int i1	= 6;
						int i2	= 1;

						BMZ zuordnung = new BMZ();
						if (swv.Length >= 10)
						{
							// The type is chosen by the first match among "S031", "S040" and
							// "S155", tested in that order.
							if (swv.IndexOf("S031", 0, swv.Length) != -1)
								zuordnung.BMZtyp = "F2";
							else
								if (swv.IndexOf("S040", 0, swv.Length) != -1)
							    zuordnung.BMZtyp = "F1";
							else
								if (swv.IndexOf("S155", 0, swv.Length) != -1)
							    zuordnung.BMZtyp = "LED";

							// Two-digit numbers taken from characters 5–6 and 8–9. For
							// "S040A06.00" this gives i1 = 6 and i2 = 0.
							i1	= int.Parse(swv.Substring(5, 2));
							i2	= int.Parse(swv.Substring(8, 2));
						}

						// A second reply is awaited only for F1 with i1 at least 10, or F2 with i1
						// at least 1. With "S040A06.00" (F1, i1 = 6) it is skipped, and b keeps
						// the result of the first handshake.
						if((zuordnung.BMZtyp == "F1" && i1 >= 10) || (zuordnung.BMZtyp == "F2" && i1 >= 1)) //BMZ-Software V3.59
						{
							// No Start is sent this time and one byte is read. ACK keeps b true
							// and appends any 'S' text to swv, PwAbfrage goes through the password
							// dialog, and anything else fails.
							Response		= wartenACKcom(false, 1);
							b				= (Response.Length >= 1);
							if(b)
							{
								if(Response[0] == (int)ProgressForm.Command.ACK)
								{
									if(Response.Length > 1)
										if(Response[1] == (byte)'S')
										{
											for (int i=1; i < Response.Length; i++)
												swv	= swv + (char)Response[i];
										}
								}
								else
									if(Response[0] == (int)ProgressForm.Command.PwAbfrage)
								{
									bool pwe = PasswortCheck(c, 0);
									if(!pwe)
									{
										// If the password is refused on a modem link, the line is
										// hung up with "+++" and "ath" before the port is closed.
										if(cp.ModemConnect)
										{
											cp.AT_Kommando_Senden("+++");
											cp.AT_Kommando_Senden("ath");
										}
										cp.Close();
										b		= false;
									}	
									else
										b		= true;
								}
								else
									b				= false;
							}
						}
					}
				}
			}
			timer1.Enabled	= false;
			if(b)
				comPort.EnableEvents();
			else
				com_fehler();

			return(b);
		}

		/// <summary>
		/// Serial read. It clears buff1, does the handshake, then spins until comPort_CommEvent has
		/// appended text containing "[ENDE]" or the user cancels. The bar maximum depends on the
		/// command, and both bar and label show whole kilobytes received.
		/// </summary>
		public bool ReceiveCom(ProgressForm.Command c)
		{
            if(c== Command.ReadAll || c== Command.ReadDiagAll)
                this.Text = Sprache.tx[85];
            else if(c== Command.ReadEvents)
                this.Text = Sprache.tx[86];
			

			paneCaption1.Active = true;
			paneCaption1.ActiveGradientHighColor = Color.Wheat;
			paneCaption1.ActiveGradientLowColor = Color.Orange;
			paneCaption1.Caption = Sprache.tx[181];

			buff1				= "";

			timer1.Enabled		= false;
			if (InitPort(c))
			{
				pbInfo.Value	= 0;
				Application.DoEvents();
				paneCaption1.ActiveGradientHighColor = Color.Lime;
				paneCaption1.ActiveGradientLowColor = Color.MediumSeaGreen;
				this.Text		= Sprache.tx[85];
				paneCaption1.Caption = Sprache.tx[180];
                
				if(c == ProgressForm.Command.ReadAll)
					pbInfo.Maximum= ProgressForm.MAX_PROG;
				else
					if(c == ProgressForm.Command.ReadEvents)
                    pbInfo.Maximum= ProgressForm.MAX_FIFO;
                else
                    if(c == ProgressForm.Command.ReadDiagAll)
                    pbInfo.Maximum= ProgressForm.MAX_DIAG;

                int z           = 0, kb = 0;
				label1.Text		= kb.ToString() +"  KB";
				label1.Visible	= true;

				try
				{
					while(buff1.IndexOf("[ENDE]") < 0 && this.result != DialogResult.Cancel && z < Int32.MaxValue)
					{
						Application.DoEvents();
						z++;
						// Integer division. For example, 5,000 received characters show as 4 KB.
						kb       = buff1.Length / 1024;
						label1.Text = kb.ToString() +"  KB";
						pbInfo.Value = kb;
					}
					// Events are switched off once the marker is in, so nothing more is appended
					// to buff1.
					comPort.DisableEvents();
				}
				catch (System.Exception e)
				{
					MessageBox.Show(e.Message, Sprache.tx[27], MessageBoxButtons.OK);
				}
				// Only a read that reached the end marker counts; a cancel or an error leaves it short.
				return (buff1.IndexOf("[ENDE]") >= 0);
			}
			else
				return false;

		}

		/// <summary>
		/// Serial send. It does a BMZ_Init handshake, waits about six seconds, does a SendAll
		/// handshake, then writes the payload one character at a time.
		/// </summary>
		public bool SendAllCom()
		{
            bool b			= false;
			this.Text		= Sprache.tx[87];
			paneCaption1.Caption = Sprache.tx[181];
			paneCaption1.ActiveGradientHighColor = Color.Wheat;
			paneCaption1.ActiveGradientLowColor = Color.Orange;
			// The payload is copied first because, after InitPort enables events, incoming bytes
			// are appended to buff1, and a password prompt replaces and clears it. The copy is put
			// back after the second handshake.
			string buffer   = buff1;
            if(InitPort(ProgressForm.Command.BMZ_Init))
            {
				this.Text = Sprache.tx[87];
				pbInfo.Minimum	= 0;
				pbInfo.Maximum	= 6;
				pbInfo.Value	= 0;
                timer1.Enabled  = true;
                // The wait depends on timer1_Tick advancing the bar once per second; the ticks are
                // processed inside DoEvents.
                while(pbInfo.Value < 6)
                    Application.DoEvents();
                timer1.Enabled  = false;
                if(InitPort(ProgressForm.Command.SendAll))
                {
                    // Events are turned off so bytes arriving during the transfer are not appended
                    // to the buffer being sent.
                    comPort.DisableEvents();
                    paneCaption1.Caption = Sprache.tx[180];
					this.Text = Sprache.tx[87];
					paneCaption1.ActiveGradientHighColor = Color.Lime;
					paneCaption1.ActiveGradientLowColor = Color.MediumSeaGreen;
                    buff1       = buffer;
					pbInfo.Minimum= 0;
					pbInfo.Maximum= buff1.Length;
                    prgblocks   = buff1;
					pbInfo.Value = 0;
                    label1.Text = pbInfo.Value.ToString() +"  KB";
                    label1.Visible = true;
                    System.Threading.Thread.Sleep(2000);
                    // The bar counts characters, and the label moves on every 1024th character.
                    foreach(char val in buff1)
                    {
                        comPort.Write(val.ToString());
                        pbInfo.Value = pbInfo.Value + 1;
                        if(pbInfo.Value % 1024 == 0)
                            label1.Text = pbInfo.Value / 1024 +"  KB";
                        Application.DoEvents();
                        if(result == DialogResult.Cancel)
                            break;
                    }
                    // True when the loop ran to the end. After a cancel it is false.
                    b       = (result != DialogResult.Cancel);
                }
            }

			return b;
		}

		/// <summary>
		/// USB handshake. For LED with BMZ_Init it only clears the read buffer and returns true.
		/// Otherwise it opens the device for the panel type, puts Start and the command twice into
		/// usb_write, and polls wartenACKusb until it returns something other than 0xFFFF or the
		/// user cancels. An ACK yields the version; PwAbfrage leads to PasswortCheck over USB.
		/// </summary>
		private bool InitUSB(ProgressForm.Command c)
		{
            pbInfo.Value    = 0;
			pbInfo.Maximum	= 10;
			timer1.Interval	= 1000;
			int Error		= 0xFFFF;

			BMZ zuordnung = new BMZ();
			// By USB the panel type is the one the device name gave, as InitPort sets it from the
			// version by serial.
			zuordnung.BMZtyp = bmztyp;
			if (zuordnung.BMZtyp != "LED" || c != Command.BMZ_Init)
			{
				if (this.USB.USB_open(zuordnung.BMZtyp))
				{
					USB.usb_write[0] = (byte)Command.Start;
					USB.usb_write[1] = (byte)c;
					USB.usb_write[2] = (byte)c;

					timer1.Enabled = true;
					while(result != DialogResult.Cancel && Error == 0xFFFF)
						Error		= this.USB.wartenACKusb(3, bmztyp);

					if(Error == 0 && this.USB.BytesRead >= 1)
					{
						if(this.USB.usb_read[0] == (int)ProgressForm.Command.ACK)
						{
							pbInfo.Value	= pbInfo.Maximum;
							// Unlike the serial path, a reply without 'S' leaves swv empty rather
							// than set to a default.
							if(this.USB.usb_read.Length > 1 && this.USB.usb_read[1] == (byte)'S')
							{
								swv		= "";
								for (int l=1; l < this.USB.BytesRead ; l++)
									swv	= swv + (char)this.USB.usb_read[l];
							}
								else
									swv		= "";

							this.USB.usb_read_clear();
							return true;
						}
						else
							if(this.USB.usb_read[0] == (int)ProgressForm.Command.PwAbfrage)
						{
                            this.USB.usb_read_clear();
							bool pwe = PasswortCheck(c, 1);
                            this.USB.usb_read_clear();
							return pwe;
						}
					}
				}
				else
				{
					// If the device fails to open, the handle is closed and one reopen is tried.
					// Error is still 0xFFFF at this point, so the code below closes the handle
					// again without a message and returns false.
					this.USB.CloseUsbHandle();
					this.USB.USB_open(zuordnung.BMZtyp);
				}
			}
			else
			{
				this.USB.usb_read_clear();
				return true;
			}

			// 0xFFFF (no reply before a cancel) closes the handle without a message. Any other
			// non-zero code is reported through usb_fehler. A zero code whose reply is neither ACK
			// nor PwAbfrage just returns false.
			if(Error != 0)
			{
				this.USB.CloseUsbHandle();
				if (Error != 0xFFFF)
					this.USB.usb_fehler(Error);
			}

			timer1.Enabled		= false;
			this.USB.usb_read_clear();

			return false;
		}

		/// <summary>
		/// USB read. After InitUSB, F2 and LED panels are first sent a single ACK byte. Then
		/// replies are read one at a time and appended to buff1 until "[ENDE]" appears, the user
		/// cancels, or a read fails. Success requires the marker to be found in buff1.
		/// </summary>
		public bool ReceiveUSB(ProgressForm.Command c)
		{
			bool b				= false;

            if(c== Command.ReadAll || c== Command.ReadDiagAll)
                this.Text = Sprache.tx[85];
            else if(c== Command.ReadEvents)
                this.Text = Sprache.tx[86];
			
			paneCaption1.Active = true;
			paneCaption1.ActiveGradientHighColor = Color.Wheat;
			paneCaption1.ActiveGradientLowColor = Color.Orange;
			paneCaption1.Caption = Sprache.tx[181];

			buff1               = "";
            string buffer       = "";
			string schnitt      = "";

			if(this.InitUSB(c))
			{
				try
				{
                    if(c== Command.ReadAll || c== Command.ReadDiagAll)
						this.Text = Sprache.tx[85];
					else
						if(c== Command.ReadEvents)
						this.Text = Sprache.tx[86];
					
					int Error		= 0;
					
					if(bmztyp == "F2" || bmztyp == "LED")
					{
						this.USB.usb_write[0] = (byte)Command.ACK;
						Error		= this.USB.usb_senden(1, bmztyp);
					}
					
					pbInfo.Value	= 0;
					Application.DoEvents();
					paneCaption1.Caption = Sprache.tx[428];
						
					if(c == ProgressForm.Command.ReadAll)
						pbInfo.Maximum= ProgressForm.MAX_PROG;
					else
						if(c == ProgressForm.Command.ReadEvents)
						pbInfo.Maximum= ProgressForm.MAX_FIFO;
					else
						if(c == ProgressForm.Command.ReadDiagAll)
						pbInfo.Maximum= ProgressForm.MAX_DIAG;
					
					int z		= 0, kb = 0;
					int Start	= 0;
					int k		= 1;
					label1.Text	= kb.ToString() +"  KB";
					label1.Visible = true;
					buff1		= "";
					
					// schnitt is a short tail of recent text, so the marker is found even when it
					// is split across two reads, without searching all of buff1 each time.
					while(schnitt.IndexOf("[ENDE]") < 0
						&& this.result != DialogResult.Cancel
						&& z	< Int32.MaxValue
						&& k	!= 0
						&& Error == 0)
					{
						try 	
						{     						   
							Error	= this.USB.usb_empfangen(60, bmztyp);
						}
						catch(System.Exception e)
							{
								MessageBox.Show(e.Message);
							}
							
						if(Error == 0)
						{
							Start	= 0;
							buffer	= "";
							if(buff1 == "")
							{
								paneCaption1.ActiveGradientHighColor = Color.Lime;
								paneCaption1.ActiveGradientLowColor = Color.MediumSeaGreen;
								paneCaption1.Caption = Sprache.tx[180];
							}
							// A reply whose 11-byte read buffer starts with ACK 'S' is a version
							// answer, not data, so it is left out of the text.
							if(!(this.USB.usb_read[0] == (byte)Command.ACK && this.USB.usb_read.Length == 11 && this.USB.usb_read[1] == (byte)'S'))
							{
								while(Start < this.USB.BytesRead)
								{
									buffer	= buffer + (char)this.USB.usb_read[Start];
									Start++;
									z++;
								}

							   this.USB.usb_read_clear();
							   buff1	= buff1 + buffer;
							   schnitt	= schnitt + buffer;
							   // Once the marker is seen, schnitt is reduced to just the marker so
							   // the loop ends. Beyond 64 characters the first 64 are dropped; a
							   // 70-character tail keeps its last 6.
							   if(schnitt.IndexOf("[ENDE]") >= 0)
								   schnitt	= "[ENDE]";
							   else
								   if(schnitt.Length > 64)
								   schnitt	= schnitt.Substring(64, (schnitt.Length - 64));

							   // z counts data bytes, so the display changes only when the running
							   // total lands exactly on a multiple of 1024, for instance after 16
							   // reads of 64 bytes.
							   if(z % 1024 == 0) //1k=1024
							   {
								 kb         = z / 1024;
								 label1.Text = kb.ToString() +"  KB";
								 pbInfo.Value = kb;
								 Application.DoEvents();
							   }
							}
						}
						else
						{
							// A failed read reports the error and closes the handle. The non-zero
							// Error then ends the loop.
							this.USB.usb_fehler(Error);
							this.USB.CloseUsbHandle();
						}
					}
					// The test is "> 0", so the marker counts only when something comes before it.
					if(buff1.IndexOf("[ENDE]") > 0)
						b		= true;
						
				}
				
				catch(System.Exception e)
				{
					MessageBox.Show(e.Message);
				}	
			}
			return b;
		}

		/// <summary>
		/// Turns one UTF-16 code into a value that the caller casts to a byte. Codes up to 0xFF
		/// come back unchanged. Higher codes with bit 0x0400 set go through the table, where many
		/// entries differ for sprache 7 and any unlisted code becomes '-'; for example, 0x0C10 has
		/// that bit, misses every case and gives '-'. Higher codes without the bit come back
		/// unchanged and lose their upper bits in the caller's byte cast.
		/// </summary>
		private char kyrill_umsetzen(int z, int sprache)
		{	
			if(!(z <= 0x00FF))
			{
				if((z & 0x0400) != 0)
				{
					switch(z)
					{
						case 0x0408: z = 'J';	break;
						case 0x040A: z = 164;	break;
						case 0x0410: z = 'A';	break;
						case 0x0411: 
									if(sprache == 7)
										z = 201;	
									else 
										z = 129;	
									break;
						case 0x0412: z = 'B';	break;
						case 0x0413: 
									if(sprache == 7)
										z = 205;	
									else
										z = 135;	
									break;
						case 0x0414:
									if(sprache == 7)
										z = 197;	
									else
										z = 131;	
									break;
						case 0x0415: z = 'E';	break;
						case 0x0416: 
									if(sprache == 7)
										z = 165;	
									else
										z = '@';
									break;
						case 0x0417: 
									if(sprache == 7)
										z = 202;
									else
										z = 155;
									break;
						case 0x0418: 
									if(sprache == 7)
										z = 195;	
									else
										z = 145;
									break;
						case 0x0419:
									if(sprache == 7)
										z = 209;	
									else
										z = '-';
									break;
						case 0x041A:
									if(sprache == 7)
										z = 206;
									else
										z = 147;
									break;
						case 0x041B: 
								if(sprache == 7)
									z = 163;
								else
									z = 149;	
								break;
                        case 0x041C: z = 'M';	break;
						case 0x041D: z = 'H';	break;
						case 0x041E: z = 'O';	break;
						case 0x041F:
									if(sprache == 7)
										z = 213;	
									else
										z = 153;	
									break;
						case 0x0420: z = 'P';	break;
						case 0x0421: z = 'C';	break;
						case 0x0422: z = 'T';	break;
						case 0x0423: 
									if(sprache == 7)
										z = 221;	
									else
										z = 162;	
									break;
						case 0x0424: 
									if(sprache == 7)
										z = 216;	
									else
										z = 133;	
									break;
						case 0x0425: 
									if(sprache == 7)
										z = 'X';	
									else
										z = 137;	
									break;
						case 0x0426: 
									if(sprache == 7)
										z = 212;
									else
										z = 138;	
									break;
						case 0x0427: 
									if(sprache == 7)
										z = 208;
									else
										z = 140;	
									break;
						case 0x0428: 
									if(sprache == 7)
										z = 219;	
									else
										z = 157;	
									break;
						case 0x0429: 
									if(sprache == 7)
										z = 217;	
									else
										z = '-';
									break;
						case 0x042A: 
									if(sprache == 7)
										z = 199;	
									else
										z = '-';
									break;
						case 0x042C: 
									if(sprache == 7)
										z = 222;	
									else
										z = '-';
									break;
						case 0x042D:
									if(sprache == 7)
										z = 210;
									else
										z = 155;
									break;
						case 0x042E: 
									if(sprache == 7)
										z = 198;	
									else
										z = '-';
									break;
						case 0x042F:
									if(sprache == 7)
										z = 174;	
									else
										z = '-';
									break;
						case 0x0430: z = 'a';	break;
						case 0x0431: 
									if(sprache == 7)
										z = 233;	
									else
										z = 130;	
									break;
						case 0x0432: 
									if(sprache == 7)
										z = 235;	
									else
										z = 163;	
									break;
						case 0x0433: 
									if(sprache == 7)
										z = 172;
									else
										z = 136;	
									break;
						case 0x0434: 
									if(sprache == 7)
										z = 229;	
									else
										z = 132;
									break;
						case 0x0435: z = 'e';	break;
						case 0x0436: 
									if(sprache == 7)
										z = 162;
									else
										z = '`';
									break;
						case 0x0437: 
									if(sprache == 7)
										z = 234;	
									else
										z = 156;	
									break;
						case 0x0438: 
									if(sprache == 7)
										z = 227;	
									else
										z = 146;	
									break;
						case 0x0439: 
									if(sprache == 7)
										z = 241;	
									else
										z = '-';
									break;
						case 0x043A: 
									if(sprache == 7)
										z = 238;	
									else
										z = 148;	
									break;
						case 0x043B: 
									if(sprache == 7)
										z = 131;	
									else
										z = 150;
									break;
						case 0x043C: 
									if(sprache == 7)
										z = 181;	
									else
										z = 151;	
									break;
						case 0x043D: 
									if(sprache == 7)
										z = 223;	
									else
										z = 152;	
									break;
						case 0x043E: z = 'o';	break;
						case 0x043F: 
									if(sprache == 7)
										z = 245;	
									else
										z = 154;	
									break;
						case 0x0440: z = 'p';	break;
						case 0x0441: z = 'c';	break;
						case 0x0442: 
									if(sprache == 7)
										z = 191;
									else
										z = 159;	
									break;
						case 0x0443: z = 'y';	break;
						case 0x0444: 
									if(sprache == 7)
										z = 248;	
									else
										z = 134;	
									break;
						case 0x0445: 
									if(sprache == 7)
										z = 'x';
									else
										z = 144;	
									break;
						case 0x0446: 
									if(sprache == 7)
										z = 244;	
									else
										z = 139;	
									break;
						case 0x0447: 
									if(sprache == 7)
										z = 240;	
									else
										z = 141;
									break;
						case 0x0448: 
									if(sprache == 7)
										z = 251;	
									else
										z = 158;	
									break;
						case 0x0449: 
									if(sprache == 7)
										z = 250;	
									else
										z = '-';
									break;
						case 0x044A: 
									if(sprache == 7)
										z = 231;	
									else
										z = '-';
									break;
						case 0x044C: 
									if(sprache == 7)
										z = 254;
									else
										z = '-';
									break;
						case 0x044D:
									if(sprache == 7)
										z = 136;	
									else
										z = 156;
									break;
						case 0x044E: 
									if(sprache == 7)
										z = 230;	
									else
										z = '-';
									break;
						case 0x044F: 
									if(sprache == 7)
										z = 169;	
									else
										z = '-';
									break;
						case 0x0458: z = 'j';	break;
						case 0x045A: 
									if(sprache == 7)
										z = '-';	
									else
										z = 165;	
									break;
						case 0x045C: 
									if(sprache == 7)
										z = '-';	
									else
										z = 166;
									break;
						default: z = '-';	break;
					}
				}
			}


			return((char)z);
		}

		/// <summary>
		/// USB send. It reads the language setting, does a BMZ_Init handshake, waits about two
		/// seconds, does a SendAll handshake, then packs the payload into 64-byte blocks,
		/// zero-padding the last one. The Cancel button is hidden during the transfer.
		/// </summary>
		public bool SendAllUSB()
		{	
			char z;
			bool b				= true;
			bool textWert		= false;

			this.Text			= Sprache.tx[87];
			paneCaption1.Caption = Sprache.tx[181];
			paneCaption1.ActiveGradientHighColor = Color.Wheat;
			paneCaption1.ActiveGradientLowColor = Color.Orange;
			string buffer		= buff1;
			// A missing "sprache" value reads as 0, which turns off character conversion.
			RegistryKey key = Application.CommonAppDataRegistry;
			object   sprache		= key.GetValue("sprache", 0);
			key.Close();

			if(this.InitUSB(ProgressForm.Command.BMZ_Init))
			{
				pbInfo.Minimum	= 0;
				pbInfo.Maximum	= 2;
				pbInfo.Value	= 0;
				timer1.Enabled  = true;
				// Two ticks of timer1_Tick at the 1000 ms interval, so roughly two seconds.
				while(pbInfo.Value < 2)
					Application.DoEvents();
				timer1.Enabled  = false;

				if(this.InitUSB(ProgressForm.Command.SendAll))
				{			
					this.Text = Sprache.tx[87];
					paneCaption1.Caption = Sprache.tx[180];
					paneCaption1.ActiveGradientHighColor = Color.Lime;
					paneCaption1.ActiveGradientLowColor = Color.MediumSeaGreen;
					// With Cancel hidden the loop has no cancel check; the transfer runs until it
					// finishes or hits an error.
					bnCancel.Visible = false;
					Application.DoEvents();
				
					buff1		= buffer;
					pbInfo.Minimum = 0;
					pbInfo.Maximum = buff1.Length;
					prgblocks	= buff1;
					pbInfo.Value = 0;
					label1.Text	= pbInfo.Value +"  KB";
					label1.Visible = true;
				
					// i is the write position in the current 64-byte block of usb_write.
					int i				= 0;
					int Error			= 0;
					string schluessel	= "";

					timer1.Enabled		= true;
					foreach(char c in buff1)
					{
						// schluessel collects only the characters of the three key names and is reset by
						// any other character. So at each '=' it holds the key name that came just
						// before it, and textWert records whether the following value belongs to one of
						// those keys.
						switch(c)
						{
							case 'T':
							case 'K':
							case 'u':
							case 'l':
							case 'o':
							case '1':
							case '2':
							case '=': schluessel = schluessel + c;
								break;
							default: schluessel = "";
								break;
						}
						if(c == '=')
						{
							if (schluessel == "T=" || schluessel == "Kulo1=" || schluessel == "Kulo2=")
								textWert = true;
							else
								textWert = false;
						}

						// && binds tighter than ||, so conversion applies to a recognised text
						// value when sprache is 7, and to every character when sprache is 8.
						if(textWert && (int)sprache == 7 || (int)sprache == 8) //bei Russisch und griechisch
						{
							// Some characters are run through kyrill_umsetzen before being packed into
							// a byte. Casting straight to byte would keep only the low 8 bits of a
							// char above 0xFF.
							z		= kyrill_umsetzen(c, (int)sprache);
							USB.usb_write[i]	= (byte)z;
						}
						else
						{
							USB.usb_write[i]	= (byte)c;
						}

						i++;
						// A full block is sent and i restarts at 0. A non-zero result, or an
						// exception (recorded as Error 1), stops the loop.
						if (i == 64) 
						{
							try
							{
								Error	= this.USB.usb_senden(i, bmztyp);
								if (Error != 0)
									break;
							}
							catch(System.Exception e)
							{
								MessageBox.Show(e.Message);
								Error	= 1;
								break;
							}
							i			= 0;
						}
						if(pbInfo.Value < pbInfo.Maximum)
						{
							pbInfo.Value = pbInfo.Value + 1;
							if(pbInfo.Value % 1024 == 0) //1k=1024
							{
								label1.Text = pbInfo.Value / 1024 +"  KB";
								Application.DoEvents();
							}
						}
					}
					// A partial last block is padded with zeros to 64 bytes. A 130-character
					// payload is sent as two full blocks plus one block of 2 characters and 62
					// zeros.
					if(i != 0 && Error == 0)	/* falls Blockende nicht voll	*/
					{						
						while(i < 64)
						{
							USB.usb_write[i] = 0x00;
							i++;
						}
						try
						{
							Error	= this.USB.usb_senden(i, bmztyp);
						}
						catch(System.Exception e)
						{
							MessageBox.Show(e.Message);
							Error	= 1;
						}
						timer1.Enabled = false;
					}
					// Any error is reported, the handle is closed and false is returned.
					if(Error != 0)
					{
						this.USB.usb_fehler(Error);
						b	= false;
						this.USB.CloseUsbHandle();
					}

					bnCancel.Visible = true;
				}
				else
					b		= false;
			}
			else
			{
				// If the first handshake fails, the handle is closed and reopened for the panel
				// type before returning false.
				this.USB.CloseUsbHandle();
			    this.USB.USB_open(bmztyp);
				b			= false;
			}
			return b;
		}

		/// <summary>
		/// Sets result to Cancel so every wait loop stops. It empties buff1 so a receive in
		/// progress finds no marker and reports failure. Serial events are switched off only on a
		/// serial connection, where comPort exists; then the USB handle is closed and the form
		/// shut.
		/// </summary>
		private void bnCancel_Click(object sender, System.EventArgs e)
		{
            buff1 = "";
			result = DialogResult.Cancel;
            if(USB_CompleteDeviceName == null)
                comPort.DisableEvents();
            this.USB.CloseUsbHandle();
			this.Close();
		}

		/// <summary>
		/// Creates the USB helper. If no USB device name is found and a COM port is configured, it
		/// opens the port and subscribes comPort_CommEvent with events still off; data only flows
		/// once InitPort enables them.
		/// </summary>
		private void ProgressForm_Load(object sender, System.EventArgs e)
		{
			this.USB		= new TELLERIO.SELVEVIK.SolF1.USB.UsbBMZ();
			TELLERIO.SELVEVIK.SolF1.USB.USB_Device_Name usbsearch = new TELLERIO.SELVEVIK.SolF1.USB.USB_Device_Name();
			string s		= usbsearch.USB_Name;
			ComPara cp		= new ComPara(comPort);
			if (s == "" || s == null)
				if (cp.ComName != "keine")
				{
					if (!comPort.IsOpen)
						comPort.Open();

					comPort.DisableEvents();

					comPort.CommEvent += new TELLERIO.SELVEVIK.Rs232.Rs232.CommEventHandler(comPort_CommEvent);
				}
		}

		/// <summary>
		/// Advances the bar by one step per tick up to its maximum. The send paths use this as a
		/// clock by waiting for pbInfo.Value to reach a given count.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
            if(pbInfo.Value < pbInfo.Maximum)
                pbInfo.Value	= pbInfo.Value + 1;
		}

		/// <summary>
		/// Runs the job chosen at construction once, then closes the USB handle, detaches the
		/// serial handler and closes the form, so the job is finished when the form goes away. The
		/// caller then reads Result and SW.
		/// </summary>
		private void ProgressForm_Activated(object sender, System.EventArgs e)
		{
			if(!this.FirstTime)
				return;
			this.FirstTime	  = false;
			this.result		  = DialogResult.Yes;
			paneCaption1.Active = true;
			paneCaption1.Caption = Sprache.tx[181];
            bool b;

			if(this.se_mod == SE_Modus.Receive || this.se_mod == SE_Modus.EventRead)
			{
				try
				{
					// Receive with pd_mod 0 reads the program and any other pd_mod the diagnosis
					// data; EventRead reads events. The serial or USB variant is chosen by whether
					// a device name was given.
					if(this.se_mod == SE_Modus.Receive)
						if(pd_mod == 0)
                            if(USB_CompleteDeviceName == null)
                                b = this.ReceiveCom(Command.ReadAll);
							else
								b = this.ReceiveUSB(Command.ReadAll);
						else
                            if(USB_CompleteDeviceName == null)
                                b = this.ReceiveCom(Command.ReadDiagAll);
							else
								b = this.ReceiveUSB(Command.ReadDiagAll);
					else
                        if(USB_CompleteDeviceName == null)
                            b = this.ReceiveCom(Command.ReadEvents);
						else
							b = this.ReceiveUSB(Command.ReadEvents);

					paneCaption1.Active = false;
					// On success result becomes OK. Otherwise it keeps the Yes set above, or
					// Cancel if the user cancelled.
					if(b)
					{
						paneCaption1.Caption = Sprache.tx[88];
						pbInfo.Value	= pbInfo.Maximum;
						paneCaption1.InactiveGradientHighColor = Color.LightSalmon;
						paneCaption1.InactiveGradientLowColor = Color.Orange;
						if(USB_CompleteDeviceName == null)
							comPort.DisableEvents();
					    this.result = DialogResult.OK;
					}
				}
				catch(System.Exception f)
				{
					MessageBox.Show(f.Message);
				}
			}
			else if (this.se_mod == SE_Modus.Send)
			{
                try
				{
					if(USB_CompleteDeviceName == null)
						b = this.SendAllCom();
					else
						b = this.SendAllUSB();
				}
				catch(System.Exception f)
				{
					pbInfo.Value = pbInfo.Minimum;
					if(f.Message == "Read Timeout.")
						MessageBox.Show(Sprache.tx[178]);
					else
						MessageBox.Show(f.Message);
					bnCancel.Focus();
					b = false;
				}
				// A send ends as Yes only once the panel has confirmed it below: the caller takes
				// Yes as sent and the software version from SW.
				this.result = DialogResult.No;
		        if(b)
                {
					paneCaption1.Active = false;
					paneCaption1.Caption = Sprache.tx[208];
                    pbInfo.Minimum  = 0;
                    // After the transfer, the form waits up to 90 ticks, about 90 seconds, for the
                    // panel's ACK.
                    pbInfo.Maximum  = 90;
                    pbInfo.Value    = 0;
                    timer1.Enabled  = true;
                    Application.DoEvents();

                    if(USB_CompleteDeviceName == null)
                    {
                        comPort.DisableEvents();
                        comPort.Timeout = 1000;
                        // Polls single-byte reads. An ACK fills the bar, which ends the loop on
                        // its next check. b is set by every read, so it holds the outcome of the
                        // last one.
                        while(pbInfo.Value < pbInfo.Maximum && this.result != DialogResult.Cancel)
                        {
                            Application.DoEvents();
                            try
                            {
                                comPort.Read(1);
                            }
							catch (System.Exception ex)
							{
								if(ex.Message != "Read Timeout.")
									MessageBox.Show(ex.Message);
							}
							byte[] Response	= comPort.InputStream;
                            b       = (Response.Length >= 1 && Response[0] == (int)Command.ACK);
                            if(b)
                            {
                                pbInfo.Value = pbInfo.Maximum;
                                // swv is cleared so that the handshake of the following read-back
                                // supplies the version.
                                swv     = "";
                            }
                        }
                    
                        // After the ACK, the program is read back with ReceiveCom and compared
                        // with prgblocks; a mismatch shows a message. result becomes Yes whether
                        // or not the read-back and comparison succeed.
                        if(b)
                        {
                            pbInfo.Value = 0;
                            b   = this.ReceiveCom(Command.ReadAll);
                            comPort.DisableEvents();
                            pbInfo.Value = 0;
                            this.bnCancel.Visible	= false;
                            this.paneCaption1.Visible = false;
                            pbInfo.Maximum  = this.prgblocks.Length;
                            this.label1.Visible	= false;
                            this.Text       = Sprache.tx[190];
                            if(b)
                            {
                                BlockVergleich bcom	= new BlockVergleich();
                                bcom.Show();
                                if(!bcom.bloecke_vergleichen(buff1, prgblocks))
                                    MessageBox.Show(Sprache.tx[183], Sprache.tx[182], MessageBoxButtons.OK, MessageBoxIcon.Information);
                                bcom.Close();
                            }
                            result = DialogResult.Yes;
                        }
                    }
	                else
                    {
                        int Error				= 0;

                        /* Check if we can still read from USB after Sending */
                        if (this.USB.USB_open(bmztyp))
                        {
                            /* read ACK from USB */
                            try
                            {
								// F2 and LED panels are given a fixed eight-second wait and
								// treated as confirmed. Other types must answer with ACK as the
								// first byte of a read.
								if(bmztyp == "F2" || bmztyp == "LED")
								{
									for (int i=0; i < 8; i++)
									{
										Application.DoEvents();
										System.Threading.Thread.Sleep(1000);
									}
								}
								else
								{
									Error			= this.USB.usb_empfangen(90, bmztyp);
									Application.DoEvents();
								}
                            }
                            catch(System.Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                            if (Error == 0)
                            {
								if(bmztyp == "F2" || bmztyp == "LED")
									b	= true;
								else
									b				= (this.USB.BytesRead >= 1 && this.USB.usb_read[0] == (int)ProgressForm.Command.ACK);
                                if(b)
                                {
                                    swv     = "";
                                    // Warten bis BMZRESET erfolgt ist.
                                    System.Threading.Thread.Sleep(1000);
                                    pbInfo.Value = 0;
                                    b   = this.ReceiveUSB(Command.ReadAll);
                                    // The form is hidden before the comparison window appears. As
                                    // on the serial path, result is Yes once the send was
                                    // confirmed.
                                    this.Visible = false;
                                    if(b)
                                    {
                                        BlockVergleich busb		= new BlockVergleich();
                                        busb.Show();
                                        if(!busb.bloecke_vergleichen(buff1, prgblocks))
                                            MessageBox.Show(Sprache.tx[183], Sprache.tx[182], MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        busb.Close();
                                    }
                                    result = DialogResult.Yes;
                                }
                            }        
                        }
                    }
                }
			}

			else if (this.se_mod == SE_Modus.WatchOn)
			{
				// Watch on and off run only the serial handshake with their command, and end with
				// OK when it succeeds.
				paneCaption1.Active = true;
				paneCaption1.ActiveGradientHighColor = Color.Wheat;
				paneCaption1.ActiveGradientLowColor = Color.Orange;
				paneCaption1.Caption = Sprache.tx[545];

				pbInfo.Value = 0;
				this.pbInfo.Maximum = 10;

				if(this.InitPort(ProgressForm.Command.Mwatch_On))
				{
					result = DialogResult.OK;
				}
			}
			else if (this.se_mod == SE_Modus.WatchOff)
			{
				paneCaption1.Active = true;
				paneCaption1.ActiveGradientHighColor = Color.Wheat;
				paneCaption1.ActiveGradientLowColor = Color.Orange;
				paneCaption1.Caption = Sprache.tx[546];

				pbInfo.Value = 0;
				this.pbInfo.Maximum = 10;

				if(this.InitPort(ProgressForm.Command.Mwatch_Off))
				{
					result = DialogResult.OK;
				}
			}
			else if (this.se_mod == SE_Modus.ResAlz)
			{
				paneCaption1.Active = true;
				paneCaption1.ActiveGradientHighColor = Color.Wheat;
				paneCaption1.ActiveGradientLowColor = Color.Orange;
				paneCaption1.Caption = Sprache.tx[561];

				pbInfo.Value = 0;
				this.pbInfo.Maximum = 10;

				// The alarm-reset command goes through the serial or USB handshake, depending on
				// the connection.
				if(this.USB_CompleteDeviceName == null)
				{
					if(this.InitPort(ProgressForm.Command.AlzRes))
					{
						result = DialogResult.OK;
					}
				}
				else
				{
					if(this.InitUSB(ProgressForm.Command.AlzRes))
					{
						result = DialogResult.OK;
					}
				}
			}
			// Runs at the end of every job. Removing a newly created delegate works because C#
			// delegate equality compares target and method.
			this.USB.CloseUsbHandle();
			if(comPort != null)
				comPort.CommEvent -= new TELLERIO.SELVEVIK.Rs232.Rs232.CommEventHandler(comPort_CommEvent);
			this.Close();
		}

		public DialogResult Result
		{
			get
			{
				return this.result;
			}
		}

		/// <summary>
		/// Writes the password in buff1 one character at a time, then empties buff1 and waits
		/// without sending Start for a reply of up to 11 bytes. On ACK it takes any 'S' version
		/// text, flushes the input and re-enables events for the job that follows. A read timeout
		/// shows its own message and returns false.
		/// </summary>
		public bool passwordsendCOM()
		{
            try
            {
                this.Text		= Sprache.tx[493];
                paneCaption1.Caption = Sprache.tx[181];
                paneCaption1.ActiveGradientHighColor = Color.Wheat;
                paneCaption1.ActiveGradientLowColor = Color.Orange;

                foreach(char c in this.buff1)
                {
                    comPort.Write(c.ToString());
                    Application.DoEvents();
                    if(result == DialogResult.Cancel)
                        break;
                }

                buff1			= "";
                timer1.Enabled  = true;
                comPort.RxBufferThreshold = 1;
                comPort.ClearInputBuffer();
                comPort.DisableEvents();
                byte[] Response			= wartenACKcom(false, 11);

                bool b			= false;
                if(Response[0] == (int)ProgressForm.Command.ACK)
                {
                    if(Response.Length > 1)
                    {
                        if(Response[1] == (byte)'S')
                        {
                            swv = "";
                            for (int i=1; i < Response.Length ; i++)
                                swv = swv + (char)Response[i];
                        }
                    }
                    b				= true;
                    comPort.ClearInputBuffer();
                    comPort.Timeout = 1000;
                    comPort.EnableEvents();
                }
                return b;
            }

			catch (System.Exception e)
			{
				pbInfo.Value = pbInfo.Minimum;
				if(e.Message == "Read Timeout.")
					MessageBox.Show(Sprache.tx[178]);
				else
					MessageBox.Show(e.Message);
				return false;
			}
		}

		/// <summary>
		/// Copies the password into usb_write from index 0 and waits for a reply with wartenACKusb.
		/// ACK returns true and takes any 'S' version text; NAK shows a refusal message and returns
		/// false.
		/// </summary>
		private bool passwordsendUSB()
		{
            try
            {
                this.Text       = Sprache.tx[493];
                paneCaption1.Caption = Sprache.tx[181];
                paneCaption1.ActiveGradientHighColor = Color.Wheat;
                paneCaption1.ActiveGradientLowColor = Color.Orange;
                int i           = 0;

                bool ok         = false;

                foreach(char c in this.buff1)
                {
                    this.USB.usb_write[i]   = (byte)c;
                    i++;
                }

                timer1.Enabled  = true;
                int Error       = this.USB.wartenACKusb(5, bmztyp);

                if(Error == 0 && this.USB.BytesRead >= 1)
                    if(this.USB.usb_read[0] == (int)ProgressForm.Command.ACK)
                    {
                        if(this.USB.BytesRead > 1)
                            if(this.USB.usb_read[1] == (byte)'S')
                            {
                                swv     = "";
                                for(i = 1; i < this.USB.BytesRead ; i++)
                                    swv = swv + (char)this.USB.usb_read[i];
                            }

                        ok	= true;
                    }
                    else
                        if(this.USB.usb_read[0] == (int)Command.NAK)	
                        MessageBox.Show(Sprache.tx[565], Sprache.tx[27]);
				
                this.USB.usb_read_clear();
                return ok;
            }
			
			catch (System.Exception e)
			{
				pbInfo.Value = pbInfo.Minimum;
				if(e.Message == "Read Timeout.")
					MessageBox.Show(Sprache.tx[178]);
				else
					MessageBox.Show(e.Message);
				return false;
			}
		}

		/// <summary>
		/// Shows the password dialog. For AlzRes, SendAll and ReadAll only OK accepts, and Yes
		/// refuses with its own message and clears msg; for other commands OK or Yes accept. An
		/// accepted password is sent over serial (schnittstelle 0) or USB (any other value), and
		/// the outcome sets the dialog's PasswortOkBet and PasswortOkErr flags.
		/// </summary>
		private bool PasswortCheck(ProgressForm.Command c, int schnittstelle)
		{
			bool ret			= true;
			bool msg			= true;
			bool b				= false;
			PasswortAbfrage pwa = new PasswortAbfrage();
			// This local shadows the form's result field, so the dialog's answer does not affect
			// Result.
			DialogResult  result= DialogResult.No;

			switch(c)
			{
				case Command.AlzRes:
				case Command.SendAll:
				case Command.ReadAll: result = pwa.ShowDialog();
									if(result == DialogResult.OK)
										ret		= true;
									else
										if(result == DialogResult.Yes)
									{
										ret		= false;
										msg		= false;
										MessageBox.Show(Sprache.tx[563], Sprache.tx[27], MessageBoxButtons.OK);
									}
									else
										ret		= false;
									break;
			    
				default:
									result = pwa.ShowDialog();
									if(result == DialogResult.Yes || result == DialogResult.OK)
										ret		= true;
									else
										ret		= false;
									break;
			}

			if(ret)
			{
				// buff1 is overwritten with the password here, which is why the send paths put
				// their payload back after the handshake.
				buff1				= pwa.PW;
				if(schnittstelle == 0)
					b				= this.passwordsendCOM();
				else
					b				= this.passwordsendUSB();
				if(b)
				{
					pwa.PasswortOkBet	= true;
					if(msg)
						pwa.PasswortOkErr = true;
				}
				else
				{
					pwa.PasswortOkErr	= false;
					pwa.PasswortOkBet	= false;
					ret					= false;
				}
			}

			return ret;
		}
	}
}
