/*
 * Converts two kinds of project-file sections to objects and back: a numbered LED section with a
 * "[LED nnn]" header and N, G1, M1, G2 and M2 lines, and an LEDTAB section. Each FromString
 * ignores the instance it is called on and returns a new object. It returns null when BlockMatch
 * rejects the block or the LED number can't be read. ToString(sw) writes an object back as section
 * text. LED output depends on the firmware version and the BMZ type, while LEDTAB output is just
 * its header.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	/// <summary>
	/// LED-Block
	/// </summary>
	public class LED : PrgBlock
    {
		private int art;
		private int nr = 0;
        
		/// <summary>
		/// FromString sets this to 1 when it reads the header, so a parsed LED without an N line
		/// gets 1, not 0.
		/// </summary>
		private int net_id = 0;

		private int von_grup = 0;
		private int von_meld = 0;
		private int bis_grup = 0;
		private int bis_meld = 0;

		public LED() {}

		/// <summary>LED-Nummer</summary>
		public LED(int n)
		{
			nr = n;
		}

		/// <summary>Drucktext</summary>
		public string Info
		{
			get
			{
				return "LED " + nr.ToString();
			}
		}

		/// <summary>LED-Nummer</summary>
		public int Nr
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

		/// <summary>LED-Art</summary>
		public int Art
		{
			get
			{
				return art;
			}
			set
			{
				art = value;
			}
		}


        /// <summary>Netz-ID</summary>
        public int Net_ID
		{
			get
			{
				return net_id;
			}
			set
			{
				net_id = value;
			}
		}

		/// <summary>Gruppe von</summary>
		public int Von_Grup
		{
			get
			{
				return von_grup;
			}
			set
			{
				von_grup = value;
			}
		}

		/// <summary>Melder von</summary>
		public int Von_Meld
		{
			get
			{
				return von_meld;
			}
			set
			{
				von_meld = value;
			}
		}

		/// <summary>Gruppe bis</summary>
		public int Bis_Grup
		{
			get
			{
				return bis_grup;
			}
			set
			{
				bis_grup = value;
			}
		}

		/// <summary>Melder bis</summary>
		public int Bis_Meld
		{
			get
			{
				return bis_meld;
			}
			set
			{
				bis_meld = value;
			}
		}

		/// <summary>LED-Block-Token</summary>
		protected override string Token
		{
			get
			{
				return "[LED ";
			}
		}

		/// <summary>Lesbare Typbezeichung</summary>
		public override string Typ
		{
			get
			{
				return Sprache.tx[408];	// "Optische Anzeige";
			}
		}

		/// <summary>LED aus String erzeugen</summary>
		/// <param name="block">String mit Projektdaten</param>
		/// <returns>Fehlerhaftes Objekt: null</returns>
		public override PrgBlock FromString(string block)
		{
			if (!BlockMatch(block))
				return null;
			string line = null;

			LED l = new LED();
			while ((line = ReadLine(ref block)) != null)
			{
				if (line.ToUpper().StartsWith(Token))
				{
					try
					{
						// Token "[LED " has five characters, so the number is the next three:
						// "[LED 012]" gives nr 12. A short or non-numeric header throws, and the
						// catch makes the whole result null.
						l.nr = int.Parse(line.Substring(5, 3));

                        l.net_id = 1;

						// Both group bounds start at the LED number, so a section without G1 or G2
						// lines covers only that group.
						l.von_grup = l.nr;
						l.bis_grup = l.nr;
					}
					catch
					{
						l = null;
						break;
					}
				}
				else
				{
					// Names are matched exactly and unknown ones are skipped; a repeated key keeps
					// its last value.
					NameValuePair nv = Expression(line);
					if (nv.Name == "N") l.net_id = nv.IntValue;
					else if (nv.Name == "G1") l.von_grup = nv.IntValue;
					else if (nv.Name == "M1") l.von_meld = nv.IntValue;
					else if (nv.Name == "G2") l.bis_grup = nv.IntValue;
					else if (nv.Name == "M2") l.bis_meld = nv.IntValue;
				}
			}
			return l;
		}

		/// <summary>
		/// Gibt den BMZ-Datenteil zurück
		/// </summary>
		/// <param name="sw">Firmwareversion</param>
		/// <returns>LED-Produktionsdaten</returns>
		public override string ToString(string sw)
		{
            string reinit;
			// Used when sw has fewer than ten characters; 6 and 1 pass the version test below, so
			// a short or empty sw still produces the block.
			int iMajF2 = 6;
			int iMinF2 = 1;

			BMZ b = new BMZ();

			if (sw.Length >= 10)
			{
				// Characters 5-6 give the major number and 8-9 the minor number, e.g. "07" and
				// "02" give 7 and 2; non-digits there make int.Parse throw, and nothing here
				// catches it.
				iMajF2 = int.Parse(sw.Substring(5, 2));
				iMinF2 = int.Parse(sw.Substring(8, 2));
			}

			// Ab F2_6.01 darf der LED-Block verwendet werden. Erfordert auch eine BMZ-Firmware mit neuem End-Protokoll.
			if (iMajF2 > 6 || (iMajF2 == 6 && iMinF2 >= 1 || b.BMZtyp == "F2"))
			{
				// The test passes from version 6.01 upward and, on an F2 BMZ, for any version;
				// 5.09 on another BMZ type gives "". Only nr, net_id and von_grup come from the
				// object: M1, G2 and M2 are written as fixed zeros.
				reinit = Token + nr.ToString(FormatStrings.F3) + "]" + CRLF +
					"N=" + net_id.ToString(FormatStrings.F3) + CRLF +
					"G1=" + von_grup.ToString(FormatStrings.F4) + CRLF +
					"M1=000" + CRLF +
					"G2=0000" + CRLF +
					"M2=000" + CRLF;
			}
			else
				reinit = "";
			return reinit;
		}
	}


    /// <summary>
    /// Schnittstellen-LED Block
    /// </summary>
    public class LED_Tableau : PrgBlock
    {
        string sw_version = "";
        /// <summary>
        /// Both start at 1, the values FromString also sets on a LEDTAB header; sw_version starts
        /// empty instead of the version string set there.
        /// </summary>
        int spg24v = 1;
        int rs485 = 1;


        public LED_Tableau() {}


        public string SW
        {
            get { return sw_version; }
            set { sw_version = value; }
        }

        public int Spg24V
        {
            get { return spg24v; }
            set { spg24v = value; }
        }

        public int RS485
        {
            get
            {
                return rs485;
            }
            set
            {
                rs485 = value;
            }
        }

        /// <summary>LED-Block-Token</summary>
        protected override string Token
        {
            get
            {
                return "[LEDTAB";
            }
        }

        /// <summary>Lesbare Typbezeichung</summary>
        public override string Typ
        {
            get
            {
                return Sprache.tx[412];
            }
        }

        /// <summary>LED aus String erzeugen</summary>
        /// <param name="block">String mit Projektdaten</param>
        /// <returns>Fehlerhaftes Objekt: null</returns>
        public override PrgBlock FromString(string block)
        {
            if (!BlockMatch(block))
                return null;
            string line = null;
            BMZ b = new BMZ();

            LED_Tableau l = new LED_Tableau();
            while ((line = ReadLine(ref block)) != null)
            {
                if (line.ToUpper().StartsWith(Token))
                {
                    // The header is passed to Expression with "]", and the defaults below are
                    // applied only when the resulting name is exactly LEDTAB.
                    NameValuePair tkn = Expression(line, "]");
                    if (tkn.Name == "LEDTAB")	// Tokenname, Adresse
                    {
                        try
                        {
                            l.sw_version = "S155A00.10";
                            l.spg24v = 1;
                            l.rs485 = 1;
                        }
                        catch
                        {
                            l = null;
                            break;
                        }
                    }
                }
                else
                {
                    // Only the S key is read, overriding spg24v; sw_version and rs485 keep the
                    // values set above.
                    NameValuePair nv = Expression(line);
                    if (nv.Name == "S") l.spg24v = nv.IntValue;                    
                }
            }
            return l;
        }

        /// <summary>
        /// Gibt den BMZ-Datenteil zurück
        /// </summary>
        /// <param name="sw">Firmwareversion</param>
        /// <returns>LED-Produktionsdaten</returns>
        public override string ToString(string sw)
        {
            // Writes only the header "[LEDTAB]"; sw and the fields don't affect the output, so a
            // value read from S is not written back.
            string reinit =Token + "]" + CRLF;
             			               
            return reinit;
        }
    }

}
