/*
 * Cuts both texts into blocks with bloecke and strikes out every block that appears verbatim in
 * both. It then pairs each remaining old block with a remaining new block that has the same header
 * line, and hands each pair to eintragen. eintragen appends one list item plus one entry to each
 * of altBloecke and neuBloecke, so the three lists stay index-aligned and the selection handler
 * can read both texts by SelectedIndex. Each call appends; nothing here clears the lists.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.Menu
{
	/// <summary>
	/// Compares two project texts block by block and lists the blocks that differ; selecting one
	/// shows its old and new text. Blocks are cut as the Parser does: from one "[" to the next,
	/// up to "[ENDE]", with CR removed; text after "[ENDE]", such as the version tag of a file,
	/// takes no part.
	/// </summary>
	public class BlockVergleich : System.Windows.Forms.Form
	{
		/// <summary>
		/// Entry i holds the old or new text of list item i, with "\r\n" line ends for the text
		/// boxes; "" marks the side that lacks the block.
		/// </summary>
		private ArrayList altBloecke = new ArrayList();
		private ArrayList neuBloecke = new ArrayList();

		private System.Windows.Forms.Label lblAnzahl;
		private System.Windows.Forms.ListBox lbBloecke;
		private System.Windows.Forms.Label lblAlt;
		private System.Windows.Forms.TextBox txtAlt;
		private System.Windows.Forms.Label lblNeu;
		private System.Windows.Forms.TextBox txtNeu;
		private System.Windows.Forms.Button bnClose;
		private System.ComponentModel.Container components = null;

		public BlockVergleich()
		{
			InitializeComponent();
			this.Text = Sprache.tx[190];
			bnClose.Text = Sprache.tx[83];
		}

		/// <summary>
		/// Returns true when both texts hold the same blocks. The differing blocks are listed in
		/// the form; when the form is not on screen and there are differences, it shows itself
		/// as a dialog.
		/// </summary>
		public bool bloecke_vergleichen(string alt, string neu)
		{
			ArrayList a = bloecke(alt);
			ArrayList n = bloecke(neu);
			// Loops over a copy so a and n can shrink inside the loop. Remove drops only the first
			// equal block, so duplicates match one for one: two identical old blocks against one
			// new block leave one old block over.
			foreach (string b in a.ToArray(typeof(string)))
				if (n.Contains(b))
				{
					n.Remove(b);
					a.Remove(b);
				}
			bool gleich = a.Count == 0 && n.Count == 0;

			// A changed block is paired with the first remaining block of the same header.
			foreach (string b in a)
			{
				// When no remaining new block shares the header, m stays "" and Remove finds
				// nothing, since every block starts with "[". The block is then listed as old
				// only.
				string m = "";
				foreach (string x in n)
					if (kopf(x) == kopf(b))
					{
						m = x;
						break;
					}
				n.Remove(m);
				eintragen(b, m);
			}
			foreach (string x in n)
				eintragen("", x);
			lblAnzahl.Text = "Unterschiedliche Blöcke: " + lbBloecke.Items.Count;

			if (!gleich && !this.Visible)
				this.ShowDialog();
			return gleich;
		}

		private static ArrayList bloecke(string text)
		{
			ArrayList liste = new ArrayList();
			text = text.Replace("\r", "");
			// Example: "[A]\nx\n[B]\ny\n[ENDE]v" yields "[A]\nx\n" and "[B]\ny\n"; text before the
			// first "[" is dropped.
			int ende = text.IndexOf("[ENDE]");
			if (ende >= 0)
				text = text.Substring(0, ende);
			int start = text.IndexOf('[');
			while (start >= 0)
			{
				int weiter = text.IndexOf('[', start + 1);
				liste.Add(weiter < 0 ? text.Substring(start) : text.Substring(start, weiter - start));
				start = weiter;
			}
			return liste;
		}

		private static string kopf(string block)
		{
			return block.Split('\n')[0];
		}

		private void eintragen(string alt, string neu)
		{
			if (neu == "")
				lbBloecke.Items.Add(kopf(alt) + "  (nur alt)");
			else if (alt == "")
				lbBloecke.Items.Add(kopf(neu) + "  (nur neu)");
			else
				lbBloecke.Items.Add(kopf(alt));
			altBloecke.Add(alt.Replace("\n", "\r\n"));
			neuBloecke.Add(neu.Replace("\n", "\r\n"));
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
			this.lblAnzahl = new System.Windows.Forms.Label();
			this.lbBloecke = new System.Windows.Forms.ListBox();
			this.lblAlt = new System.Windows.Forms.Label();
			this.txtAlt = new System.Windows.Forms.TextBox();
			this.lblNeu = new System.Windows.Forms.Label();
			this.txtNeu = new System.Windows.Forms.TextBox();
			this.bnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblAnzahl
			// 
			this.lblAnzahl.Location = new System.Drawing.Point(8, 8);
			this.lblAnzahl.Name = "lblAnzahl";
			this.lblAnzahl.Size = new System.Drawing.Size(224, 20);
			this.lblAnzahl.TabIndex = 0;
			// 
			// lbBloecke
			// 
			this.lbBloecke.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lbBloecke.Location = new System.Drawing.Point(8, 32);
			this.lbBloecke.Name = "lbBloecke";
			this.lbBloecke.Size = new System.Drawing.Size(224, 394);
			this.lbBloecke.TabIndex = 1;
			this.lbBloecke.SelectedIndexChanged += new System.EventHandler(this.lbBloecke_SelectedIndexChanged);
			// 
			// lblAlt
			// 
			this.lblAlt.Location = new System.Drawing.Point(240, 8);
			this.lblAlt.Name = "lblAlt";
			this.lblAlt.Size = new System.Drawing.Size(200, 20);
			this.lblAlt.TabIndex = 2;
			this.lblAlt.Text = "Alter Stand";
			// 
			// txtAlt
			// 
			this.txtAlt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtAlt.Font = new System.Drawing.Font("Courier New", 9F);
			this.txtAlt.Location = new System.Drawing.Point(240, 32);
			this.txtAlt.Multiline = true;
			this.txtAlt.Name = "txtAlt";
			this.txtAlt.ReadOnly = true;
			this.txtAlt.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtAlt.Size = new System.Drawing.Size(392, 180);
			this.txtAlt.TabIndex = 3;
			this.txtAlt.WordWrap = false;
			// 
			// lblNeu
			// 
			this.lblNeu.Location = new System.Drawing.Point(240, 220);
			this.lblNeu.Name = "lblNeu";
			this.lblNeu.Size = new System.Drawing.Size(200, 20);
			this.lblNeu.TabIndex = 4;
			this.lblNeu.Text = "Neuer Stand";
			// 
			// txtNeu
			// 
			this.txtNeu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtNeu.Font = new System.Drawing.Font("Courier New", 9F);
			this.txtNeu.Location = new System.Drawing.Point(240, 244);
			this.txtNeu.Multiline = true;
			this.txtNeu.Name = "txtNeu";
			this.txtNeu.ReadOnly = true;
			this.txtNeu.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtNeu.Size = new System.Drawing.Size(392, 182);
			this.txtNeu.TabIndex = 5;
			this.txtNeu.WordWrap = false;
			// 
			// bnClose
			// 
			this.bnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bnClose.Location = new System.Drawing.Point(544, 436);
			this.bnClose.Name = "bnClose";
			this.bnClose.Size = new System.Drawing.Size(88, 32);
			this.bnClose.TabIndex = 6;
			this.bnClose.Text = "Schließen";
			this.bnClose.Click += new System.EventHandler(this.bnClose_Click);
			// 
			// BlockVergleich
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bnClose;
			this.ClientSize = new System.Drawing.Size(640, 476);
			this.Controls.Add(this.lblAnzahl);
			this.Controls.Add(this.lbBloecke);
			this.Controls.Add(this.lblAlt);
			this.Controls.Add(this.txtAlt);
			this.Controls.Add(this.lblNeu);
			this.Controls.Add(this.txtNeu);
			this.Controls.Add(this.bnClose);
			this.Name = "BlockVergleich";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Blöcke vergleichen";
			this.ResumeLayout(false);

		}
		#endregion

		private void lbBloecke_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtAlt.Text = (string)altBloecke[lbBloecke.SelectedIndex];
			txtNeu.Text = (string)neuBloecke[lbBloecke.SelectedIndex];
		}

		private void bnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
