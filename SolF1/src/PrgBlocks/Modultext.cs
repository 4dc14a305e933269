/*
 * Defines three parser block kinds, the text block Modultext ("[MT "), the network node readout
 * Netzwerk_Diag ("[ARC ") and the network settings NetzwerkPara ("[NET]"), plus BlockTyp, a set of
 * localized block-type labels. Parser uses each PrgBlock subclass as a prototype. FromString
 * checks the block with BlockMatch, then reads the header and NAME=value lines through the base
 * ReadLine and Expression helpers into a new instance. ToString(sw) writes the instance back as
 * fixed-width text where the class supports writing. Whether anything is written depends on the
 * central type, read from a new BMZ, and for Modultext also on a software number cut from sw.
 */
using System;
using TELLERIO.SELVEVIK.SolF1;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	#region Modultext
    public class Modultext : PrgBlock
    {
        #region privatevariables
        private int nr;
        private int seg;
        private int adr;
        private int kan;
        private string text;
        #endregion
        #region constants
        public int max_text = 932;
        #endregion

        /// <summary>
		/// Constructor
		/// </summary>
        public Modultext()
        {
        }
        #region properties
        public int Nummer
        {
            get{ return this.nr;}
            set{ this.nr = value;}
        }
        public int Segment
        {
            get{ return this.seg;}
            set{ this.seg = value;}
        }
        public int Adresse
        {
            get{ return this.adr;}
            set{ this.adr = value;}
        }
        public int Kanal
        {
            get{ return this.kan;}
            set{ this.kan = value;}
        }
        public string Text
        {
            get{ return this.text;}
            set{ this.text = value;}
        }
        #endregion

        #region Parsermethoden
        public override string Typ
        {
            get{ return Sprache.tx[373];}
        }
        protected override string Token
        {
            get{ return "[MT ";}
        }
        /// <summary>
        /// The four characters right after the four-character token are the text number; for
        /// example, a header "[MT 0012]" gives nr = 12. A header that fails to parse discards the
        /// block by returning null.
        /// </summary>
        public override PrgBlock FromString(string block)
        {
            if (!BlockMatch(block)) return null;
            string myLine = null;
            Modultext x = new Modultext();
            while ((myLine = ReadLine(ref block)) != null)
            {
                if(myLine.ToUpper().StartsWith(Token))
                {
                    try
                    {
                        x.nr = Int32.Parse(myLine.Substring(4,4));
                    }
                    catch
                    {
                        x = null;
                        break;
                    }
                }
                else
                {
                    NameValuePair pair = this.Expression(myLine);
                    // These are separate ifs compared with ==, so only the exact names S, A, K and
                    // T are taken; other lines are ignored.
                    if (pair.Name == "S") x.seg = pair.IntValue;
                    if (pair.Name == "A") x.adr = pair.IntValue;
                    if (pair.Name == "K") x.kan = pair.IntValue;
                    if (pair.Name == "T") x.text = pair.Value;
                }
            }
            return x;
        }
        /// <summary>
        /// Writes the block only for software number 6 or later, or on an F2 central. SWNr is read
        /// from the two characters at index 5 when sw has at least 10 characters and defaults to 6
        /// otherwise, so a shorter sw always writes. For example, "05" at that position on an F1
        /// central returns an empty string, which drops the block from the output.
        /// </summary>
        public override string ToString(string sw)
        {
            BMZ bmz = new BMZ();
			int SWNr = 6;
			string block="";
			if(sw.Length >= 10)
				SWNr = Int32.Parse(sw.Substring(5,2));
            // The numbers are zero-padded by FormatStrings: nr 12 becomes "0012", seg 3 becomes
            // "03" and adr 7 becomes "007".
            if (SWNr >= 6 || bmz.BMZtyp == "F2")
                block = Token + this.nr.ToString(FormatStrings.F4) + "]" + CRLF +
                    "S=" + this.seg.ToString(FormatStrings.F2) + CRLF +
                    "A=" + this.adr.ToString(FormatStrings.F3) + CRLF +
                    "K=" + this.kan.ToString(FormatStrings.F2) + CRLF +
                    "T=" + this.text + CRLF;
            return block;
        }
		#endregion
    }
	#endregion
	
	#region Netzwerk_Diag
    /// <summary>
    /// Diagnosis readout of one network node. The string getters translate bits and codes into
    /// localized texts and share the status field, so each one returns the text it has just
    /// computed.
    /// </summary>
    public class Netzwerk_Diag : PrgBlock
    {
      
        #region privatevariables
            private int id1;
            private int id2;
            private int typ;
            private int alz;
            private int vaz;
            private int offset;
            private int stat;
            private int stat1;

            private int nr = 0;
            private int zst1 = 0;
            private int zst2 = 0;
            private int bmz_nr = 0;
            private string device = "";
            private string status = "";
        #endregion

        #region Constructor
            /// <summary>
            /// Constructor
            /// </summary>
            public Netzwerk_Diag(){}
            public Netzwerk_Diag(int nummer)
            {
                this.nr = nummer;
            }
        #endregion

        #region Properties
            public int Nummer
            {
                get{ return nr;}
            }
            public string Zst1
            {
                get
                {
                    // Only bit 0 of the A1 value is tested; the other bits do not affect the text.
                    if ((zst1 & 0x0001) == 0x0000) // offline
                        this.status = Sprache.tx[446];  // offen
                    else
                        this.status = Sprache.tx[124];  // alarm
                    return this.status;
                }
		    }
            public string Zst2
            {
                get
                {
                    if ((zst2 & 0x0001) == 0x0000) // offline
                        this.status = Sprache.tx[446];  
                    else
                        this.status = Sprache.tx[124];  
                    return this.status;
                }
            }
            public string Verz
            {
                get
                {
                    // Bit 0x0010 of the P2 value picks between the two texts.
                    if ((stat1 & 0x0010) == 0x0000)
                        this.status = Sprache.tx[289];  
                    else
                        this.status = Sprache.tx[290];
                    return this.status;
                }
            }
            public int BMZ
            {
                get{return this.bmz_nr;}
            }
            public int ID1
            {
                get{return this.id1;}
            }
            public int ID2
            {
                get{return this.id2;}
            }
            public string Dev_Typ
            {
                get
                {
                    // Codes other than 0, 1 and 2 leave device unchanged. The getter then returns
                    // the text of the last recognised code, or an empty string on a new object.
                    if (this.typ == 0) // nicht angeschlossen
                        this.device = Sprache.tx[140];
                    else if (this.typ == 1) // nicht D-NET
                            this.device = Sprache.tx[355];
                        else if (this.typ == 2)  // D-NET
                                this.device = Sprache.tx[320];
                        return this.device;
                }
            }
            public int Alarme
            {
                get{return this.alz;}
            }
            public int Voralarme
            {
                get{return this.vaz;}
            }
            public int Offset
            {
                get{ return this.offset;}
            }
            public int Status
            {
                get{return this.stat;}
            }
            public int Status1
            {
                get{return this.stat1;}
            }
        #endregion
            
   
        #region Parsermethoden
		public override string Typ
		{
			get{ return Sprache.tx[357];}
		}
		protected override string Token
		{
			get{ return "[ARC ";}
		}
		
        /// <summary>
        /// The four characters after the token are the node number; using Token.Length keeps the
        /// offset tied to the token. An unparsable header returns null.
        /// </summary>
        public override PrgBlock FromString(string block)
        {
            if (!BlockMatch(block)) return null;
            string myLine = null;
            Netzwerk_Diag neu = new Netzwerk_Diag();
            while ((myLine = ReadLine(ref block)) != null)
            {
                if (myLine.ToUpper().StartsWith(Token))
                {
                    try
                    {
                        neu.nr = Int32.Parse(myLine.Substring(Token.Length, 4));
                    }
                    catch
                    {
                        neu = null;
                        break;
                    }
                }
                else
                {
                    // A1 and A2 feed Zst1 and Zst2, and P1 and P2 feed Status and Status1, with
                    // Verz also testing P2. Unknown names are ignored.
                    NameValuePair pair = this.Expression(myLine);
                    if (pair.Name == "A1") neu.zst1 = pair.IntValue;
                    else if (pair.Name == "A2") neu.zst2 = pair.IntValue;
                    else if (pair.Name == "BMZ") neu.bmz_nr = pair.IntValue;
                    else if (pair.Name == "G1") neu.id1 = pair.IntValue;
                    else if (pair.Name == "G2") neu.id2 = pair.IntValue;
                    else if (pair.Name == "D") neu.typ = pair.IntValue;
                    else if (pair.Name == "A") neu.alz = pair.IntValue;
                    else if (pair.Name == "V") neu.vaz = pair.IntValue;
                    else if (pair.Name == "O") neu.offset = pair.IntValue;
                    else if (pair.Name == "P1") neu.stat = pair.IntValue;
                    else if (pair.Name == "P2") neu.stat1 = pair.IntValue;
                }
            }
            return neu;
        }
        /// <summary>
        /// Echoes sw; the node readout is not written back.
        /// </summary>
        public override string ToString(string sw)
        {
            return sw;
        }
		#endregion
    }
	#endregion

	#region NetzwerkPara
    /// <summary>
    /// Network settings block. If a line is missing, the defaults hold: 1 for number and central, 0
    /// for the rest.
    /// </summary>
    public class NetzwerkPara : PrgBlock
    {
        
        #region privatevariables
        private int net_nr = 1;
        private int net_bmz = 1;
        private int net_para = 0;
        private int net_g_offset = 0;
        private int net_dev = 0;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public NetzwerkPara()
		{
		}
        #endregion

        #region Parsermethoden
        protected override string Token
        {
            get { return "[NET]"; }
        }
        public override string Typ
        {
            get { return Sprache.tx[357]; }
        }
        #endregion
		
        #region Properties
        public int Net_Nr
        {
            get{ return net_nr;}
            set{ net_nr = value;}
        }
        public int Net_BMZ
        {
            get{ return net_bmz;}
            set{ net_bmz = value;}
        }
        public int Net_Para
        {
            get{ return net_para;}
            set{ net_para = value;}
        }
        public int Net_G_Offset
        {
            get{ return net_g_offset;}
            set{ net_g_offset = value;}
        }
        public int Net_Dev
        {
            get{ return net_dev;}
            set{ net_dev = value;}
        }
        #endregion
		
        #region Parsermethoden
        /// <summary>
        /// There is no header test inside the loop. The "[NET]" line itself goes through Expression
        /// and matches none of the names, so only NR, BMZ, P, O and D lines change the defaults.
        /// </summary>
        public override PrgBlock FromString(string block)
        {
            if (!BlockMatch(block)) return null;
            string myLine = null;
            NetzwerkPara neu = new NetzwerkPara();
            while ((myLine = ReadLine(ref block)) != null)
            {
                NameValuePair pair = this.Expression(myLine);
                if (pair.Name == "NR") neu.net_nr = pair.IntValue;
                else if (pair.Name == "BMZ") neu.net_bmz = pair.IntValue;
                else if (pair.Name == "P") neu.net_para = pair.IntValue;
                else if (pair.Name == "O") neu.net_g_offset = pair.IntValue;
                else if (pair.Name == "D") neu.net_dev = pair.IntValue;
            }
            return neu;
        }

        /// <summary>
        /// Written only on an F1 central; any other BMZtyp returns an empty string. O is padded to
        /// five digits and the rest to three; for example, net_g_offset 250 gives "O=00250".
        /// </summary>
        public override string ToString(string sw)
        {
            string st = "";
            BMZ bmz = new BMZ();
			if (bmz.BMZtyp == "F1")
			{
				st = "[NET]" + CRLF + "NR=" + net_nr.ToString(FormatStrings.F3) + CRLF +
					"BMZ=" + net_bmz.ToString(FormatStrings.F3) + CRLF +
					"P=" + net_para.ToString(FormatStrings.F3) + CRLF +
					"O=" + net_g_offset.ToString(FormatStrings.F5) + CRLF +
					"D=" + net_dev.ToString(FormatStrings.F3) + CRLF;
			}
			return st;
        }
        #endregion
    }
    #endregion
	
	// Textdefinition für mehrsprachige Versionen
	#region BlockTypen mehrsprachig
	public class BlockTyp
	{
		/// <summary>
		/// These field initializers read Sprache.tx when a BlockTyp is created, so an instance
		/// keeps the texts of the language that was active at that moment.
		/// </summary>
		public string AlarmAbh=Sprache.tx[46];
		public string Ausgang=Sprache.tx[95];
		public string AuslEreig=Sprache.tx[47];
		public string Eingang=Sprache.tx[109];
		public string Feiertag=Sprache.tx[77];
		public string Gruppe=Sprache.tx[63];
		public string Relais=Sprache.tx[168];
		public string Steuerlinie=Sprache.tx[169];
		public string UART=Sprache.tx[170];
		public string Vezoegerung=Sprache.tx[69];
		public string Zeitprogramm=Sprache.tx[171];
		public string Zentrale=Sprache.tx[101];
		public string Netzwerk=Sprache.tx[357];
		public string Sondertaste=Sprache.tx[324];
		//Block Seite mit Text
		public string Modultext=Sprache.tx[373];
		//Block Parameter
		public string LED=Sprache.tx[408];
		// Block RING_D Parameter ringanzeige
		public string RingPara=Sprache.tx[538];
		//tontabelle
		public string Tontabelle=Sprache.tx[550];
	}
	#endregion
}
