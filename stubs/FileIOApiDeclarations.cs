// Stand-in for the kernel32 (CreateFile, ReadFile, WriteFile, ...) and ftd2xx (FT_...) declarations
// that USB/UsbBMZ.cs calls. The DLLs do not exist here: the calls talk to the USB side of the panel
// stand-in Zentrale (F1: pipes below its device path; F2 and LED tableau: the FTDI chip).
using System;
using System.Collections.Generic;
using TELLERIO.SELVEVIK.Rs232;
using WUDFController;

namespace TELLERIO.SELVEVIK.SolF1.USB
{
	public class FileIOApiDeclarations
	{
		public const int GENERIC_READ = unchecked((int)0x80000000);
		public const int GENERIC_WRITE = 0x40000000;
		public const int FILE_SHARE_READ = 1;
		public const int FILE_SHARE_WRITE = 2;
		public const int OPEN_EXISTING = 3;
		public const int FILE_FLAG_OVERLAPPED = 0x40000000;
		public const int INVALID_HANDLE_VALUE = -1;
		public const int ERROR_FILE_NOT_FOUND = 2;
		public const int ERROR_INVALID_HANDLE = 6;
		public const int ERROR_IO_PENDING = 997;
		public const int WAIT_TIMEOUT = 0x102;
		public const int WAIT_FAILED = -1;

		public const int FT_OK = 0;
		public const int FT_INVALID_HANDLE = 1;
		public const int FT_DEVICE_NOT_FOUND = 2;
		public const int FT_LIST_NUMBER_ONLY = unchecked((int)0x80000000);
		public const byte FT_DATA_BITS_8 = 8;
		public const byte FT_STOP_BITS_1 = 0;
		public const byte FT_PARITY_NONE = 0;

		public struct SECURITY_ATTRIBUTES
		{
			public int nLength;
			public int lpSecurityDescriptor;
			public int bInheritHandle;
		}

		public struct OVERLAPPED
		{
			public int InternalHigh;
		}

		/// <summary>The link to the attached panel while any handle to it is open.</summary>
		private static Zentrale geraet;
		private static readonly Dictionary<int, string> handles = new Dictionary<int, string>();
		private static int naechsterHandle = 0x100;
		private static int letzterFehler;
		private static int ftLeseTimeout = 1000;

		private static int Oeffnen(string name)
		{
			if (geraet == null)
				geraet = new Zentrale(true);
			handles[++naechsterHandle] = name;
			return naechsterHandle;
		}

		private static unsafe byte[] Kopie(ref byte puffer, int anzahl)
		{
			byte[] daten = new byte[anzahl];
			fixed (byte* p = &puffer)
				for (int i = 0; i < anzahl; i++)
					daten[i] = p[i];
			return daten;
		}

		private static unsafe void Ablegen(ref byte puffer, byte[] daten)
		{
			fixed (byte* p = &puffer)
				for (int i = 0; i < daten.Length; i++)
					p[i] = daten[i];
		}

		#region kernel32

		public static int GetLastError()
		{
			return letzterFehler;
		}

		/// <summary>Opens the device path of the attached panel or a pipe below it.</summary>
		public static int CreateFile(string name, int access, int share, ref SECURITY_ATTRIBUTES security, int creation, int flags, int template)
		{
			if (!Zentrale.Usb || !name.StartsWith(DeviceManagement.Pfad))
			{
				letzterFehler = ERROR_FILE_NOT_FOUND;
				return INVALID_HANDLE_VALUE;
			}
			letzterFehler = 0;
			return Oeffnen(name);
		}

		public static int CloseHandle(int handle)
		{
			if (!handles.Remove(handle))
			{
				letzterFehler = ERROR_INVALID_HANDLE;
				return 0;
			}
			if (handles.Count == 0)
			{
				geraet.Schliessen();
				geraet = null;
			}
			return 1;
		}

		/// <summary>Completes at once: the packet goes to the panel.</summary>
		public static int WriteFile(int handle, ref byte puffer, int anzahl, ref int geschrieben, ref OVERLAPPED overlapped)
		{
			if (!handles.ContainsKey(handle))
			{
				letzterFehler = ERROR_INVALID_HANDLE;
				return 0;
			}
			geraet.Senden(Kopie(ref puffer, anzahl));
			geschrieben = overlapped.InternalHigh = anzahl;
			return 1;
		}

