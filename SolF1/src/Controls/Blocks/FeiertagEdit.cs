/*
 * Holiday table editor: the constructor builds 32 numbered text boxes, and Initialize attaches the
 * project's single Feiertag block and shows its slots. Each text change parses the box into its
 * TagMonat slot, and leaving the box rewrites it from the stored value, so a box that loses focus
 * shows what its slot holds. The clear and auto-fill buttons change the whole block and then
 * redisplay all slots through Anzeigen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Editiert die 32 Feiertage, jeden als "TT.MM"; 00.00 ist ein freier Platz.
	/// </summary>
	public class FeiertagEdit : BlockEdit
	{
		private PaneCaption paneCaption1;
		private System.Windows.Forms.GroupBox gbFeiertage;
		private System.Windows.Forms.Button bnClear;
		private System.Windows.Forms.Button bnAutoFill;
		private TextBox[] tbTage = new TextBox[32];
		private Feiertag feiertag = null;

		private System.ComponentModel.Container components = null;

		public FeiertagEdit()
		{
			// Must run first, since the loop adds the boxes to gbFeiertage, which is created
			// there.
			InitializeComponent();
			// Four columns of eight slots, each a number label and a text box.
			for (int i = 0; i < 32; i++)
			{
				Label lbl = new Label();
				lbl.FlatStyle = FlatStyle.System;
				// Column is i / 8 and row is i % 8; for i = 9 that is column 1, row 1, which puts
				// the label at (128, 52) and its box at (164, 52).
				lbl.Location = new Point(16 + (i / 8) * 112, 24 + (i % 8) * 28);
				lbl.Size = new Size(32, 21);
				lbl.Text = (i + 1).ToString() + ".";
				lbl.TextAlign = ContentAlignment.MiddleRight;
				gbFeiertage.Controls.Add(lbl);

				tbTage[i] = new TextBox();
				tbTage[i].Location = new Point(52 + (i / 8) * 112, 24 + (i % 8) * 28);
				tbTage[i].MaxLength = 5;
				tbTage[i].Size = new Size(48, 21);
				tbTage[i].TabIndex = i;
				// The slot index travels in Tag, which the TextChanged and Leave handlers use to
				// find the slot.
				tbTage[i].Tag = i;
				tbTage[i].TextChanged += new EventHandler(tbTag_TextChanged);
				tbTage[i].Leave += new EventHandler(tbTag_Leave);
				gbFeiertage.Controls.Add(tbTage[i]);
			}
			bnClear.Text = Sprache.tx[91];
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
			paneCaption1.Caption = Sprache.tx[77];
			PrgBlock[] blocks = p.FilterBy(typeof(Feiertag));
			// The holiday table is only edited when exactly one Feiertag block exists.
			if (blocks.Length == 1)
			{
				feiertag = (Feiertag)blocks[0];
				Anzeigen();
			}
		}

		/// <summary>
		/// Writes all 32 slots into the text boxes.
		/// </summary>
		private void Anzeigen()
		{
			// Needs feiertag to be set and at least 32 entries in Feiertage. Setting each Text
			// fires tbTag_TextChanged, which parses the shown value back into the same slot.
			TagMonat[] tage = feiertag.Feiertage;
			for (int i = 0; i < 32; i++)
				tbTage[i].Text = tage[i].ToString();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.gbFeiertage = new System.Windows.Forms.GroupBox();
			this.bnClear = new System.Windows.Forms.Button();
			this.bnAutoFill = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// paneCaption1
			// 
			this.paneCaption1.Active = false;
			this.paneCaption1.AllowActive = false;
			this.paneCaption1.AntiAlias = false;
			this.paneCaption1.Caption = "Feiertage";
			this.paneCaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.paneCaption1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.paneCaption1.Location = new System.Drawing.Point(0, 0);
			this.paneCaption1.Name = "paneCaption1";
			this.paneCaption1.Size = new System.Drawing.Size(744, 24);
			this.paneCaption1.TabIndex = 0;
			// 
			// gbFeiertage
			// 
			this.gbFeiertage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbFeiertage.Location = new System.Drawing.Point(40, 40);
			this.gbFeiertage.Name = "gbFeiertage";
			this.gbFeiertage.Size = new System.Drawing.Size(464, 256);
			this.gbFeiertage.TabIndex = 1;
			this.gbFeiertage.TabStop = false;
			this.gbFeiertage.Text = "TT.MM";
			// 
			// bnClear
			// 
			this.bnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bnClear.Location = new System.Drawing.Point(40, 312);
			this.bnClear.Name = "bnClear";
			this.bnClear.Size = new System.Drawing.Size(144, 24);
			this.bnClear.TabIndex = 2;
			this.bnClear.Text = "Löschen";
			this.bnClear.Click += new System.EventHandler(this.bnClear_Click);
			// 
			// bnAutoFill
			// 
			this.bnAutoFill.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bnAutoFill.Location = new System.Drawing.Point(200, 312);
			this.bnAutoFill.Name = "bnAutoFill";
			this.bnAutoFill.Size = new System.Drawing.Size(144, 24);
			this.bnAutoFill.TabIndex = 3;
			this.bnAutoFill.Text = "Feiertage berechnen";
			this.bnAutoFill.Click += new System.EventHandler(this.bnAutoFill_Click);
			// 
			// FeiertagEdit
			// 
			this.Controls.Add(this.bnAutoFill);
			this.Controls.Add(this.bnClear);
			this.Controls.Add(this.gbFeiertage);
			this.Controls.Add(this.paneCaption1);
			this.Name = "FeiertagEdit";
			this.Size = new System.Drawing.Size(744, 526);
			this.ResumeLayout(false);

		}
		#endregion

		private void tbTag_TextChanged(object sender, EventArgs e)
		{
			if (feiertag != null)
			{
				TextBox tb = (TextBox)sender;
				// "06.01" gives day 6, month 1; anything that is no valid date gives 00.00.
				string[] tm = tb.Text.Split('.');
				// Split always yields at least one part, so tm[0] exists; any parts after the
				// second are ignored.
				feiertag.Feiertage[(int)tb.Tag].FromString(tm[0], tm.Length > 1 ? tm[1] : "");
			}
		}

		private void tbTag_Leave(object sender, EventArgs e)
		{
			// Shows what was stored, so an invalid entry turns into 00.00.
			if (feiertag != null)
				((TextBox)sender).Text = feiertag.Feiertage[(int)((TextBox)sender).Tag].ToString();
		}

		private void bnClear_Click(object sender, EventArgs e)
		{
			if (feiertag != null)
			{
				feiertag.Clear();
				Anzeigen();
			}
		}

		private void bnAutoFill_Click(object sender, EventArgs e)
		{
			if (feiertag != null)
			{
				feiertag.AutoFill();
				Anzeigen();
			}
		}
	}
}
