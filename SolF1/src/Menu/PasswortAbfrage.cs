using System;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.Menu
{
	/// <summary>
	/// Asks for the panel password when the panel requests one. ShowDialog returns OK for the
	/// installer (Errichter) level and Yes for the operator (Betreiber) level, Cancel when the
	/// user gives up. The password goes to the panel up to five characters long, as the USB
	/// path sends five bytes.
	/// </summary>
	public class PasswortAbfrage : System.Windows.Forms.Form
	{
		private bool passwortOkBet;
		private bool passwortOkErr;

		private System.Windows.Forms.Label lblPW;
		private System.Windows.Forms.TextBox txtPW;
		private System.Windows.Forms.RadioButton rbErrichter;
		private System.Windows.Forms.RadioButton rbBetreiber;
		private System.Windows.Forms.Button bnOK;
		private System.Windows.Forms.Button bnCancel;
		private System.ComponentModel.Container components = null;

		public PasswortAbfrage()
		{
			InitializeComponent();
			this.Text = Sprache.tx[493];
			bnCancel.Text = Sprache.tx[40];
			lblPW.Text = Sprache.tx[406];
			rbErrichter.Text = Sprache.tx[364];
			rbBetreiber.Text = Sprache.tx[363];
		}

		/// <summary>
		/// The entered password.
		/// </summary>
		public string PW
		{
			get { return txtPW.Text; }
		}

		/// <summary>
		/// Set by the caller once the panel has accepted the password for the operator level.
		/// </summary>
		public bool PasswortOkBet
		{
			get { return passwortOkBet; }
			set { passwortOkBet = value; }
		}

		/// <summary>
		/// Set by the caller once the panel has accepted the password for the installer level.
		/// </summary>
		public bool PasswortOkErr
		{
			get { return passwortOkErr; }
			set { passwortOkErr = value; }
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
			this.lblPW = new System.Windows.Forms.Label();
			this.txtPW = new System.Windows.Forms.TextBox();
			this.rbErrichter = new System.Windows.Forms.RadioButton();
			this.rbBetreiber = new System.Windows.Forms.RadioButton();
			this.bnOK = new System.Windows.Forms.Button();
			this.bnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPW
			// 
			this.lblPW.Location = new System.Drawing.Point(16, 20);
			this.lblPW.Name = "lblPW";
			this.lblPW.Size = new System.Drawing.Size(80, 20);
			this.lblPW.TabIndex = 0;
			this.lblPW.Text = "Passwort";
			// 
			// txtPW
			// 
			this.txtPW.Location = new System.Drawing.Point(104, 16);
			this.txtPW.MaxLength = 5;
			this.txtPW.Name = "txtPW";
			this.txtPW.PasswordChar = '*';
			this.txtPW.Size = new System.Drawing.Size(176, 20);
			this.txtPW.TabIndex = 1;
			// 
			// rbErrichter
			// 
			this.rbErrichter.Checked = true;
			this.rbErrichter.Location = new System.Drawing.Point(104, 48);
			this.rbErrichter.Name = "rbErrichter";
			this.rbErrichter.Size = new System.Drawing.Size(176, 24);
			this.rbErrichter.TabIndex = 2;
			this.rbErrichter.Text = "Errichter";
			// 
			// rbBetreiber
			// 
			this.rbBetreiber.Location = new System.Drawing.Point(104, 72);
			this.rbBetreiber.Name = "rbBetreiber";
			this.rbBetreiber.Size = new System.Drawing.Size(176, 24);
			this.rbBetreiber.TabIndex = 3;
			this.rbBetreiber.Text = "Betreiber";
			// 
			// bnOK
			// 
			this.bnOK.Location = new System.Drawing.Point(96, 112);
			this.bnOK.Name = "bnOK";
			this.bnOK.Size = new System.Drawing.Size(88, 32);
			this.bnOK.TabIndex = 4;
			this.bnOK.Text = "OK";
			this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
			// 
			// bnCancel
			// 
			this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bnCancel.Location = new System.Drawing.Point(192, 112);
			this.bnCancel.Name = "bnCancel";
			this.bnCancel.Size = new System.Drawing.Size(88, 32);
			this.bnCancel.TabIndex = 5;
			this.bnCancel.Text = "Abbrechen";
			// 
			// PasswortAbfrage
			// 
			this.AcceptButton = this.bnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bnCancel;
			this.ClientSize = new System.Drawing.Size(298, 160);
			this.Controls.Add(this.lblPW);
			this.Controls.Add(this.txtPW);
			this.Controls.Add(this.rbErrichter);
			this.Controls.Add(this.rbBetreiber);
			this.Controls.Add(this.bnOK);
			this.Controls.Add(this.bnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PasswortAbfrage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Passwort";
			this.ResumeLayout(false);

		}
		#endregion

		private void bnOK_Click(object sender, System.EventArgs e)
		{
			if (rbBetreiber.Checked)
				this.DialogResult = DialogResult.Yes;
			else
				this.DialogResult = DialogResult.OK;
		}
	}
}
