using System;
using System.Linq;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.Rs232;
using TELLERIO.SELVEVIK.SolF1;
using TELLERIO.SELVEVIK.SolF1.Controls.Blocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using Xunit;

namespace SolF1.Tests
{
	public class DiagnoseTests : IDisposable
	{
		// Wie im Hauptfenster steht die Anzeige in einem sichtbaren Fenster (Listenauswahl braucht Handles).
		Form fenster = new Form();
		public DiagnoseTests() { Umgebung.Start(); fenster.Show(); }
		public void Dispose() { fenster.Dispose(); }

		// Klein, weil die serielle Übertragung zeichenweise läuft: zwei Melder und ein Eingang.
		const string Projekt = "[BMZ]\r\nKulo1=\r\nKulo2=\r\n[R 01 A 001]\r\nT=Flur\r\nG=0001\r\nM=001\r\nD=137\r\n"
			+ "[R 01 A 002]\r\nT=Lager\r\nG=0001\r\nM=002\r\nD=137\r\n[EIN 001]\r\nP=000\r\nV=000\r\nS=003\r\nT=\r\n[ENDE]";

		// Modus > Diagnose: Standarddiagnose, dann der Gerätebaum im Diagnosemodus.
		static Project Diagnose(string typ, int nr, out Hardware h, Rs232 port, string usb = "")
		{
			new BMZ().BMZtyp = typ;
			Project p = new Project();
			p.PDM = 1;
			Assert.True(p.CreateDefault(nr));
			h = new Hardware();
			h.Traverse(p, port, p.PDM, usb);
			return p;
		}

		// Die Anzeige am Knoten mit dem Text, wie nach einem Klick darauf.
		T Anzeige<T>(Hardware h, Project p, string text) where T : BlockEdit
		{
			return Umgebung.Editor<T>(Umgebung.Feld<TreeView>(h, "tvDevice"), text, p, fenster);
		}

		// Das Fortschrittsfenster läuft von selbst zu Ende; jede Meldung wäre ein Fehler.
		static DialogResult? Fortschritt(Form f) { return f is ProgressForm ? (DialogResult?)null : DialogResult.OK; }

		[Fact]
		public void Empfangen_fuellt_Melderanzeige_mit_Zustand_und_Verschmutzung_der_Zentrale()
		{
			Zentrale.Usb = false;
			Zentrale.Typ = "F1";
			Zentrale.Projekt = Projekt;
			Zentrale.Alarm(1, 1);
			Zentrale.Verschmutzen(1, 2, 50);
			Rs232 port = Umgebung.Schnittstelle(new Rs232(), Zentrale.PortName);
			Hardware h;
			Project p = Diagnose("F1", 1, out h, port);
			Assert.Empty(Umgebung.Dialoge(() => Assert.True(p.FromDevice(port)), Fortschritt));
			h.Traverse(p, port, p.PDM, "");

			MelderDiagAnz m = Anzeige<MelderDiagAnz>(h, p, Sprache.tx[59] + "1");
			ListView lv = Umgebung.Feld<ListView>(Umgebung.Feld<SimpleList>(m, "melderListe"), "lvItems");
			// Spalten: Segment, Adresse, Gruppe, Melder, Text, Typ, Status, Verschmutzung
			Assert.Equal(new[] { "Flur", Sprache.tx[124], "0 %", "Lager", Sprache.tx[446], "50 %" }, new[] {
				lv.Items[0].SubItems[4].Text, lv.Items[0].SubItems[6].Text, lv.Items[0].SubItems[7].Text,
				lv.Items[1].SubItems[4].Text, lv.Items[1].SubItems[6].Text, lv.Items[1].SubItems[7].Text });

			lv.Items[0].Selected = false;
			lv.Items[1].Selected = true;
			string werte = null;
			Umgebung.Dialoge(() => Umgebung.Klick(m, "bnVerschm_Click", null, EventArgs.Empty), f =>
			{
				werte = Umgebung.Feld<Label>(f, "lbAktZPWert").Text + "/" + Umgebung.Feld<Label>(f, "lbAktFPWert").Text;
				return DialogResult.OK;
			});
			Assert.Equal("77/211", werte);
		}

