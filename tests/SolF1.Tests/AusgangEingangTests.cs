/*
 * Drives the output, input, special-key, control and group-LED editors of a new project through
 * their private handlers and named fields, then checks the text the project saves, plus the text
 * round trip of a control block and the key filtering of NumEdit. Editors are opened from the
 * device tree by node text and placed in this class's visible window. Saved text is checked by
 * substrings, so the order of the other blocks in the file does not matter. Sprache.tx is shared
 * between tests, so an entry changed here is put back in a finally block.
 */
using System;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1;
using TELLERIO.SELVEVIK.SolF1.Controls.Blocks;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using Xunit;

namespace SolF1.Tests
{
	public class AusgangEingangTests : IDisposable
	{
		// Wie im Hauptfenster steht der Editor in einem sichtbaren Fenster (Listenauswahl braucht Handles).
		Form fenster = new Form();
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own window, shown
		/// after Umgebung.Start.
		/// </summary>
		public AusgangEingangTests() { Umgebung.Start(); fenster.Show(); }
		public void Dispose() { fenster.Dispose(); }


		// Steuerung: "Neu", Anzahl n im Dialog, OK.
		static void NeueSteuerung(SteuerungEdit s, int n) { Umgebung.Hinzufuegen(s, "tbAddDel_NewClicked", n); }

		/// <summary>
		/// Each of the three editors adds one control from its own tab 1. The control entries [Al
		/// 0001] to [Al 0003] follow editor order, and their N is the 1-based number of the chosen
		/// item: output index 2 gives N=003, input index 5 gives N=006 and key index 1 gives N=002.
		/// D differs by source: 01 output, 06 input, 08 key.
		/// </summary>
		[Fact]
		public void Ausgang_Eingang_Sondertaste_je_mit_Steuerung()
		{
			Project p = Umgebung.Neu();
			TreeView baum = Umgebung.Geraetebaum(p);
			AusgangEdit a = Umgebung.Editor<AusgangEdit>(baum, Sprache.tx[81], p, fenster);
			// List index 2 is output number 3, hence the section [Ausg 003].
			Umgebung.Waehle(a, "ausgangListe", 2);
			Umgebung.Feld<TextBox>(a, "txtAusg").Text = "Sirene";
			// A delay of 12 is saved with three digits as V=012.
			Umgebung.Feld<NumEdit>(a, "neVerz").Value = 12;
			Umgebung.Feld<TabControl>(a, "tcAusgang").SelectedIndex = 1;
			NeueSteuerung(Umgebung.Feld<SteuerungEdit>(a, "strgAusg"), 1);

			EingangEdit e = Umgebung.Editor<EingangEdit>(baum, Sprache.tx[80], p, fenster);
			// Index 5 gives [Ein 006], and debounce 5 is saved as V=005.
			Umgebung.Waehle(e, "eingangListe", 5);
			Umgebung.Feld<TextBox>(e, "txtEing").Text = "Tuer";
			Umgebung.Feld<NumEdit>(e, "neEntprell").Value = 5;
			Umgebung.Feld<TabControl>(e, "tcEingang").SelectedIndex = 1;
			NeueSteuerung(Umgebung.Feld<SteuerungEdit>(e, "strgEing"), 1);

			SondertasteEdit t = Umgebung.Editor<SondertasteEdit>(baum, Sprache.tx[151], p, fenster);
			Umgebung.Waehle(t, "tastenListe", 1);
			// The installer option is the only key setting made; P=002 in [St 02] and K=128 in its
			// control entry are the expected results.
			Umgebung.Feld<RadioButton>(t, "rb_Errichter").Checked = true;
			Umgebung.Feld<TabControl>(t, "tcTasten").SelectedIndex = 1;
			NeueSteuerung(Umgebung.Feld<SteuerungEdit>(t, "strgTaste"), 1);

			string s = Umgebung.Gespeichert(p);
			Assert.Contains("[Ausg 003]\r\nT=Sirene\r\nS=000\r\nA=000\r\nV=012\r\n", s);
			Assert.Contains("[Ein 006]\r\nP=002\r\nV=005\r\nS=000\r\nT=Tuer\r\n", s);
			Assert.Contains("[St 02]\r\nP=002\r\n", s);
			// Je eine Steuerung mit Typ und Nummer des Ausgangs, Eingangs und der Taste.
			Assert.Contains("[Al 0001]\r\nBMZ=001\r\nD=01\r\nR=00\r\nA=000\r\nN=003\r\n", s);
			Assert.Contains("[Al 0002]\r\nBMZ=001\r\nD=06\r\nR=00\r\nA=000\r\nN=006\r\n", s);
			Assert.Contains("[Al 0003]\r\nBMZ=001\r\nD=08\r\nR=00\r\nA=000\r\nN=002\r\nK=128\r\n", s);
		}

