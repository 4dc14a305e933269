using System;
using System.Configuration;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	/// <summary>
	/// Schaltfunktion desw Sondertastenausgangs.
	/// </summary>
	public class SFST
	{
		private int bit = -1;
        private string text = "";
        int textindex = -1;

		public SFST(int b, string n, int ti)
		{
			bit = b;
			text = n;
            textindex = ti;
		}

		public string Text
		{
			get { return text; }
            set { text = value; }
		}

        public int Textindex
        {
            get { return textindex; }
        }

		public override string ToString()
		{
			return this.Text;
		}

		/// <summary>
		/// This is the bit mask of the switching function. Bit 0..7 gives 1..128 (bit 3 gives 8);
		/// any bit outside that range, including the default -1, gives 0.
		/// </summary>
		public int Value
		{
			get 
			{
				if(bit >= 0 && bit <= 7)
					return (int)Math.Pow(2, bit);
				else
					return 0;
			}
		}
	}

	/// <summary>
	/// Sondertaste als Ausgang.
	/// </summary>
	public class Sondertaste : PrgBlock
	{
		#region Felder
		/// <summary>
		/// Die Sondertastennummer.
		/// </summary>
		private int nr;
		/// <summary>
		/// Das Parameter.
		/// </summary>
		private int parameter;
		/// <summary>
		/// Das Schaltfunktion.
		/// </summary>
		private int schaltfunktion = 0;
		#endregion

		#region Constructor
		public Sondertaste()
		{
		}

		public Sondertaste(int n)
		{						
			nr = n;
		}
		#endregion

		#region nur lesende Eigenschaften

		public string Info
		{
			get
			{
				return "S " + nr.ToString();
			}
		}

		/// <summary>
		/// Die Sondertastennummer
		/// </summary>
		public int Nr
		{
			get { return nr; }
		}

		/// <summary>
		/// Das Parameter
		/// </summary>
		public int Parameter
		{
			get { return parameter; }
			set { parameter = value; }
		}
		#endregion

		#region Methoden

		/// <summary>
		/// Das Signalwort zur Erkennung des Blockes.
		/// </summary>
		protected override string Token
		{
			get { return "[ST "; }
		}

		/// <summary>
		/// This is read from the "Sondertaste" section of the application configuration on every
		/// access.
		/// </summary>
		public static SFST[] Funktionen
		{
			get 
			{
                return (SFST[])ConfigurationSettings.GetConfig("Sondertaste");
			}
		}

		/// <summary>
		/// Die Zeichenkette zur Beschreibung des Datentyps.
		/// </summary>
		public override string Typ
		{
			get { return Sprache.tx[324]; }
		}

		public int Schaltfunktion
		{
			get { return this.schaltfunktion; }
			set
			{
				// Values outside 0..255 are ignored silently and the previous value stays.
				if(value >=0 && value <= 255) schaltfunktion = value;		
			}
		}

		/// <summary>
		/// Erzeugt einen Sondertastenausgang  aus dem Programmierstring.
		/// </summary>
		/// <param name="block">Die zeichenkette mit der Sondertasten-Information.</param>
		/// <returns></returns>
		public override PrgBlock FromString(string block)
		{
			if(!BlockMatch(block))
				return null;

			string line = null;
			Sondertaste sts = new Sondertaste();

			while(true)
			{
				line = ReadLine(ref block);

				if(line == null) break;

				if(line.ToUpper().StartsWith(Token))
				{
					try
					{
						// A non-numeric key number is ignored and nr stays 0, but the block is
						// still returned.
						sts.nr = int.Parse(line.Substring(4, 2));
					}
					catch
					{
					}
				}
				else
				{
					NameValuePair par = Expression(line);
					if(par.Name == "P")
						sts.parameter = par.IntValue;
					else if (par.Name == "S")
						sts.schaltfunktion = par.IntValue;
				}
			}
			return sts;
		}

		/// <summary>
		/// Gibt den Inhalt des Sondertastens als String wieder.
		/// </summary>
		/// <param name="sw">Der Softwarestand des BMZ.</param>
		/// <returns>Die Zeichenkette mit der Sondertasten-Information.</returns>
		public override string ToString(string sw)
		{
			BMZ bmz = new BMZ();
			string str;
			int swMa;
			swMa = 6;
			// Characters 5–6 of the version string are the major version; a shorter string counts
			// as 6.
			if(sw.Length >= 10)
				swMa = int.Parse(sw.Substring(5, 2));
			// The "S=" line is written from major version 6 on, or always on F2; older firmware
			// gets only "P=".
			if((swMa >= 6) || (bmz.BMZtyp == "F2"))
			{
				str = "[St " + this.nr.ToString(FormatStrings.F2) + "]" + CRLF
					+ "P=" + this.parameter.ToString(FormatStrings.F3) + CRLF
					+ "S=" + this.schaltfunktion.ToString(FormatStrings.F3) + CRLF;
			}
			else 
			{
				str = "[St " + this.nr.ToString(FormatStrings.F2) + "]" + CRLF
				+ "P=" + this.parameter.ToString(FormatStrings.F3) + CRLF;
			}
			return str;
		}
		#endregion
	}
}
