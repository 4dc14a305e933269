/*
 * Read-only panel view: Initialize fills the software and serial labels from the first BMZ_Diag
 * block of the project and binds every BMZ_Net_Diag block to a list with eight columns. The only
 * action is the reset button. It uses a reported USB device name when there is one and otherwise
 * the serial port given to the constructor, then runs a modal ProgressForm in ResAlz mode; with
 * neither it calls FehlerBMZ and opens no form. Until Initialize runs, the labels and the list
 * stay empty.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;
using TELLERIO.SELVEVIK.SolF1.Menu;
using TELLERIO.SELVEVIK.SolF1.USB;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Shows the diagnostic data of the panel (BMZ_Diag, BMZ_Net_Diag) and resets its alarm
	/// counter.
	/// </summary>
	public class BMZDiagAnz : BlockEdit
	{
		private PaneCaption paneCaption1;
		private System.Windows.Forms.Label lab_SW;
		private System.Windows.Forms.Label lab_SW_Anz;
		private System.Windows.Forms.Label lab_SN;
		private System.Windows.Forms.Label lab_SN_Anz;
		private System.Windows.Forms.GroupBox gBxNetz;
		private SimpleList netListe;
		private System.Windows.Forms.Button bnResAlz;
		/// <summary>
		/// Serial port handed in by the creator; it may be null, which bnResAlz_Click treats like
		/// having no port.
		/// </summary>
		private TELLERIO.SELVEVIK.Rs232.Rs232 comPort;

		private System.ComponentModel.Container components = null;

		public BMZDiagAnz(TELLERIO.SELVEVIK.Rs232.Rs232 serPort)
		{
			comPort = serPort;
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		public override void Initialize(Project p)
		{
			paneCaption1.Caption = Sprache.tx[101];
			lab_SW.Text = Sprache.tx[395];
			gBxNetz.Text = Sprache.tx[357];
			bnResAlz.Text = Sprache.tx[561];

			PrgBlock[] blocks = p.FilterBy(typeof(BMZ_Diag));
			// With no BMZ_Diag block both value labels stay empty; with several, only the first
			// one is shown.
			if (blocks.Length > 0)
			{
				lab_SW_Anz.Text = ((BMZ_Diag)blocks[0]).SW;
				lab_SN_Anz.Text = ((BMZ_Diag)blocks[0]).SN;
			}
			// Header texts and property names are paired by position.
			netListe.Bind(new string[]{	Sprache.tx[106],
										  Sprache.tx[351],
										  "ID 1", "ID 2", "Reconf 1", "Reconf 2",
										  Sprache.tx[397] + " 1",
										  Sprache.tx[397] + " 2"},
				new string[]{"Net_ID", "BMZ_Nr", "Next_ID1", "Next_ID2", "MyReconf1", "MyReconf2", "Zst1", "Zst2"},
				p.FilterBy(typeof(BMZ_Net_Diag)), SimpleList.ImageIndex.Empty);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.lab_SW = new System.Windows.Forms.Label();
			this.lab_SW_Anz = new System.Windows.Forms.Label();
			this.lab_SN = new System.Windows.Forms.Label();
			this.lab_SN_Anz = new System.Windows.Forms.Label();
			this.gBxNetz = new System.Windows.Forms.GroupBox();
			this.netListe = new SimpleList();
			this.bnResAlz = new System.Windows.Forms.Button();
			this.gBxNetz.SuspendLayout();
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
			this.paneCaption1.Location = new System.Drawing.Point(0, 0);
			this.paneCaption1.Name = "paneCaption1";
			this.paneCaption1.Size = new System.Drawing.Size(752, 24);
			this.paneCaption1.TabIndex = 0;
			// 
			// lab_SW
			// 
			this.lab_SW.Location = new System.Drawing.Point(32, 48);
			this.lab_SW.Name = "lab_SW";
			this.lab_SW.Size = new System.Drawing.Size(112, 24);
			this.lab_SW.TabIndex = 1;
			this.lab_SW.Text = "Softwareversion";
			this.lab_SW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lab_SW_Anz
			// 
			this.lab_SW_Anz.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lab_SW_Anz.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lab_SW_Anz.Location = new System.Drawing.Point(152, 48);
			this.lab_SW_Anz.Name = "lab_SW_Anz";
			this.lab_SW_Anz.Size = new System.Drawing.Size(200, 24);
			this.lab_SW_Anz.TabIndex = 2;
			this.lab_SW_Anz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lab_SN
			// 
			this.lab_SN.Location = new System.Drawing.Point(32, 80);
			this.lab_SN.Name = "lab_SN";
			this.lab_SN.Size = new System.Drawing.Size(112, 24);
			this.lab_SN.TabIndex = 3;
			this.lab_SN.Text = "Seriennummer";
			this.lab_SN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lab_SN_Anz
			// 
			this.lab_SN_Anz.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lab_SN_Anz.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lab_SN_Anz.Location = new System.Drawing.Point(152, 80);
			this.lab_SN_Anz.Name = "lab_SN_Anz";
			this.lab_SN_Anz.Size = new System.Drawing.Size(200, 24);
			this.lab_SN_Anz.TabIndex = 4;
			this.lab_SN_Anz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gBxNetz
			// 
			this.gBxNetz.Controls.Add(this.netListe);
			this.gBxNetz.Location = new System.Drawing.Point(32, 120);
			this.gBxNetz.Name = "gBxNetz";
			this.gBxNetz.Size = new System.Drawing.Size(560, 120);
			this.gBxNetz.TabIndex = 5;
			this.gBxNetz.TabStop = false;
			this.gBxNetz.Text = "Netzwerk";
			// 
			// netListe
			// 
			this.netListe.Dock = System.Windows.Forms.DockStyle.Fill;
			this.netListe.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.netListe.Location = new System.Drawing.Point(3, 17);
			this.netListe.MultiSelect = false;
			this.netListe.Name = "netListe";
			this.netListe.Size = new System.Drawing.Size(554, 100);
			this.netListe.TabIndex = 0;
			// 
			// bnResAlz
			// 
			this.bnResAlz.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bnResAlz.Location = new System.Drawing.Point(32, 256);
			this.bnResAlz.Name = "bnResAlz";
			this.bnResAlz.Size = new System.Drawing.Size(200, 32);
			this.bnResAlz.TabIndex = 6;
			this.bnResAlz.Text = "Alarmzähler zurücksetzen";
			this.bnResAlz.Click += new System.EventHandler(this.bnResAlz_Click);
			// 
			// BMZDiagAnz
			// 
			this.Controls.Add(this.bnResAlz);
			this.Controls.Add(this.gBxNetz);
			this.Controls.Add(this.lab_SN_Anz);
			this.Controls.Add(this.lab_SN);
			this.Controls.Add(this.lab_SW_Anz);
			this.Controls.Add(this.lab_SW);
			this.Controls.Add(this.paneCaption1);
			this.Name = "BMZDiagAnz";
			this.Size = new System.Drawing.Size(752, 576);
			this.gBxNetz.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void bnResAlz_Click(object sender, System.EventArgs e)
		{
			// A USB device found now takes precedence over the serial port, as in EreignisEdit.
			string usbName = new USB_Device_Name().USB_Name;
			ComPara comPara = new ComPara(comPort);
			ProgressForm pform;
			// A null or empty name counts as no USB device; the serial branch also needs a port
			// whose ComPara name is not "keine".
			if (usbName != "" && usbName != null)
				pform = new ProgressForm(ProgressForm.SE_Modus.ResAlz, "", 1, usbName);
			else if (comPort != null && comPara.ComName != "keine")
				pform = new ProgressForm(ProgressForm.SE_Modus.ResAlz, "", 1, comPort);
			else
			{
				comPara.FehlerBMZ();
				return;
			}
			pform.ShowDialog();
		}
	}
}
