/*
 * An RS485 range block [485 nnnn] that holds an address A, a central number BMZ and a group range
 * G1 to G2. FromString and ToString mirror each other: a header number followed by four key lines.
 * Unlike BereicheNetzwerk, the block is written whatever the BMZ type is.
 */
using System;
using System.Windows.Forms;


namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	public class BereicheRS485 : PrgBlock
	{

	
		private int nr = 0;
		private int adr = 0;
        private int bmz = 0;
		private int gruppe1 = 0;
		private int gruppe2 = 0;
	

		public BereicheRS485()
		{     
			// NOP
		}
		public BereicheRS485(int n)
		{     
			nr = n;
		}

		protected override string Token
		{
			get { return "[485 "; }
		}

		public override string Typ
		{
			get { return Sprache.tx[358]; }
		}

		public int Nummer 
			{
			get { return nr; }
			set { nr = value; } 
		}

		public int Adresse
			{
			get { return adr; }
			set { adr = value; } 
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
			BereicheRS485 akb = new BereicheRS485();
			while ((line = ReadLine(ref block)) != null)
			{
				if (line.ToUpper().StartsWith(Token))
				{
					try
					{
						// Skips "[485 " and reads four characters, so "[485 0003]" yields 3. A
						// header that is too short or not numeric throws, and the block becomes
						// null.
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
					// A is the address; any other key is ignored and its field stays 0.
					if (nv.Name == "A") akb.adr = nv.IntValue;
					else if (nv.Name == "BMZ") akb.bmz= nv.IntValue;
					else if (nv.Name == "G1") akb.gruppe1 = nv.IntValue;
					else if (nv.Name == "G2") akb.gruppe2 = nv.IntValue;
				}
			}
			return akb;
		}

		public override string ToString(string sw)
		{
			string block =
				"[485 " + nr.ToString(FormatStrings.F4) + "]" + CRLF +
				"A=" + adr.ToString(FormatStrings.F3) + CRLF +
				"BMZ=" + bmz.ToString(FormatStrings.F3) + CRLF +
				"G1=" + gruppe1.ToString(FormatStrings.F4) + CRLF +
				"G2=" + gruppe2.ToString(FormatStrings.F4) + CRLF;
			return block;
		}

	}

}
