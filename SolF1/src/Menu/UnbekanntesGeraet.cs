/*
 * Preselects the radio button for the type that a new BMZ reports. On OK, it writes the checked
 * button back into geraet as one of the three names.
 */
using System;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Menu
{
	/// <summary>
	/// Asks for the device type of a project file that carries no software version. GERAET is
	/// "F1", "F2" or "LED"; it changes only on OK, so after Cancel it still holds the current
	/// panel type.
	/// </summary>
	public class UnbekanntesGeraet : System.Windows.Forms.Form
	{
		private string geraet;

		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.RadioButton rbF1;
		private System.Windows.Forms.RadioButton rbF2;
		private System.Windows.Forms.RadioButton rbLED;
		private System.Windows.Forms.Button bnOK;
		private System.Windows.Forms.Button bnCancel;
		private System.ComponentModel.Container components = null;

		public UnbekanntesGeraet()
		{
			InitializeComponent();
			bnCancel.Text = Sprache.tx[40];
			rbF1.Text = Sprache.tx[101] + " F1";
			rbF2.Text = Sprache.tx[101] + " F2";
			rbLED.Text = Sprache.tx[412];
			geraet = new BMZ().BMZtyp;
			rbF2.Checked = geraet == "F2";
			rbLED.Checked = geraet == "LED";
			// F1 is also checked for any reported type other than "F2" and "LED", while geraet
			// keeps that value until OK.
			rbF1.Checked = !rbF2.Checked && !rbLED.Checked;
		}

		public string GERAET
		{
			get { return geraet; }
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
			this.lblInfo = new System.Windows.Forms.Label();
			this.rbF1 = new System.Windows.Forms.RadioButton();
			this.rbF2 = new System.Windows.Forms.RadioButton();
			this.rbLED = new System.Windows.Forms.RadioButton();
			this.bnOK = new System.Windows.Forms.Button();
			this.bnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(16, 16);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(264, 32);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "Die Projektdatei enthält keine Softwareversion. Für welches Gerät ist sie?";
			// 
			// rbF1
			// 
			this.rbF1.Location = new System.Drawing.Point(32, 56);
			this.rbF1.Name = "rbF1";
			this.rbF1.Size = new System.Drawing.Size(200, 24);
			this.rbF1.TabIndex = 1;
			this.rbF1.Text = "Zentrale F1";
			// 
			// rbF2
			// 
			this.rbF2.Location = new System.Drawing.Point(32, 80);
			this.rbF2.Name = "rbF2";
			this.rbF2.Size = new System.Drawing.Size(200, 24);
			this.rbF2.TabIndex = 2;
			this.rbF2.Text = "Zentrale F2";
			// 
			// rbLED
			// 
			this.rbLED.Location = new System.Drawing.Point(32, 104);
			this.rbLED.Name = "rbLED";
			this.rbLED.Size = new System.Drawing.Size(200, 24);
			this.rbLED.TabIndex = 3;
			this.rbLED.Text = "LED-Tableau";
			// 
			// bnOK
			// 
			this.bnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bnOK.Location = new System.Drawing.Point(96, 144);
			this.bnOK.Name = "bnOK";
			this.bnOK.Size = new System.Drawing.Size(88, 32);
			this.bnOK.TabIndex = 4;
			this.bnOK.Text = "OK";
			this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
			// 
			// bnCancel
			// 
			this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bnCancel.Location = new System.Drawing.Point(192, 144);
			this.bnCancel.Name = "bnCancel";
			this.bnCancel.Size = new System.Drawing.Size(88, 32);
			this.bnCancel.TabIndex = 5;
			this.bnCancel.Text = "Abbrechen";
			// 
			// UnbekanntesGeraet
			// 
			this.AcceptButton = this.bnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bnCancel;
			this.ClientSize = new System.Drawing.Size(298, 192);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.rbF1);
			this.Controls.Add(this.rbF2);
			this.Controls.Add(this.rbLED);
			this.Controls.Add(this.bnOK);
			this.Controls.Add(this.bnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UnbekanntesGeraet";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Unbekanntes Gerät";
			this.ResumeLayout(false);

		}
		#endregion

		private void bnOK_Click(object sender, System.EventArgs e)
		{
			// Runs before ShowDialog returns OK, so GERAET is already updated for the caller.
			if (rbF2.Checked)
				geraet = "F2";
			else if (rbLED.Checked)
				geraet = "LED";
			else
				geraet = "F1";
		}
	}
}