		/// <summary>
		/// Completes within the call with the next packet of the panel, waiting for it up to 1 s (the
		/// time UsbBMZ allows each try); no packet: 0 with WAIT_TIMEOUT as last error.
		/// </summary>
		public static int ReadFile(int handle, ref byte puffer, int anzahl, ref int gelesen, ref OVERLAPPED overlapped)
		{
			byte[] paket = handles.ContainsKey(handle) ? geraet.Lesen(anzahl, 1000) : null;
			gelesen = overlapped.InternalHigh = 0;
			if (paket == null)
			{
				letzterFehler = handles.ContainsKey(handle) ? WAIT_TIMEOUT : ERROR_INVALID_HANDLE;
				return 0;
			}
			Ablegen(ref puffer, paket);
			gelesen = overlapped.InternalHigh = paket.Length;
			return 1;
		}

		/// <summary>No operation is ever left pending, so an open handle is always signalled.</summary>
		public static int WaitForSingleObject(int handle, int ms)
		{
			return handles.ContainsKey(handle) ? 0 : WAIT_FAILED;
		}

		public static int GetOverlappedResult(int handle, ref OVERLAPPED overlapped, ref int uebertragen, bool warten)
		{
			uebertragen = overlapped.InternalHigh;
			return handles.ContainsKey(handle) ? 1 : 0;
		}

		public static int CancelIo(int handle)
		{
			return handles.ContainsKey(handle) ? 1 : 0;
		}

		#endregion

		#region ftd2xx

		private static int FtPruefen(int handle)
		{
			return handles.ContainsKey(handle) ? FT_OK : FT_INVALID_HANDLE;
		}

		/// <summary>Counts the attached FTDI devices: the F2 or the LED tableau.</summary>
		public static int FT_ListDevices(ref int anzahl, string puffer, int flags)
		{
			anzahl = Zentrale.Usb && Zentrale.Typ != "F1" ? 1 : 0;
			return FT_OK;
		}

		public static int FT_Open(int index, ref int handle)
		{
			if (index != 0 || !Zentrale.Usb || Zentrale.Typ == "F1")
				return FT_DEVICE_NOT_FOUND;
			handle = Oeffnen("FT");
			return FT_OK;
		}

		public static int FT_Close(int handle)
		{
			return CloseHandle(handle) != 0 ? FT_OK : FT_INVALID_HANDLE;
		}

		/// <summary>Resetting the chip drops what the panel sent and was not read yet.</summary>
		public static int FT_ResetDevice(int handle)
		{
			if (FtPruefen(handle) == FT_OK)
				geraet.Leeren();
			return FtPruefen(handle);
		}

		public static int FT_SetTimeouts(int handle, int leseTimeout, int schreibTimeout)
		{
			if (FtPruefen(handle) == FT_OK)
				ftLeseTimeout = leseTimeout;
			return FtPruefen(handle);
		}

		/// <summary>The line settings mean nothing to the in-process link; only the handle is checked.</summary>
		public static int FT_SetBaudRate(int handle, int baud)
		{
			return FtPruefen(handle);
		}

		public static int FT_SetDataCharacteristics(int handle, byte bits, byte stopBits, byte paritaet)
		{
			return FtPruefen(handle);
		}

		public static int FT_SetFlowControl(int handle, int flusskontrolle, byte xon, byte xoff)
		{
			return FtPruefen(handle);
		}

		public static int FT_Write(int handle, ref byte puffer, int anzahl, ref int geschrieben)
		{
			if (FtPruefen(handle) != FT_OK)
				return FT_INVALID_HANDLE;
			geraet.Senden(Kopie(ref puffer, anzahl));
			geschrieben = anzahl;
			return FT_OK;
		}

		/// <summary>As the chip does: waits until anzahl bytes are there or the read timeout has passed.</summary>
		public static int FT_Read(int handle, ref byte puffer, int anzahl, ref int gelesen)
		{
			if (FtPruefen(handle) != FT_OK)
				return FT_INVALID_HANDLE;
			List<byte> daten = new List<byte>();
			DateTime ende = DateTime.Now.AddMilliseconds(ftLeseTimeout);
			int warten;
			byte[] teil;
			while (daten.Count < anzahl && (warten = (int)(ende - DateTime.Now).TotalMilliseconds) > 0
				&& (teil = geraet.Lesen(anzahl - daten.Count, warten)) != null)
				daten.AddRange(teil);
			Ablegen(ref puffer, daten.ToArray());
			gelesen = daten.Count;
			return FT_OK;
		}

		#endregion
	}
}