		[Fact]
		public void Steuermatrix_und_GruppenLEDs()
		{
			Project p = Umgebung.Neu();
			TreeView baum = Umgebung.Geraetebaum(p);
			SteuerungEdit s = Umgebung.Editor<SteuerungEdit>(baum, Sprache.tx[47], p, fenster);
			// Three controls are added, the third (index 2) gets group 7, and then the second
			// (index 1) is deleted. The old third control is saved as [Al 0002] with G1=0007, and
			// no [Al 0003] is left.
			NeueSteuerung(s, 3);
			Umgebung.Waehle(s, "strgListe", 2);
			Umgebung.Feld<NumEdit>(s, "neVonGrp").Value = 7;
			Umgebung.Waehle(s, "strgListe", 1);
			Umgebung.Klick(s, "tbAddDel_DelClicked");

			GruppenLEDEdit g = Umgebung.Editor<GruppenLEDEdit>(baum, Sprache.tx[407], p, fenster);
			// Two LEDs are selected at indexes 4 and 5, so the sections are [LED 005] and [LED
			// 006]. The group value 20 goes to the first and 21 to the next, counting up from the
			// start value.
			Umgebung.Waehle(g, "LedListe", 4, 5);
			Umgebung.Feld<NumEdit>(g, "numEdit1").Value = 2;
			Umgebung.Feld<NumEdit>(g, "numEdit2").Value = 20;

			string t = Umgebung.Gespeichert(p);
			// Nr. 2 gelöscht, Nr. 3 rückt nach.
			Assert.Contains("[Al 0002]\r\nBMZ=001\r\nD=00\r\nR=00\r\nA=000\r\nN=000\r\nK=000\r\nF=00\r\nV=0\r\nG1=0007\r\n", t);
			Assert.DoesNotContain("[Al 0003]", t);
			Assert.Contains("[LED 005]\r\nN=002\r\nG1=0020\r\n", t);
			Assert.Contains("[LED 006]\r\nN=002\r\nG1=0021\r\n", t);
		}

		[Fact]
		public void Eingang_Parameterbits_Drahtbruch_und_Stoerungsweiterleitung_schliessen_sich_aus()
		{
			Project p = Umgebung.Neu();
			EingangEdit e = Umgebung.Editor<EingangEdit>(Umgebung.Geraetebaum(p), Sprache.tx[80], p, fenster);
			Umgebung.Waehle(e, "eingangListe", 1);
			// The block is read straight from the project, so Parameter shows the bits each
			// checkbox or radio button writes at once.
			Eingang g = (Eingang)p.FilterBy(typeof(Eingang))[1];
			Umgebung.Feld<CheckBox>(e, "cB_Stw").Checked = true;
			int stw = g.Parameter;
			Umgebung.Feld<CheckBox>(e, "cB_Drahtbruch").Checked = true;
			int draht = g.Parameter;
			Umgebung.Feld<RadioButton>(e, "rb_taster").Checked = true;
			Assert.Equal(new int[] { Eingang.PARAM_SCHALTER | Eingang.PARAM_STW,
				Eingang.PARAM_SCHALTER | Eingang.PARAM_ANALOGTEST, Eingang.PARAM_TASTER | Eingang.PARAM_ANALOGTEST },
				new int[] { stw, draht, g.Parameter });
		}

