/*
 * Describes a UART setting of the programming text: its number, protocol key and baud-rate key.
 * UARTProtokoll and UARTBaudrate pair a numeric key with a display name and are read as arrays
 * from configuration sections. UART.FromString parses a "[UART" block. From the header it takes
 * the number and sets protocol and baud defaults that depend on the BMZ type; P and BD lines after
 * it can override these. ToString writes the number, protocol and baud rate back without checking
 * the version.
 */
using System;
using System.Configuration;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	/// <summary>
	/// Protokoll einer UART.
	/// </summary>
	public class UARTProtokoll
	{
		/// <summary>
		/// Starts at -1 when the parameterless constructor is used, which no configured key is
		/// expected to share.
		/// </summary>
		private int key = -1;
		private string name = "";
        private int textindex = -1;

		public UARTProtokoll()
		{
		}

		public UARTProtokoll(int k, string n, int ti)
		{
			key = k;
			name = n;
            textindex = ti;
		}

		public int Key
		{
			get { return key; }
			set { key = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

        public int Textindex
        {
            get { return textindex; }
        }
	}

	/// <summary>
	/// Baudrate einer UART.
	/// </summary>
	public class UARTBaudrate
	{
		private int key = -1;
		private string name = "";

		public UARTBaudrate()
		{
		}

		public UARTBaudrate(int k, string n)
		{
			key = k;
			name = n;
		}

		public int Key
		{
			get { return key; }
			set { key = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}
	}

	/// <summary>
	/// UART.
	/// </summary>
	public class UART : PrgBlock
	{
		private int nr = 0;
		/// <summary>
		/// Fallbacks when parsing: a BMZ type other than F1, F2 or LED leaves protocol 0, baud 1
		/// and number 0.
		/// </summary>
		private int protocol = 0; 
		private int baud = 1;

		#region Constructor
		public UART()
		{
		}
		#endregion

		/// <summary>
		/// Each access reads the "UARTBaudraten" section again and casts it. If the section yields
		/// something other than a UARTBaudrate array, the cast throws.
		/// </summary>
		public static UARTBaudrate[] Baudraten
		{
			get { return (UARTBaudrate[])ConfigurationSettings.GetConfig("UARTBaudraten"); }
		}

		public static UARTProtokoll[] Protokolle
		{
			get { return (UARTProtokoll[])ConfigurationSettings.GetConfig("UARTProtokolle"); }
		}

		/// <summary>
		/// Die Zeichenkette zur Beschreibung des Datentyps.
		/// </summary>
		public override string Typ
		{
			get { return Sprache.tx[170]; }
		}

		#region nur lesende Eigenschaften
		public string Info
		{
			get
			{
				return this.Typ + " " + this.nr.ToString();
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Das Signalwort zur Erkennung des Blockes.
		/// </summary>
		protected override string Token
		{
			get { return "[UART"; }
		}

		/// <summary>
		/// Das UART Protocol.
		/// </summary>
        public int Protokoll
		{
            get { return this.protocol; }
            set { this.protocol = value; }
		}

		/// <summary>
		/// Die UART Baudrate.
		/// </summary>
		public int Baudrate
		{
			get { return this.baud; }
			set { baud = value;}
		}

		public int Nummer
		{
			get { return this.nr;}
		}

		/// <summary>
		/// Erzeugt einen UART aus dem Programmiereinheitstring.
		/// </summary>
		/// <param name="block">Die zeichenkette mit der UART-Information.</param>
		/// <returns></returns>
		public override PrgBlock FromString(string block)
		{
			if(!BlockMatch(block))
				return null;

			string line = null;
			BMZ bmz = new BMZ();
            UART uart = new UART();
            
            while (true)
			{
				line = ReadLine(ref block);

				if(line == null) break;

				if(line.ToUpper().StartsWith(Token))
				{
					// The header is split with a space as separator, so "[UART 2]" is expected to
					// give the name UART and the value 2. Headers with any other name leave the
					// defaults.
					NameValuePair par = Expression(line, " ");
					if(par.Name == "UART")
					{
						try
						{
							if(bmz.BMZtyp == "F1")
							{
								uart.nr = par.IntValue;
								uart.baud = 1;
								// On F1 the protocol is derived from the number: UART 1 gets 3,
								// UART 2 gets 2, UART 3 gets 1.
								uart.protocol = 4-uart.nr;
							}
							else if(bmz.BMZtyp == "F2")
							{
								uart.nr = par.IntValue;
								uart.baud = 1;
								// On F2 the mapping is fixed per number: 1 gets 3, 2 gets 1, 3
								// gets 2. Any other number keeps protocol 0.
								switch (uart.nr)
								{
									case 1:
										uart.protocol = 3;
										break;
									case 2:
										uart.protocol = 1;
										break;
									case 3:
										uart.protocol = 2;
										break;
								}
							}
							else if(bmz.BMZtyp == "LED")
							{
								uart.nr = par.IntValue;
								uart.baud = 1;
								uart.protocol = 2;
							}
						}
						catch
						{
							// A failing header returns null instead of a half-filled UART.
							uart = null;
							break;
						}
					}
				}
				else
				{
					NameValuePair par = Expression(line);
                    // These lines apply only after the header, because a header read later would
                    // reset protocol and baud to the type defaults.
                    if (par.Name == "P") uart.protocol = par.IntValue;
                    else if (par.Name == "BD") uart.baud = par.IntValue;
				}
			}
            return uart;
		}

		/// <summary>
		/// Gibt den Inhalt des UARTs als String wieder.
		/// </summary>
		/// <param name="sw">Der Softwarestand des BMZ.</param>
		/// <returns>Die Zeichenkette mit der UART Information.</returns>
		public override string ToString(string sw)
		{
			string str;
			// With nr 2, protocol 1 and baud 1, the output begins "[UART 2]", followed by P and BD
			// lines in the formats FormatStrings.F3 and F1.
			str = this.Token + " " + this.nr.ToString(FormatStrings.F1) + "]" + CRLF
				+ "P=" + protocol.ToString(FormatStrings.F3) + CRLF
				+ "BD=" + baud.ToString(FormatStrings.F1) + CRLF;
			return str;
		}
		#endregion
	}
}
