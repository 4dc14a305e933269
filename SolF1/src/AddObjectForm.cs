/*
 * Dialog that collects a number range, or in single mode one count, with label texts taken from
 * Sprache.tx. A caller checks for DialogResult.OK and then reads Von and Bis, or Anzahl. The Max
 * properties change the upper bound of the NumEdit fields, which the designer sets to 0 to 1024.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1 {
	/// <summary>
	/// Dialog that asks for a number range (Von to Bis). The one-argument constructor turns it into
	/// a prompt for a single count.
	/// </summary>
	public class AddObjectForm : System.Windows.Forms.Form {
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit neVon;
		private TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit neBis;
		private System.Windows.Forms.Button bnOK;
		private System.Windows.Forms.Button bnCancel;
		private System.Windows.Forms.Label lblVon;
		private System.Windows.Forms.Label lblBis;
		private System.ComponentModel.Container components = null;

		public AddObjectForm()
		{
			InitializeComponent();
			// This runs after InitializeComponent because the labels exist only then. The German
			// designer texts are just defaults that are replaced here.
			lblVon.Text = Sprache.tx[149];
			lblBis.Text = Sprache.tx[150];
			bnCancel.Text = Sprache.tx[40];

		}
		/// <summary>
		/// Single-value mode hides the Bis row and moves both buttons and the form up 30 pixels to
		/// close the gap. Anzahl then returns the Von value.
		/// </summary>
		public AddObjectForm(int anzahl)
		{
			InitializeComponent();
			neVon.Value=anzahl;
			neBis.Visible=false;
			lblBis.Visible=false;
			lblVon.Text=Sprache.tx[29];
			bnCancel.Top-=30;
			bnCancel.Text = Sprache.tx[40];
			bnOK.Top-=30;
			// The form shrinks by the same 30 pixels the buttons moved up, so the space below the
			// buttons stays as designed.
			Height-=30;

		}
		public int Anzahl{get{return Von;}}
		public int Von {set {neVon.Value=value; } get{return neVon.Value;} }
		public int MaxVon {set {neVon.Maximum=value; } get{return neVon.Maximum;} }
		public int Bis {set {neBis.Value=value; } get{return neBis.Value;} }
		public int MaxBis {set {neBis.Maximum=value; } get{return neBis.Maximum;} }
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Base cleanup runs in both cases. Components are disposed only when disposing is
			// true, not from the finalizer.
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.lblVon = new System.Windows.Forms.Label();
			this.lblBis = new System.Windows.Forms.Label();
			this.neVon = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.neBis = new TELLERIO.SELVEVIK.SolF1.Controls.Blocks.NumEdit();
			this.bnOK = new System.Windows.Forms.Button();
			this.bnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblVon
			// 
			this.lblVon.Location = new System.Drawing.Point(24, 24);
			this.lblVon.Name = "lblVon";
			this.lblVon.TabIndex = 0;
			this.lblVon.Text = "Von Nummer";
			// 
			// lblBis
			// 
			this.lblBis.Location = new System.Drawing.Point(24, 64);
			this.lblBis.Name = "lblBis";
			this.lblBis.TabIndex = 1;
			this.lblBis.Text = "Bis Nummer";
			// 
			// neVon
			// 
			this.neVon.Location = new System.Drawing.Point(152, 24);
			this.neVon.Maximum = 1024;
			this.neVon.Minimum = 0;
			this.neVon.Name = "neVon";
			this.neVon.Size = new System.Drawing.Size(56, 21);
			this.neVon.TabIndex = 2;
			this.neVon.Value = 0;
			// 
			// neBis
			// 
			this.neBis.Location = new System.Drawing.Point(152, 64);
			this.neBis.Maximum = 1024;
			this.neBis.Minimum = 0;
			this.neBis.Name = "neBis";
			this.neBis.Size = new System.Drawing.Size(56, 21);
			this.neBis.TabIndex = 3;
			this.neBis.Value = 0;
			// 
			// bnOK
			// 
			this.bnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bnOK.Location = new System.Drawing.Point(16, 104);
			this.bnOK.Name = "bnOK";
			this.bnOK.Size = new System.Drawing.Size(75, 32);
			this.bnOK.TabIndex = 4;
			this.bnOK.Text = "OK";
			this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
			// 
			// bnCancel
			// 
			this.bnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bnCancel.Location = new System.Drawing.Point(136, 104);
			this.bnCancel.Name = "bnCancel";
			this.bnCancel.Size = new System.Drawing.Size(75, 32);
			this.bnCancel.TabIndex = 5;
			this.bnCancel.Text = "Abbrechen";
			this.bnCancel.Click += new System.EventHandler(this.bnCancel_Click);
			// 
			// AddObjectForm
			// 
			this.AcceptButton = this.bnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.bnCancel;
			this.ClientSize = new System.Drawing.Size(242, 152);
			this.Controls.Add(this.bnCancel);
			this.Controls.Add(this.bnOK);
			this.Controls.Add(this.neBis);
			this.Controls.Add(this.neVon);
			this.Controls.Add(this.lblBis);
			this.Controls.Add(this.lblVon);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "AddObjectForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
		private void bnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// The designer gives bnOK DialogResult.Cancel, and this handler runs after the button
		/// applies it. Setting OK here is what lets callers see OK.
		/// </summary>
		private void bnOK_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.OK;
			Close();
		}

	}
}
