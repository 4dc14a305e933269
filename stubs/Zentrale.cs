// Stand-in for the fire-alarm panel itself (F1, F2 or LED tableau), reached by serial through Rs232
// (port name "ZENTRALE") and by USB through FileIOApiDeclarations. It answers as the PC side expects
// and computes every answer from what it was sent and its own state.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace TELLERIO.SELVEVIK.Rs232
{
	/// <summary>
	/// The static part is the device: type, password, stored project, event log, alarm counter and
	/// detector watch. Each instance is one connection to it (a serial line or the USB link) with a
	/// thread of its own that plays the panel's side of the protocol.
	/// </summary>
	public class Zentrale
	{
		public const string PortName = "ZENTRALE";
		public const string Seriennummer = "1000000001";

		private static readonly Encoding cp1252 = Encoding.GetEncoding(1252);
		private static readonly string[] diagTokens = { "[R ", "[G ", "[AUSG ", "[REL ", "[STL ", "[EIN ", "[AL ", "[485 ", "[NET]" };
		// ADC value (10 bit) of an input line at rest with its end-of-line resistor: half the range.
		private const int Ruhespannung = 512;
		// Per detector ("ss A aaa"): contamination in percent; detectors in alarm.
		private static readonly Dictionary<string, int> verschmutzung = new Dictionary<string, int>();
		private static readonly List<string> alarme = new List<string>();

		private static string typ;
		private static string passwort;
		private static bool usb;
		private static string projekt;
		private static string ereignisse;
		private static int alarmzaehler;
		private static bool melderwatch;

		static Zentrale()
		{
			passwort = Environment.GetEnvironmentVariable("ZENTRALE_PASSWORT") ?? "";
			usb = Environment.GetEnvironmentVariable("ZENTRALE_USB") == "1";
			Typ = Environment.GetEnvironmentVariable("ZENTRALE_TYP") ?? "F1";
		}

		/// <summary>"F1", "F2" or "LED". Setting it puts a fresh device of that type in place.</summary>
		public static string Typ
		{
			get { return typ; }
			set
			{
				typ = value;
				projekt = typ == "LED" ? "[LEDTAB]\r\n[ENDE]" : "[BMZ]\r\nKulo1=\r\nKulo2=\r\n[ENDE]";
				ereignisse = "";
				alarmzaehler = 0;
				verschmutzung.Clear();
				alarme.Clear();
				melderwatch = false;
				Ereignis("Ein-/Ausschalten", "Zentrale eingeschaltet", Version);
			}
		}

		/// <summary>Empty: no password asked for.</summary>
		public static string Passwort { set { passwort = value; } }

		/// <summary>True while the USB device is attached.</summary>
		public static bool Usb { get { return usb; } set { usb = value; } }

		private static string Version
		{
			get { return typ == "F2" ? "S031A00.44" : typ == "LED" ? "S155A00.10" : "S040A11.00"; }
		}

		/// <summary>The stored project text: setting it stands for a project sent to the panel.</summary>
		public static string Projekt { set { projekt = value; } }

		/// <summary>Newest first: Zeit, Typ, EreignisInfo, Info, Text, each ended by CRLF, then a blank line.</summary>
		private static void Ereignis(string art, string ereignis, string info)
		{
			ereignisse = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "\r\n" + art + "\r\n" + ereignis + "\r\n"
				+ info + "\r\n" + "BMZ " + typ + "\r\n\r\n" + ereignisse;
		}

		/// <summary>A detector reports a fire: the diagnosis shows it in alarm and the alarm counter counts it.</summary>
		public static void Alarm(int segment, int adresse)
		{
			alarme.Add(Melder(segment, adresse));
			alarmzaehler++;
			// While the detectors are watched (a test), the log tells a test alarm.
			Ereignis(melderwatch ? "Testalarm" : "Alarm", "Melder " + Melder(segment, adresse), "Alarmzähler " + alarmzaehler);
		}

		/// <summary>Contamination of a detector in percent (0 clean, 100 at its limit); its measured values follow from it.</summary>
		public static void Verschmutzen(int segment, int adresse, int prozent)
		{
			verschmutzung[Melder(segment, adresse)] = prozent;
		}

		private static string Melder(int segment, int adresse)
		{
			return segment.ToString("00") + " A " + adresse.ToString("000");
		}

		/// <summary>
		/// Diagnosis text from the stored project and the panel's state: the panel; per ring card (a
		/// pair of detector segments) its module block with the detector counts; then every project
		/// block that has a diagnosis counterpart, its lines S and Z replaced by what the panel measures:
		/// the state Z (0 = quiet; detectors: bit 15 present, bit 0 alarm), for detectors the programmed
		/// type P and the values that follow from their contamination (zero point ZP and fire point FP of
		/// the optical chamber, analogue value AW), for inputs the line voltage S. RS485 devices answer as
		/// fire-brigade panels on both channels (alarm bit while a detector is in alarm); the network
		/// block (F1) also gives the panel's own network entry with its alarm counter A.
		/// </summary>
		private static string Diagnose()
		{
			StringBuilder d = new StringBuilder("[BMZ]\r\nSW=" + Version + "\r\nSN=" + Seriennummer + "\r\n");
			SortedDictionary<int, int[]> module = new SortedDictionary<int, int[]>();
			module[1] = new int[2];
			StringBuilder bloecke = new StringBuilder();
			foreach (string teil in projekt.Split('['))
			{
				string block = Regex.Replace("[" + teil, @"\n[SZ]=.*", "");
				string kopf = block.ToUpper();
				if (Array.Find(diagTokens, t => kopf.StartsWith(t)) == null)
					continue;
				int zustand = 0;
				if (kopf.StartsWith("[R "))
				{
					int segment = int.Parse(block.Substring(3, 2));
					if (!module.ContainsKey((segment + 1) / 2))
						module[(segment + 1) / 2] = new int[2];
					module[(segment + 1) / 2][(segment + 1) % 2]++;
					string melder = block.Substring(3, 8);
					int v;
					verschmutzung.TryGetValue(melder, out v);
					zustand = 0x8000 | (alarme.Contains(melder) ? 1 : 0);
					block += "P=" + Regex.Match(block, @"\nD=(\d*)").Groups[1].Value + "\r\nZP=" + (61 + v * 33 / 100)
						+ "\r\nFP=" + (190 + v * 42 / 100) + "\r\nAW=" + (25 + v * 20 / 100) + "\r\n";
				}
				else if (kopf.StartsWith("[EIN "))
					block += "S=" + Ruhespannung + "\r\n";
				else if (kopf.StartsWith("[485 "))
					block = "[485 " + block.Substring(6, 3) + "]\r\nD=81\r\nZS=" + (0xC0 | (alarme.Count > 0 ? 0x10 : 0)) + "\r\n";
				else if (kopf.StartsWith("[NET]"))
					block += "[ARC " + int.Parse(Regex.Match(block, @"\nBMZ=(\d*)").Groups[1].Value).ToString("0000") + "]"
						+ block.Substring(5) + "A=" + alarmzaehler + "\r\n";
				bloecke.Append(block + "Z=" + zustand + "\r\n");
			}
			foreach (KeyValuePair<int, int[]> m in module)
				d.Append("[BG " + m.Key.ToString("00") + "]\r\nSW=" + Version + "\r\nD=2\r\nZ=0\r\nM1=" + m.Value[0] + "\r\nM2=" + m.Value[1] + "\r\n");
			return d.ToString() + bloecke + "[ENDE]";
		}

		private readonly bool ueberUsb;
		private readonly BlockingCollection<byte> eingang = new BlockingCollection<byte>();
		private readonly BlockingCollection<byte[]> ausgang = new BlockingCollection<byte[]>();
		private byte[] rest;
		// A start byte F8 that came while a password was awaited: the PC gave up and begins anew.
		private int neuerStart = -1;

		/// <summary>Connects to the panel: by serial line, or by USB (F1 pipes, F2/LED FTDI chip).</summary>
		public Zentrale(bool ueberUsb)
		{
			this.ueberUsb = ueberUsb;
			Thread t = new Thread(Lauf);
			t.IsBackground = true;
			t.Start();
		}

		/// <summary>PC to panel.</summary>
		public void Senden(byte[] daten)
		{
			foreach (byte b in daten)
				eingang.Add(b);
		}

		/// <summary>Waits up to ms until the panel has sent something not yet read.</summary>
		private bool Warten(int ms)
		{
			return rest != null || ausgang.TryTake(out rest, ms);
		}

		/// <summary>
		/// Panel to PC: at most max bytes of the packet the panel sent next (a packet is never merged with
		/// the following one), waiting up to ms for it; null when nothing came.
		/// </summary>
		public byte[] Lesen(int max, int ms)
		{
			if (!Warten(ms))
				return null;
			int n = Math.Min(max, rest.Length);
			byte[] teil = new byte[n];
			Array.Copy(rest, teil, n);
			if (n == rest.Length)
				rest = null;
			else
			{
				byte[] r = new byte[rest.Length - n];
				Array.Copy(rest, n, r, 0, r.Length);
				rest = r;
			}
			return teil;
		}

		/// <summary>Drops what the panel sent and the PC has not read (device reset).</summary>
		public void Leeren()
		{
			byte[] x;
			rest = null;
			while (ausgang.TryTake(out x))
				;
		}

		public void Schliessen()
		{
			eingang.CompleteAdding();
		}

		private int Lies(int ms)
		{
			byte b;
			return eingang.TryTake(out b, ms) ? b : -1;
		}

		private void Sende(byte[] daten)
		{
			for (int i = 0; i < daten.Length; i += 64)
			{
				byte[] paket = new byte[Math.Min(64, daten.Length - i)];
				Array.Copy(daten, i, paket, 0, paket.Length);
				ausgang.Add(paket);
			}
		}

		/// <summary>ACK followed by the version text.</summary>
		private byte[] Kennung
		{
			get { return cp1252.GetBytes("\x06" + Version); }
		}

		/// <summary>
		/// The panel's side of a session. Serial: F8 is answered with ACK + version at once, then the
		/// command byte comes twice; F1 from version 10 and F2 from version 01 answer once more (ACK, or
		/// F7 when a password is set). USB: the packet F8 c c gets one answer, ACK + version or F7.
		/// </summary>
		private void Lauf()
		{
			while (!eingang.IsCompleted)
			{
				int start = neuerStart >= 0 ? neuerStart : Lies(-1);
				neuerStart = -1;
				if (start != 0xF8)
					continue;
				if (!ueberUsb)
					Sende(Kennung);
				int c = Lies(2000);
				if (c < 0 || Lies(1000) != c)
					continue;
				int hauptversion = int.Parse(Version.Substring(5, 2));
				bool nachfrage = ueberUsb || (typ == "F1" && hauptversion >= 10) || (typ == "F2" && hauptversion >= 1);
				if (nachfrage && passwort != "")
				{
					Sende(new byte[] { 0xF7 });
					if (!PasswortPruefen())
						continue;
				}
				else if (nachfrage)
					Sende(ueberUsb ? Kennung : new byte[] { 0x06 });
				Ausfuehren(c);
			}
		}

		/// <summary>
		/// One try, ended by a pause of 300 ms. By USB the PC always sends 5 bytes whatever the length of
		/// the password (up to 5 characters), so only their start is compared. Right: ACK + version;
		/// wrong: NAK. By serial an empty password is not sent at all: a start byte F8 then begins the
		/// next session.
		/// </summary>
		private bool PasswortPruefen()
		{
			List<byte> eingabe = new List<byte>();
			int erstes = Lies(60000);
			if (!ueberUsb && erstes == 0xF8)
			{
				neuerStart = erstes;
				return false;
			}
			for (int b = erstes; b >= 0; b = Lies(300))
				eingabe.Add((byte)b);
			string pw = cp1252.GetString(eingabe.ToArray());
			bool richtig = eingabe.Count > 0 && (ueberUsb ? pw.StartsWith(passwort) : pw == passwort);
			Sende(richtig ? Kennung : new byte[] { 0x15 });
			// The PC clears its input after the answer before it takes the data.
			if (richtig)
				Thread.Sleep(300);
			else if (eingabe.Count > 0)
				Ereignis("Störung", "Zugang verweigert", "Falsches Passwort");
			return richtig;
		}

		private void Ausfuehren(int c)
		{
			switch (c)
			{
				case 0x01: Streamen(projekt); break;
				case 0x02: Streamen(ereignisse + "[ENDE]"); break;
				case 0x08: Streamen(Diagnose()); break;
				case 0x10: ProjektEmpfangen(); break;
				case 0x04: Ereignis("Ausschaltung", "Meldebereich ausgeschaltet", "Programmierung"); break;
				case 0x07:
					Ereignis("Bedienung", "Alarmzähler rückgesetzt", "Stand vorher " + alarmzaehler);
					alarmzaehler = 0;
					break;
				case 0xFA:
				case 0xFB:
					melderwatch = c == 0xFA;
					Ereignis("Bedienung", melderwatch ? "Melderwatch ein" : "Melderwatch aus", "Alle Melder");
					break;
			}
		}

		/// <summary>By USB the F2 and LED tableau wait for the PC's ACK before they send.</summary>
		private void Streamen(string text)
		{
			if (ueberUsb && typ != "F1" && Lies(3000) != 0x06)
				return;
			Sende(cp1252.GetBytes(text));
		}

		/// <summary>
		/// Takes the text up to "[ENDE]" (a pause of 10 s aborts), stores it and confirms with ACK; the
		/// F2 and LED tableau do not confirm by USB.
		/// </summary>
		private void ProjektEmpfangen()
		{
			List<byte> text = new List<byte>();
			string schluss = "";
			while (schluss != "[ENDE]")
			{
				int b = Lies(10000);
				if (b < 0)
					return;
				text.Add((byte)b);
				schluss = (schluss + (char)b).Substring(schluss.Length == 6 ? 1 : 0);
			}
			projekt = cp1252.GetString(text.ToArray());
			Ereignis("Programmierung", "Projekt empfangen", text.Count + " Zeichen");
			Ereignis("Ein-/Ausschalten", "Zentrale neu gestartet", Version);
			if (!ueberUsb || typ == "F1")
				Sende(new byte[] { 0x06 });
		}
	}
}
