using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EvveVex.TELLERIO.SELVEVIK.SolF1;
using Xunit;

namespace EvveVex.Tests
{
	/// <summary>
	/// The firmware update (connect, choose a file, status request, erase and program) through Form2's
	/// handlers, with the USB_FTD2XX stand-in as device.
	/// Form2 is never shown: Form2_Load would open the file dialog.
	/// </summary>
	public class Form2Tests
	{
		static readonly string Datei = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "S031A0044.xmot");

		/// <summary>
		/// Runs a private handler of Form2. A timer closes any other window it opens: the file dialog
		/// at the end of "Verbinden" (Cancel) and, should a test fail, an error box, so nothing hangs.
		/// </summary>
		static void Handler(Form2 f, string name, EventArgs e)
		{
			using (var t = new Timer { Interval = 100 })
			{
				t.Tick += (s, a) => { foreach (Form g in Application.OpenForms.Cast<Form>().ToArray()) if (!(g is Form2)) g.Close(); };
				t.Start();
				typeof(Form2).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, e });
			}
		}

		static void Verbinden(Form2 f)
		{
			Handler(f, "Button4_Click", EventArgs.Empty);
		}

		static void DateiWaehlen(Form2 f, string datei = null)
		{
			f.OpenFileDialog1.FileName = datei ?? Datei;
			Handler(f, "OpenFileDialog1_FileOk", new CancelEventArgs());
		}

		[Fact]
		public void Verbinden_erkennt_den_Geraetetyp()
		{
			USB_FTD2XX.Geraet = "LED";
			using (var f = new Form2())
			{
				Verbinden(f);
				Assert.Equal("LED - Tableauansteuerung", f.Button4.Text);
				Assert.False(f.GroupBox1.Visible);
			}
			USB_FTD2XX.Geraet = "F2";
			using (var f = new Form2())
			{
				Verbinden(f);
				Assert.Equal("Solution F2", f.Button4.Text);
				Assert.Equal("Solution F2(S031*.xmot)|S031*.xmot", f.OpenFileDialog1.Filter);
			}
		}

		[Fact]
		public void Datei_zeigt_die_neuen_Versionen()
		{
			USB_FTD2XX.Geraet = "F2";
			using (var f = new Form2())
			{
				DateiWaehlen(f);
				Assert.Equal(Datei, f.TextBox1.Text);
				Assert.Equal("S031A00.44", f.TextBox20.Text);
				Assert.Equal("03.11.2009", f.TextBox19.Text);
				Assert.Equal("12a0ff", f.TextBox17.Text);
				Assert.Equal("S031RC00.35", f.TextBox24.Text);
				Assert.Equal("28.10.2009", f.TextBox23.Text);
				Assert.Equal("7b3c1d5", f.TextBox21.Text);
				Assert.True(f.Button3.Enabled);
			}
			// the [R8C] section first, the [M16C] section longer than the reader's buffer
			string[] z = File.ReadAllLines(Datei);
			string datei = Path.Combine(Path.GetTempPath(), "S031A0044_R8C_zuerst.xmot");
			File.WriteAllLines(datei, z.Skip(6).Take(6).Concat(z.Take(2)).Concat(Enumerable.Repeat(z[2], 40)).Concat(new[] { z[5], z[12] }));
			using (var f = new Form2())
			{
				Verbinden(f);
				DateiWaehlen(f, datei);
				Assert.Equal("S031A00.44", f.TextBox20.Text);
				Assert.Equal("S031RC00.35", f.TextBox24.Text);
			}
			File.Delete(datei);
		}

		[Fact]
		public void Statusabfrage_zeigt_Geraetestand()
		{
			USB_FTD2XX.Geraet = "F2";
			using (var f = new Form2())
			{
				Verbinden(f);
				Handler(f, "Button5_Click", EventArgs.Empty);
				Assert.Equal("S031A00.40", f.TextBox13.Text);
				Assert.Equal("14.05.2008", f.TextBox14.Text);
				Assert.Equal("5ce917", f.TextBox16.Text);
				Assert.Equal("0412", f.TextBox8.Text);
				Assert.Equal("3077", f.TextBox9.Text);
				Assert.Equal("S031RC00.31", f.TextBox28.Text);
				// status bytes (0, 2 = programmed), then one entry per block: the old firmware is "X"
				Assert.Equal("-P" + new string('X', 10) + new string('-', 59), f.TextBox31.Text);
				Assert.Equal("40000", f.Label39.Text);
				Assert.Equal("-P" + new string('X', 9) + new string('-', 28), f.TextBox32.Text);
				Assert.Equal("9000", f.Label40.Text);
			}
		}

		[Fact]
		public void Loeschen_und_Programmieren()
		{
			USB_FTD2XX.Geraet = "F2";
			using (var f = new Form2())
			{
				Verbinden(f);
				DateiWaehlen(f);
				Handler(f, "Button5_Click", EventArgs.Empty);
				Assert.True(f.CheckBox1.Checked && f.CheckBox2.Checked && f.CheckBox3.Checked && f.CheckBox4.Checked);
				Handler(f, "Button3_Click", EventArgs.Empty);
				Assert.Equal("Update erfolgreich / Update successful", f.Label35.Text);
				Assert.Equal("Update erfolgreich / Update successful", f.Label36.Text);
				Assert.Equal("S031A00.44", f.TextBox13.Text);
				Assert.Equal("12a0ff", f.TextBox16.Text);
				Assert.Equal("S031RC00.35", f.TextBox28.Text);
				Assert.Equal("=", f.Label21.Text);
				Assert.Equal("=", f.Label30.Text);
				Handler(f, "Button5_Click", EventArgs.Empty);
				Assert.Equal("-P-----P" + new string('-', 63), f.TextBox31.Text);
				Assert.Equal("48", f.Label39.Text);
				// a later loop-controller update from a file that ends inside the [R8C] section
				string datei = Path.Combine(Path.GetTempPath(), "S031A0044_ohne_Ende.xmot");
				File.WriteAllLines(datei, File.ReadAllLines(Datei).Take(11));
				DateiWaehlen(f, datei);
				f.CheckBox3.Checked = true;
				Handler(f, "Button3_Click", EventArgs.Empty);
				Assert.Equal("Update fehlgeschlagen /Update error", f.Label36.Text);
				File.Delete(datei);
			}
		}

		[Fact]
		public void Antwort_mit_falscher_Pruefsumme_wird_neu_angefordert()
		{
			USB_FTD2XX.Geraet = "F2";
			USB_FTD2XX.init_F2_comm();
			try
			{
				USB_FTD2XX.StoereAntwort = true;
				SolutionF2.Read_M16C_Version();
				Assert.False(USB_FTD2XX.StoereAntwort);
				Assert.Equal("S031A00.40", SolutionF2.M16C_SwVersion_alt);
				// the device gets a bad frame, answers with the comm-error bit, and the PC sends again
				USB_FTD2XX.StoereAnfrage = true;
				Assert.True(SolutionF2.Read_M16C_FlashStatus());
				Assert.Equal(40000, SolutionF2.M16C_FlashWritten);
			}
			finally
			{
				USB_FTD2XX.close_F2_comm();
			}
		}

		[Fact]
		public void Fehlerantwort_des_Geraets()
		{
			USB_FTD2XX.Geraet = "F2";
			USB_FTD2XX.init_F2_comm();
			try
			{
				// 0xBB000 still holds the old firmware (not erased); 0x001000 is outside the flash
				var e = Assert.Throws<Exception>(() => SolutionF2.Write_M16C_SRec("S2080BB0000001020336"));
				Assert.Contains("Flashbereich nicht leer", e.Message);
				e = Assert.Throws<Exception>(() => SolutionF2.Write_M16C_SRec("S20800100000010203E1"));
				Assert.Contains("Ungültige Flash-Adresse", e.Message);
			}
			finally
			{
				USB_FTD2XX.close_F2_comm();
			}
		}

		[Fact]
		public void Kein_Geraet_angeschlossen()
		{
			USB_FTD2XX.Geraet = "KEIN";
			using (var f = new Form2())
			{
				Handler(f, "Button4_Click", EventArgs.Empty);
				Assert.Equal("Fehler beim öffnen der Verbindung / fault on opening connection", f.StatusBar1.Text);
			}
		}
	}
}
