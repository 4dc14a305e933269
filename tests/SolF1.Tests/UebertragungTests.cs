using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using TELLERIO.SELVEVIK.Rs232;
using TELLERIO.SELVEVIK.SolF1;
using TELLERIO.SELVEVIK.SolF1.Controls.Blocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;
using TELLERIO.SELVEVIK.SolF1.Menu;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using Xunit;

namespace SolF1.Tests
{
	/// <summary>
	/// Empfangen, Senden und Ereignisspeicher über ProgressForm, UsbBMZ und EreignisEdit,
	/// seriell (Schnittstelle "ZENTRALE") und per USB, gegen die Zentrale in stubs/.
	/// </summary>
	public class UebertragungTests : IDisposable
	{
		public UebertragungTests()
		{
			Umgebung.Start();
			Application.CommonAppDataRegistry.SetValue("ComPort", Zentrale.PortName);
			Zentrale.Passwort = "";
		}

		public void Dispose()
		{
			Application.CommonAppDataRegistry.SetValue("ComPort", "keine");
			Application.CommonAppDataRegistry.SetValue("sprache", 0, RegistryValueKind.DWord);
			Zentrale.Usb = false;
			Zentrale.Passwort = "";
		}

		// Wie Zentrale > Empfangen / Senden im Hauptfenster: USB, wenn ein Gerät da ist, sonst seriell.
		static bool Uebertragen(Project p, Rs232 port, bool senden)
		{
			string usb = new TELLERIO.SELVEVIK.SolF1.USB.USB_Device_Name().USB_Name;
			if (senden)
				return usb != "" ? p.ToDevice(usb) : p.ToDevice(port);
			return usb != "" ? p.FromDevice(usb) : p.FromDevice(port);
		}

		// Beantwortet die Fenster eines Ablaufs: Passwortabfrage mit pw, Meldungen mit OK.
		static DialogResult? Antwort(Form f, string pw)
		{
			if (f is ProgressForm) return null;
			if (!(f is PasswortAbfrage)) return DialogResult.OK;
			Umgebung.Feld<TextBox>(f, "txtPW").Text = pw;
			Umgebung.Feld<Button>(f, "bnOK").PerformClick();
			return null;
		}

		// Zentrale > Empfangen in ein neues Projekt, mit dem Passwort pw; dessen Text.
		static string Empfangen(string pw)
		{
			Project p = new Project();
			Assert.Empty(Umgebung.Dialoge(() => Assert.True(Uebertragen(p, new Rs232(), false)), d => Antwort(d, pw)));
			return p.ToString();
		}

		static void Geraet(string typ, bool usb, string passwort)
		{
			Zentrale.Typ = typ;
			Zentrale.Usb = usb;
			Zentrale.Passwort = passwort;
		}

		[Fact]
		public void Empfangen_SeriellUndUsb_ZeigtDasProjektDerZentraleInDenBaeumen()
		{
			foreach (string[] t in new[] { new[] { "F2", "2", "" }, new[] { "LED", "3", "1" } })
				using (MainForm f = new MainForm())
				{
					Geraet(t[0], t[2] == "1", "");
					string gespeichert = Umgebung.Neu(t[0], int.Parse(t[1])).ToString();
					Zentrale.Projekt = gespeichert;
					Umgebung.Dialoge(() => Umgebung.Menue(f, "miEmpfangen"), d => Antwort(d, ""));
					Project p = Umgebung.Feld<Project>(f, "project");
					Assert.Equal(gespeichert, p.ToString());
					TreeView geraete = Umgebung.Feld<TreeView>(Umgebung.Feld<Hardware>(f, "hardware"), "tvDevice");
					Assert.Equal(Sprache.tx[89], geraete.Nodes[0].Text);
					Assert.Equal(p.BlockListe[0].DeviceNode.Text, geraete.Nodes[0].Nodes[0].Text);
				}
		}

		[Fact]
		public void Senden_MitPasswort_ZentraleSpeichertUndRueckleseVergleichFindetGleich()
		{
			// keine Sprache eingetragen: Deutsch
			Application.CommonAppDataRegistry.DeleteValue("sprache", false);
			foreach (bool usb in new[] { false, true })
			{
				Geraet("F1", usb, "4711");
				Project p = Umgebung.Neu("F1", 1);
				// ein kleines Projekt, denn seriell geht jedes Zeichen einzeln
				foreach (PrgBlock b in p.BlockListe)
					if (!(b is BMZ || b is Melder))
						p.RemoveBlock(b);
				((Melder)p.FilterBy(typeof(Melder))[0]).Text = "Foyer";
				int abfragen = 0;
				var titel = Umgebung.Dialoge(() => Uebertragen(p, new Rs232(), true), d => { abfragen += d is PasswortAbfrage ? 1 : 0; return Antwort(d, "4711"); });
				// Vorbereiten, Senden, Zurücklesen; keine Meldung (tx 183: Daten verschieden)
				Assert.Equal(3, abfragen);
				Assert.Empty(titel);
				Assert.Equal(p.ToString(), Empfangen("4711"));
			}
		}

