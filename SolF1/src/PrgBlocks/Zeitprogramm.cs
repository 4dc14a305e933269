using System;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	/// <summary>
	/// Wochen-Zeitprogramm "[Zp nn]": je Wochentag eine Zeile mit dem Tag (Mo..So),
	/// gefolgt von seinen vier Schaltzeiten "hh:mm,e" bzw. "hh:mm,a".
	/// </summary>
	public class Zeitprogramm : PrgBlock
	{
		private int nr = 0;
		private TagSchaltZeit[] tage =
		{
			new TagSchaltZeit(TagSchaltZeit.WochenTag.Mo),
			new TagSchaltZeit(TagSchaltZeit.WochenTag.Di),
			new TagSchaltZeit(TagSchaltZeit.WochenTag.Mi),
			new TagSchaltZeit(TagSchaltZeit.WochenTag.Do),
			new TagSchaltZeit(TagSchaltZeit.WochenTag.Fr),
			new TagSchaltZeit(TagSchaltZeit.WochenTag.Sa),
			new TagSchaltZeit(TagSchaltZeit.WochenTag.So)
		};

		#region Constructor
		public Zeitprogramm()
		{
		}
		#endregion

		#region Eigenschaften
		public TagSchaltZeit Montag		{ get { return tage[0]; } }
		public TagSchaltZeit Dienstag	{ get { return tage[1]; } }
		public TagSchaltZeit Mittwoch	{ get { return tage[2]; } }
		public TagSchaltZeit Donnerstag	{ get { return tage[3]; } }
		public TagSchaltZeit Freitag	{ get { return tage[4]; } }
		public TagSchaltZeit Samstag	{ get { return tage[5]; } }
		public TagSchaltZeit Sonntag	{ get { return tage[6]; } }

		public string Info
		{
			get { return Typ + " " + nr.ToString(FormatStrings.F2); }
		}
		#endregion

		#region Methoden
		/// <summary>
		/// Das Signalwort zur Erkennung des Blockes.
		/// </summary>
		protected override string Token
		{
			get { return "[ZP "; }
		}

		/// <summary>
		/// Die Zeichenkette zur Beschreibung des Datentyps.
		/// </summary>
		public override string Typ
		{
			get { return Sprache.tx[171]; }
		}

		/// <summary>
		/// Erzeugt ein Zeitprogramm aus dem Programmierstring. Eine Tageszeile wählt den Tag,
		/// die folgenden Zeilen sind dessen Schaltzeiten 1 bis 4 (weitere werden übergangen).
		/// </summary>
		public override PrgBlock FromString(string block)
		{
			if (!BlockMatch(block)) return null;
			string line = null;
			Zeitprogramm zp = new Zeitprogramm();
			TagSchaltZeit tag = null;
			int i = 0;
			while ((line = ReadLine(ref block)) != null)
			{
				if (line.ToUpper().StartsWith(Token))
				{
					try
					{
						zp.nr = int.Parse(line.Substring(Token.Length, 2));
					}
					catch
					{
						zp = null;
						break;
					}
					continue;
				}
				TagSchaltZeit t = zp.TagAusZeile(line);
				if (t != null)
				{
					tag = t;
					i = 0;
				}
				else if (tag != null)
					tag.SetzeZeit(i++, line);
			}
			return zp;
		}

		private TagSchaltZeit TagAusZeile(string line)
		{
			foreach (TagSchaltZeit t in tage)
				if (t.Tag.ToString().ToUpper() == line.Trim().ToUpper())
					return t;
			return null;
		}

		/// <summary>
		/// Gibt das Zeitprogramm als String wieder.
		/// </summary>
		/// <param name="sw">Der Softwarestand des BMZ.</param>
		public override string ToString(string sw)
		{
			string block = "[Zp " + nr.ToString(FormatStrings.F2) + "]" + CRLF;
			foreach (TagSchaltZeit t in tage)
				block += t.ToString();
			return block;
		}
		#endregion
	}
}
