using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	public class Melderstatistik : System.Windows.Forms.UserControl
	{
		private SimpleList MelderListe;
		private DataGrid dgTypen;
		private DataGridTableStyle dataGridTableStyle1;
		private DataGridTextBoxColumn Typ;
		private DataGridTextBoxColumn Anz;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Melderstatistik()
		{
			InitializeComponent();
		}

		public const int HOCHIKI_AUTO = 9;
		public const int HOCHIKI_HAND = 4;
		public const int APOLLO_AUTO = 4;
		public const int APOLLO_HAND = 4;
		/// <summary>
		/// Sorts one device into exactly one of the five category counters by panel type, maker and
		/// type code, then bumps the matching Meldertyp count. Codes not listed change no category
		/// counter but can still match a Meldertyp. Type codes mean different devices on F1 and F2,
		/// so the same number is looked up separately per panel type.
		/// </summary>
		private void typcode_auswerten(string BMZtyp, string Hersteller, int TypCode)
		{
			if (BMZtyp == "F1") //F1
			{
				// Only Hochiki and Apollo set strom_auto and strom_hand, and the last device
				// evaluated wins. A mixed project ends up with the values of whichever maker came
				// last.
				if (Hersteller == "Hochiki")
				{
					strom_auto = HOCHIKI_AUTO;
					strom_hand = HOCHIKI_HAND;
					switch (TypCode)
					{
						//Hochiki F1
						case 0:		//optischer Materialkontaktmelder
						case 8:		//optisch.Hochiki Rauchmelder mit Brandkontakt
							AnzHand++;
							break;

						case 136:	//Melder JTY-OH-S
						case 137:	//Melder JTY-OH-S-HC
						case 152:	//Melder JTY-OH-S
						case 168:	//Melder JTY-OH-N
						case 216:	//Melder JTY-OH-T
						case 240:	//Melder JQ(V)(CH)HD2-OH-S
							AnzAutomatik++;
							break;

						case 29:	//WBE311
						case 65:	//Sockel JBH-OH-S
						case 66:	//Sockel JBH-OH-N
						case 90:	//Sockel JB-OH-SAE
						case 91:	//Sockel JB-OH-SA
						case 92:	//Sockel JB-OH-SACF
						case 94:	//Sockel JB-OH-SEF(RH)
						case 120:	//Socket ODB-OH-S
							AnzSirenen++;
							break;

						case 18:	//Isolator SCI-B
						case 20:	//Kurzschlussisolator SCI
						case 21:	//Kurzschlussisolator SCI-B
						case 25:	//Einzelelementaktor JEA-1
						case 57:	//Modul JTW-IP65-R E
						case 122:	//Eingabemodul JKH-OH-LR 1    --> HandAuslösemelder
						case 124:	//Eingabemodul JKH-OH-LR 1  with Input  --> HandAuslösemelder
						case 125:	//Eingabemodul JKH-OH-LR CF
						case 126:	//Eingabemodul JKH-OH-LR CF with Input
						case 127:	//Soft+visual signalling Buzzer
							AnzModule++;
							break;

						case 254:	//Groundfaultprotection card GFPC
							AnzGrenzwert++;
							break;
					}
				}
				else if (Hersteller == "Apollo")
				{
					strom_auto = APOLLO_AUTO;
					strom_hand = APOLLO_HAND;
					switch (TypCode)
					{
							//Apollo F1
							//interne Wandler!!!!!!
						case 3:		
						case 5:		
						case 6:		
						case 13:	
						case 14:	
						case 29:	
						case 37:	//ADS-S2EXWAESW
						case 69:	//ADS-S2EXWAESWiso
						case 70:	//ADS-S2EXWAESWistat
						case 78:	//ADS-S2EXWAESWistat2
						case 99:		//AMS-A4-11
						case 101:		//AMS-A4-00
						case 102:		//AMS-A4-01
						case 131:		//AMST-A4-00
						case 133:		//AMST-A4-01
						case 134:		//AMST-A4-10
						case 139:		//AMSTiso-A4-11
						case 157:		//AMSTistat-A4-11
						case 251:	//ADSMK2-5EXWAESW
							AnzAutomatik++;
							break;

						case 2:		//MCP-S2B-10/00
						case 4:		//MCP-S2F-10/00
						case 12:	//MCP-S2SMFR
						case 98:		//MCA-A4-11
						case 100:		//MCA-A4-00
							AnzModule++;
							break;

						case 1:		//Apollo Sounder
						case 97:		//SD4-BY-Red
						case 145:	//SD4-DI-Red
							AnzSirenen++;
							break;

						case 31:	//Switch/SAB-S2/25-10/00
						case 103:		//MC4KEY-A4-11
						case 159:	//MC4KEY-A4-97    (Hochziehen)
							AnzHand++;
							break;
					}
				}
				else
				{
					// Any other maker on F1 only knows the cards 252 and 254, which are counted
					// whoever the maker is.
					switch (TypCode)
					{
						case 252:	//co-detection card
							AnzAutomatik++;
							break;

						case 254:	//Groundfaultprotection card GFPC
							AnzGrenzwert++;
							break;
					}
				}
			}
			// Not an else-if, but the two panel types exclude each other, so a device is
			// classified at most once.
			if (BMZtyp == "F2") //F2
			{
				if (Hersteller == "Hochiki")
				{
					switch (TypCode)
					{
						//Hochiki F2
						case 2:			//Hochiki-Manual Call Point (Mouse)
						case 23:		//Isolator SCI RS232
							AnzHand++;
							break;

						case 15:		//Hochiki-Scanner JTY-OH-S
						case 16:		//Hochiki-Scanner JTY-OH-S-HC
						case 17:		//Hochiki-Scanner JTY-OH-N
						case 18:		//Hochiki-Scanner JTY-OH-T
						case 19:		//Hochiki-Scanner JQ(V)(CH)HD2-S
						case 27:		//Hochiki-Scanner JOP-1
							AnzAutomatik++;
							break;

						case 3:			//Hochiki SmartIn/Relay Plus Eingang
						case 4:			//Hochiki SmartIn/Relay Plus Relais
						case 5:			//Hochiki SmartIn/Relay Plus EinAus
						case 6:			//Hochiki SmartDCP Eingang
						case 7:			//Hochiki SmartDCP Relais
						case 12:		//Hochiki SmartDCP CF Eingang
						case 13:		//Hochiki SmartDCP CF Relais
						case 14:		//Hochiki SmartDCP CF EinAus
						case 25:		//WBE902 (F1 Knotentyp 122 in F2)
						case 26:		//JKH-OH-LR CF (F1 Knotentyp 125 in F2)
							AnzModule++;
							break;

						case 8:			//Hochiki-Beacon ESBE
							AnzSirenen++;
							break;

						case 9:			//WBE311
						case 10:		//Fireman's control panel
						case 11:		//Soft and Visual sounder (Audiblge and visual alarm)
						case 20:		//Hochiki-Sounder SCD-E
						case 21:		//Hochiki-Sounder SCD-ES
						case 22:		//Hochiki-Sounder SCD-ES2
						case 29:		//Hochiki Fireman's Control Pannel
							AnzSirenen++;
							break;
					}
				}
				else if (Hersteller == "Apollo")
				{
					switch (TypCode)
					{
						//Apollo F2
							//Interne Wandler
						case 84:	//MK1
						case 86:	//XP95 Melder
						case 87:	//428PHT
						case 91:	//MK2
						case 93:	//MultiSec
						case 94:	//XP95 Heat Detector
						case 96:	//XPR95
						case 97:	//MultiSecRT
						case 98:	//XP95CHFR1
						case 99:	//XP95CHFR2
						case 101:	//ADS-S2EX
						case 102:	//ADS-S2EXWisotherm
						case 103:	//ADS-S2EXWistat
						case 104:	//ADSMK2-S2EX
						case 106:	//ADSMK2-S2EXwithisotherm
						case 108:	//AMS-A4-00
						case 109:	//AMS-A4-11
						case 110:	//AMSTiso-A4
						case 111:	//AMSTistat-A4
							AnzAutomatik++;
							break;

						case 88:	//Manual Call Point LWA/N
						case 100:	//MCA-A4-11
						case 107:	//AMST-A4-11
							AnzHand++;
							break;

						case 82:	//Sounder SD237
						case 89:	//Sounder SD301
						case 105:	//Base SB3-DI-A4
							AnzSirenen++;
							break;

						case 83:	//IDR1 (ext. SM behind APA400)
						case 85:	//MCP-S1 (protocol without standard button associated)
						case 90:	//Sounder SD2B
						case 92:	//MCP-S2B-10/00
						case 95:	//MCP-S2F-10/00 
							AnzModule++;
							break;
					}
				}
				else
				{
					switch (TypCode)
					{
						case 252:	//co-detection card
							AnzAutomatik++;
							break;

						case 254:	//Groundfaultprotection card GFPC
							AnzGrenzwert++;
							break;
					}
				}
			}

			//Update Anzahl
			foreach (Meldertyp mt in Melder.Typen)
			{
				if (BMZtyp == "F1")
				{
					if (mt.Key == TypCode && mt.Hersteller == Hersteller)
						mt.Anz++;
				}
				else if (BMZtyp == "F2")
				{
					if (mt.KeyF2 == TypCode && mt.Hersteller == Hersteller)
						mt.Anz++;
				}
			}
		}

		/// <summary>
		/// Same as MelderAnzahlErmitteln but over Melder_Diag blocks, and without summing currents.
		/// typ picks the filter: 0 means all, 1 means group, 2 means segment, 3 means ring, each
		/// compared with filter. Any other typ counts nothing.
		/// </summary>
		public void MelderAnzahlErmitteln_Diag(int typ, int filter)
		{
			//Anzahl einzelner Typen
			foreach (Meldertyp mt in Melder.Typen)
				mt.Anz = 0;

			// The panel type is read from a fresh BMZ instance, not from the project passed to
			// Initialize.
			BMZ bmz = new BMZ();
			PrgBlock[] pbs = project.FilterBy(typeof(TELLERIO.SELVEVIK.SolF1.PrgBlocks.Melder_Diag));
			foreach (PrgBlock pb in pbs)
			{
				Melder_Diag m = (Melder_Diag)pb;
				if (typ == 0 || (typ == 1 && m.Gruppe == filter) || (typ == 2 && m.Segment == filter) || (typ == 3 && m.Ring == filter))
					typcode_auswerten(bmz.BMZtyp, m.TypObject.Hersteller, m.TypCode);
			}

			ArrayList Ts = new ArrayList();
			foreach (Meldertyp mt in Melder.Typen)
			{
				if (mt.Anz != 0)
				{
					Ts.Add(mt);
				}
			}
			// Only types with at least one device are listed.
			Meldertyp[] ausgabe = (Meldertyp[])Ts.ToArray(typeof(Meldertyp));

			MelderListe.Bind(new string[]{Sprache.tx[131], 
										  Sprache.tx[145], 
										  Sprache.tx[29]},
							 new string[]{"Name", "Typ", "Anz"}, ausgabe, SimpleList.ImageIndex.Melder);

			Summe = AnzAutomatik + AnzHand + AnzSirenen + AnzModule + AnzGrenzwert;
			MelderAnzahlEintragen();
		}

		/// <summary>
		/// Counts the Melder blocks that pass the filter (0 means all, 1 means group, 2 means
		/// segment, 3 means ring) and adds their currents to the running sums. Like the category
		/// counters, the current sums are only reset by Initialize. A second call adds everything
		/// again on top of the 350 base.
		/// </summary>
		public void MelderAnzahlErmitteln(int typ, int filter)
		{
			//Anzahl einzelner Typen
			foreach (Meldertyp mt in Melder.Typen)
				mt.Anz = 0;

			BMZ bmz = new BMZ();
			PrgBlock[] pbs = project.FilterBy(typeof(TELLERIO.SELVEVIK.SolF1.PrgBlocks.Melder));
			foreach (PrgBlock pb in pbs)
			{
				Melder m = (Melder)pb;
				if (typ == 0 || (typ == 1 && m.Gruppe == filter) || (typ == 2 && m.Segment == filter) || (typ == 3 && m.Ring == filter))
					typcode_auswerten(bmz.BMZtyp, m.TypObject.Hersteller, m.TypCode);
			}

			ArrayList Ts = new ArrayList();
			foreach (Meldertyp mt in Melder.Typen)
			{
				if (mt.Anz != 0)
				{
					Ts.Add(mt);

					// Currents are per device and summed in the same unit as the 350 base. The
					// properties divide by 1000.
					summe_i_ruhe += mt.Anz*mt.I_Ruhe;
					
					// Short-circuit isolator (F1 code 21, F2 code 5): alarm current counts at most
					// two devices. Example: 5 isolators at 4 give 2*4 = 8, not 20.
					if ((bmz.BMZtyp == "F1" && mt.Key == 21) || 
						(bmz.BMZtyp == "F2" && mt.KeyF2 == 5)) //SCI
					{
						if (mt.Anz >= 3)
							summe_i_alarm += 2*mt.I_Alarm;
						else
							summe_i_alarm += mt.Anz*mt.I_Alarm;
					}
					else
						summe_i_alarm += mt.Anz*mt.I_Alarm;

					summe_i_sleep += mt.Anz*mt.I_Sleep;
				}
			}
			Meldertyp[] ausgabe = (Meldertyp[])Ts.ToArray(typeof(Meldertyp));


			MelderListe.Bind(new string[]{Sprache.tx[131], 
											 Sprache.tx[145], 
											 Sprache.tx[29]},
							 new string[]{"Name", "Typ", "Anz"}, ausgabe, SimpleList.ImageIndex.Melder);

			Summe = AnzAutomatik + AnzHand + AnzSirenen + AnzModule + AnzGrenzwert;
			MelderAnzahlEintragen();
		}

		/// <summary>
		/// Rebuilds the category table on every call; the row order is fixed and matches text IDs
		/// 366 to 370. The width is set again because the grid is sized to fit the two columns of
		/// 290 and 40.
		/// </summary>
		private void MelderAnzahlEintragen()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add(new DataColumn("Typ", typeof(string)));
			dt.Columns.Add(new DataColumn("Anz", typeof(string)));

			dt.Rows.Add(new string[]{Sprache.tx[366], AnzAutomatik.ToString()});
			dt.Rows.Add(new string[]{Sprache.tx[367], AnzHand.ToString()});
			dt.Rows.Add(new string[]{Sprache.tx[368], AnzSirenen.ToString()});
			dt.Rows.Add(new string[]{Sprache.tx[369], AnzModule.ToString()});
			dt.Rows.Add(new string[]{Sprache.tx[370], AnzGrenzwert.ToString()});

			this.dgTypen.Width = 350;
			dgTypen.CaptionText = Sprache.tx[136] + "  :   " + Summe.ToString();
			dgTypen.DataSource = dt;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.MelderListe = new SimpleList();
			this.dgTypen = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.Typ = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Anz = new System.Windows.Forms.DataGridTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dgTypen)).BeginInit();
			this.SuspendLayout();
			// 
			// MelderListe
			// 
			this.MelderListe.AutoScroll = true;
			this.MelderListe.BackColor = System.Drawing.Color.White;
			this.MelderListe.DockPadding.Right = 20;
			this.MelderListe.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.MelderListe.Location = new System.Drawing.Point(8, 8);
			this.MelderListe.MultiSelect = false;
			this.MelderListe.Name = "MelderListe";
			this.MelderListe.Size = new System.Drawing.Size(672, 232);
			this.MelderListe.TabIndex = 24;
			// 
			// dgTypen
			// 
			this.dgTypen.CaptionText = "Melderanzahl";
			this.dgTypen.ColumnHeadersVisible = false;
			this.dgTypen.DataMember = "";
			this.dgTypen.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgTypen.Location = new System.Drawing.Point(8, 256);
			this.dgTypen.Name = "dgTypen";
			this.dgTypen.ParentRowsVisible = false;
			this.dgTypen.ReadOnly = true;
			this.dgTypen.RowHeadersVisible = false;
			this.dgTypen.Size = new System.Drawing.Size(350, 150);
			this.dgTypen.TabIndex = 27;
			this.dgTypen.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																								 this.dataGridTableStyle1});
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.ColumnHeadersVisible = false;
			this.dataGridTableStyle1.DataGrid = this.dgTypen;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.Typ,
																												  this.Anz});
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "";
			this.dataGridTableStyle1.RowHeadersVisible = false;
			// 
			// Typ
			// 
			this.Typ.Format = "";
			this.Typ.FormatInfo = null;
			this.Typ.HeaderText = "Typ";
			this.Typ.MappingName = "Typ";
			this.Typ.Width = 290;
			// 
			// Anz
			// 
			this.Anz.Format = "";
			this.Anz.FormatInfo = null;
			this.Anz.HeaderText = "Anzahl";
			this.Anz.MappingName = "Anz";
			this.Anz.Width = 40;
			// 
			// Melderstatistik
			// 
			this.Controls.Add(this.dgTypen);
			this.Controls.Add(this.MelderListe);
			this.Name = "Melderstatistik";
			this.Size = new System.Drawing.Size(744, 528);
			((System.ComponentModel.ISupportInitialize)(this.dgTypen)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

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

		#region Member
		Project project = null;
	
		int AnzAutomatik = 0;
		int AnzHand = 0;
		int AnzModule = 0;
		int AnzSirenen = 0;
		int AnzGrenzwert = 0;

		int Summe = 0;

		/// <summary>
		/// Starting value for the standby current, before any device is counted. Initialize
		/// restores it.
		/// </summary>
		float summe_i_ruhe = 350; //Stand-By Strom des Panel (inclusive 2. Hauptplatine und 2. Netzteilplatine)
		float summe_i_alarm = 0;
		float summe_i_sleep = 0;
		
		/// <summary>
		/// Per-device currents set by typcode_auswerten for Hochiki or Apollo. They stay 0 if no
		/// device of those makers has been evaluated.
		/// </summary>
		int strom_auto = 0;
		int strom_hand = 0;
		#endregion

		#region Properties
		/// <summary>
		/// Converts the summed currents by dividing by 1000. Example: 350 base plus 10 devices at
		/// 0.5 gives 355, which reads as 0.355.
		/// </summary>
		public float I_Ruhe
		{
			get{return summe_i_ruhe/1000;}
		}
		public float I_Alarm
		{
			get{return summe_i_alarm/1000;}
		}
		public float I_Sleep
		{
			get{return summe_i_sleep/1000;}
		}
		/// <summary>
		/// Not divided like I_Ruhe. It is only the category count times the per-device constant,
		/// e.g. 20 automatic Hochiki detectors give 20*9 = 180.
		/// </summary>
		public int Strom_Auto
		{
			get{return AnzAutomatik*strom_auto;}
		}
		public int Strom_Hand
		{
			get{return AnzHand*strom_hand;}
		}
		#endregion

		/// <summary>
		/// Must be called before counting. It binds the project and zeroes all counters and sums
		/// back to the 350 base. The per-type Anz values are reset by the counting methods instead.
		/// </summary>
		public void Initialize(Project p)
		{
			//Anzahl der einzelnen Typen
			project = p;

			summe_i_ruhe = 350;
			summe_i_alarm = 0;
			summe_i_sleep = 0;

			AnzAutomatik = 0;
			AnzHand = 0;
			AnzModule = 0;
			AnzSirenen = 0;
			AnzGrenzwert = 0;

			Summe = 0;
		}
	}
}