		[Fact]
		public void FalschesPasswort_WirdAbgewiesenUndGemeldet()
		{
			foreach (bool usb in new[] { false, true })
			{
				Geraet("F1", usb, "4711");
				string vorher = "[BMZ]\r\nKulo1=Vorher\r\nKulo2=\r\n[ENDE]";
				Zentrale.Projekt = vorher;
				Project p = Umgebung.Neu("F1", 1);
				var titel = Umgebung.Dialoge(() => Assert.False(Uebertragen(p, new Rs232(), true)), d => Antwort(d, "0815"));
				// seriell die Meldung des gescheiterten Ablaufs, per USB "falsches Passwort" (tx 565)
				Assert.Equal(new[] { Sprache.tx[usb ? 27 : 179] }, titel);
				// die Softwareversion bleibt, sonst fehlten beim nächsten Senden die Ringparameter
				Assert.Equal("S040A11.00", p.SW);
				Assert.Equal(vorher, Empfangen("4711"));
			}
		}

		[Fact]
		public void Abbrechen_BeimSendenUndEmpfangen_ZaehltNichtUndLaesstDasProjekt()
		{
			Geraet("F1", false, "");
			Project p = Umgebung.Neu("F1", 1);
			string vorher = p.ToString();
			ProgressForm erstes = null;
			// Abbrechen, sobald die Daten laufen
			Func<Form, DialogResult?> abbrechen = d =>
			{
				ProgressForm pf = d as ProgressForm;
				if (pf != null && Umgebung.Feld<Label>(pf, "label1").Visible) Umgebung.Klick(pf, "bnCancel_Click", pf, EventArgs.Empty);
				erstes = erstes ?? pf;
				return Antwort(d, "");
			};
			Assert.Empty(Umgebung.Dialoge(() => Assert.False(Uebertragen(p, new Rs232(), true)), abbrechen));
			Assert.NotEqual(DialogResult.Yes, erstes.Result);

			Rs232 port = new Rs232();
			erstes = null;
			Umgebung.Dialoge(() => Assert.True(Uebertragen(new Project(), port, false)), d => { erstes = erstes ?? d as ProgressForm; return Antwort(d, ""); });
			// die Zentrale sendet, bis sie stehen bleibt
			Zentrale.Projekt = "[BMZ]\r\nKulo1=Halb\r\n";
			Assert.Empty(Umgebung.Dialoge(() => Assert.False(Uebertragen(p, port, false)), abbrechen));
			Assert.Equal(vorher, p.ToString());
			// das geschlossene erste Fenster nimmt vom nächsten Empfang nichts an
			Zentrale.Projekt = "[BMZ]\r\nKulo1=Ganz\r\nKulo2=\r\n[ENDE]";
			Umgebung.Dialoge(() => Assert.True(Uebertragen(new Project(), port, false)), d => Antwort(d, ""));
			Assert.Equal("", erstes.Buffer);
		}

		// Der Dateidialog: Name eintragen, Speichern/Öffnen drücken.
		static DialogResult? Datei(Form d, string pfad)
		{
			FileDialog fd = Umgebung.Feld<FileDialog>(d, "owner");
			Func<string, object> feld = n => typeof(FileDialog).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fd);
			((ComboBox)feld("fileNameComboBox")).Text = pfad;
			((Button)feld("openSaveButton")).PerformClick();
			return null;
		}

		// Wie ein Klick auf den Knoten "Ereignisse" im Gerätebaum.
		static EreignisEdit Ereignisspeicher(MainForm f)
		{
			Umgebung.Menue(f, "miNeuF1");
			TreeView tv = Umgebung.Feld<TreeView>(Umgebung.Feld<Hardware>(f, "hardware"), "tvDevice");
			return Umgebung.Editor<EreignisEdit>(tv, Sprache.tx[163], Umgebung.Feld<Project>(f, "project"), Umgebung.Feld<Edit>(f, "edit"));
		}

		[Fact]
		public void Ereignisspeicher_HoltFiltertSpeichertOeffnetUndDruckt()
		{
			string pfad = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ELG");
			using (MainForm f = new MainForm())
			{
				Geraet("F1", false, "");
				EreignisEdit e = Ereignisspeicher(f);
				Ereignis[] alle = null;
				foreach (bool usb in new[] { false, true })
				{
					Zentrale.Usb = usb;
					Zentrale.Alarm(1, usb ? 2 : 1);
					alle = Umgebung.Holen(e, d => Antwort(d, ""));
					Assert.Equal(usb ? 3 : 2, alle.Length);
				}
				Umgebung.Feld<CheckBox>(e, "cbAlarm").Checked = false;
				Ereignis ein = (Ereignis)Assert.Single(Umgebung.Feld<ArrayList>(e, "eventList"));
				Assert.True(ein.IsEA);

				Umgebung.Knopf(e, "tbbStore", d => Datei(d, pfad));
				// die ganze Liste, wie die Zentrale sie schickt: je Ereignis Zeile für Zeile, eine Leerzeile danach
				string gezeigt = string.Concat(alle.Select(x => string.Join(PrgBlock.CRLF, x.Zeit, x.Typ, x.EreignisInfo, x.Info, x.Text, "", "")));
				Assert.Equal(gezeigt + "[ENDE]", File.ReadAllText(pfad));
				string[] gedruckt = null;
				Umgebung.Knopf(e, "tbbPrint", d => { gedruckt = Umgebung.Feld<string[]>(d, "zeilen"); return DialogResult.Cancel; });
				Assert.Equal(new[] { ein.Zeit, ein.Typ, ein.EreignisInfo, ein.Text, ein.Info, "", "" }, gedruckt);

				EreignisEdit neu = Ereignisspeicher(f);
				Umgebung.Knopf(neu, "tbbOpen", d => Datei(d, pfad));
				Assert.Equal(3, Umgebung.Feld<ArrayList>(neu, "eventList").Count);
			}
		}
	}
}
