/*
 * Parses a [NET] diagnostic block into a read-only BMZ_Net_Diag made of integer fields. A key that
 * is missing leaves its field at 0. Only FromString sets the values, and ToString returns its
 * argument instead of building text.
 */
using System.Data;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	public class BMZ_Net_Diag : PrgBlock
	{
		private int net_id = 0;
		private int bmz_nr = 0;
		private int next_id1 = 0;
		private int next_id2 = 0;
		private int myreconf1 = 0;
		private int myreconf2 = 0;
		private int reconf1 = 0;
		private int reconf2 = 0;
		private int zst1 = 0;
		private int zst2 = 0;
		

		public BMZ_Net_Diag()
		{
			// NOP
		}

		public override string Typ
		{
            get { return Sprache.tx[357]; }
		}

		protected override string Token
		{
			// Unlike the numbered block tokens, this one includes the closing bracket and carries
			// no number.
			get { return "[NET]"; }
		}

		public int Net_ID
		{
			get { return net_id; } 
		}

		public int BMZ_Nr
		{
			get { return bmz_nr; } 
		}

		public int Next_ID1
		{
			get { return next_id1; } 
		}

		public int Next_ID2
		{
			get { return next_id2; } 
		}

		public int MyReconf1
		{
			get { return myreconf1; } 
		}

		public int MyReconf2
		{
			get { return myreconf2; } 
		}

		public int Zst1
		{
			get { return zst1; } 
		}

		public int Zst2
		{
			get { return zst2; } 
		}

		public override PrgBlock FromString(string block)
		{
			if (!BlockMatch(block)) return null;
			string line = null;
			BMZ_Net_Diag net = new BMZ_Net_Diag();

			while ((line = ReadLine(ref block)) != null)
			{
				// Every line, the header included, goes through Expression, and only the ten names
				// below are acted on.
				NameValuePair nv = Expression(line);
				// Keys map to fields as follows: NR to net_id, BMZ to bmz_nr, G1 and G2 to the
				// next ids, M1 and M2 to myreconf, P1 and P2 to reconf, and A1 and A2 to zst. A
				// key that repeats overwrites the earlier value.
				if (nv.Name == "NR") net.net_id = nv.IntValue;
				else if (nv.Name == "BMZ") net.bmz_nr = nv.IntValue;
				else if (nv.Name == "G1") net.next_id1 = nv.IntValue;
				else if (nv.Name == "G2") net.next_id2 = nv.IntValue;
				else if (nv.Name == "M1") net.myreconf1 = nv.IntValue;
				else if (nv.Name == "M2") net.myreconf2 = nv.IntValue;
				else if (nv.Name == "P1") net.reconf1 = nv.IntValue;
				else if (nv.Name == "P2") net.reconf2 = nv.IntValue;
				else if (nv.Name == "A1") net.zst1 = nv.IntValue;
				else if (nv.Name == "A2") net.zst2 = nv.IntValue;
			}
			return net;
		}


		public override string ToString(string sw)
		{
			return sw;
		}
	}
}