		[Fact]
		public void Steuerungstab_nur_fuer_Eingaenge_und_Ausgaenge_ohne_feste_Funktion()
		{
			Project p = Umgebung.Neu();
			TreeView baum = Umgebung.Geraetebaum(p);
			// Eingangslinie 10 gewählt, während der Steuerungstab offen ist: zurück im Eingangstab
			// hat sie keine Schaltfunktion.
			EingangEdit e = Umgebung.Editor<EingangEdit>(baum, Sprache.tx[80], p, fenster);
			TabControl te = Umgebung.Feld<TabControl>(e, "tcEingang");
			Umgebung.Waehle(e, "eingangListe", 0);
			te.SelectedIndex = 1;
			Umgebung.Waehle(e, "eingangListe", 9);
			te.SelectedIndex = 0;
			Assert.False(Umgebung.Feld<ComboBox>(e, "cbxSchalt").Enabled);

			// Ausgang 1 mit Auslösefunktion 128 in einer anderen Sprache: kein Steuerungstab.
			string de = Sprache.tx[95];
			// The control-tab check must not depend on the German text of tx[95], and finally
			// restores it because Sprache.tx is shared by all tests.
			Sprache.tx[95] = "Output";
			try
			{
				AusgangEdit a = Umgebung.Editor<AusgangEdit>(baum, Sprache.tx[81], p, fenster);
				Umgebung.Waehle(a, "ausgangListe", 0);
				Umgebung.Feld<ComboBox>(a, "cbxAusl").SelectedIndex = 8;
				TabControl ta = Umgebung.Feld<TabControl>(a, "tcAusgang");
				ta.SelectedIndex = 1;
				// The tab switch is undone: SelectedIndex reads 0 again.
				Assert.Equal(0, ta.SelectedIndex);
			}
			finally { Sprache.tx[95] = de; }
		}

		[Fact]
		public void Steuerung_Text_hin_und_zurueck()
		{
			new BMZ().BMZtyp = "F1";
			// Constructor arguments 12 and 4 give [Al 0012] and D=04. Segment 2 gives R=02,
			// Adresse 17 gives A=017, EANummer 2 gives N=002, Ausgangstyp 4 gives F=04 and
			// Operator 1 gives V=1. Each field keeps its fixed key order and width.
			AuslEreig a = new AuslEreig(12, 4);
			a.BMZ = 3; a.Segment = 2; a.Adresse = 17; a.EANummer = 2; a.Kennung = 130; a.Ausgangstyp = 4;
			a.Operator = 1; a.Gruppe1 = 5; a.Melder1 = 6; a.Gruppe2 = 7; a.Melder2 = 8; a.Ausg1 = 1; a.Ausg2 = 2;
			string t = a.ToString("");
			Assert.Equal("[Al 0012]\r\nBMZ=003\r\nD=04\r\nR=02\r\nA=017\r\nN=002\r\nK=130\r\nF=04\r\nV=1\r\n"
				+ "G1=0005\r\nM1=006\r\nG2=0007\r\nM2=008\r\nA1=1\r\nA2=2\r\n", t);
			// An empty block read with FromString must write the same text again, so every key
			// that is written is also read back.
			Assert.Equal(t, new AuslEreig().FromString(t).ToString(""));
		}

		[Fact]
		public void Steuerung_Neu_nach_Auswahl_schiebt_die_folgenden_Nummern()
		{
			Project p = Umgebung.Neu();
			SteuerungEdit s = Umgebung.Editor<SteuerungEdit>(Umgebung.Geraetebaum(p), Sprache.tx[47], p, fenster);
			NeueSteuerung(s, 3);
			// All three new controls carry group 5, as the result shows. Two more are then added
			// with index 0 selected: they become numbers 2 and 3 with group 0, and the old numbers
			// 2 and 3 move to 4 and 5.
			Umgebung.Feld<NumEdit>(s, "neVonGrp").Value = 5;
			Umgebung.Waehle(s, "strgListe", 0);
			NeueSteuerung(s, 2);
			string r = "";
			foreach (AuslEreig a in p.FilterBy(typeof(AuslEreig))) r += a.Nummer + ":" + a.Gruppe1 + " ";
			Assert.Equal("1:5 2:0 3:0 4:5 5:5 ", r);
		}

		[Fact]
		public void NumEdit_schluckt_Buchstaben_und_Ziffern_ueber_die_Laenge()
		{
			NumEdit n = new NumEdit();
			n.Maximum = 250;
			n.Value = 250;
			// The maximum 250 is already shown with three digits, so the digit '5' is swallowed
			// like the letter 'x'. The two key presses show exactly one dialog, which is answered
			// with OK.
			KeyPressEventArgs x = new KeyPressEventArgs('x'), voll = new KeyPressEventArgs('5');
			var t = Umgebung.Dialoge(() =>
			{
				Umgebung.Klick(n, "edit_KeyPress", null, x);
				Umgebung.Klick(n, "edit_KeyPress", null, voll);
			}, f => DialogResult.OK);
			Assert.Single(t);
			Assert.True(x.Handled);
			Assert.True(voll.Handled);
		}
	}
}
