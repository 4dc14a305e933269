/*
 * Checks that edits made in the block editors reach the saved project text, and checks the parsing
 * and formatting of time programs, parameters and computed holidays. Each editor test builds a
 * default project, opens an editor from the device-tree node whose text is a Sprache.tx entry, and
 * hosts it in the shown form. It then changes controls and searches Umgebung.Gespeichert output.
 * The type and software version set on a BMZ instance are read by later Parser, Parameter and
 * project calls, so each test sets them first.
 */
using System;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1;
using TELLERIO.SELVEVIK.SolF1.Controls.Blocks;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using Xunit;

namespace SolF1.Tests
{
	public class ZeitBmzTests : IDisposable
	{
		// Der Editor sitzt wie im Hauptfenster in einem sichtbaren Fenster (Listenauswahl braucht Handles).
		Form fenster = new Form();

		public ZeitBmzTests() { Umgebung.Start(); fenster.Show(); }

		public void Dispose() { fenster.Dispose(); }


		/// <summary>
		/// Finds the first radio button directly inside c whose boxed Tag equals tag, or returns
		/// null; nested containers are not searched.
		/// </summary>
		static RadioButton Knopf(Control c, int tag)
		{
			foreach (Control r in c.Controls)
				if (r is RadioButton && r.Tag.Equals(tag)) return (RadioButton)r;
			return null;
		}

		[Fact]
		public void Feiertage_Zeitprogramm_UART_im_gespeicherten_Projekt()
		{
			Project p = Umgebung.Neu("F1", 1);
			TreeView baum = Umgebung.Geraetebaum(p);
			FeiertagEdit fe = Umgebung.Editor<FeiertagEdit>(baum, Sprache.tx[77], p, fenster);
			Umgebung.Feld<Button>(fe, "bnAutoFill").PerformClick();
			// Slot 13 is the first one after the 13 days AutoFill writes, so 15.08 follows 31.12
			// in the saved list.
			Umgebung.Feld<TextBox[]>(fe, "tbTage")[13].Text = "15.08";

			ZeitprogrammEdit ze = Umgebung.Editor<ZeitprogrammEdit>(baum, Sprache.tx[76], p, fenster);
			// Rows are zero-based while sections count from 1: row 1 is saved as [Zp 02] and the
			// untouched row 0 as [Zp 01].
			Umgebung.Waehle(ze, "zeitPrgListe", 1);
			ZPTag mo = Umgebung.Feld<ZPTag>(ze, "zpMo");
			mo.Zeit1 = new DateTime(2004, 11, 1, 6, 30, 0);
			mo.EA1 = true;

			UARTEdit ue = Umgebung.Editor<UARTEdit>(baum, Sprache.tx[170], p, fenster);
			Umgebung.Waehle(ue, "uartListe", 1);
			// Protocol tag 1 is saved as P=001 and baud-rate tag 2 as BD=2 in section [UART 2].
			Knopf(Umgebung.Feld<GroupBox>(ue, "gbProtocol"), 1).Checked = true;
			Knopf(Umgebung.Feld<GroupBox>(ue, "gbBaudrate"), 2).Checked = true;

			string s = Umgebung.Gespeichert(p);
			Assert.Contains("[Ft]\r\n01.01\r\n06.01\r\n", s);
			Assert.Contains("31.12\r\n15.08\r\n00.00\r\n", s);
			Assert.Contains("[Zp 02]\r\nMo\r\n06:30,e\r\n00:00,a\r\n", s);
			Assert.Contains("[Zp 01]\r\nMo\r\n00:00,a\r\n", s);
			Assert.Contains("[UART 2]\r\nP=001\r\nBD=2\r\n", s);

			// Clearing is checked through p.ToString(), without saving again.
			Umgebung.Feld<Button>(fe, "bnClear").PerformClick();
			Assert.Contains("[Ft]\r\n00.00\r\n00.00\r\n", p.ToString());
		}

