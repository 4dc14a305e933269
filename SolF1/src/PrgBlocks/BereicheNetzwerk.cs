/*
 * A network range block [ARC nnnn] that assigns a central number (BMZ) and a group range G1 to G2.
 * FromString takes the number from the header and the three keys from the lines that follow.
 * ToString writes the same layout, but only while the shared BMZ type is F1; for any other type it
 * returns an empty string.
 */
using System;
using System.Windows.Forms;


namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	public class BereicheNetzwerk : PrgBlock
	{

	
		private int nr = 0;
		private int bmz = 0;
		private int gruppe1 = 0;
		private int gruppe2 = 0;
	

		public BereicheNetzwerk()
		{     
			// NOP
		}
		public BereicheNetzwerk(int n)
		{     
			nr = n;
		}

		protected override string Token
		{
			get { return "[ARC "; }
		}

		public override string Typ
		{
			get { return Sprache.tx[359]; }
		}

		public int Nummer 
			{
			get { return nr; }
			set { nr = value; } 
		}
		public int BMZ
			{
			get { return bmz; }
			set { bmz = value; } 
		}
		public int VonGruppe
			{
			get { return gruppe1; }
			set { gruppe1 = value; } 
		}
		public int BisGruppe
			{
			get { return gruppe2; }
			set { gruppe2 = value; } 
		}
 
		public override PrgBlock FromString(string block)
		{
			if (!BlockMatch(block)) return null;
			string line = null;
			BereicheNetzwerk akb = new BereicheNetzwerk();
			while ((line = ReadLine(ref block)) != null)
			{
				if (line.ToUpper().StartsWith(Token))
				{
					try
					{
						// Reads the four characters after the five-character "[ARC ", so "[ARC
						// 0012]" gives 12. A header that is too short or not numeric throws, and
						// the whole block becomes null.
						akb.nr = System.Int32.Parse(line.Substring(5, 4));
					}
					catch
					{
						akb = null;
						break;
					}
				}
				else
				{
					NameValuePair nv = Expression(line);
					if (nv.Name == "BMZ") akb.bmz= nv.IntValue;
					else if (nv.Name == "G1") akb.gruppe1 = nv.IntValue;
					else if (nv.Name == "G2") akb.gruppe2 = nv.IntValue;
				}
			}
			return akb;
		}

		public override string ToString(string sw)
		{
			string block = "";
			// A fresh BMZ is created only to read the static, shared BMZtyp.
			BMZ zentrale = new BMZ();

			if (zentrale.BMZtyp == "F1")
			{
				block =
					"[ARC " + nr.ToString(FormatStrings.F4) + "]" + CRLF +
					"BMZ=" + bmz.ToString(FormatStrings.F3) + CRLF +
					"G1=" + gruppe1.ToString(FormatStrings.F4) + CRLF +
					"G2=" + gruppe2.ToString(FormatStrings.F4) + CRLF;
			}

            return block;
		}

	}

}
