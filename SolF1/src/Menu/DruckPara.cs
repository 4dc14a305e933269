/*
 * Splits the text into lines and draws every page at once into bitmaps stacked in a scrolling
 * panel. Printing later runs the same seiteZeichnen through PrintPage, so preview and paper break
 * pages alike. zeile and seite are a cursor shared by both: the preview leaves them at the end,
 * and BeginPrint sets them back before the first printed page.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.Menu
{
	/// <summary>
	/// Prints a text line by line, each page headed by the project title and the page number.
	/// The form shows the pages as they will be printed (A4, margins of one inch); Drucken opens
	/// the print dialog with the given number of copies preset.
	/// </summary>
	public class DruckPara : System.Windows.Forms.Form
	{
		private Project project;
		private string[] zeilen;
		/// <summary>
		/// Index of the next line to draw, and number of the last page drawn.
		/// </summary>
		private int zeile;
		private int seite;
		private Font schrift = new Font("Arial", 10F);
		private Font kopfSchrift = new Font("Arial", 10F, FontStyle.Bold);

		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.Panel pnlSeiten;
		private System.Windows.Forms.Button bnDrucken;
		private System.Windows.Forms.Button bnClose;
		private System.ComponentModel.Container components = null;

		public DruckPara(Project project, string text, int kopien)
		{
			InitializeComponent();
			this.Text = Sprache.tx[6];
			bnDrucken.Text = Sprache.tx[6];
			bnClose.Text = Sprache.tx[83];
			this.project = project;
			zeilen = text.Replace("\r\n", "\n").Split('\n');
			printDocument1.PrinterSettings.Copies = (short)kopien;

			// Preview: one bitmap per page at 100 dpi, so one pixel is the 1/100 inch that a
			// printer page is measured in.
			zeile = 0;
			seite = 0;
			bool weiter = true;
			// The loop draws at least one page, so an empty text still gives one page with the
			// header.
			while (weiter)
			{
				// 827 × 1169 pixels at 100 dpi make 8.27 × 11.69 inches, which is A4. The
				// rectangle leaves 100 pixels on each side: 100 + 627 + 100 = 827 and 100 + 969 +
				// 100 = 1169.
				Bitmap bild = new Bitmap(827, 1169);
				bild.SetResolution(100, 100);
				using (Graphics g = Graphics.FromImage(bild))
				{
					g.Clear(Color.White);
					weiter = seiteZeichnen(g, new Rectangle(100, 100, 627, 969));
				}
				PictureBox pb = new PictureBox();
				pb.Image = bild;
				pb.SizeMode = PictureBoxSizeMode.AutoSize;
				// seite already counts this page, so page 1 sits at y = 10 and page 2 at 1189,
				// which is the page height of 1169 plus a 10-pixel gap.
				pb.Location = new Point(10, 10 + (seite - 1) * 1179);
				pnlSeiten.Controls.Add(pb);
			}
		}

		/// <summary>
		/// Draws the next page from the current line on; returns true while lines are left.
		/// </summary>
		private bool seiteZeichnen(Graphics g, Rectangle rand)
		{
			seite++;
			float y = rand.Top;
			g.DrawString(project.Titel + "    Seite " + seite, kopfSchrift, Brushes.Black, rand.Left, y);
			y += 2 * kopfSchrift.GetHeight(g);
			float h = schrift.GetHeight(g);
			// A line is drawn only when its whole height fits above the bottom margin. The layout
			// rectangle of one line height keeps long lines inside the width.
			while (zeile < zeilen.Length && y + h <= rand.Bottom)
			{
				g.DrawString(zeilen[zeile++], schrift, Brushes.Black, new RectangleF(rand.Left, y, rand.Width, h));
				y += h;
			}
			return zeile < zeilen.Length;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				foreach (Control c in pnlSeiten.Controls)
					((PictureBox)c).Image.Dispose();
				printDocument1.Dispose();
				schrift.Dispose();
				kopfSchrift.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		private void InitializeComponent()
		{
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.pnlSeiten = new System.Windows.Forms.Panel();
			this.bnDrucken = new System.Windows.Forms.Button();
			this.bnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// printDocument1
			// 
			this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			// 
			// pnlSeiten
			// 
			this.pnlSeiten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlSeiten.AutoScroll = true;
			this.pnlSeiten.BackColor = System.Drawing.Color.Gray;
			this.pnlSeiten.Location = new System.Drawing.Point(0, 0);
			this.pnlSeiten.Name = "pnlSeiten";
			this.pnlSeiten.Size = new System.Drawing.Size(872, 600);
			this.pnlSeiten.TabIndex = 0;
			// 
			// bnDrucken
			// 
			this.bnDrucken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bnDrucken.Location = new System.Drawing.Point(680, 612);
			this.bnDrucken.Name = "bnDrucken";
			this.bnDrucken.Size = new System.Drawing.Size(88, 32);
			this.bnDrucken.TabIndex = 1;
			this.bnDrucken.Text = "Drucken";
			this.bnDrucken.Click += new System.EventHandler(this.bnDrucken_Click);
			// 
			// bnClose
			// 
			this.bnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bnClose.Location = new System.Drawing.Point(776, 612);
			this.bnClose.Name = "bnClose";
			this.bnClose.Size = new System.Drawing.Size(88, 32);
			this.bnClose.TabIndex = 2;
			this.bnClose.Text = "Schließen";
			// 
			// DruckPara
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bnClose;
			this.ClientSize = new System.Drawing.Size(872, 652);
			this.Controls.Add(this.pnlSeiten);
			this.Controls.Add(this.bnDrucken);
			this.Controls.Add(this.bnClose);
			this.Name = "DruckPara";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Drucken";
			this.ResumeLayout(false);

		}
		#endregion

		private void bnDrucken_Click(object sender, System.EventArgs e)
		{
			using (PrintDialog dlg = new PrintDialog())
			{
				dlg.Document = printDocument1;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					try
					{
						printDocument1.Print();
					}
					catch (InvalidPrinterException ex)
					{
						MessageBox.Show(ex.Message, Sprache.tx[27], MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		private void printDocument1_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// Without this reset, Print would start at the end left by the preview and give a
			// single page with only the header.
			zeile = 0;
			seite = 0;
		}

		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// MarginBounds defaults to one-inch margins, which matches the preview rectangle.
			e.HasMorePages = seiteZeichnen(e.Graphics, e.MarginBounds);
		}
	}
}
