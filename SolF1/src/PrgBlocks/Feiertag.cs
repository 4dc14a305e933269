using System.Collections;
using System.Windows.Forms;
using System;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	/// <summary>
	/// Ein Feiertag besteht aus Tag und Monat
	/// </summary>
	public class TagMonat
	{
		private int tag = 0;
		private int monat = 0;
		public TagMonat()
		{
			tag = 0;
			monat = 0;
		}
		// Einzelne Tag und Monat-Properties
		public int Tag
		{
			set { tag = value; }
			get { return(tag); }
		}
		public int Monat
		{
			set { monat = value; }
			get { return(monat); }
		}
		/// <summary>
		/// Von Strings (Tag und Monat) initialisieren
		/// </summary>
		public TagMonat(string t, string m)
		{
			FromString(t, m);
		}
		/// <summary>
		/// Von DateTime initialisieren
		/// </summary>
		public TagMonat(DateTime d)
		{
			tag = d.Day;
			monat = d.Month;
		}
		/// <summary>
		/// Von einem DateTime-Objekt initialisieren.
		/// </summary>
		public void FromDateTime(DateTime dt)
		{
			tag = dt.Day;
			monat = dt.Month;
		}
		/// <summary>
		/// Von Strings (Tag und Monat) initialisieren
		/// </summary>
		public void FromString(string t, string m)
		{
			try
			{
				tag = int.Parse(t);
				monat = int.Parse(m);
				if(!IsValid)
					tag = monat = 0;
			}
			catch
			{
				// Any parse or range failure resets both parts to 0, so an entry is never half
				// valid.
				tag = monat = 0;
			}
		}
		/// <summary>
		/// Von Ints (Tag und Monat) initialisieren
		/// </summary>
		public void FromInt(int t, int m)
		{
			FromString(t.ToString(), m.ToString());
		}
		// Prüfen, ob tag und monat gültig sind
		private bool IsValid
		{
			get
			{
				// 0.0 stands for an unused slot and counts as valid.
				if(Tag == 0 && Monat == 0)
					return(true);
				try
				{
					// Year 2000 is a leap year, so 29.02 is accepted.
					DateTime dt = new DateTime(2000, Monat, Tag);
					return(true);
				}
				catch
				{
					return(false);
				}
			}
		}
			
		public override string ToString()
		{
			return Tag.ToString(FormatStrings.F2) + '.' + Monat.ToString(FormatStrings.F2);
		}
	}



	/// <summary>
	/// Repräsentiert die Feiertage
	/// </summary>
	public class Feiertag : PrgBlock
	{
		private ArrayList feiertage;

		public Feiertag()
		{
			Clear();
		}

		/// <summary>
		/// Liefert die 32 Feiertage
		/// </summary>
		public TagMonat[] Feiertage
		{
			// Returns a new array, but the TagMonat objects in it are shared, so changes to
			// elements stay in the list.
			get { return((TagMonat[])feiertage.ToArray(typeof(TagMonat))); }
		}
		/// <summary>
		/// Löscht alle Feiertage. 
		/// </summary>
		public void Clear()
		{

			// There are always exactly 32 slots, all 0.0 at first.
			feiertage = new ArrayList(32);
			for(int i = 0; i <= 31; i++)
				feiertage.Add(new TagMonat());
		}

		public override string Typ
		{
            get { return Sprache.tx[77]; }
		}

		protected override string Token
		{
			get { return "[FT]"; }
		}

		public override PrgBlock FromString(string block)
		{
			if (!BlockMatch(block)) return null;
			string line = null;
			Feiertag r = new Feiertag();
			int i = 0;
			while ((line = ReadLine(ref block)) != null)
			{
				if (!line.ToUpper().StartsWith(Token))
				{
					// Lines are split at ".", giving day as the name and month as the value, for
					// example "06.01".
					NameValuePair nv = Expression(line, ".");
					try
					{
						// A 33rd line throws an index exception, which is shown in a message box;
						// reading then carries on.
						r.Feiertage[i++].FromString(nv.Name, nv.Value);
					}
					catch (Exception e)
					{
						MessageBox.Show(e.Message);
					}
				}
			}

			return r;
		}

		public override string ToString(string sw)
		{
			string block = "[Ft]" + CRLF;
			foreach (TagMonat d in this.Feiertage)
				block += d.ToString() + CRLF;
			return block;
		}

		/// <summary>
		/// Berechnet den diesjährigen Ostersonntag.
		/// </summary>
		public TagMonat Ostersonntag
		{
			get
			{
				int des_jahr = System.DateTime.Now.Year;
				TagMonat os = new TagMonat();
				int a;
				int b;
				int c;
				int g;
				int h;
				int os_tag;

				// Gaussian Easter formula with the constants M=24 and N=5, valid for 1900-2099.
				// Example 2024: a=10, b=0, c=1, g=4, h=5, giving 22+9=31, so 31 March.
				a = des_jahr % 19;
				b = des_jahr % 4;
				c = des_jahr % 7;
				g = ((19 * a + 24) % 30);
				h = (2 * b + 4 * c + 6 * g + 5) % 7;
				os_tag = 22 + g + h;

				if (os_tag > 31) 
				{
					os_tag = os_tag - 31;
					// Gauss's exceptions: 26 April becomes 19 April, and 25 April becomes 18 April
					// when g=28 and a>10.
					if (os_tag == 26) os_tag = 19;
					if (os_tag == 25 && g == 28 && a > 10) os_tag = 18;
					os.FromInt(os_tag, 4);
				}
				else
				{
					os.FromInt(os_tag, 3);
				}
				return os;
			}
		}

		/// <summary>
		/// Berechnet die diesjährigen festen Feiertage
		/// </summary>
		public void AutoFill()
		{
			// All 32 slots are cleared first, so entries from a previous state never remain after
			// the 13 that are filled.
			foreach(TagMonat dt in this.Feiertage)
				dt.FromInt(0, 0);

			TagMonat os = this.Ostersonntag;
			// Easter Sunday is turned into a DateTime so the moving feasts can cross month
			// boundaries with AddDays.
			DateTime dos = new DateTime(System.DateTime.Now.Year, os.Monat, os.Tag);
			int i=0;
 
			this.Feiertage[i++].FromInt(1, 1);//* Neujahr
			this.Feiertage[i++].FromInt(6, 1);//*Dreikönige
			this.Feiertage[i++].FromDateTime(dos.AddDays(-2)); //Karfreitag
			this.Feiertage[i++].FromDateTime(dos.AddDays(1)); //Ostermontag
			this.Feiertage[i++].FromInt(1, 5);//1.Mai
			this.Feiertage[i++].FromDateTime(dos.AddDays(39));//Christi- Himmelfahrt- 39 Tage nach Ostersonntag
			this.Feiertage[i++].FromDateTime(dos.AddDays(50));//Pfingsten- 50 Tage nach Ostersonntag
			this.Feiertage[i++].FromDateTime(dos.AddDays(60));//Fronleichnam- 60 Tage nach Ostersonntag
			this.Feiertage[i++].FromInt(3, 10);//Tag der Deutschen Einheit 
			this.Feiertage[i++].FromInt(24, 12);
			this.Feiertage[i++].FromInt(25, 12);
			this.Feiertage[i++].FromInt(26, 12);
			this.Feiertage[i++].FromInt(31, 12);
		}
	}
}
