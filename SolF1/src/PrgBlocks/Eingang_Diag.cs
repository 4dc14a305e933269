/*
 * A diagnostic view of an input. FromString reads the state Z, the delay V and a raw measurement S
 * from an [EIN nnn] block. The properties turn these into a status text, a voltage string and a
 * label. Spannung chooses its formula from the shared BMZ type and looks up per-input factor,
 * divisor and offset tables at index nr - 1. ToString returns its argument unchanged.
 */
using System;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	public class Eingang_Diag : PrgBlock
	{
		private int zst;
		private int spg;
		private float spg_calc;
		private int nr = 0;
		private int verz = 0;
		/// <summary>
		/// Starts as the untranslated "Ruhe", and Status keeps its previous text when none of the
		/// tested bits match.
		/// </summary>
		private string status = "Ruhe";
		private string spannung = "";
		/// <summary>
		/// There is one entry per input, twelve for F1 and fourteen for F2, so nr must lie in that
		/// range or Spannung throws IndexOutOfRangeException.
		/// </summary>
		int[] u_eing_f_F1 = {49,49,49,49,49,49,49,49,65,21,33,33};
		int[] u_eing_t_F1 = {10000,10000,10000,10000,10000,10000,10000,10000,10000,1000,10000,10000};
		int[] u_eing_f_F2 = {54,54,54,54,54,54,54,54,54,54,54,54,21,50};
		int[] u_eing_t_F2 = {10000,10000,10000,10000,10000,10000,10000,10000,10000,10000,10000,10000,1000,10000};
		int[] u_eing_om_F2 = {5000,5000,5000,5000,5000,5000,5000,5000,5000,5000,5000,5000,0,0};

		public Eingang_Diag()
		{
			// NOP
		}
        public Eingang_Diag(int nummer)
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

		public int Zst
		{
			get { return (zst); }
		}

		public string Status
		{
			get 
			{ 
				// The tests run in order: no bit set in the low byte means rest, then bit 8 means
				// alarm, then bit 64. If 8 and 64 are both set, alarm wins, and any other non-zero
				// value keeps the earlier text.
				if((zst & 255) == 0)
					status = Sprache.tx[446];   //"Ruhe";
				else if((zst & 8) != 0)
					status = Sprache.tx[123];  // "Alarm";
				else if((zst & 64) != 0)
					status = Sprache.tx[448]; // "St";

				return(status);
			}
		}

		public int Verz
		{
			get { return(verz); }
		}

		public string Spannung
		{
			get 
			{ 
				BMZ bmz = new BMZ();
				if(bmz.BMZtyp == "F1")
				{
					// For F1, volts = factor * raw / divisor, so input 1 with raw 2000 gives 49 *
					// 2000 / 10000 = 9.80 V.
					spg_calc = (u_eing_f_F1[nr-1] * spg);
					spg_calc = spg_calc / u_eing_t_F1[nr-1];
					spannung = spg_calc.ToString("0.00") + " V";
				}
				else if(bmz.BMZtyp == "F2")
				{
					// For F2 the offset is subtracted before dividing, so input 1 with raw 2000
					// gives (54 * 2000 - 5000) / 10000 = 10.30 V; inputs 13 and 14 have no offset.
					spg_calc = (u_eing_f_F2[nr-1] * spg);
					spg_calc = spg_calc - u_eing_om_F2[nr-1];
					spg_calc = spg_calc / u_eing_t_F2[nr-1];
					spannung = spg_calc.ToString("0.00") + " V";
				}
                // For any other type this returns the last computed text, which is empty at first.
                return(spannung);
			}
		}

		public string Info
		{
			get 
			{
				// Uses the same numbering scheme as Eingang.Info.
				BMZ bmz =new BMZ();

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

		public override PrgBlock FromString(string block)
		{

			if (!BlockMatch(block)) return null;

			string line = null;
			Eingang_Diag e = new Eingang_Diag();
			while ((line = ReadLine(ref block)) != null)
			{
				if (line.ToUpper().StartsWith(Token))
				{
					try
					{   // Nummer steht direkt nach dem Token
						// Token.Length is 5, so this reads the same three-digit number that
						// Eingang reads with a fixed 5.
						e.nr = System.Int32.Parse(line.Substring(Token.Length, 3));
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
					if (nv.Name == "Z") e.zst = nv.IntValue;
					else if (nv.Name == "V") e.verz = nv.IntValue;
					else if (nv.Name == "S") e.spg = nv.IntValue;
				}
			}
			return e;
		}

		public override string ToString(string sw)
		{
			return(sw);
		}

	}
}
