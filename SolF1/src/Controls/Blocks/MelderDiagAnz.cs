/*
 * Detector diagnostics view: Initialize keeps the Melder_Diag blocks that match the zone filter
 * and the segment filter and binds them to the list. It feeds the statistics tab for the zone when
 * one is set and for the segment otherwise. Pressing the contamination button or double-clicking
 * the list opens a VerschmInfo dialog for the first selected detector. The two watch buttons share
 * one handler that starts a ProgressForm over the serial port in WatchOn or WatchOff mode.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;
using TELLERIO.SELVEVIK.SolF1.Menu;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Lists the Melder_Diag blocks of one segment or one zone, with their statistics, the
	/// contamination info of a detector and the detector watch of the panel.
	/// </summary>
	public class MelderDiagAnz : BlockEdit
	{
		/// <summary>
		/// -1 means no filter. Set one of them before Initialize.
		/// </summary>
		private int segmentFilter = -1;
		private int gruppenFilter = -1;

		private PaneCaption paneCaption1;
		private System.Windows.Forms.TabControl tcMelder;
		private System.Windows.Forms.TabPage tpListe;
		private System.Windows.Forms.TabPage tpStatistik;
		private SimpleList melderListe;
		private Melderstatistik melderstatistik1;
		private System.Windows.Forms.Panel pnKnoepfe;
		private System.Windows.Forms.Button bnVerschm;
		private System.Windows.Forms.Button bnWatchOn;
		private System.Windows.Forms.Button bnWatchOff;
		/// <summary>
		/// Serial port from the creator; it may be null, and then the watch buttons report
		/// FehlerBMZ.
		/// </summary>
		private TELLERIO.SELVEVIK.Rs232.Rs232 comPort;

		private System.ComponentModel.Container components = null;

		public MelderDiagAnz(TELLERIO.SELVEVIK.Rs232.Rs232 serPort)
		{
			comPort = serPort;
			InitializeComponent();
		}

		public int SegmentFilter
		{
			get { return segmentFilter; }
			set { segmentFilter = value; }
		}

		public int GruppenFilter
		{
			get { return gruppenFilter; }
			set { gruppenFilter = value; }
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
			tpListe.Text = Sprache.tx[64];
			bnVerschm.Text = Sprache.tx[531];
			bnWatchOn.Text = Sprache.tx[545];
			bnWatchOff.Text = Sprache.tx[546];

			ArrayList liste = new ArrayList();
			foreach (PrgBlock pb in p.FilterBy(typeof(Melder_Diag)))
			{
				Melder_Diag m = (Melder_Diag)pb;
				// A block passes when each filter is -1 or equals its value; with zone 3 and
				// segment -1, every detector of zone 3 from any segment is kept.
				if ((gruppenFilter == -1 || m.Gruppe == gruppenFilter) && (segmentFilter == -1 || m.Segment == segmentFilter))
					liste.Add(m);
			}
			// Meldertyp comes before Verschmutzung, since reading it computes the contamination.
			melderListe.Bind(new string[]{	Sprache.tx[167],
											  Sprache.tx[60],
											  Sprache.tx[63],
											  Sprache.tx[64],
											  Sprache.tx[99],
											  Sprache.tx[131],
											  Sprache.tx[397],
											  Sprache.tx[424]},
				new string[]{"Segment", "Adresse", "Gruppe", "Melder", "Text", "Meldertyp", "Status", "Verschmutzung"},
				liste.ToArray(), SimpleList.ImageIndex.Melder);

			// The statistics filter kind is 1 for zone and 2 for segment.
			melderstatistik1.Initialize(p);
			// When both filters are set, the list honours both but the caption and statistics use
			// only the zone; with neither set, the caption shows -1 and the statistics get segment
			// -1.
			if (gruppenFilter != -1)
			{
				paneCaption1.Caption = Sprache.tx[132] + gruppenFilter.ToString() + ")";
				melderstatistik1.MelderAnzahlErmitteln_Diag(1, gruppenFilter);
			}
			else
			{
				paneCaption1.Caption = Sprache.tx[133] + segmentFilter.ToString() + ")";
				melderstatistik1.MelderAnzahlErmitteln_Diag(2, segmentFilter);
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.tcMelder = new System.Windows.Forms.TabControl();
			this.tpListe = new System.Windows.Forms.TabPage();
			this.tpStatistik = new System.Windows.Forms.TabPage();
			this.melderListe = new SimpleList();
			this.melderstatistik1 = new Melderstatistik();
			this.pnKnoepfe = new System.Windows.Forms.Panel();
			this.bnVerschm = new System.Windows.Forms.Button();
			this.bnWatchOn = new System.Windows.Forms.Button();
			this.bnWatchOff = new System.Windows.Forms.Button();
			this.tcMelder.SuspendLayout();
			this.tpListe.SuspendLayout();
			this.tpStatistik.SuspendLayout();
			this.pnKnoepfe.SuspendLayout();
			this.SuspendLayout();
			// 
			// paneCaption1
			// 
			this.paneCaption1.Active = false;
			this.paneCaption1.AllowActive = false;
			this.paneCaption1.AntiAlias = false;
			this.paneCaption1.Caption = "Melder";
			this.paneCaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.paneCaption1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.paneCaption1.Location = new System.Drawing.Point(0, 0);
			this.paneCaption1.Name = "paneCaption1";
			this.paneCaption1.Size = new System.Drawing.Size(760, 24);
			this.paneCaption1.TabIndex = 0;
			// 
			// tcMelder
			// 
			this.tcMelder.Controls.Add(this.tpListe);
			this.tcMelder.Controls.Add(this.tpStatistik);
			this.tcMelder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcMelder.Location = new System.Drawing.Point(0, 24);
			this.tcMelder.Name = "tcMelder";
			this.tcMelder.SelectedIndex = 0;
			this.tcMelder.Size = new System.Drawing.Size(760, 520);
			this.tcMelder.TabIndex = 1;
			// 
			// tpListe
			// 
			this.tpListe.Controls.Add(this.melderListe);
			this.tpListe.Location = new System.Drawing.Point(4, 22);
			this.tpListe.Name = "tpListe";
			this.tpListe.Size = new System.Drawing.Size(752, 494);
			this.tpListe.TabIndex = 0;
			this.tpListe.Text = "Melder";
			// 
			// tpStatistik
			// 
			this.tpStatistik.Controls.Add(this.melderstatistik1);
			this.tpStatistik.Location = new System.Drawing.Point(4, 22);
			this.tpStatistik.Name = "tpStatistik";
			this.tpStatistik.Size = new System.Drawing.Size(752, 494);
			this.tpStatistik.TabIndex = 1;
			this.tpStatistik.Text = "Statistik";
			// 
			// melderListe
			// 
			this.melderListe.Dock = System.Windows.Forms.DockStyle.Fill;
			this.melderListe.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.melderListe.Location = new System.Drawing.Point(0, 0);
			this.melderListe.MultiSelect = false;
			this.melderListe.Name = "melderListe";
			this.melderListe.Size = new System.Drawing.Size(752, 494);
			this.melderListe.TabIndex = 0;
			this.melderListe.ListDoubleClicked += new SimpleList.ListDoubleClickedEventHandler(this.bnVerschm_Click);
			// 
			// melderstatistik1
			// 
			this.melderstatistik1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.melderstatistik1.Location = new System.Drawing.Point(0, 0);
			this.melderstatistik1.Name = "melderstatistik1";
			this.melderstatistik1.Size = new System.Drawing.Size(752, 494);
			this.melderstatistik1.TabIndex = 0;
			// 
			// pnKnoepfe
			// 
			this.pnKnoepfe.Controls.Add(this.bnVerschm);
			this.pnKnoepfe.Controls.Add(this.bnWatchOn);
			this.pnKnoepfe.Controls.Add(this.bnWatchOff);
			this.pnKnoepfe.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnKnoepfe.Location = new System.Drawing.Point(0, 544);
			this.pnKnoepfe.Name = "pnKnoepfe";
			this.pnKnoepfe.Size = new System.Drawing.Size(760, 40);
			this.pnKnoepfe.TabIndex = 2;
			// 
			// bnVerschm
			// 
			this.bnVerschm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bnVerschm.Location = new System.Drawing.Point(8, 8);
			this.bnVerschm.Name = "bnVerschm";
			this.bnVerschm.Size = new System.Drawing.Size(200, 24);
			this.bnVerschm.TabIndex = 0;
			this.bnVerschm.Text = "Verschmutzungs Information";
			this.bnVerschm.Click += new System.EventHandler(this.bnVerschm_Click);
			// 
			// bnWatchOn
			// 
			this.bnWatchOn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bnWatchOn.Location = new System.Drawing.Point(224, 8);
			this.bnWatchOn.Name = "bnWatchOn";
			this.bnWatchOn.Size = new System.Drawing.Size(200, 24);
			this.bnWatchOn.TabIndex = 1;
			this.bnWatchOn.Text = "Melderbeobachtung ein";
			this.bnWatchOn.Click += new System.EventHandler(this.bnWatch_Click);
			// 
			// bnWatchOff
			// 
			this.bnWatchOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bnWatchOff.Location = new System.Drawing.Point(440, 8);
			this.bnWatchOff.Name = "bnWatchOff";
			this.bnWatchOff.Size = new System.Drawing.Size(200, 24);
			this.bnWatchOff.TabIndex = 2;
			this.bnWatchOff.Text = "Melderbeobachtung aus";
			this.bnWatchOff.Click += new System.EventHandler(this.bnWatch_Click);
			// 
			// MelderDiagAnz
			// 
			this.Controls.Add(this.tcMelder);
			this.Controls.Add(this.pnKnoepfe);
			this.Controls.Add(this.paneCaption1);
			this.Name = "MelderDiagAnz";
			this.Size = new System.Drawing.Size(760, 584);
			this.tcMelder.ResumeLayout(false);
			this.tpListe.ResumeLayout(false);
			this.tpStatistik.ResumeLayout(false);
			this.pnKnoepfe.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void bnVerschm_Click(object sender, System.EventArgs e)
		{
			// Also reached by a double-click on the list; with nothing selected it returns without
			// opening a dialog.
			if (melderListe.SelectedItems.Count == 0) return;
			Melder_Diag m = (Melder_Diag)melderListe.SelectedItems[0].Tag;
			// For Apollo the form takes the analogue value in place of the zero point.
			VerschmInfo vi = new VerschmInfo(m.Hersteller, m.Verschmutzung,
				m.Hersteller == "Apollo" ? m.Analogwert : m.Zeropoint, m.Firepoint);
			// The dialog is modal and owned by this view.
			vi.ShowDialog(this);
		}

		private void bnWatch_Click(object sender, System.EventArgs e)
		{
			// The detector watch runs over the serial port only; the trees leave none when a USB device is found.
			ComPara comPara = new ComPara(comPort);
			if (comPort == null || comPara.ComName == "keine")
			{
				comPara.FehlerBMZ();
				return;
			}
			// The clicked button decides the mode: bnWatchOn gives WatchOn, and bnWatchOff gives
			// WatchOff.
			ProgressForm pform = new ProgressForm(sender == bnWatchOn ? ProgressForm.SE_Modus.WatchOn : ProgressForm.SE_Modus.WatchOff,
				"", 1, comPort);
			pform.ShowDialog();
		}
	}
}
