/*
 * A diagnostic view of a device read from a [485 nnn] block, holding the software version SW, the
 * device type code D, the FAT and FBF states and a status word ZS. The status word drives
 * FAT_Status and Kanal, while DevTyp maps four type codes to texts. Only FromString fills the
 * object, and ToString returns its argument.
 */
using System;
using System.Windows.Forms;


namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	public class FAT_Diag : PrgBlock
	{

		private int fat_zst;
		private int fbf_zst;
		private int stz;
		private int nr = 0;
		private string sw_vers = "";
		private int typ = 0;
		public string devtyp = "";
		private string status = "";
		private string kanal = "";

		public FAT_Diag()
		{
			// NOP
		}
		public FAT_Diag(int nummer)
		{
			nr = nummer;
		}
		public int Nummer 
		{
			// Returns nr - 1, so header number 1 becomes 0.
			get { return (nr -1);}
		}

		public override string Typ
		{
			get { return Sprache.tx[465]; } //Feuerwehrmelder
		}

		protected override string Token
		{
			get { return "[485 "; }
		}

		public string FAT_Status
		{
			get 
			{ 
				// Only bit 0x10 of the status word is tested.
				if((stz & 0x10) == 0)
					status = Sprache.tx[446];  //"Ruhe";
				else
					status = Sprache.tx[124]; // "kein Alarm ueberwacht";

				return(status);
			}
		}

		public int FBF_Zst
		{
			get { return(fbf_zst); }
		}

		public int FAT_Zst
		{
			get { return(fat_zst); }
		}

		public string Kanal
		{
			get 
			{ 
				// Channel bits are 0x40 (A) and 0x80 (B).
				if((stz & 0xC0) == 0)
					kanal = "";
				else if((stz & 0xC0) == 0x40 )
					kanal = "A     "; 
				else if((stz & 0xC0) == 0x80 )
					kanal = "     B";  
				else if((stz & 0xC0) == 0xC0 )
					kanal = "A    B"; 
				return(kanal);
			}
		}

		public string SW_Vers
		{
			get { return(sw_vers); }
		}

		public int DevTypCode
		{
			get { return(typ); }
		}

		public string DevTyp
		{
			get 
			{
				// Codes 61, 62, 63 and 81 have texts. Any other code keeps whatever text devtyp
				// already holds, which is empty at first.
				if(typ == 61)
					devtyp = Sprache.tx[268];//"Brandschutz GT";
				else if(typ == 62)
					devtyp = Sprache.tx[466];//"Brandfrueherk. OT";
				else if(typ == 63)
					devtyp = Sprache.tx[467];//"Brandfrueherk. GT";
				else if(typ == 81)
					devtyp = Sprache.tx[468];//"Feuerwehrtableau";
                        
				return(devtyp);
			}
		}

		public override PrgBlock FromString(string block)
		{

			if (!BlockMatch(block)) return null;

			string line = null;
			FAT_Diag dt = new FAT_Diag();
			while ((line = ReadLine(ref block)) != null)
			{
				if (line.ToUpper().StartsWith(Token))
				{
					try
					{
						// Reads three characters after the five-character token, so "[485 012]"
						// gives 12; a failure discards the block, which becomes null.
						dt.nr = System.Int32.Parse(line.Substring(Token.Length, 3));
					}
					catch
					{
						dt = null;
						break;
					}
				}
				else
				{
					NameValuePair nv = Expression(line);
					if (nv.Name == "SW") 
					{
						// Keeps at most the first ten characters of the version.
						if(nv.Value.Length >= 10)
							dt.sw_vers = nv.Value.Substring(0, 10);
						else
							dt.sw_vers = nv.Value;

					}
					else if (nv.Name == "D") 
						dt.typ = nv.IntValue;
					else if (nv.Name == "FAT") 
						dt.fat_zst = nv.IntValue;
					else if (nv.Name == "FBF") 
						dt.fbf_zst = nv.IntValue;
					else if (nv.Name == "ZS") 
						dt.stz = nv.IntValue;
				}
			}
			return dt;
		}

		public override string ToString(string sw)
		{
			return(sw);
		}
	}
}
