// Stand-in for the FTDI D2XX driver and the device bootloader behind it, in-process (no ftd2xx.dll).
// The device is the F2 panel (M16C main + R8C loop controller, id 0x0403B470) or the LED tableau
// (M16C only, id 0x0403B472): environment variable USB_FTD2XX_GERAET = F2 | LED | KEIN (no device
// attached), default F2, or the static property Geraet (setting it attaches a fresh device).
// For tests: StoereAntwort corrupts the checksum of the next reply once, StoereAnfrage makes the device
// receive the next frame corrupted once (it answers 4F/CF with the comm-error bit).
using System;
using System.Text;
using System.Threading;

namespace EvveVex
{
	public class USB_FTD2XX
	{
		public static int FT_Status;
		public static int FT_Handle;
		public static bool StoereAntwort;
		public static bool StoereAnfrage;

		const int FT_OK = 0, FT_INVALID_HANDLE = 1, FT_DEVICE_NOT_FOUND = 2, FT_DEVICE_NOT_OPENED = 3;
		static readonly string[] StatusText = { "FT_OK", "FT_INVALID_HANDLE", "FT_DEVICE_NOT_FOUND", "FT_DEVICE_NOT_OPENED", "FT_IO_ERROR" };

		static string geraet;
		static bool offen;
		static int rxTimeout = 1000;
		static byte[] antwort, letzte;
		static byte[] serNr;
		static Controller m16c, r8c;

		/// <summary>
		/// One controller of the bootloader: its flash (0xFF = blank), the map of blocks (0 empty,
		/// 1 written before, 2 programmed since the erase), the byte counter, the program status and
		/// the identity the version request reports (version 14, date 12, build 2, checksum 4 bytes).
		/// </summary>
		class Controller
		{
			public bool R8C;
			public int Basis, Block, Zaehler;
			public byte Status;
			public byte[] Flash, Karte, Kennung = new byte[32], S0;

			public Controller(bool r8c, int basis, int bloecke, int block, int alt, string version, string datum, int build, uint chk)
			{
				R8C = r8c; Basis = basis; Block = block;
				Flash = new byte[bloecke * block];
				Karte = new byte[bloecke];
				for (int i = 0; i < Flash.Length; i++) Flash[i] = i < alt ? (byte)(i % 251) : (byte)0xFF;
				for (int i = 0; i * block < alt; i++) Karte[i] = 1;
				Zaehler = alt;
				Status = 2;
				Encoding.ASCII.GetBytes(version).CopyTo(Kennung, 0);
				Encoding.ASCII.GetBytes(datum).CopyTo(Kennung, 14);
				Kennung[26] = (byte)(build >> 8); Kennung[27] = (byte)build;
				for (int i = 0; i < 4; i++) Kennung[28 + i] = (byte)(chk >> (24 - 8 * i));
			}
		}

		static USB_FTD2XX()
		{
			Geraet = Environment.GetEnvironmentVariable("USB_FTD2XX_GERAET") ?? "F2";
		}

		public static string Geraet
		{
			get { return geraet; }
			set
			{
				geraet = value.ToUpper() == "LED" || value.ToUpper() == "KEIN" ? value.ToUpper() : "F2";
				offen = false;
				antwort = letzte = null;
				m16c = geraet == "KEIN" ? null : geraet == "LED"
					? new Controller(false, 0xBB000, 69, 0x1000, 30000, "S155A00.08", "21.01.2008", 8, 0x4E21A07C)
					: new Controller(false, 0xBB000, 69, 0x1000, 40000, "S031A00.40", "14.05.2008", 140, 0x5C0E9107);
				r8c = geraet == "F2" ? new Controller(true, 0x6C00, 37, 0x400, 9000, "S031RC00.31", "02.04.2008", 31, 0x0A773BE2) : null;
				serNr = Encoding.ASCII.GetBytes(geraet == "LED" ? "0907-0155\0" : "0412-3077\0");
			}
		}

		public static int FT_GetNumberOfDevices(ref int n, ref string s, int flags)
		{
			n = m16c == null ? 0 : 1;
			return FT_OK;
		}

		public static int FT_OpenByIndex(int index, ref int handle)
		{
			if (m16c == null || index != 0) return FT_DEVICE_NOT_FOUND;
			if (offen) return FT_DEVICE_NOT_OPENED;
			offen = true;
			antwort = null;
			handle = 1;
			return FT_OK;
		}

		public static int FT_GetDeviceInfo(int h, ref int dev, ref int id, ref string serial, ref string descr, ref byte dummy)
		{
			if (!offen || h != 1) return FT_INVALID_HANDLE;
			dev = 5; // FT_DEVICE_232R
			id = r8c != null ? 0x0403B470 : 0x0403B472;
			serial = r8c != null ? "FTB47001" : "FTB47201";
			descr = r8c != null ? "BMZ Solution F2" : "LED Tableau";
			return FT_OK;
		}

		public static int init_F2_comm()
		{
			FT_Status = FT_OpenByIndex(0, ref FT_Handle);
			return FT_Status;
		}

		public static int close_F2_comm()
		{
			offen = false;
			FT_Handle = 0;
			return FT_OK;
		}

		public static int Set_F2_TimeOut(int rxMs, int txMs)
		{
			if (!offen) return FT_INVALID_HANDLE;
			rxTimeout = rxMs;
			return FT_OK;
		}

