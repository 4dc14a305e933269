/*
 * Shows contamination readings for one detector as numbers and as positions on disabled vertical
 * TrackBars. The constructor only stores its four arguments, and the Load handler does the work.
 * Load first swaps in translated texts. It then uses the manufacturer string to pick one of two
 * group boxes that sit on top of each other and fills that box's labels and bars. The bar methods
 * turn raw readings into bar positions with piecewise linear formulas. The form closes from the
 * button or from a right click.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using TELLERIO.SELVEVIK.SolF1;

namespace TELLERIO.SELVEVIK.SolF1.Menu
{
	/// <summary>
	/// The layout never changes after InitializeComponent. Only visibility, label texts and
	/// TrackBar values are set later, all during Load.
	/// </summary>
	public class VerschmInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox gBxApolloXP;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lbAW;
		private System.Windows.Forms.Label lbProzent;
		private System.Windows.Forms.Label lbStoer;
		private System.Windows.Forms.Label lbWartung;
		private System.Windows.Forms.Label lbWartung1;
		private System.Windows.Forms.Label lbruhe;
		private System.Windows.Forms.Label lbStatus;
		
		private System.Windows.Forms.Button btClose;
		private System.Windows.Forms.Label lbStoer1;
		private System.Windows.Forms.Label lbAktuell;
		private System.Windows.Forms.GroupBox gBxHochiki;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label lbAktZP;
		
		private System.Windows.Forms.Label lbStatusH;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lbFP;
		private System.Windows.Forms.Label lbZP;
		private System.Windows.Forms.Label lbAktFP;
		/// <summary>
		/// zp is the zero point in the gBxHochiki branch and the analogue value in the gBxApolloXP
		/// branch, so one field carries two meanings.
		/// </summary>
		private int zp;
		private int fp;
		
		public const short FP_O_NENN = 190;
		public const short FP_O_MAX = 232;
		/// <summary>
		/// FP_O_MIN and FP_O_MAX equal tBFP's Minimum and Maximum in the designer. The mapping
		/// methods use their own literal numbers, so changing these does not change the bars.
		/// </summary>
		public const short FP_O_MIN = 155;
		public const short AW_O_NENN = 32;
		public const short AW_U_NENN = 18;
		public const short AW_O_MAX = 45;
		public const short AW_U_MIN = 9;
		public const short VA_O_RUHE = 37;
		public const short VA_U_RUHE = 13;
		public const short VA_O_WART = 41;
		public const short VA_U_WART = 10;
		
		/// <summary>
		/// All three bars are disabled, so they work only as indicators. Their ranges are 0..55,
		/// 155..232 and 29..94, and every Value written to them must stay inside these ranges.
		/// </summary>
		private System.Windows.Forms.TrackBar tBApollo;
		private System.Windows.Forms.TrackBar tBFP;
		private System.Windows.Forms.TrackBar tBZP;
		/// <summary>
		/// These labels show the raw reading, and the bar beside each shows the mapped position. So
		/// a label can read 61 while its bar stands at 63.
		/// </summary>
		private System.Windows.Forms.Label lbAktuellWert;
		private System.Windows.Forms.Label lbAktZPWert;
		private System.Windows.Forms.Label lbAktFPWert;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		/// <summary>
		/// Load compares hersteller against exact literals. verschmutzung only ends up in the
		/// window title.
		/// </summary>
		private string hersteller = "";
		private string verschmutzung = "";
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Only stores the values here. They are read in the Load handler, so they have to be set
		/// before the form is shown.
		/// </summary>
		public VerschmInfo(string herst,string versch,int zero,int fire)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			hersteller = herst;
			verschmutzung = versch;
			zp = zero;
			fp = fire;
		}
		
		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components are released only on explicit disposal, not when the finalizer calls
			// Dispose(false).
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VerschmInfo));
			gBxApolloXP = new System.Windows.Forms.GroupBox();
			lbAktuellWert = new System.Windows.Forms.Label();
			lbAktuell = new System.Windows.Forms.Label();
			tBApollo = new System.Windows.Forms.TrackBar();
			lbStatus = new System.Windows.Forms.Label();
			lbruhe = new System.Windows.Forms.Label();
			lbWartung1 = new System.Windows.Forms.Label();
			lbWartung = new System.Windows.Forms.Label();
			lbStoer1 = new System.Windows.Forms.Label();
			lbStoer = new System.Windows.Forms.Label();
			lbProzent = new System.Windows.Forms.Label();
			lbAW = new System.Windows.Forms.Label();
			pictureBox1 = new System.Windows.Forms.PictureBox();
			btClose = new System.Windows.Forms.Button();
			gBxHochiki = new System.Windows.Forms.GroupBox();
			lbAktFPWert = new System.Windows.Forms.Label();
			tBFP = new System.Windows.Forms.TrackBar();
			lbAktZPWert = new System.Windows.Forms.Label();
			lbAktFP = new System.Windows.Forms.Label();
			tBZP = new System.Windows.Forms.TrackBar();
			lbAktZP = new System.Windows.Forms.Label();
			lbStatusH = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			label7 = new System.Windows.Forms.Label();
			lbFP = new System.Windows.Forms.Label();
			lbZP = new System.Windows.Forms.Label();
			pictureBox2 = new System.Windows.Forms.PictureBox();
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label8 = new System.Windows.Forms.Label();
			label9 = new System.Windows.Forms.Label();
			gBxApolloXP.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(tBApollo)).BeginInit();
			gBxHochiki.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(tBFP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tBZP)).BeginInit();
			base.SuspendLayout();
			// 
			// gBxApolloXP
			// 
			this.gBxApolloXP.Controls.Add(this.lbAktuellWert);
			this.gBxApolloXP.Controls.Add(this.lbAktuell);
			this.gBxApolloXP.Controls.Add(this.tBApollo);
			this.gBxApolloXP.Controls.Add(this.lbStatus);
			this.gBxApolloXP.Controls.Add(this.lbruhe);
			this.gBxApolloXP.Controls.Add(this.lbWartung1);
			this.gBxApolloXP.Controls.Add(this.lbWartung);
			this.gBxApolloXP.Controls.Add(this.lbStoer1);
			this.gBxApolloXP.Controls.Add(this.lbStoer);
			this.gBxApolloXP.Controls.Add(this.lbProzent);
			this.gBxApolloXP.Controls.Add(this.lbAW);
			this.gBxApolloXP.Controls.Add(this.pictureBox1);
			this.gBxApolloXP.Location = new System.Drawing.Point(8, 8);
			this.gBxApolloXP.Name = "gBxApolloXP";
			this.gBxApolloXP.Size = new System.Drawing.Size(483, 408);
			this.gBxApolloXP.TabIndex = 7;
			this.gBxApolloXP.TabStop = false;
			this.gBxApolloXP.Text = "Apollo";
			// 
			// lbAktuellWert
			// 
			this.lbAktuellWert.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lbAktuellWert.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbAktuellWert.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbAktuellWert.Location = new System.Drawing.Point(361, 43);
			this.lbAktuellWert.Name = "lbAktuellWert";
			this.lbAktuellWert.Size = new System.Drawing.Size(69, 17);
			this.lbAktuellWert.TabIndex = 18;
			this.lbAktuellWert.Text = "25";
			this.lbAktuellWert.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbAktuell
			// 
			this.lbAktuell.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lbAktuell.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbAktuell.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbAktuell.Location = new System.Drawing.Point(360, 24);
			this.lbAktuell.Name = "lbAktuell";
			this.lbAktuell.Size = new System.Drawing.Size(69, 17);
			this.lbAktuell.TabIndex = 17;
			this.lbAktuell.Text = "Aktuell";
			this.lbAktuell.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tBApollo
			// 
			this.tBApollo.BackColor = System.Drawing.Color.DarkGray;
			this.tBApollo.Enabled = false;
			this.tBApollo.Location = new System.Drawing.Point(366, 54);
			this.tBApollo.Maximum = 55;
			this.tBApollo.Name = "tBApollo";
			this.tBApollo.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.tBApollo.Size = new System.Drawing.Size(45, 345);
			this.tBApollo.TabIndex = 16;
			this.tBApollo.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.tBApollo.Value = 27;
			// 
			// lbStatus
			// 
			this.lbStatus.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lbStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbStatus.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbStatus.Location = new System.Drawing.Point(16, 24);
			this.lbStatus.Name = "lbStatus";
			this.lbStatus.Size = new System.Drawing.Size(113, 38);
			this.lbStatus.TabIndex = 15;
			this.lbStatus.Text = "Status";
			this.lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbruhe
			// 
			this.lbruhe.BackColor = System.Drawing.Color.Lime;
			this.lbruhe.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbruhe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lbruhe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbruhe.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbruhe.Location = new System.Drawing.Point(17, 166);
			this.lbruhe.Name = "lbruhe";
			this.lbruhe.Size = new System.Drawing.Size(112, 120);
			this.lbruhe.TabIndex = 14;
			this.lbruhe.Text = "Ruhe";
			this.lbruhe.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbWartung1
			// 
			this.lbWartung1.BackColor = System.Drawing.Color.Yellow;
			this.lbWartung1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbWartung1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lbWartung1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbWartung1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbWartung1.Location = new System.Drawing.Point(17, 285);
			this.lbWartung1.Name = "lbWartung1";
			this.lbWartung1.Size = new System.Drawing.Size(112, 51);
			this.lbWartung1.TabIndex = 13;
			this.lbWartung1.Text = "Wartung";
			this.lbWartung1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbWartung
			// 
			this.lbWartung.BackColor = System.Drawing.Color.Yellow;
			this.lbWartung.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbWartung.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lbWartung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbWartung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbWartung.Location = new System.Drawing.Point(17, 114);
			this.lbWartung.Name = "lbWartung";
			this.lbWartung.Size = new System.Drawing.Size(112, 53);
			this.lbWartung.TabIndex = 12;
			this.lbWartung.Text = "Wartung";
			this.lbWartung.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbStoer1
			// 
			this.lbStoer1.BackColor = System.Drawing.Color.Red;
			this.lbStoer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbStoer1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lbStoer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbStoer1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbStoer1.Location = new System.Drawing.Point(17, 335);
			this.lbStoer1.Name = "lbStoer1";
			this.lbStoer1.Size = new System.Drawing.Size(112, 54);
			this.lbStoer1.TabIndex = 11;
			this.lbStoer1.Text = "Störung";
			this.lbStoer1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbStoer
			// 
			this.lbStoer.BackColor = System.Drawing.Color.Red;
			this.lbStoer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbStoer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lbStoer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbStoer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbStoer.Location = new System.Drawing.Point(17, 64);
			this.lbStoer.Name = "lbStoer";
			this.lbStoer.Size = new System.Drawing.Size(112, 52);
			this.lbStoer.TabIndex = 10;
			this.lbStoer.Text = "Störung";
			this.lbStoer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbProzent
			// 
			this.lbProzent.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lbProzent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbProzent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbProzent.Location = new System.Drawing.Point(245, 24);
			this.lbProzent.Name = "lbProzent";
			this.lbProzent.Size = new System.Drawing.Size(115, 39);
			this.lbProzent.TabIndex = 9;
			this.lbProzent.Text = "Verschmutzung";
			this.lbProzent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbAW
			// 
			this.lbAW.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lbAW.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbAW.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbAW.Location = new System.Drawing.Point(128, 24);
			this.lbAW.Name = "lbAW";
			this.lbAW.Size = new System.Drawing.Size(117, 40);
			this.lbAW.TabIndex = 8;
			this.lbAW.Text = "Analogwert";
			this.lbAW.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(129, 64);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(232, 325);
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			// 
			// btClose
			// 
			this.btClose.Location = new System.Drawing.Point(8, 424);
			this.btClose.Name = "btClose";
			this.btClose.Size = new System.Drawing.Size(150, 25);
			this.btClose.TabIndex = 8;
			this.btClose.Text = "Fenster schliessen";
			this.btClose.Click += new System.EventHandler(this.btClose_Click);
			// 
			// gBxHochiki
			// 
			this.gBxHochiki.Controls.Add(this.label9);
			this.gBxHochiki.Controls.Add(this.label8);
			this.gBxHochiki.Controls.Add(this.label2);
			this.gBxHochiki.Controls.Add(this.label1);
			this.gBxHochiki.Controls.Add(this.lbAktFPWert);
			this.gBxHochiki.Controls.Add(this.tBFP);
			this.gBxHochiki.Controls.Add(this.lbAktZPWert);
			this.gBxHochiki.Controls.Add(this.lbAktFP);
			this.gBxHochiki.Controls.Add(this.tBZP);
			this.gBxHochiki.Controls.Add(this.lbAktZP);
			this.gBxHochiki.Controls.Add(this.lbStatusH);
			this.gBxHochiki.Controls.Add(this.label3);
			this.gBxHochiki.Controls.Add(this.label4);
			this.gBxHochiki.Controls.Add(this.label5);
			this.gBxHochiki.Controls.Add(this.label6);
			this.gBxHochiki.Controls.Add(this.label7);
			this.gBxHochiki.Controls.Add(this.lbFP);
			this.gBxHochiki.Controls.Add(this.lbZP);
			this.gBxHochiki.Controls.Add(this.pictureBox2);
			this.gBxHochiki.Location = new System.Drawing.Point(8, 8);
			this.gBxHochiki.Name = "gBxHochiki";
			this.gBxHochiki.Size = new System.Drawing.Size(480, 408);
			this.gBxHochiki.TabIndex = 10;
			this.gBxHochiki.TabStop = false;
			this.gBxHochiki.Text = "Hochiki";
			// 
			// lbAktFPWert
			// 
			this.lbAktFPWert.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lbAktFPWert.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbAktFPWert.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbAktFPWert.Location = new System.Drawing.Point(418, 45);
			this.lbAktFPWert.Name = "lbAktFPWert";
			this.lbAktFPWert.Size = new System.Drawing.Size(54, 20);
			this.lbAktFPWert.TabIndex = 31;
			this.lbAktFPWert.Text = "190";
			this.lbAktFPWert.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tBFP
			// 
			this.tBFP.BackColor = System.Drawing.Color.DarkGray;
			this.tBFP.Enabled = false;
			this.tBFP.Location = new System.Drawing.Point(423, 57);
			this.tBFP.Maximum = 232;
			this.tBFP.Minimum = 155;
			this.tBFP.Name = "tBFP";
			this.tBFP.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.tBFP.Size = new System.Drawing.Size(45, 340);
			this.tBFP.TabIndex = 26;
			this.tBFP.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.tBFP.Value = 194;
			// 
			// lbAktZPWert
			// 
			this.lbAktZPWert.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lbAktZPWert.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbAktZPWert.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbAktZPWert.Location = new System.Drawing.Point(124, 44);
			this.lbAktZPWert.Name = "lbAktZPWert";
			this.lbAktZPWert.Size = new System.Drawing.Size(54, 20);
			this.lbAktZPWert.TabIndex = 30;
			this.lbAktZPWert.Text = "61";
			this.lbAktZPWert.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbAktFP
			// 
			this.lbAktFP.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lbAktFP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbAktFP.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbAktFP.Location = new System.Drawing.Point(417, 24);
			this.lbAktFP.Name = "lbAktFP";
			this.lbAktFP.Size = new System.Drawing.Size(54, 20);
			this.lbAktFP.TabIndex = 29;
			this.lbAktFP.Text = "Aktuell";
			this.lbAktFP.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tBZP
			// 
			this.tBZP.BackColor = System.Drawing.Color.DarkGray;
			this.tBZP.Enabled = false;
			this.tBZP.Location = new System.Drawing.Point(127, 57);
			this.tBZP.Maximum = 94;
			this.tBZP.Minimum = 29;
			this.tBZP.Name = "tBZP";
			this.tBZP.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.tBZP.Size = new System.Drawing.Size(45, 340);
			this.tBZP.TabIndex = 28;
			this.tBZP.Value = 62;
			// 
			// lbAktZP
			// 
			this.lbAktZP.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lbAktZP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbAktZP.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbAktZP.Location = new System.Drawing.Point(124, 24);
			this.lbAktZP.Name = "lbAktZP";
			this.lbAktZP.Size = new System.Drawing.Size(53, 20);
			this.lbAktZP.TabIndex = 27;
			this.lbAktZP.Text = "Aktuell";
			this.lbAktZP.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbStatusH
			// 
			this.lbStatusH.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lbStatusH.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbStatusH.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbStatusH.Location = new System.Drawing.Point(15, 24);
			this.lbStatusH.Name = "lbStatusH";
			this.lbStatusH.Size = new System.Drawing.Size(109, 41);
			this.lbStatusH.TabIndex = 25;
			this.lbStatusH.Text = "Status";
			this.lbStatusH.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Lime;
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label3.Location = new System.Drawing.Point(15, 169);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 120);
			this.label3.TabIndex = 24;
			this.label3.Text = "Ruhe";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.Yellow;
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label4.Location = new System.Drawing.Point(15, 287);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 51);
			this.label4.TabIndex = 23;
			this.label4.Text = "Wartung";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.Yellow;
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label5.Location = new System.Drawing.Point(15, 117);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 53);
			this.label5.TabIndex = 22;
			this.label5.Text = "Wartung";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label6
			// 
			this.label6.BackColor = System.Drawing.Color.Red;
			this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label6.Location = new System.Drawing.Point(15, 336);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 54);
			this.label6.TabIndex = 21;
			this.label6.Text = "Störung";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.Red;
			this.label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label7.Location = new System.Drawing.Point(15, 66);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(112, 52);
			this.label7.TabIndex = 20;
			this.label7.Text = "Störung";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbFP
			// 
			this.lbFP.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lbFP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbFP.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbFP.Location = new System.Drawing.Point(295, 24);
			this.lbFP.Name = "lbFP";
			this.lbFP.Size = new System.Drawing.Size(122, 20);
			this.lbFP.TabIndex = 19;
			this.lbFP.Text = "Firepoint";
			this.lbFP.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbZP
			// 
			this.lbZP.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lbZP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbZP.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbZP.Location = new System.Drawing.Point(177, 24);
			this.lbZP.Name = "lbZP";
			this.lbZP.Size = new System.Drawing.Size(118, 20);
			this.lbZP.TabIndex = 18;
			this.lbZP.Text = "Zeropoint";
			this.lbZP.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(175, 64);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(244, 324);
			this.pictureBox2.TabIndex = 10;
			this.pictureBox2.TabStop = false;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(177, 44);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 20);
			this.label1.TabIndex = 32;
			this.label1.Text = "Bereich";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(358, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 20);
			this.label2.TabIndex = 33;
			this.label2.Text = "Bereich";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(237, 44);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(62, 20);
			this.label8.TabIndex = 34;
			this.label8.Text = "%";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(296, 44);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(62, 20);
			this.label9.TabIndex = 35;
			this.label9.Text = "%";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// VerschmInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 462);
			this.Controls.Add(this.btClose);
			this.Controls.Add(this.gBxHochiki);
			this.Controls.Add(this.gBxApolloXP);
			this.Name = "VerschmInfo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Verschmutzungs Information";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VerschmInfo_MouseDown);
			this.Load += new System.EventHandler(this.VerschmInfo_Load);
			gBxApolloXP.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(tBApollo)).EndInit();
			gBxHochiki.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(tBFP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tBZP)).EndInit();
			base.ResumeLayout(false);
		}
		#endregion
		
		/// <summary>
		/// Replaces the designer texts with translated ones from the language table. It runs on
		/// Load, so it overrides the German defaults set in InitializeComponent.
		/// </summary>
		private void InitializeTexte()
		{
			// The spaces push the contamination text away from the translated title.
			this.Text = Sprache.tx[531] + "                 " + verschmutzung; //531 "Verschmutzungs Information "
			// Several controls share one index because each group box has its own copy of the same
			// captions.
			this.lbAW.Text = Sprache.tx[423]; //423 "Analogwert"
			this.lbProzent.Text = Sprache.tx[424]; //424 "Verschmutzung"
			this.lbStoer.Text = Sprache.tx[123]; // 123 "Störung"
			this.lbStoer1.Text = Sprache.tx[123]; // 123 "Störung"
			this.lbWartung.Text = Sprache.tx[532]; //532 "Wartung" 
			this.lbWartung1.Text = Sprache.tx[532]; //532 "Wartung" 
			this.lbruhe.Text = Sprache.tx[446]; // 446 "Ruhe"
			this.lbStatus.Text = Sprache.tx[397]; // 397 "Status"
			this.lbStatusH.Text = Sprache.tx[397]; // 397 "Status"
			this.lbAktuell.Text = Sprache.tx[534]; // 534 "Aktuell"
			this.lbAktFP.Text = Sprache.tx[534]; // 534 "Aktuell"
			this.lbAktZP.Text = Sprache.tx[534]; // 534 "Aktuell"
			this.btClose.Text = Sprache.tx[533]; //533 "Fenster schliessen"
            // label3 to label7 are the gBxHochiki copies of lbruhe, lbWartung, lbWartung1, lbStoer
            // and lbStoer1. lbZP, lbFP, label8 and label9 are never set here and keep their
            // designer texts.
            this.label6.Text = Sprache.tx[123]; // 123 "Störung"
            this.label7.Text = Sprache.tx[123]; // 123 "Störung"
            this.label4.Text = Sprache.tx[532]; //532 "Wartung" 
            this.label5.Text = Sprache.tx[532]; //532 "Wartung" 
            this.label3.Text = Sprache.tx[446]; // 446 "Ruhe"
            this.label1.Text = Sprache.tx[575]; // 575 "Bereich"
            this.label2.Text = Sprache.tx[575]; // 575 "Bereich"
		}

		
		
		/// <summary>
		/// This close button sits outside both group boxes, so it stays visible in either layout.
		/// </summary>
		private void btClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		/// Maps the zero point onto the tBZP scale in six linear pieces and clamps to 29..94, the
		/// TrackBar's Minimum and Maximum. Assigning a Value outside that range would throw.
		/// Example: zp 61 gives (61-40)*25/43+51 = 63.2, shown as 63.
		/// </summary>
		private void Balken_ZP_anpassen(int zp)
		{
			double position = 0;
			// The breakpoints are 29, 36, 40, 83, 87 and 94, and each piece starts at its own
			// offset: 29, 40, 51, 72 and 83. Any zp at or below 29, negatives included, pins to
			// the bottom.
			if(zp <= 29) position = 29;
			else if(zp <= 36) position = ((zp-29) * 10/7.0 + 29);
			else if(zp <= 40) position = ((zp-36) * 10/4.0 + 40);
			else if(zp <= 83) position = ((zp-40) * 25/43.0 + 51);
			else if(zp <= 87) position = ((zp-83) * 11/4.0 + 72);
			else if(zp < 94) position = ((zp-87) * 9/7.0 + 83);
			else position = 94;
			// The cast truncates toward zero, so 63.2 becomes 63.
			tBZP.Value = (int)position;
		}
		
		/// <summary>
		/// Maps the fire point onto tBFP in six linear pieces and clamps to 155..232, the
		/// TrackBar's range. Example: fp 190 gives (190-167)*29/51+179 = 192.08, shown as 192.
		/// </summary>
		private void Balken_FP_anpassen(int fp)
		{
			double position = 0;
			// The breakpoints are 155, 162, 167, 218, 225 and 232. For example, fp 160 gives
			// 5*11/6+155 = 164.17, shown as 164, and anything at or below 155 gives 155.
			if(fp <= 155) position = 155;
			else if(fp <= 162) position = ((fp-155) * 11/6.0 + 155);
			else if(fp <= 167) position = ((fp-162) * 13/4.0 + 166);
			else if(fp <= 218) position = ((fp-167) * 29/51.0 + 179);
			else if(fp <= 225) position = ((fp-218) * 13/6.0 + 208);
			else if(fp < 232) position = ((fp-225) * 11/6.0 + 221);
			else position = 232;
			tBFP.Value = (int)position;
		}
		
		/// <summary>
		/// Maps the Apollo analogue value onto tBApollo, whose range is 0..55, in five linear
		/// pieces. Values of 55 and above pin to the top. Example: 25 gives (25-13)*20/25+17 =
		/// 26.6, shown as 26.
		/// </summary>
		private void Balken_AW_anpassen(int aw)
		{
			// The breakpoints are 9, 12, 37, 41 and 55. Since the second piece tests aw < 13, a
			// value of 13 falls into the third piece and lands at 17, while 12 gives 2*10/3+7 =
			// 13.67, shown as 13.
			double position = 0;
			// Up to 9 the value is scaled by 0.7, so 9 lands at 6.3.
			if(aw <= 9) position = (aw * 7/10.0);
			else if(aw < 13) position = ((aw-10) * 10/3.0 + 7);
			else if(aw <= 37) position = ((aw-13) * 20/25.0 + 17);
			else if(aw <= 41) position = ((aw-37) * 10/3.0 + 37);
			else if(aw < 55) position = ((aw-41) * 8/15.0 + 47);
			else position = 55;
			// The cast truncates 26.6 to 26 before the value reaches the bar.
			tBApollo.Value = (int)position;
		}
		
		/// <summary>
		/// Only one group box is shown at a time; both sit at the same location. The manufacturer
		/// string must match exactly. Any other value closes the form straight away.
		/// </summary>
		private void VerschmInfo_Load(object sender, System.EventArgs e)
		{
			// Texts must be set before the branch below, because the title includes verschmutzung
			// and the branch may close the form.
			InitializeTexte();
			// String == compares ordinally and is case-sensitive, so "hochiki" falls through to
			// Close().
			if(hersteller == "Hochiki")
			{
				// Both boxes are at Location (8, 8), so hiding one is what reveals the other.
				gBxApolloXP.Visible = false;
				gBxHochiki.Visible = true;
				// The label takes the raw number, and the bar takes the mapped position.
				lbAktZPWert.Text = zp.ToString();
				Balken_ZP_anpassen(zp);
				lbAktFPWert.Text = fp.ToString();
				Balken_FP_anpassen(fp);
			}
			else if(hersteller == "Apollo")
			{
				// This branch mirrors the one above, with the visibility of the two boxes swapped.
				gBxApolloXP.Visible = true;
				gBxHochiki.Visible = false;
				// For Apollo the first constructor number is read as the analogue value, not as a
				// zero point.
				lbAktuellWert.Text = zp.ToString();
				Balken_AW_anpassen(zp);
			}
			else Close();
		}
		
		/// <summary>
		/// A right click anywhere on the form's own surface closes it, as the button does.
		/// </summary>
		private void VerschmInfo_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Mouse events do not bubble in WinForms. So right clicks on the group boxes, labels
			// or pictures never reach this handler, only clicks on bare form area.
			if(e.Button == MouseButtons.Right)
				Close();
		}
	}
}
