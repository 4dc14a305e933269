/*
 * Reads a diagnostic [BMZ block into a new BMZ_Diag, keeping only the SW and SN lines and ignoring
 * all others. ToString returns its argument unchanged.
 */
using System.Data;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	public class BMZ_Diag : PrgBlock
	{
		public string sw;
        private string sn;

		public BMZ_Diag()
		{
			// NOP
		}

		public string SW
		{
			get { return sw; } 
			set { sw = value; } 
		}

		/// <summary>
		/// There is no setter, so only FromString can fill the serial number.
		/// </summary>
		public string SN
		{
			get { return sn; } 
		}

		public override string Typ
		{
            get { return Sprache.tx[101]; }
		}

		protected override string Token
		{
			get { return "[BMZ"; }
		}
		public override PrgBlock FromString(string block)
		{
			if (!BlockMatch(block)) return null;
			string line = null;
			BMZ_Diag bmz = new BMZ_Diag();
			while ((line = ReadLine(ref block)) != null)
			{
				NameValuePair nv = Expression(line);
				if (nv.Name == "SW") bmz.sw = nv.Value;
				else if (nv.Name == "SN") bmz.sn = nv.Value;
			}
			return bmz;
		}

		public override string ToString(string sw)
		{
			return sw;
		}
	}
}
