using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.Menu
{
    partial class ProgCheck
    {
        private Button bnCancel;
        private ProgressBar pbInfo;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bnCancel = new System.Windows.Forms.Button();
            this.pbInfo = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // bnCancel
            // 
            this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bnCancel.Location = new System.Drawing.Point(360, 72);
            this.bnCancel.Name = "bnCancel";
            this.bnCancel.Size = new System.Drawing.Size(88, 32);
            this.bnCancel.TabIndex = 2;
            this.bnCancel.Text = "button1";
            this.bnCancel.Click += new System.EventHandler(this.bnCancel_Click);
            // 
            // pbInfo
            // 
            this.pbInfo.Location = new System.Drawing.Point(16, 32);
            this.pbInfo.Name = "pbInfo";
            this.pbInfo.Size = new System.Drawing.Size(440, 23);
            this.pbInfo.TabIndex = 3;
            // 
            // ProgCheck
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(472, 114);
            this.Controls.Add(this.pbInfo);
            this.Controls.Add(this.bnCancel);
            this.Name = "ProgCheck";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Programmierung prüfen";
            this.ResumeLayout(false);

        }
    }
}
