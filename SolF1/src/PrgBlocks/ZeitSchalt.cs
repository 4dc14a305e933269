/*
 * Models a switching time of a clock: an hour, a minute and an on/off flag, kept valid by falling
 * back to 00:00 off whenever input is out of range or cannot be parsed. Schaltzeit parses the text
 * form "HH:MM,x" by cutting the line at ':' and ',' in turn and writes the same form back.
 * TagSchaltZeit and AlleZeiten each hold a weekday and four Schaltzeit slots. The first writes the
 * day and each time on separate lines, the second puts the whole day on one line.
 */
using System;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	/// <summary>
	/// Die Klasse Schaltzeit beührt die Schaltzeit einer Uhr.
	/// </summary>
	public class Schaltzeit
	{
		private int stunde = 0;
		private int minute = 0;
		private bool ein = false;

        #region Constructor
        /// <summary>
        /// Kostruktor des Schaltzeit.
        /// </summary>
        public Schaltzeit()
		{
			this.stunde = this.minute = 0;
			this.ein = false;
        }

        /// <summary>
        /// Kostruktor des Schaltzeit.
        /// </summary>
        /// <param name="s">Die Stunde.</param>
        /// <param name="m">Die Minute.</param>
        /// <param name="e">Der Schaltzustand.</param>
        public Schaltzeit(int s, int m, bool e)
		{
			// Goes through FromInt, so an invalid hour or minute gives 00:00 off instead of an
			// exception.
			this.FromInt(s, m, e);
        }

        /// <summary>
        /// Kostruktor des Schaltzeit.
        /// </summary>
        /// <param name="s">Die Stunde.</param>
        /// <param name="m">Die Minute.</param>
        /// <param name="e">Der Schaltzustand.</param>
        public Schaltzeit(string s, string m, string e)
        {
            this.FromString(s, m, e);
        }
        #endregion

        #region Methoden

        /// <summary>
        /// Setzt den Schaltzeitwert.
        /// </summary>
        /// <param name="s">Die Stunde.</param>
        /// <param name="m">Die Minute.</param>
        /// <param name="e">Der Schaltzustand.</param>
        /// <returns></returns>
        public void FromString(string s, string m, string e)
		{
			try
			{
                // Only "e" or "1", in either case, switches on; any other flag, such as "a", means
                // off. A non-numeric hour or minute throws and lands in the reset below.
                this.FromInt(int.Parse(s), int.Parse(m), e.ToLower() == "e" || e.ToLower() == "1");
			}
			catch
			{
				this.stunde = this.minute = 0;
				this.ein = false;
			}
		}

        /// <summary>
        /// Die Stunde und die minute.
        /// </summary>
        /// <param name="s">Der String der Schaltzeit.</param>
        /// <returns></returns>
		public void FromString(string s)
		{
			try
			{
				// The three helpers consume the string in order, so each one sees only what the
				// previous one left. For "07:30,e" they return "07", "30" and "e". For "07:30"
				// with no comma they return "07", "00" and "3", which gives 07:00 off.
				string std = StundeFromLine(ref s);
				string min = MinuteFromLine(ref s);
				string ea  = EAFromLine(ref s);
				FromString(std, min, ea);
			}
			catch
			{
				this.stunde = this.minute = 0;
				this.ein = false;
			}
		}

		/// <summary>
		/// Setzt den Schaltzeitwert.
		/// </summary>
		/// <param name="s">Die Stunde.</param>
		/// <param name="m">Die Minute.</param>
		/// <param name="e">Der Schaltzustand.</param>
		public void FromInt(int s, int m, bool e)
		{
			// Both parts are checked together, so 24:00 or 12:60 resets the whole value to 00:00
			// off, including the flag.
			if(s >= 0 && s <= 23 && m >= 0 && m <= 59)
			{
				this.stunde = s;
				this.minute = m;
				this.ein = e;
			}
			else
			{
				this.stunde = this.minute = 0;
				this.ein = false;
			}
		}

		/// <summary>
		/// Der Schaltwert.
		/// </summary>
		public bool Ein
		{
			get { return this.ein; }
			set { this.ein = value; }
		}

		/// <summary>
		/// Die Schaltzeit als String.
		/// </summary>
		/// <returns>Die umgewendelte Schaltzeit.</returns>
		public override string ToString()
		{
			// Writes the same "hour:minute,flag" shape that FromString(string) reads, with "e" for
			// on and "a" for off.
			string erg = stunde.ToString(FormatStrings.F2) + ":" + minute.ToString(FormatStrings.F2)
				+ "," + (((this.ein)?"e":"a"));
			return erg;
		}

		private string StundeFromLine(ref string line)
		{
			string erg = "00";
			line = line.Trim();
			// The colon must come after at least one character. For "730,e" no split happens, the
			// hour stays "00", and the minute becomes "730", which FromInt then rejects.
			int ix = line.IndexOf(":");
			if(ix > 0)
			{
				erg = line.Substring(0, ix);
				line = line.Substring(ix + 1);
			}
			return erg;
		}

		/// <summary>
		/// Gibt die Minute der Schaltuhr.
		/// </summary>
		/// <param name="line">Die Platzhalterposition aus dem Expression </param>
		/// <returns></returns>
		private string MinuteFromLine(ref string line)
		{
			string erg = "00";
			line = line.Trim();
			int ix = line.IndexOf(",");
			if(ix > 0)
			{
				erg = line.Substring(0, ix);
				line = line.Substring(ix + 1);
			}
			return erg;
		}

		private string EAFromLine(ref string line)
		{
			try
			{
				line = line.Trim();
				// An empty remainder makes Substring throw, and the catch turns that into "a",
				// meaning off.
				string erg = line.Substring(0, 1);
				line = "";
				return erg;
			}
			catch
			{
				return "a";
			}
		}

		public DateTime ToDateTime()
		{
			// Every result falls on the same fixed day, so only hour and minute carry meaning and
			// results compare by time of day.
			return new DateTime(1990, 1, 1, this.stunde, this.minute, 0, 0);
		}

		public void FromDateTime(DateTime dt, bool ea)
		{
			this.FromInt(dt.Hour, dt.Minute, ea);
		}
        #endregion
    }

    //Klasse zum Speichern von 4 Zeiten pro Tag
    public class TagSchaltZeit
    {
        public enum WochenTag 
        {
            Mo = 1,
            Di = 2,
            Mi = 3,
            Do = 4,
            Fr = 5,
            Sa = 6,
            So = 7
        }

        public WochenTag Tag;
        /// <summary>
        /// Every slot is created up front, so SetzeZeit and ToString never meet a null entry unless
        /// the public array is replaced.
        /// </summary>
        public Schaltzeit[] zeiten = new Schaltzeit[4] { new Schaltzeit(), new Schaltzeit(), new Schaltzeit(), new Schaltzeit() };

        public TagSchaltZeit(WochenTag t)
        {
            Tag = t;
        }

        public void SetzeZeit(int nr, string z)
        {
            // Slot numbers above 3 are ignored without error.
            if (zeiten.Length >=nr+1)
                zeiten[nr].FromString(z);
        }
        public void SetzeZeit(int nr, int std, int min, bool ein)
        {
            if (zeiten.Length >= nr + 1)
                zeiten[nr].FromInt(std, min, ein);
        }

        public override string ToString()
        {
            string erg="";
            string tag=null;
            switch(Tag)
            {
                case WochenTag.Mo:
                    tag = "Mo";
                    break;
                case WochenTag.Di:
                tag = "Di";
                    break;
                case WochenTag.Mi:
                tag = "Mi";
                    break;
                case WochenTag.Do:
                tag = "Do";
                    break;
                case WochenTag.Fr:
                tag = "Fr";
                    break;
                case WochenTag.Sa:
                tag = "Sa";
                    break;
                case WochenTag.So:
                tag = "So";
                    break;

            }
            // A Tag value outside Mo to So, for example one cast from an int, produces an empty
            // string.
            if (tag != null)
            {
                erg += tag + PrgBlock.CRLF;
                foreach (Schaltzeit s in zeiten)
                    erg += s.ToString() + PrgBlock.CRLF;
            }

            return erg;
        }


    }
    //Klasse zum Speichern der 4 Zeiten eines Tages, ausgegeben in einer Zeile
    public class AlleZeiten
    {
        public enum WochenTag 
        {
            Mo = 1,
            Di = 2,
            Mi = 3,
            Do = 4,
            Fr = 5,
            Sa = 6,
            So = 7
        }

        public WochenTag Tag;
        public Schaltzeit[] zeiten = new Schaltzeit[4] { new Schaltzeit(), new Schaltzeit(), new Schaltzeit(), new Schaltzeit() };

        public AlleZeiten(WochenTag t)
        {
            Tag = t;
        }

        public override string ToString()
        {
            string erg = "";
            string tag = null;
            switch (Tag)
            {
                case WochenTag.Mo:
                    tag = "Mo";
                    break;
                case WochenTag.Di:
                    tag = "Di";
                    break;
                case WochenTag.Mi:
                    tag = "Mi";
                    break;
                case WochenTag.Do:
                    tag = "Do";
                    break;
                case WochenTag.Fr:
                    tag = "Fr";
                    break;
                case WochenTag.Sa:
                    tag = "Sa";
                    break;
                case WochenTag.So:
                    tag = "So";
                    break;

            }
            if (tag != null)
            {
                // Produces one line per day: the day, four spaces, then each time followed by two
                // spaces, and a single CRLF at the end.
                erg += tag + "    ";
                foreach (Schaltzeit s in zeiten)
                    erg += s.ToString() + "  ";
                erg += PrgBlock.CRLF;
            }

            return erg;
        }


    }
}
