/*
 * Models configuration blocks that are read from and written to a text format: a header line
 * starting with a bracketed token, followed by NAME=value lines. PrgBlock gives each instance a
 * sequential ID and supplies the line reader and the name/value splitter. Each subclass defines a
 * Token to recognise its header, builds a new instance from block text in FromString, and writes
 * text back in ToString(sw). Ausgang and Ausgang_Diag derive their token, display text and image
 * from their AusgArt, and several of their members branch on the BMZtyp of a freshly created BMZ.
 * AF_SF and StrgParam are plain value holders describing selectable functions and parameters.
 */
using System;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1.Controls.Blocks;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.SolF1.Patterns;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
		#region PrgBlock
		public abstract class PrgBlock
		{
			/// <summary>
			/// Shared by all subclasses: each constructed block takes the next value, so IDs start
			/// at 0 and do not repeat within a process run.
			/// </summary>
			private static int primKey=0;
			public static string CRLF="\r\n";
			private int checkSum =0;
			private int id;
			public int ID { get {return id;} }
			public PrgBlock()
			{
				checkSum=0;
				id = primKey++;
			}
			/// <summary>
			/// Implementations use the receiver only as a parser. They return a new instance, or
			/// null when the text does not start with their Token or the header number fails to
			/// parse.
			/// </summary>
			public abstract PrgBlock FromString(string block);
			public abstract string ToString(string sw);
			/// <summary>
			/// Compares against Typ, the display text, case-sensitively, whereas BlockMatch
			/// compares the Token ignoring case.
			/// </summary>
			public bool TypeMatch(string block)
			{
				return block.StartsWith(Typ);
			}
			public abstract string Typ {get;}
			protected bool BlockMatch(string block)
			{
				return block.ToUpper().StartsWith(Token.ToUpper());
			}
			protected abstract string Token {get;}
			public virtual TreeNode DeviceNode
			{
				get 
				{
					TreeNode n = new TreeNode(this.Typ);
					// Tag holds this block, so code handling the node can reach the block.
					n.Tag = this;
					return n;
				}
			}
			/// <summary>
			/// Resets checkSum and then adds each character's code; for example, "AB" leaves 65 +
			/// 66 = 131.
			/// </summary>
			public bool Send(string content)
			{
				checkSum = 0;
				foreach (char c in content) 
					Send(c);
				return true;
			}
			public bool Send(char c)
			{
				try 
				{
					checkSum += c;
					return true;
				}
				catch
				{
					return false;
				}
			}
			protected string ReadLine(ref string block)
			{
				// Leading newlines are dropped first, so the IndexOf below never returns 0 and
				// blank lines are skipped. For example, "\n\nabc\ndef" yields "abc" and leaves
				// "def". A final line with no '\n' after it is not returned: null is returned
				// instead, which ends the callers' loops.
				while(block.IndexOf('\n')==0)
					block = block.Substring(1);
				string line=null;
				int index = block.IndexOf('\n');
				if (index > 0)
				{
					line= block.Substring(0,index);
					
					block= block.Substring(index+1);
				}
				return line;
			}
			protected NameValuePair Expression(string line)
			{
				return Expression(line, "=");
			}
			protected NameValuePair Expression(string line, string sep)
			{
				NameValuePair brp = new NameValuePair();
				// Splits at the first separator. For example, "[G1] = 0012" gives Name "G1" and
				// Value "0012". Names are trimmed on both sides and upper-cased, values are
				// trimmed only at the start, and brackets are removed from both. Without a
				// separator, the pair is returned as newly constructed.
				int i= line.IndexOf(sep);
				if (i>=0)
				{
					brp.Name = line.Substring(0,i).Trim().ToUpper();
					brp.Value = line.Substring(i+1).Replace('\n',(char)0).TrimStart();
					brp.Name = brp.Name.Replace("[","");
					brp.Name = brp.Name.Replace("]","");
					brp.Value = brp.Value.Replace("[","");
					brp.Value = brp.Value.Replace("]","");
				}
				return brp;
			}
		}
		public class AlarmAbh:	PrgBlock
		{
			public AlarmAbh()
			{
			}
			public AlarmAbh(int n)
			{
				nr = n;
			}
			int nr=0;
			int gruppe1=0;
			int melder1=0;
			int gruppe2=0;
			int melder2=0;
			protected override string Token
			{
				get {return "[AH ";}
			}
			public override string Typ
			{
				get {return Sprache.tx[46];}
			}

			public int Nummer
			{
				get{return nr;}
				set{nr=value;}
			}
			public int VonGruppe
			{
				get{return gruppe1;}		
				set{gruppe1 = value;}
			}
			public int BisGruppe
			{
				get{return gruppe2;}
				set{gruppe2 = value;}
			}
			public int VonMelder
			{
				get{return melder1;}
				set{melder1 = value;}
			}
			public int BisMelder
			{
				get{return melder2;}
				set{melder2 = value;}
			}
			public override PrgBlock FromString(string block)
			{
				if (! this.BlockMatch(block)) return null;
				string line = null;
				AlarmAbh ausg = new AlarmAbh();
				while ((line = ReadLine(ref block)) !=null)
				{
					if (line.ToUpper().StartsWith(Token))
					{
						// The number is the three characters after the four-character token, so
						// "[AH 012]" gives 12. Non-numeric text there makes the whole parse return
						// null.
						try{ausg.nr = int.Parse(line.Substring(4,3));}
						catch {ausg = null; break;}
					}
					else
					{
						NameValuePair brp = Expression(line);
						// Unknown names are ignored, and a name that appears twice keeps its last
						// value.
						if (brp.Name == "G1") ausg.gruppe1 = brp.IntValue;
						else
							if (brp.Name == "M1") ausg.melder1 = brp.IntValue;
							else
								if (brp.Name == "G2") ausg.gruppe2 = brp.IntValue;
								else
									if (brp.Name == "M2") ausg.melder2 = brp.IntValue;
					}
				}
				return ausg;
			}
			public override string ToString(string sw)
			{
				// Writes the header as "[Ah ". FromString still accepts it, because BlockMatch and
				// the header check compare upper-case text.
				string res = "[Ah "+nr.ToString(FormatStrings.F3)+"]"+CRLF
					+"G1="+gruppe1.ToString(FormatStrings.F4)+CRLF
					+"M1="+melder1.ToString(FormatStrings.F3)+CRLF
					+"G2="+gruppe2.ToString(FormatStrings.F4)+CRLF
					+"M2="+melder2.ToString(FormatStrings.F3)+CRLF;
				return res;
			}
		}

		/// <summary>
		/// Describes one selectable output function: its kind, the bit it stands for, its label and
		/// a text index. ToString returns the label.
		/// </summary>
		public class AF_SF
		{
			public enum AF_SFTyp
			{
				AF,
				SF
			}

			private AF_SFTyp typ = AF_SFTyp.AF;
			private int bit = -1;
			private string text = "";
			private int textindex = -1;

			public AF_SF(AF_SFTyp t, int b, string n, int ti)
			{
				typ = t;
				bit = b;
				text = n;
				textindex = ti;
			}

			public AF_SFTyp Typ
			{
				get { return typ; }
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
				return Text;
			}

			public int Value
			{
				get
				{
					// Turns a bit position into its mask: bit 3 gives 8, while the default -1 or
					// any position above 7 gives 0.
					if (bit >= 0 && bit <= 7)
						return (int)Math.Pow(2, bit);
					return 0;
				}
			}
		}
		
		public class Ausgang:	PrgBlock
		{
			private int knr;

			public enum AusgArt
			{
				Ausgang,
				Relais,
				Stl
			}

			protected int nr=0;
			protected string text = "";
			protected int schaltfunktion=0;
			protected int ausloesefunktion=0;
			protected int verzoegerung=0;
			protected int impuls=0;
			
			public Ausgang()
			{
			}
			public Ausgang(int nummer)
			{
				nr = nummer;
			}

			public AuslEreig.EATypCode EATypCode
			{
				get
				{
					switch (Art)
					{
						case AusgArt.Ausgang:	
							return AuslEreig.EATypCode.OC_Ausgang;
						case AusgArt.Relais:	
							return AuslEreig.EATypCode.Relais;
						case AusgArt.Stl:		
							return AuslEreig.EATypCode.Steuerlinie;
						default:
							return AuslEreig.EATypCode.OC_Ausgang;
					}
				}
			}

			AusgArt art = AusgArt.Ausgang;

			public Ausgang(AusgArt a)
			{
				art = a;
			}
			public Ausgang(int nummer, AusgArt a)
			{
				nr = nummer;
				art = a;
			}
			
			/// <summary>
			/// Token, Typ, ImageIndex and EATypCode all follow Art, so changing Art changes which
			/// header FromString accepts and which header ToString writes.
			/// </summary>
			public AusgArt Art
			{
				get { return art; }				
				set { art = value; }
			}

			public SimpleList.ImageIndex ImageIndex
			{
				get 
				{
					switch (Art)
					{
						case AusgArt.Ausgang:	return SimpleList.ImageIndex.Ausgang;
						case AusgArt.Relais:	return SimpleList.ImageIndex.Relais;
						case AusgArt.Stl:		return SimpleList.ImageIndex.Steuerlinie;
						default:				return SimpleList.ImageIndex.Ausgang;
					}
				}
			}

			protected override string Token
			{
				get 
				{ 
					switch (Art)
					{
						case AusgArt.Ausgang:	return "[AUSG ";
						case AusgArt.Relais:	return "[REL ";
						case AusgArt.Stl:		return "[STL ";
						default:				return "";
					}
				}
			}

			public override string Typ
			{
				get
				{
					switch (Art)
					{
						case AusgArt.Ausgang:	return Sprache.tx[95];
						case AusgArt.Relais:	return Sprache.tx[168];
						case AusgArt.Stl:		return Sprache.tx[169];
						default:				return "";
					}
				}
			}

			public int Nummer
			{
				get
				{
					return nr;
				}
				set
				{
					nr = value;
				}
			}

			public string Text
			{
				get
				{
					return text;
				}
				set
				{
					text = value;
				}
			}

			public string Info
			{
				get 
				{ 
					// Each call creates a new BMZ to read the current BMZtyp.
					BMZ bmz = new BMZ();
					if (bmz.BMZtyp == "F1")
					{
						if (nr <= 16)
						{
							return Typ+" "+nr.ToString(FormatStrings.F3);
						}
						else
						{
							// For "F1", numbers above 16 are grouped by eight using integer
							// division: nr 17 gives 16/8-1 = 1, and nr 25 gives 2. The result is
							// also stored in knr.
							knr = (nr-1)/8-1;
							return Typ+" "+nr.ToString(FormatStrings.F3)+" - "+Sprache.tx[166]+" "+knr;
						}
					}
					else 
					{
						// For any other BMZtyp, the threshold depends on the kind, checked through
						// its Typ text. Ausgang from 9, Relais from 4 and Stl from 3 get the
						// tx[432] suffix.
						if (((Typ == Sprache.tx[95] && nr >= 9) || (Typ == Sprache.tx[168] && nr >= 4) || (Typ == Sprache.tx[169] && nr >= 3)))
						{
							return Typ+" "+nr.ToString(FormatStrings.F3)+" - "+Sprache.tx[432];
						}
						return Typ+" "+nr.ToString(FormatStrings.F3);
					}
				}	
			}

			public static AF_SF[] Funktionen
			{
				get
				{
					BMZ bmz = new BMZ();
					// Chooses the configuration section by BMZtyp and casts whatever GetConfig
					// returns to AF_SF[].
					if (bmz.BMZtyp == "LED")
						return (AF_SF[])System.Configuration.ConfigurationSettings.GetConfig("AusgangLED");
					return (AF_SF[])System.Configuration.ConfigurationSettings.GetConfig("AusgangBMZ");
				}
			}

			public int Schaltfunktion
			{
				get { return schaltfunktion; }
				// Out-of-range values are silently ignored and the old value is kept. FromString
				// assigns the fields directly, so these checks do not apply to parsed input.
				set { if (value >= 0 && value <= 255) schaltfunktion = value; }
			}

			public int Ausloesefunktion
			{
				get { return ausloesefunktion; }
				set { if (value >= 0 && value <= 255) ausloesefunktion = value; }
			}

			public int Verzoegerung
			{
				get { return verzoegerung; }
				// Delay and pulse accept 0 to 250, a narrower range than the two function fields.
				set { if (value >= 0 && value <= 250) verzoegerung = value; }
			}

			public int Impuls
			{
				get { return impuls; }
				set { if (value >= 0 && value <= 250) impuls = value; }
			}

			public override TreeNode DeviceNode
			{
				get 
				{
					TreeNode n = new TreeNode(Typ+" "+nr.ToString(FormatStrings.F2));
					n.Tag = this;
					return n;
				}
			}

			public override PrgBlock FromString(string block)
			{
				if (! this.BlockMatch(block)) return null;
				string line = null;
				BMZ bmz = new BMZ();
				// The new instance copies this instance's Art, so the receiver decides which token
				// is accepted.
				Ausgang ausg = new Ausgang(Art);
				while ((line = ReadLine(ref block)) !=null)
				{
					if (line.ToUpper().StartsWith(Token))
					{
						try
						{
							ausg.nr = int.Parse(line.Substring(Token.Length,3));
							// Stl headers preset the trigger and switch functions by number and
							// BMZtyp; for example, F1 Stl 2 gets A=2 and S=4, and F2 Stl 4 gets
							// A=32. The header is always the first line, so any later S= or A=
							// line overrides these presets.
							if (ausg.art == AusgArt.Stl)
							{
								if (bmz.BMZtyp == "F1")
								{
									switch (ausg.nr)
									{
										case 1:
											ausg.Ausloesefunktion = 32;
											break;
										case 2:
											ausg.Ausloesefunktion = 2;
											ausg.Schaltfunktion = 4;
											break;
										case 3:
											ausg.Ausloesefunktion = 1;
											ausg.Schaltfunktion = 2;
											break;
									}
								}
								else if (bmz.BMZtyp == "F2")
								{
									switch (ausg.nr)
									{
										case 1:
										case 2:
											ausg.Ausloesefunktion = 1;
											ausg.Schaltfunktion = 2;
											break;
										case 3:
											ausg.Ausloesefunktion = 2;
											ausg.Schaltfunktion = 4;
											break;
										case 4:
											ausg.Ausloesefunktion = 32;
											break;
									}
								}
							}
						}
						catch {ausg = null; break;}
					}
					else
					{
						NameValuePair brp = Expression(line);
						if (brp.Name == "T") ausg.text = brp.Value;
						else
							if (brp.Name == "S") ausg.schaltfunktion = brp.IntValue;
							else
								if (brp.Name == "A") ausg.ausloesefunktion = brp.IntValue;
								else
									if (brp.Name == "V") ausg.verzoegerung = brp.IntValue;
									else
										if (brp.Name == "Z") ausg.impuls = brp.IntValue;
					}
				}
				return ausg;
			}

			public override string ToString(string sw)
			{
				// Builds the mixed-case header: "[AUSG " becomes "[Ausg ", and Trim then drops the
				// trailing space before the number is appended.
				string tok = Token.Substring(0,2)+Token.Substring(2).ToLower();
				BMZ bmz = new BMZ();
				int version = 8;
				bool mitImpuls = false;
				// When sw has at least 10 characters, the version is read from its two characters
				// starting at index 5; otherwise it stays 8.
				if (sw.Length >= 10)
					version = int.Parse(sw.Substring(5,2));
				// The Z= line is written always for "F2" and "LED", but for "F1" only from version
				// 8 on; for example, "F1" with version 7 omits it.
				if ((version >= 8 && bmz.BMZtyp == "F1") || bmz.BMZtyp == "F2" || bmz.BMZtyp == "LED")
					mitImpuls = true;
				string res = tok.Trim()+" "+nr.ToString(FormatStrings.F3)+"]"+CRLF;
				// "LED" output leaves out the T= line.
				if (bmz.BMZtyp != "LED")
					res = res+"T="+text+CRLF;
				res = res
					+"S="+schaltfunktion.ToString(FormatStrings.F3)+CRLF
					+"A="+ausloesefunktion.ToString(FormatStrings.F3)+CRLF
					+"V="+verzoegerung.ToString(FormatStrings.F3)+CRLF;
				if (mitImpuls)
					res = res+"Z="+impuls.ToString(FormatStrings.F3)+CRLF;
				return res;
			}
		}
		
		/// <summary>
		/// Parses the same headers as Ausgang, but keeps the text, a status word from Z= and a
		/// delay from V= instead of function settings.
		/// </summary>
		public class Ausgang_Diag:	PrgBlock
		{
			private int zst;
			private int knr;
			public enum AusgArt
			{
				Ausgang,
				Relais,
				Stl
			}

			private int nr=0;
			private string text = "";
			private int verz=0;
			private string status = "Ruhe";
			
			public Ausgang_Diag()
			{
			}
			public Ausgang_Diag(int nummer)
			{
				nr = nummer;
			}

			public AuslEreig.EATypCode EATypCode
			{
				get
				{
					switch (Art)
					{
						case AusgArt.Ausgang:	
							return AuslEreig.EATypCode.OC_Ausgang;
						case AusgArt.Relais:	
							return AuslEreig.EATypCode.Relais;
						case AusgArt.Stl:		
							return AuslEreig.EATypCode.Steuerlinie;
						default:
							return AuslEreig.EATypCode.OC_Ausgang;
					}
				}
			}

			AusgArt art = AusgArt.Ausgang;

			public Ausgang_Diag(AusgArt a)
			{
				art = a;
			}
			public Ausgang_Diag(int nummer, AusgArt a)
			{
				nr = nummer;
				art = a;
			}
			
			public AusgArt Art
			{
				get { return art; }				
				set { art = value; }
			}

			public SimpleList.ImageIndex ImageIndex
			{
				get 
				{
					switch (Art)
					{
						case AusgArt.Ausgang:	return SimpleList.ImageIndex.Ausgang;
						case AusgArt.Relais:	return SimpleList.ImageIndex.Relais;
						case AusgArt.Stl:		return SimpleList.ImageIndex.Steuerlinie;
						default:				return SimpleList.ImageIndex.Ausgang;
					}
				}
			}

			protected override string Token
			{
				get 
				{ 
					switch (Art)
					{
						case AusgArt.Ausgang:	return "[AUSG ";
						case AusgArt.Relais:	return "[REL ";
						case AusgArt.Stl:		return "[STL ";
						default:				return "";
					}
				}
			}

			public override string Typ
			{
				get
				{
					switch (Art)
					{
						case AusgArt.Ausgang:	return Sprache.tx[95];
						case AusgArt.Relais:	return Sprache.tx[168];
						case AusgArt.Stl:		return Sprache.tx[169];
						default:				return "";
					}
				}
			}

			public int Nummer
			{
				get
				{
					return nr;
				}
				set
				{
					nr = value;
				}
			}

			public string Text
			{
				get
				{
					return text;
				}
				set
				{
					text = value;
				}
			}

			public int Zst
			{
				get
				{
					return zst;
				}
			}

			public string Status
			{
				get
				{
					// The lowest set bit among 0x01 to 0x40 decides the text; for example, zst
					// 0x0C reports the text for 0x04. If the low byte is nonzero but has none of
					// those bits (such as 0x80), the previous status is returned, which is
					// initially "Ruhe".
					if ((zst & 0xff) == 0)
						status = Sprache.tx[446];
					else if ((zst & 0x01) != 0)
						status = Sprache.tx[442];
					else if ((zst & 0x02) != 0)
						status = Sprache.tx[463];
					else if ((zst & 0x04) != 0)
						status = Sprache.tx[181];
					else if ((zst & 0x08) != 0)
						status = Sprache.tx[123];
					else if ((zst & 0x10) != 0)
						status = Sprache.tx[289];
					else if ((zst & 0x20) != 0)
						status = Sprache.tx[464];
					else if ((zst & 0x40) != 0)
						status = Sprache.tx[448];
					return status;
				}
			}
			
			public int Verz
			{
				get
				{
					return verz;
				}
			}


			public string Info
			{
				get 
				{ 
					BMZ bmz = new BMZ();
					if (bmz.BMZtyp == "F1")
					{
						if (nr <= 16)
						{
							return Typ+" "+nr.ToString(FormatStrings.F3);
						}

						else
						{
							knr = (nr-1)/8-1;
							return Typ+" "+nr.ToString(FormatStrings.F3)+" - "+Sprache.tx[166]+" "+knr;
						}
					}
					else 
					{
						if (((Typ == Sprache.tx[95] && nr >= 9) || (Typ == Sprache.tx[168] && nr >= 4) || (Typ == Sprache.tx[169] && nr >= 3)))
						{
							return Typ+" "+nr.ToString(FormatStrings.F3)+" - "+Sprache.tx[432];
						}
						return Typ+" "+nr.ToString(FormatStrings.F3);
					}
				}	
			}
			
			public override TreeNode DeviceNode
			{
				get 
				{
					TreeNode n = new TreeNode(Typ+" "+nr.ToString(FormatStrings.F2));
					n.Tag = this;
					return n;
				}
			}

			public override PrgBlock FromString(string block)
			{
				if (! this.BlockMatch(block)) return null;
				string line = null;
				Ausgang_Diag ausg = new Ausgang_Diag(Art);
				while ((line = ReadLine(ref block)) !=null)
				{
					if (line.ToUpper().StartsWith(Token))
					{
						try
						{
							// Unlike Ausgang, no presets are applied after the header number is
							// read.
							ausg.nr = int.Parse(line.Substring(Token.Length,3));
						}
						catch {ausg = null; break;}
					}
					else
					{
						NameValuePair brp = Expression(line);
						if (brp.Name == "T") ausg.text = brp.Value;
						else
							if (brp.Name == "Z") ausg.zst = brp.IntValue;
							else
								if (brp.Name == "V") ausg.verz = brp.IntValue;
					}
				}
				return ausg;
			}
			public override string ToString(string sw)
			{
				// Returns the given sw as is instead of building text from the fields.
				return sw;
			}
		}

		/// <summary>
		/// Pairs a parameter kind with a display label, a text index and an integer value; only the
		/// label can be changed after construction.
		/// </summary>
		public class StrgParam
		{
			public enum ParamTyp
			{
				EATyp,
				Kennung,
				Ausgangstyp,
				Operator
			}

			private ParamTyp typ;
			private string bez = "";
			private int val = 0;
			private int textindex = -1;

			public StrgParam(ParamTyp t, string bezeichnung, int ti, int v)
			{
				typ = t;
				bez = bezeichnung;
				textindex = ti;
				val = v;
			}

			public ParamTyp Typ
			{
				get { return typ; }
			}

			public string Bezeichnung
			{
				get { return bez; }
				set { bez = value; }
			}

			public int Textindex
			{
				get { return textindex; }
			}

			public int Value
			{
				get { return val; }
			}
		}
		#endregion
}
