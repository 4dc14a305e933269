/*
 * Describes an input. SF is one bit function whose list comes from the "Eingang" section of
 * App.config. Eingang is the [EIN nnn] block with parameter bits P, delay V, switching function S
 * and text T. FromString fills a fresh Eingang, and ToString writes it back but leaves out T when
 * the shared BMZ type is LED. Info builds a display label whose numbering depends on whether the
 * shared type is F1.
 */
using System;
using System.Windows.Forms;
using System.Configuration;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	/// <summary>
	/// Eine Bit-Funktion eines Eingangs
	/// </summary>
	public class SF
	{
		/// <summary>
		/// The bit position. -1, or any value outside 0 to 7, makes Value 0.
		/// </summary>
		private int bit = -1;
		private string text = "";
		private int textindex= -1;

		public SF(int b, string n, int ti)
		{
			bit = b;
			text = n;
			textindex = ti;
		}
		public string Text
		{
			get { return(text); }
			set { text = value; }
		}
		public int Textindex
		{
			get { return(textindex); }
		}

		public override string ToString()
		{
			return(Text);
		}

		public int Value
		{
			get
			{
				// Value is the bit's mask: bit 3 gives 2^3 = 8, and bit 7 gives 128.
				if (bit >= 0 && bit <= 7)
					return (int)(Math.Pow(2, bit));
				else
					return 0;
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////////

	public class Eingang : PrgBlock
	{
		// Bits des Parameters P
		public const int PARAM_ANALOGTEST = 1;
		/// <summary>
		/// Each value is a single bit, and they can be OR-ed together in Parameter; SCHALTER and
		/// STW together give 2 + 32 = 34.
		/// </summary>
		public const int PARAM_SCHALTER = 2;
		public const int PARAM_TASTER = 4;
		public const int PARAM_STW = 32;

		private int nr = 0;
		private string text = "";
		/// <summary>
		/// New inputs start with PARAM_SCHALTER; a parsed block overwrites it only when a P line
		/// is present.
		/// </summary>
		private int parameter = PARAM_SCHALTER;
		private int verzoegerung = 0;
		private int schaltfunktion = 0;

		public Eingang()
		{
			// NOP
		}
        public Eingang(int nummer)
		{
			nr = nummer;
		}

		public int Nummer 
		{
			get { return nr;}
			set { nr = value; } 
		}

		protected override string Token
		{
			get { return "[EIN "; }
		}

		public override string Typ
		{
			get { return Sprache.tx[109]; }
		}
		public string Text
		{
			get { return (text); }
			set { text = value; }
		}

		// Liste der Eingangsfunktionen aus der App.config laden
		public static SF[] Funktionen
		{
			// The result is cast to SF[], so the section handler must build exactly that array
			// type or the cast throws.
			get { return((SF[])ConfigurationSettings.GetConfig("Eingang")); }
		}

		public override TreeNode DeviceNode
		{
			get
			{
				// The label is the type text plus the number, and Tag holds this block for whoever
				// handles the node.
				TreeNode dt = new TreeNode(this.Typ + " " + nr.ToString(FormatStrings.F2));
				dt.Tag = this;
				return dt;
			}
		}

		public string Info
		{
			get 
			{
				BMZ bmz =new BMZ();

				// For F1, inputs 1 to 8 are plain, and from 9 on they are numbered again from 1
				// (nr - 8): 9 gets text 379 and the rest get 433. For other types, 1 to 4 are
				// plain, 5 to 12 are contact inputs, 13 becomes entry 1 with 433, and from 14 on
				// the entry is nr - 12 with 379 and 432, so nr 14 shows as entry 2.
				if(bmz.BMZtyp == "F1")
					if (nr <= 8)
						return this.Typ + nr.ToString(FormatStrings.F3);
					else
						if (nr == 9)
						return Sprache.tx[323] + " "+ (nr - 8).ToString(FormatStrings.F3) + " - " + 
							Sprache.tx[379];
						else
						return Sprache.tx[323] + " "+ (nr - 8).ToString(FormatStrings.F3) + " - " + 
							Sprache.tx[433]; //Funktionstaste 

				else
					if (nr <= 4)
						return this.Typ + nr.ToString(FormatStrings.F3);
					else
						if (nr <= 12)
						return this.Typ + " "+ nr.ToString(FormatStrings.F3) + " - " + 
							Sprache.tx[432]; //Kontakteingang
						else
						if (nr == 13)
						return Sprache.tx[323] + " "+ (nr - 12).ToString(FormatStrings.F3) + " - " + 
							Sprache.tx[433]; //Funktionstaste
						else
						return Sprache.tx[323] + " "+(nr - 12).ToString(FormatStrings.F3) + " - " + 
							Sprache.tx[379]+ " - "+ 
							Sprache.tx[432]; //Zusatzfunktion - Kontakteing.
			}
		}

		public int Parameter
		{
			get { return(parameter); }
			set { parameter = value; }
		}

		public int Verz
		{
			get { return(verzoegerung); }
			set { verzoegerung = value; }
		}

		public int Schaltfunktion
		{
			set
			{
				// A value outside 0 to 255 is ignored and the old value kept. FromString writes
				// the field directly and does not pass through this check.
				if (value >= 0 && value <= 255)
						schaltfunktion = value;
			}
			get { return(schaltfunktion); }
		}

		public override PrgBlock FromString(string block)
		{

			if (!BlockMatch(block)) return null;
			string line = null;
			Eingang e = new Eingang();
			while ((line = ReadLine(ref block)) != null)
			{
				if (line.ToUpper().StartsWith(Token))
				{
					try
					{   // Nummer steht direkt nach dem Token
						// Reads three characters after "[EIN ", so "[EIN 012]" gives 12. A failure
						// discards the block, which becomes null.
						e.nr = System.Int32.Parse(line.Substring(5, 3));
					}
					catch
					{
						e = null;
						break;
					}
				}
				else
				{
					NameValuePair nv = Expression(line);
					if (nv.Name == "P") e.parameter = nv.IntValue;
					else if (nv.Name == "V") e.verzoegerung = nv.IntValue;
					else if (nv.Name == "S") e.schaltfunktion = nv.IntValue;
					else if (nv.Name == "T") e.text = nv.Value;
				}
			}
			return e;
		}

		public override string ToString(string sw)
		{
			BMZ bmz =new BMZ();
			// The header is written as "[Ein". FromString upper-cases the line before comparing it
			// with Token, so the block still reads back.
			string block =
				"[Ein " + nr.ToString(FormatStrings.F3) + "]" + CRLF +
				"P=" + parameter.ToString(FormatStrings.F3)+ CRLF +
				"V=" + verzoegerung.ToString(FormatStrings.F3) + CRLF +
				"S=" + schaltfunktion.ToString(FormatStrings.F3) + CRLF;
			// Only the LED type drops the text; F1, F2 or an unset type keep it.
			if(bmz.BMZtyp != "LED")
				block = block + "T=" + text + CRLF;

			return block;
		}



	}
}
