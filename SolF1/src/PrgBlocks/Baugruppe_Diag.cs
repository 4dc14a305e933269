/*
 * Holds the fields of one text block of "Name=Value" lines, marked by a "[BG" header, that
 * FromString reads into a new instance. Most values have only getters, so they can only be set by
 * parsing.
 */
using System;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	public class Baugruppe_Diag : PrgBlock
	{
		public Baugruppe_Diag ()
		{
		}

		public 	int		Nr
		{
			get { return nr; }
			set	{ nr = value; }
		}

		public 	string	SW
		{
			get { return sw; }
			set	{ sw = value; }
		}

		public 	int		KTYP
		{
			get { return ktyp; }
		}

		public 	int		ZST
		{
			get { return zst; }
			set	{ zst = value; }
		}

		public 	int		SYS
		{
			get { return sys; }
		}

		public 	int		SCHIRM
		{
			get { return schirm; }
		}

		public 	int		MZ1
		{
			get { return mz1; }
		}

		public 	int		MZ2
		{
			get { return mz2; }
		}

		public 	int		KONF
		{
			get { return konf; }
		}

		public 	int		NACKZ
		{
			get { return nackz; }
		}

		public	override string		Typ { get { return Sprache.tx[166]; } }
		protected override string	Token { get { return "[BG"; } }

		private		int		nr;
		private		int		schirm;
		private		int		konf;

		private	string	sw = "";
		private int	ktyp = 0;
		private int	zst = 0;
		private	int	sys = 0;
		private	int mz1 = 0;
		private	int mz2 = 0;
		private	int nackz = 0;
		/// <summary>
		/// Returns null if BlockMatch fails or the header number cannot be parsed. Other lines are
		/// matched by exact key, later duplicates overwrite earlier ones and unknown keys are
		/// skipped.
		/// </summary>
		public override PrgBlock		FromString (string block)
		{
			if (!BlockMatch (block)) return null;

			string		s = null;
			Baugruppe_Diag	ptb = new Baugruppe_Diag ();

			while (true)
			{
				s = ReadLine (ref block);
				if (s == null) break;

				if (s.ToUpper().StartsWith (Token))
				{
					try
					{
						// The token is three characters, so the two digits are taken from position
						// 4, for example "[BG 07]" gives 7.
						ptb.nr = Int32.Parse (s.Substring (4, 2));
					}
					catch
					{
						ptb = null;
						break;
					}
				}
				else
				{
					NameValuePair	nvp = Expression (s);
					// SW keeps the raw text value, while all other keys are read as integers.
					if (nvp.Name == "SW") ptb.sw = nvp.Value;				else
					if (nvp.Name == "D")  ptb.ktyp = nvp.IntValue;			else
					if (nvp.Name == "Z") ptb.zst = nvp.IntValue;			else
					if (nvp.Name == "S") ptb.sys = nvp.IntValue;			else
					if (nvp.Name == "ZS") ptb.schirm = nvp.IntValue;		else
					if (nvp.Name == "M1") ptb.mz1 = nvp.IntValue;			else
					if (nvp.Name == "M2") ptb.mz2 = nvp.IntValue;			else
					if (nvp.Name == "K") ptb.konf = nvp.IntValue;			else
					if (nvp.Name == "N") ptb.nackz = nvp.IntValue;
				}
			}
			
			return ptb;
		}

		/// <summary>
		/// Returns the argument unchanged and does not write out any field of this block.
		/// </summary>
		public 	override string			ToString (string sw)
		{
			return sw;
		}
	}
}
