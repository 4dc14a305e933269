/*
 * Shows a text in a resizable tool window with a monospaced, vertically scrolling text box and a
 * close button. The constructor sets the captions from Sprache.tx and fills in the text, and the
 * Load handler sizes the window from the primary screen.
 */
using System;

using System.Security.Permissions;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1 {
	public class PrgDatei:System.Windows.Forms.Form{
		private System.Windows.Forms.TextBox tbPrgFile;
		private System.Windows.Forms.Button bnClose;
		private System.ComponentModel.Container components = null;

		public PrgDatei(String content)
		{
			this.InitializeComponent();
			bnClose.Text = Sprache.tx[83];
			this.Text = Sprache.tx[84];		
			tbPrgFile.Text = content;
			tbPrgFile.SelectionLength = 0;
		}

		protected override void Dispose( bool disposing ){
			if( disposing )
				if(components != null)
					components.Dispose();			
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		

		private void InitializeComponent(){
			this.tbPrgFile = new System.Windows.Forms.TextBox();
			this.bnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbPrgFile
			// 
			this.tbPrgFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbPrgFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbPrgFile.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbPrgFile.Location = new System.Drawing.Point(8, 8);
			this.tbPrgFile.Multiline = true;
			this.tbPrgFile.Name = "tbPrgFile";
			this.tbPrgFile.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbPrgFile.Size = new System.Drawing.Size(728, 560);
			this.tbPrgFile.TabIndex = 0;
			this.tbPrgFile.Text = "";
			// 
			// bnClose
			// 
			this.bnClose.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.bnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bnClose.Location = new System.Drawing.Point(16, 584);
			this.bnClose.Name = "bnClose";
			this.bnClose.Size = new System.Drawing.Size(88, 32);
			this.bnClose.TabIndex = 1;
			this.bnClose.Text = "Schließen";
			this.bnClose.Click += new System.EventHandler(this.bnClose_Click);
			// 
			// PrgDatei
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.bnClose;
			this.ClientSize = new System.Drawing.Size(744, 630);
			this.Controls.Add(this.bnClose);
			this.Controls.Add(this.tbPrgFile);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "PrgDatei";
			this.Text = "Programmdatei";
			this.Load += new System.EventHandler(this.PrgDatei_Load);
			this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code

		/// <summary>
		/// Load runs after the constructor, so it overrides the designer size: a 1920×1040 working
		/// area gives a window 640 wide and 1020 high, with its left edge at 960.
		/// </summary>
		private void PrgDatei_Load(object sender, System.EventArgs e){
			Top = 10;
			Left = Screen.PrimaryScreen.WorkingArea.Width/2;
			Height = Screen.PrimaryScreen.WorkingArea.Height - 20;
			Width = Screen.PrimaryScreen.WorkingArea.Width/3;			
		}

		private void bnClose_Click(object sender, System.EventArgs e){
			this.Close();
		}

	}
}