		[Fact]
		public void Alarmzaehler_ruecksetzen_und_Melderbeobachtung_erreichen_die_Zentrale()
		{
			Zentrale.Usb = false;
			Zentrale.Typ = "F2";
			Zentrale.Alarm(1, 1);
			Rs232 port = Umgebung.Schnittstelle(new Rs232(), Zentrale.PortName);
			Hardware h;
			Project p = Diagnose("F2", 2, out h, port);

			Assert.Empty(Umgebung.Dialoge(() => Umgebung.Klick(Anzeige<BMZDiagAnz>(h, p, Sprache.tx[101]), "bnResAlz_Click", null, EventArgs.Empty), Fortschritt));
			MelderDiagAnz m = Anzeige<MelderDiagAnz>(h, p, Sprache.tx[59] + "1");
			Assert.Empty(Umgebung.Dialoge(() => Umgebung.Klick(m, "bnWatch_Click", Umgebung.Feld<Button>(m, "bnWatchOn"), EventArgs.Empty), Fortschritt));

			// Der Ereignisspeicher der Zentrale, neueste zuerst: ein neuer Alarm zählt wieder ab 0
			// und ist ein Testalarm, solange die Melder beobachtet werden.
			Zentrale.Alarm(1, 1);
			Ereignis[] e = Umgebung.Holen(Anzeige<EreignisEdit>(h, p, Sprache.tx[163]), Fortschritt);
			Assert.Equal(new[] { "Testalarm|Melder 01 A 001|Alarmzähler 1", "Bedienung|Melderwatch ein|Alle Melder",
				"Bedienung|Alarmzähler rückgesetzt|Stand vorher 1" }, e.Take(3).Select(x => x.Typ + "|" + x.EreignisInfo + "|" + x.Info));
		}

		[Fact]
		public void Ohne_seriellen_Port_melden_Beobachtung_und_Ruecksetzen_die_fehlende_Schnittstelle()
		{
			Zentrale.Typ = "F2";
			Zentrale.Usb = true;
			Umgebung.Schnittstelle(new Rs232(), Zentrale.PortName);
			Hardware h;
			// mit USB-Gerät geben die Bäume keinen seriellen Port weiter; die Beobachtung geht nur seriell
			Project p = Diagnose("F2", 2, out h, null, new TELLERIO.SELVEVIK.SolF1.USB.USB_Device_Name().USB_Name);
			MelderDiagAnz m = Anzeige<MelderDiagAnz>(h, p, Sprache.tx[59] + "1");
			Assert.Equal(new[] { Sprache.tx[27] }, Umgebung.Dialoge(() => Umgebung.Klick(m, "bnWatch_Click", Umgebung.Feld<Button>(m, "bnWatchOn"), EventArgs.Empty), f => DialogResult.OK));
			// das USB-Gerät ist fort
			Zentrale.Usb = false;
			Assert.Equal(new[] { Sprache.tx[27] }, Umgebung.Dialoge(() => Umgebung.Klick(Anzeige<BMZDiagAnz>(h, p, Sprache.tx[101]), "bnResAlz_Click", null, EventArgs.Empty), f => DialogResult.OK));
			// Der Ereignisspeicher, wieder per USB geholt: die Zentrale hat nichts davon erhalten.
			Zentrale.Usb = true;
			Ereignis[] e = Umgebung.Holen(Anzeige<EreignisEdit>(h, p, Sprache.tx[163]), Fortschritt);
			Zentrale.Usb = false;
			Assert.Equal(new[] { "Zentrale eingeschaltet" }, e.Select(x => x.EreignisInfo));
		}

