// Stand-in for the serial-port library TELLERIO.SELVEVIK.Rs232 (not part of this repository). It hands
// on to System.IO.Ports.SerialPort for a real port, or to the panel stand-in Zentrale when Port is
// Zentrale.PortName.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace TELLERIO.SELVEVIK.Rs232
{
	/// <summary>
	/// Serial port with polled reads (Read fills InputStream) and receive events. Mono never raises
	/// SerialPort.DataReceived, so a reader thread of its own keeps what comes in; while events are
	/// enabled it hands everything received on through CommEvent, with the bytes in InputStream; while
	/// they are disabled the bytes wait for Read.
	/// </summary>
	public class Rs232
	{
		public delegate void CommEventHandler(Rs232 source, EventMasks mask);

		public event CommEventHandler CommEvent;

		[Flags]
		public enum EventMasks
		{
			Receive = 1,
			RXCHAR = Receive
		}

		private static readonly Encoding cp1252 = Encoding.GetEncoding(1252);

		private readonly List<byte> empfangen = new List<byte>();
		private byte[] inputStream = new byte[0];
		private SerialPort serial;
		private Zentrale zentrale;
		private Thread leser;
		private volatile bool offen;
		private volatile bool events;
		private bool rts;
		private bool dtr;

		public Rs232()
		{
			Port = "COM1";
			Timeout = 1000;
			RxBufferThreshold = 1;
		}

		/// <summary>Port name ("COM1", "/dev/ttyS0", ...) or Zentrale.PortName.</summary>
		public string Port { get; set; }
		/// <summary>Read timeout in ms.</summary>
		public int Timeout { get; set; }
		/// <summary>Bytes that must have come in before CommEvent is raised.</summary>
		public int RxBufferThreshold { get; set; }
		public bool IsOpen { get { return offen; } }
		public byte[] InputStream { get { return inputStream; } }
		public string InputStreamString { get { return cp1252.GetString(inputStream); } }

		public bool Rts
		{
			get { return rts; }
			set { rts = value; if (serial != null) serial.RtsEnable = value; }
		}

		public bool Dtr
		{
			get { return dtr; }
			set { dtr = value; if (serial != null) serial.DtrEnable = value; }
		}

		public void Open()
		{
			if (Port == Zentrale.PortName)
				zentrale = new Zentrale(false);
			else
			{
				serial = new SerialPort(Port, 9600, Parity.None, 8, StopBits.One);
				serial.ReadTimeout = 100;
				serial.Open();
				serial.RtsEnable = rts;
				serial.DtrEnable = dtr;
			}
			offen = true;
			leser = new Thread(Lesen);
			leser.IsBackground = true;
			leser.Start();
		}

		public void Close()
		{
			offen = false;
			leser.Join();
			if (serial != null)
				serial.Close();
			else
				zentrale.Schliessen();
			serial = null;
			zentrale = null;
		}

		public void EnableEvents()
		{
			events = true;
		}

		public void DisableEvents()
		{
			events = false;
		}

		public void ClearInputBuffer()
		{
			lock (empfangen)
				empfangen.Clear();
			if (serial != null)
				serial.DiscardInBuffer();
		}

		public void Write(byte[] daten)
		{
			if (zentrale != null)
				zentrale.Senden(daten);
			else
				serial.Write(daten, 0, daten.Length);
		}

		public void Write(string text)
		{
			Write(cp1252.GetBytes(text));
		}

		/// <summary>
		/// Puts a new zero-filled InputStream of n bytes in place and fills it with what comes in within
		/// Timeout (returning early once n bytes are there); returns the count. Nothing at all: throws
		/// "Read Timeout.".
		/// </summary>
		public int Read(int n)
		{
			inputStream = new byte[n];
			lock (empfangen)
			{
				DateTime ende = DateTime.Now.AddMilliseconds(Timeout);
				int warten;
				while (empfangen.Count < n && (warten = (int)(ende - DateTime.Now).TotalMilliseconds) > 0)
					Monitor.Wait(empfangen, warten);
				int k = Math.Min(n, empfangen.Count);
				if (k == 0)
					throw new Exception("Read Timeout.");
				empfangen.CopyTo(0, inputStream, 0, k);
				empfangen.RemoveRange(0, k);
				return k;
			}
		}

		private void Lesen()
		{
			SerialPort s = serial;
			Zentrale z = zentrale;
			byte[] puffer = new byte[4096];
			while (offen)
			{
				byte[] neu = null;
				if (z != null)
					neu = z.Lesen(puffer.Length, 100);
				else
					try
					{
						neu = new byte[s.Read(puffer, 0, puffer.Length)];
						Array.Copy(puffer, neu, neu.Length);
					}
					catch (TimeoutException)
					{
						// nothing came within the 100 ms: look at the events again
					}
				byte[] daten = null;
				lock (empfangen)
				{
					if (neu != null)
					{
						empfangen.AddRange(neu);
						Monitor.PulseAll(empfangen);
					}
					if (events && empfangen.Count > 0 && empfangen.Count >= RxBufferThreshold)
					{
						daten = empfangen.ToArray();
						empfangen.Clear();
					}
				}
				if (daten != null && CommEvent != null)
				{
					inputStream = daten;
					CommEvent(this, EventMasks.Receive);
				}
			}
		}
	}
}
