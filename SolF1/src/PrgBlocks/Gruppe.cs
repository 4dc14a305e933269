/*
 * A group block [G nnnn] with a text T and an alarm dependency AL. FromString parses the header
 * number and the two keys, and ToString writes the Token, the number, T and "Al" back.
 * AlarmAbhText turns AL into a text, while Info and NodeText build display labels.
 */
using System;
using System.Windows.Forms;


namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	public class Gruppe : PrgBlock
	{

	
		private int nr = 0;
		private string text = "";
		private int alarmabh = 0;
		private string alarmabhtext = "";

		public Gruppe()
		{
			// NOP
		}
		public Gruppe(int nummer)
		{
			nr = nummer;
		}

		protected override string Token
		{
			get { return "[G "; }
		}

		public override string Typ
		{
			get { return Sprache.tx[63]; }
		}

		public int Nummer 
		{
			get { return nr; }
			set { nr = value; } 
		}
		public int AlarmAbh 
			{
			get { return alarmabh;}
			set { alarmabh = value; }
		}
		public string AlarmAbhText 
		{
			get 
			{
				// Only single bit values 0 to 64 have a text; combined or other values give "".
				switch(alarmabh)
				{
					case 0: alarmabhtext = "";
						break;
					case 1: alarmabhtext = Sprache.tx[210]; //"Voralarm";
						break;
					case 2: alarmabhtext = Sprache.tx[211]; //"Brandalarm A";
						break;
					case 4: alarmabhtext = Sprache.tx[212];//"Brandalarm B";
						break;
					case 8: alarmabhtext = Sprache.tx[213];//"Voralarm technische Stoerung";
						break;
					case 16: alarmabhtext = Sprache.tx[214];//"Technische Stoerung";
						break;
					case 32: alarmabhtext = Sprache.tx[215];//"Alarm";
						break;
					case 64: alarmabhtext = Sprache.tx[216];//"Stoerung";
						break;
					default: alarmabhtext = "";
						break;
				}
				return alarmabhtext;
			}
		}
		public string Text
		{
			set { text = value; }
			get { return(text); }
		}

		public string Info
		{
			get 
			{
				return this.Typ + " " + nr.ToString(FormatStrings.F4); 
			}
			set { text = value; }
		}
		public string NodeText
		{
			get 
			{
				// Uses text 61 rather than the Typ text 63 that Info uses, and appends the group
				// text in brackets.
				return    Sprache.tx[61] + " " + this.Nummer.ToString(FormatStrings.F4) +
					" (" + this.Text + ")"; 
			}
		}

		public override PrgBlock FromString(string block)
		{

			if (!BlockMatch(block)) return null;
			string line = null;
			Gruppe eb = new Gruppe();
			while ((line = ReadLine(ref block)) != null)
			{
				if (line.ToUpper().StartsWith(Token))
				{
					try
					{
						// Token "[G " is three characters long, so Substring(3, 4) reads the next
						// four: "[G 0042]" gives 42.
						eb.nr = System.Int32.Parse(line.Substring(3, 4));
					}
					catch
					{
						eb = null;
						break;
					}
				}
				else
				{
					NameValuePair nv = Expression(line);
					// Only T and AL are taken; any other key is ignored.
					if (nv.Name == "T") eb.text = nv.Value;
					else if (nv.Name == "AL") eb.alarmabh = nv.IntValue;
				}
			}
			return eb;
		}

		public override string ToString(string sw)
		{
			// Token already ends with a space, so Token + number + "]" forms the header "[G
			// nnnn]".
			string block =   Token
						+ nr.ToString(FormatStrings.F4) + "]"+CRLF+
						"T=" + text + CRLF+
						"Al=" + alarmabh.ToString(FormatStrings.F3)+CRLF;
			return block;
		}

	}






}