		[Fact]
		public void Zentrale_LEDTableau_Adapter_im_gespeicherten_Projekt()
		{
			Project p = Umgebung.Neu("F1", 1);
			TreeView baum = Umgebung.Geraetebaum(p);
			BMZEdit be = Umgebung.Editor<BMZEdit>(baum, Sprache.tx[101], p, fenster);
			Umgebung.Feld<TextBox>(be, "txtKulo1").Text = "Musterhaus";
			// Row 8 edits parameter 09, so 09=012 appears while 08 keeps 000; the NumEdit is the
			// first child of the panel's first control.
			Umgebung.Waehle(be, "paramList", 8);
			((NumEdit)Umgebung.Feld<Panel>(be, "paramPanel").Controls[0].Controls[0]).Value = 12;
			string s = Umgebung.Gespeichert(p);
			Assert.StartsWith("[BMZ]\r\nKulo1=Musterhaus\r\nKulo2=\r\n[UART 1]", s);
			Assert.Contains("\r\n08=000\r\n09=012\r\n", s);

			p = Umgebung.Neu("LED", 3);
			baum = Umgebung.Geraetebaum(p);
			LedTabEdit le = Umgebung.Editor<LedTabEdit>(baum, Sprache.tx[412], p, fenster);
			Umgebung.Waehle(le, "paramList", 3);
			Knopf(Umgebung.Feld<Panel>(le, "paramPanel").Controls[0], 1).Checked = true;
			LedAdapterEdit ae = Umgebung.Editor<LedAdapterEdit>(baum, Sprache.tx[508] + " 1", p, fenster);
			Umgebung.Waehle(ae, "ledListe", 2);
			Umgebung.Feld<RadioButton>(ae, "rbLEDfrei").PerformClick();
			Umgebung.Feld<TabControl>(ae, "tcLEDadapt").SelectedIndex = 1;
			SteuerungEdit se = Umgebung.Feld<SteuerungEdit>(ae, "strgLED");
			// Answering the add dialog with OK and unchanged defaults yields the [Al 0001] entry
			// checked below.
			Umgebung.Dialoge(() => Umgebung.Klick(se, "tbAddDel_NewClicked"), f => DialogResult.OK);
			s = Umgebung.Gespeichert(p);
			Assert.StartsWith("[LEDTAB]\r\n[UART 1]\r\nP=002\r\nBD=1\r\n[Para]\r\n01=030\r\n02=020\r\n03=001\r\n04=001\r\n05=000\r\n", s);
			Assert.Contains("[Al 0001]\r\nBMZ=001\r\nD=09\r\nA=001\r\nN=003\r\n", s);
			Assert.EndsWith("[ENDE]\r\n[S155A00.10]", s);
		}

		[Fact]
		public void Feiertage_berechnet_fuer_dieses_Jahr()
		{
			// Ostersonntag nach Meeus/Jones/Butcher, unabhängig von der Gaußschen Formel im Programm.
			int y = DateTime.Now.Year, a = y % 19, b = y / 100, c = y % 100, d = b / 4, e = b % 4;
			int g = (8 * b + 13) / 25, h = (19 * a + b - d - g + 15) % 30, l = (32 + 2 * e + 2 * (c / 4) - h - c % 4) % 7;
			int m = (a + 11 * h + 22 * l) / 451, n = h + l - 7 * m + 114;
			DateTime os = new DateTime(y, n / 31, n % 31 + 1);
			Feiertag ft = new Feiertag();
			// Slot 31 is filled first, and the loop still expects 00.00 there, so AutoFill must
			// clear every slot past its 13 days.
			ft.Feiertage[31].FromInt(29, 2);
			ft.AutoFill();
			// Offsets from Easter Sunday: -2 Good Friday, +1 Easter Monday, +39 Ascension, +50
			// Whit Monday, +60 Corpus Christi.
			string[] soll = { "01.01", "06.01", T(os, -2), T(os, 1), "01.05", T(os, 39), T(os, 50), T(os, 60), "03.10", "24.12", "25.12", "26.12", "31.12" };
			TagMonat[] ist = ft.Feiertage;
			for (int i = 0; i < 32; i++)
				Assert.Equal(i < soll.Length ? soll[i] : "00.00", ist[i].ToString());
		}

		static string T(DateTime d, int tage) { return new TagMonat(d.AddDays(tage)).ToString(); }

		[Fact]
		public void Zeitprogramm_und_Schaltzeiten_hin_und_zurueck()
		{
			new BMZ().BMZtyp = "F1";
			// Per the assert, 6:5 is padded to 06:05, 24:00 becomes 00:00,a, the unknown flag x
			// becomes a, and 08:00 is not among Sunday's times.
			PrgBlock[] b = new Parser().Parse("[ZP 03]\nSo\n6:5,E\n24:00,e\n7:30,x\nx\n08:00,e\n[ENDE]", 0);
			Zeitprogramm zp = (Zeitprogramm)b[0];
			Assert.Equal("06:05,e|00:00,a|07:30,a|00:00,a", string.Join("|", Array.ConvertAll(zp.Sonntag.zeiten, z => z.ToString())));
			Assert.StartsWith("[Zp 03]\r\nMo\r\n00:00,a\r\n", zp.ToString(""));
		}

		[Fact]
		public void Parameter_aus_und_in_Text_je_Zentralentyp()
		{
			BMZ bmz = new BMZ();
			bmz.BMZtyp = "F1";
			bmz.SW = "S040A11.00";
			Parameter pa = (Parameter)new Parameter().FromString("[PARA]\n09=012\n17=3\n99=5\nxx=1\n[ENDE]");
			string s = pa.ToString("");
			Assert.StartsWith("[Para]\r\n01=000\r\n", s);
			Assert.Contains("\r\n09=012\r\n10=000\r\n", s);
			Assert.Contains("\r\n17=003\r\n18=000\r\n19=000\r\n20=000\r\n", s);
			bmz.BMZtyp = "F2";
			bmz.SW = "S031A00.44";
			// Only the software version changes between these two counts: A00.44 gives 16
			// parameter types and A01.00 gives 20.
			Assert.Equal(16, new Parameter().Typen.Length);
			bmz.SW = "S031A01.00";
			Assert.Equal(20, new Parameter().Typen.Length);
		}
	}
}