		[Fact]
		public void Diagnoseblocke_liefern_die_Werte_der_Anzeigen()
		{
			new BMZ().BMZtyp = "F1";
			PrgBlock[] b = new Parser().Parse("[BG 02]\r\nD=2\r\nZ=8\r\nM1=3\r\nM2=1\r\n[R 03 A 017]\r\nP=136\r\nZ=32769\r\nZP=77\r\nFP=211\r\n"
				+ "[R 04 A 002]\r\nP=5\r\nZ=32768\r\nAW=38\r\n[EIN 002]\r\nS=2000\r\n[485 003]\r\nD=81\r\nZS=144\r\n[ENDE]", 1);

			Baugruppe_Diag bg = (Baugruppe_Diag)b[0];
			Assert.Equal(new[] { 2, 2, 8, 3, 1 }, new[] { bg.Nr, bg.KTYP, bg.ZST, bg.MZ1, bg.MZ2 });

			// Meldertyp zuerst: erst er bestimmt Hersteller und Verschmutzung.
			Melder_Diag h = (Melder_Diag)b[1], a = (Melder_Diag)b[2];
			Assert.Equal(new[] { Sprache.tx[612], "Hochiki", "50 %", Sprache.tx[124], "3/17/2" },
				new[] { h.Meldertyp, h.Hersteller, h.Verschmutzung, h.Status, h.Segment + "/" + h.Adresse + "/" + h.Ring });
			Assert.Equal(new[] { "Apollo", "46 %", Sprache.tx[446], "2" }, new[] { a.Meldertyp != null ? a.Hersteller : "", a.Verschmutzung, a.Status, a.Ring.ToString() });

			// Eingangsspannung aus dem Messwert, je Zentralentyp umgerechnet
			Eingang_Diag e = (Eingang_Diag)b[3];
			Assert.Equal(9.8.ToString("0.00") + " V", e.Spannung);
			new BMZ().BMZtyp = "F2";
			Assert.Equal(10.3.ToString("0.00") + " V", e.Spannung);

			// Feuerwehrgerät: Alarm auf Kanal B allein
			FAT_Diag f = (FAT_Diag)b[4];
			Assert.Equal(new[] { Sprache.tx[124], "     B", Sprache.tx[468] }, new[] { f.FAT_Status, f.Kanal, f.DevTyp });

			// F2: Nullpunkt unter dem Nennwert
			Melder_Diag f2 = (Melder_Diag)new Parser().Parse("[R 01 A 001]\r\nP=27\r\nZ=32768\r\nZP=40\r\nFP=190\r\n[ENDE]", 1)[0];
			Assert.Equal(new[] { "Hochiki", "65 %" }, new[] { f2.Meldertyp != null ? f2.Hersteller : "", f2.Verschmutzung });
		}

		[Fact]
		public void Baugruppe_und_Melder_wie_empfangen()
		{
			Hardware h;
			Rs232 port = new Rs232();
			Project p = Diagnose("F1", 1, out h, port);
			// Systemstatus Fehler 1, Schirmstatus Bit 4 (Kurzschluss-); ein Melder, dessen Typ die Tabelle nicht kennt
			p.Original = "[BMZ]\r\nSW=S040A11.00\r\n[BG 01]\r\nD=2\r\nZ=0\r\nS=1\r\nZS=16\r\nM1=1\r\nM2=0\r\n[R 01 A 001]\r\nP=10\r\nZ=32768\r\n[ENDE]";
			Assert.True(p.Parse());
			h.Traverse(p, port, p.PDM, "");
			BaugruppeDiagAnz b = Anzeige<BaugruppeDiagAnz>(h, p, Sprache.tx[166] + "1");
			Assert.Equal(new[] { false, false, false, true, false }, new[] { 1, 2, 3, 4, 5 }.Select(i => Umgebung.Feld<Label>(b, "lab_Status_Schirm_Anz" + i).Enabled));
			MelderDiagAnz m = Anzeige<MelderDiagAnz>(h, p, Sprache.tx[59] + "1");
			Assert.Equal(1, Umgebung.Feld<SimpleList>(m, "melderListe").Count);
		}
	}
}