		public static void FTDI_Error(int status)
		{
			throw new Exception("FTDI-Fehler / FTDI error : " + (status < StatusText.Length ? StatusText[status] : "FT status " + status));
		}

		/// <summary>
		/// The bootloader receives one frame and prepares its reply. A bad sum or a length byte that
		/// is not the index of the checksum gives the comm-error reply. For S-records the frame
		/// checksum is the record checksum less command and one (SolutionF2.Write_*_SRec), and the
		/// length is the record count plus one, so this check covers the record's count and checksum.
		/// </summary>
		public static int write_F2(byte[] buf, int count)
		{
			if (!offen) return FT_INVALID_HANDLE;
			Thread.Sleep(1); // USB round trip
			byte cmd = buf[0];
			Controller c = cmd >= 0x80 ? r8c : m16c;
			antwort = null;
			if (c == null) return FT_OK; // no such controller: nobody answers
			int sum = 0;
			for (int i = 0; i < count; i++) sum += buf[i];
			if (StoereAnfrage) { sum++; StoereAnfrage = false; }
			if (count < 3 || buf[1] != count - 1 || sum % 0x100 != 0xFF)
				Antwort(cmd, 0x4F, 0x01, 0);
			else if ((cmd & 0x7F) == 0x0F)
				antwort = letzte;
			else
				Bearbeiten(c, cmd, buf, count);
			if (antwort != null && StoereAntwort)
			{
				antwort = (byte[])antwort.Clone();
				antwort[antwort.Length - 1] ^= 0x5A;
				StoereAntwort = false;
			}
			return FT_OK;
		}

		static void Bearbeiten(Controller c, byte cmd, byte[] buf, int count)
		{
			switch (cmd & 0x7F)
			{
				case 0x1A:
					Antwort(cmd, 0x5A, c.Kennung);
					break;
				case 0x1B:
					if (!c.R8C) Antwort(cmd, 0x5B, serNr);
					break;
				case 0x1F:
					for (int i = 0; i < c.Flash.Length; i++) c.Flash[i] = 0xFF;
					for (int i = 0; i < c.Kennung.Length; i++) c.Kennung[i] = 0xFF;
					Array.Clear(c.Karte, 0, c.Karte.Length);
					c.Zaehler = 0; c.Status = 0; c.S0 = null;
					goto case 0x1E;
				case 0x1E:
					int n = c.R8C ? 2 : 4;
					byte[] p = new byte[2 + c.Karte.Length + n];
					p[1] = c.Status;
					c.Karte.CopyTo(p, 2);
					for (int i = 0; i < n; i++) p[p.Length - 1 - i] = (byte)(c.Zaehler >> (8 * i));
					Antwort(cmd, 0x5E, p);
					break;
				case 0x10:
					if (count - 5 < 33) { Antwort(cmd, 0x4F, 0, 0x08); break; }
					c.S0 = new byte[count - 5];
					Array.Copy(buf, 4, c.S0, 0, c.S0.Length);
					c.Status = 1;
					Antwort(cmd, 0x41);
					break;
				case 0x12:
					int adr = (buf[2] << 16 | buf[3] << 8 | buf[4]) - c.Basis, len = count - 6;
					if (adr < 0 || adr + len > c.Flash.Length) { Antwort(cmd, 0x4F, 0, 0x04); break; }
					for (int i = 0; i < len; i++)
						if (c.Flash[adr + i] != 0xFF) { Antwort(cmd, 0x4F, 0, 0x02); return; }
					Array.Copy(buf, 5, c.Flash, adr, len);
					for (int b = adr / c.Block; b <= (adr + len - 1) / c.Block; b++) c.Karte[b] = 2;
					c.Zaehler += len;
					c.Status = 1;
					Antwort(cmd, 0x41);
					break;
				case 0x18:
					if (c.S0 != null)
					{
						// identity from the S0 data: version 1-10 (R8C 1-11), date 15-24, build 27-28, checksum 29-32
						Array.Clear(c.Kennung, 0, c.Kennung.Length);
						Array.Copy(c.S0, 1, c.Kennung, 0, c.R8C ? 11 : 10);
						Array.Copy(c.S0, 15, c.Kennung, 14, 10);
						Array.Copy(c.S0, 27, c.Kennung, 26, 6);
					}
					c.Status = 2;
					Antwort(cmd, 0x41);
					break;
			}
		}

		/// <summary>Builds the reply frame [code][len][payload][chk]; the code carries the controller bit of cmd.</summary>
		static void Antwort(byte cmd, int code, params byte[] payload)
		{
			antwort = new byte[payload.Length + 3];
			antwort[0] = (byte)((cmd & 0x80) | code);
			antwort[1] = (byte)(payload.Length + 2);
			payload.CopyTo(antwort, 2);
			int sum = 0;
			for (int i = 0; i < antwort.Length - 1; i++) sum += antwort[i];
			antwort[antwort.Length - 1] = (byte)(0xFF - sum % 0x100);
			letzte = antwort;
		}

		/// <summary>Delivers the whole reply frame; count = index of its checksum, 0 after the receive timeout.</summary>
		public static int WaitRead_F2(ref byte[] buf, ref int count)
		{
			if (!offen) return FT_INVALID_HANDLE;
			count = 0;
			if (antwort == null)
			{
				Thread.Sleep(rxTimeout);
				return FT_OK;
			}
			antwort.CopyTo(buf, 0);
			count = antwort.Length - 1;
			antwort = null;
			return FT_OK;
		}
	}
}
