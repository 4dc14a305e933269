using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TELLERIO.SELVEVIK.SolF1.Menu
{
	/// <summary>
	/// Chooses the serial interface to the panel. The choice is kept in the registry value
	/// "ComPort" under Application.CommonAppDataRegistry ("keine" when absent) and is applied to
	/// the port given to the constructor, both at construction and on OK.
	/// </summary>
	public class ComPara : System.Windows.Forms.Form
	{
		private TELLERIO.SELVEVIK.Rs232.Rs232 port;
		private string comName;
		private bool modemConnect;

		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.ComboBox cbxPort;
		private System.Windows.Forms.CheckBox chkModem;
		private System.Windows.Forms.Button bnOK;
		private System.Windows.Forms.Button bnCancel;
		private System.ComponentModel.Container components = null;

		public ComPara(TELLERIO.SELVEVIK.Rs232.Rs232 port)
		{
			InitializeComponent();
			bnCancel.Text = Sprache.tx[40];
			this.port = port;

			RegistryKey key = Application.CommonAppDataRegistry;
			comName = (string)key.GetValue("ComPort", "keine");
			modemConnect = (int)key.GetValue("Modem", 0) != 0;

			// The ports found, "keine", and the saved one; another name can be typed in.
			cbxPort.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
			cbxPort.Items.Add("keine");
			// A saved port that is not present now stays selectable.
			if (!cbxPort.Items.Contains(comName))
				cbxPort.Items.Add(comName);
			cbxPort.SelectedItem = comName;
			chkModem.Checked = modemConnect;

			anwenden();
		}

		/// <summary>
		/// The chosen port name, or "keine" when no interface is configured.
		/// </summary>
		public string ComName
		{
			get { return comName; }
		}

		/// <summary>
		/// True when the panel is reached through a modem on the chosen port.
		/// </summary>
		public bool ModemConnect
		{
			get { return modemConnect; }
		}

		/// <summary>
		/// Tells the user that no interface is configured.
		/// </summary>
		public void FehlerBMZ()
		{
			MessageBox.Show(Sprache.tx[209], Sprache.tx[27],
				MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Sends a command to the modem. "+++" switches it to command mode: it goes without CR and
		/// needs a second of silence before and after; any other command ends with CR.
		/// </summary>
		public void AT_Kommando_Senden(string kommando)
		{
			if (kommando == "+++")
			{
				System.Threading.Thread.Sleep(1000);
				port.Write(kommando);
				System.Threading.Thread.Sleep(1000);
			}
			else
				port.Write(kommando + "\r");
		}

		private void anwenden()
		{
			if (port != null && comName != "keine")
				port.Port = comName;
		}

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

		#region Vom Windows Form Designer generierter Code
		private void InitializeComponent()
		{
			this.lblPort = new System.Windows.Forms.Label();
			this.cbxPort = new System.Windows.Forms.ComboBox();
			this.chkModem = new System.Windows.Forms.CheckBox();
			this.bnOK = new System.Windows.Forms.Button();
			this.bnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPort
			// 
			this.lblPort.Location = new System.Drawing.Point(16, 20);
			this.lblPort.Name = "lblPort";
			this.lblPort.Size = new System.Drawing.Size(80, 20);
			this.lblPort.TabIndex = 0;
			this.lblPort.Text = "Port";
			// 
			// cbxPort
			// 
			this.cbxPort.Location = new System.Drawing.Point(104, 16);
			this.cbxPort.Name = "cbxPort";
			this.cbxPort.Size = new System.Drawing.Size(176, 21);
			this.cbxPort.TabIndex = 1;
			// 
			// chkModem
			// 
			this.chkModem.Location = new System.Drawing.Point(104, 48);
			this.chkModem.Name = "chkModem";
			this.chkModem.Size = new System.Drawing.Size(176, 24);
			this.chkModem.TabIndex = 2;
			this.chkModem.Text = "Verbindung über Modem";
			// 
			// bnOK
			// 
			this.bnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bnOK.Location = new System.Drawing.Point(96, 88);
			this.bnOK.Name = "bnOK";
			this.bnOK.Size = new System.Drawing.Size(88, 32);
			this.bnOK.TabIndex = 3;
			this.bnOK.Text = "OK";
			this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
			// 
			// bnCancel
			// 
			this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bnCancel.Location = new System.Drawing.Point(192, 88);
			this.bnCancel.Name = "bnCancel";
			this.bnCancel.Size = new System.Drawing.Size(88, 32);
			this.bnCancel.TabIndex = 4;
			this.bnCancel.Text = "Abbrechen";
			// 
			// ComPara
			// 
			this.AcceptButton = this.bnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bnCancel;
			this.ClientSize = new System.Drawing.Size(298, 136);
			this.Controls.Add(this.lblPort);
			this.Controls.Add(this.cbxPort);
			this.Controls.Add(this.chkModem);
			this.Controls.Add(this.bnOK);
			this.Controls.Add(this.bnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ComPara";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Schnittstelle";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Stores the choice and applies it. A port that is open under another name is closed
		/// first, so that the next Open uses the new one.
		/// </summary>
		private void bnOK_Click(object sender, System.EventArgs e)
		{
			string name = cbxPort.Text;
			if (port != null && port.IsOpen && name != comName)
				port.Close();
			comName = name;
			modemConnect = chkModem.Checked;

			RegistryKey key = Application.CommonAppDataRegistry;
			key.SetValue("ComPort", comName);
			key.SetValue("Modem", modemConnect ? 1 : 0);

			anwenden();
		}
	}
}
