/*
 * Holds one detector's diagnosis readout, parsed from a block whose header starts with "[R ", and
 * turns the raw readings into display values. FromString fills the private fields from the
 * segment/address header and the NAME=value lines, and the getters derive texts from those fields.
 * Reading Meldertyp looks TypCode up in the configured Meldertypen table for the current BMZtyp
 * and returns the type name. As a side effect it sets hersteller, versch_zp, versch_fp, versch and
 * verschmutzung, so Hersteller, Verschmutzung and Versch only reflect the current readings after
 * Meldertyp, or TypObject, which reads it, has been called. Status maps the zst flags to a
 * localized text.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using TELLERIO.SELVEVIK.SolF1;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
#region Melder Diag
    public class Melder_Diag : PrgBlock
    {
        #region constants
        // optische Melder Nennwerte
        public const short ZP_O_NENN = 61;
        public const short ZP_O_MAX = 94;
        public const short ZP_O_MIN = 29;
        public const short FP_O_NENN = 190;
        public const short FP_O_MAX = 232;
        public const short FP_O_MIN = 155;
        // ionisationsmelder Nennwerte
        public const short ZP_I_NENN = 61;
        public const short ZP_I_MAX = 109;
        public const short ZP_I_MIN = 9;
        public const short FP_I_NENN = 190;
        public const short FP_I_MAX = 246;
        public const short FP_I_MIN = 139;
        // optische Melder Vorwarnung
        public const short ZP_VH_O_RUHE = 83;
        public const short ZP_VH_U_RUHE = 40;
        public const short ZP_VH_O_WART = 87;
        public const short ZP_VH_U_WART = 36;      
        public const short FP_VH_O_RUHE = 218;
        public const short FP_VH_U_RUHE = 167;
        public const short FP_VH_O_WART = 225;
        public const short FP_VH_U_WART = 162;
        //Apollo
        public const short AW_O_NENN = 32; //ANALGO_VALUE cStep
        public const short AW_U_NENN = 18;
        public const short AW_O_MAX = 45;
        public const short AW_MAX = 55;
        public const short AW_U_MIN = 9;
        // allgemeine Nennwerte
        public const short VA_O_RUHE = 37;
        public const short VA_U_RUHE = 13;
        public const short VA_O_WART = 41;
        public const short VA_U_WART = 10;        
        #endregion constants
        #region private variables
        // MWn von Baugruppe zurückgelesen
        private int prog_typ;
        private int zst;
        private int typ;
        private int aw;
        private int fp;
        private int zp;
        private int als;
        private int vas;
        private int za;
        private int zs;
        private int empf;
        private int ea_soll;
        private int ea_ist;
        private int ausg_bits;
        private string hersteller;
        private int loop_stich_herst;
        private int eing_bits;      

        // nicht abgefragte MW
        private int segment = 0;
        private int adresse = 0;
        private string text = "";
        private int gruppe = 0;
        private int melder = 0;
        /// <summary>
        /// versch_zp, versch_fp, versch and verschmutzung are results of the Meldertyp getter, not
        /// of parsing, and keep their last values between calls.
        /// </summary>
        private int versch_zp ;
        private int versch_fp ;
        private int versch;
        private string verschmutzung;
        /// <summary>
        /// Default type code used when no P line is parsed; FromString overwrites it with the P
        /// value.
        /// </summary>
        private int typcode = PrgBlocks.Meldertyp.ALG_E_F1;
        /// <summary>
        /// Returned by Status when zst matches none of its tests on the first read.
        /// </summary>
        private string status = "Ruhe";
        
        #endregion

        /// <summary>
		/// Constructor
		/// </summary>
        public Melder_Diag(){}
        
        #region Properties
        
        public int Segment
        {
            get{ return segment;}
			set{ segment = value;}
        }
        
        /// <summary>
        /// Two segments share one ring: segments 1 and 2 give ring 1, and 3 and 4 give ring 2.
        /// Integer division truncates toward zero, so segment 0 also yields 1.
        /// </summary>
        public int Ring
        {
            get{ return 1 + (segment - 1) / 2;}
        }
        
        public int Adresse
        {
            get{ return adresse;}
			set{ adresse = value;}
        }
        
        public string Text
        {
            get{ return text;}
        }
        
        public int Gruppe
        {
            get{ return gruppe;}
        }
        public int Melder
        {
            get{ return melder;}
        }        

        /// <summary>
        /// Re-reads the Meldertypen configuration section on every access instead of caching it,
        /// and casts the handler's result to a Meldertyp array.
        /// </summary>
        public static Meldertyp[] Typen
		{
            get{ return (Meldertyp[])System.Configuration.ConfigurationSettings.GetConfig("Meldertypen");}
		}

        /// <summary>
        /// Finds the table entry whose key for the current central type equals TypCode and whose
        /// name equals the Meldertyp getter's result. Reading this.Meldertyp inside the loop runs
        /// that getter again for every entry, which also refreshes Hersteller and Verschmutzung.
        /// </summary>
        public Meldertyp TypObject
		{
            get
            {
                // A new BMZ is built on every read to get BMZtyp and OEM. Any BMZtyp other than
                // "F1" takes the F2 path below.
                BMZ bmz = new BMZ();
                if (bmz.BMZtyp == "F1")  //F1
                {
                    foreach( Meldertyp m in Typen)
                    {
                        // Key holds the F1 code; the F2 branch matches KeyF2 instead.
                        if (m.Key == TypCode && m.Name == this.Meldertyp)
                            return m;
                    }
                    // The fallback code depends on the OEM: ALG_E_F1 or XP95_O_F1 on F1, ALG_E_F2
                    // or XP95_O_F2 on F2. For any other OEM the new Melder keeps its own default
                    // code.
                    Melder neu = new Melder();
                    if (bmz.OEM == "SELVEVIK")
                        neu.TypCode = PrgBlocks.Meldertyp.ALG_E_F1;
                    else
                        if (bmz.OEM == "Schraner" || bmz.OEM == "Apollo") 
                        {  
                            neu.TypCode = PrgBlocks.Meldertyp.XP95_O_F1;
                        }
                    // When no entry matches, the result comes from a freshly built Melder holding
                    // the fallback code, instead of null.
                    return neu.TypObject;
                }
                else//F2
                {
                    foreach (Meldertyp m in Typen)
                    {
                        if (m.KeyF2 == TypCode && m.Name == this.Meldertyp)
                            return m;
                    }
                    Melder neu = new Melder();
                    // Only the F2 fallback resets verschmutzung to "-"; the F1 fallback leaves
                    // whatever Meldertyp last set.
                    verschmutzung = "-";
                    if (bmz.OEM == "SELVEVIK")
                        neu.TypCode = PrgBlocks.Meldertyp.ALG_E_F2; //F2-OME
                    else
                        if (bmz.OEM == "Schraner" || bmz.OEM == "Apollo") 
                        {
                            neu.TypCode = PrgBlocks.Meldertyp.XP95_O_F2;  //Apollo 
                        }
                    return neu.TypObject;
                }
            }
		}

        /// <summary>
        /// Returns the name of the first configured type whose Key (on F1) or KeyF2 (on F2) equals
        /// TypCode, and computes manufacturer and Verschmutzung on the way. For a BMZtyp other than
        /// F1 or F2 no entry can match, so the F2 fallback name is returned.
        /// </summary>
        public string Meldertyp
		{
            get
            {
                BMZ bmz = new BMZ();
                foreach (Meldertyp m in Typen)
                {
                    // The first match returns at once, so later entries with the same key are
                    // never considered.
                    if (bmz.BMZtyp == "F1" && m.Key == TypCode)
                    {
                        // Hersteller
                        if (m.Hersteller == "Hochiki")
                        {
                            hersteller = "Hochiki";
                            // Verschmutzung
                            switch (TypCode)
                            {
                                case ((int)PrgBlocks.Melder.MeldertypOpt.H_OPT):
                                case ((int)PrgBlocks.Melder.MeldertypOpt.H_HDOPT):
                                  
                                    // Each reading's percentage is its distance from nominal
                                    // divided by the span to the limit on that side, using integer
                                    // division. For example, zp = 78 gives (17 * 100) / 33 = 51
                                    // and fp = 170 gives (20 * 100) / 35 = 57, so versch = 57 and
                                    // the text is "57 %". No 100 % cap applies here, so zp = 120
                                    // gives 178.
                                    if (zp >= ZP_O_NENN) // offset toleranz
                                        versch_zp = (((zp - ZP_O_NENN) * 100) / (ZP_O_MAX - ZP_O_NENN));
                                    else versch_zp = (((ZP_O_NENN - zp) * 100) / (ZP_O_NENN - ZP_O_MIN));
                                    if (fp >= FP_O_NENN)
                                        versch_fp = (((fp - FP_O_NENN) * 100) / (FP_O_MAX - FP_O_NENN));
                                    else versch_fp = (((FP_O_NENN - fp) * 100) / (FP_O_NENN - FP_O_MIN));
                                    if (versch_zp > versch_fp) // Maximalwert
                                        versch = versch_zp;
                                    else versch = versch_fp;
                                    verschmutzung = versch.ToString() + " %";
                                    break;
                                case ((int)PrgBlocks.Melder.MeldertypOpt.H_HORWICHOPT):
                                    if (zp >= ZP_I_NENN) // offset toleranz
                                        versch_zp = (((zp - ZP_I_NENN) * 100) / (ZP_I_MAX - ZP_I_NENN));
                                    else versch_zp = (((ZP_I_NENN - zp) * 100) / (ZP_I_NENN - ZP_I_MIN));
                                    if (fp >= FP_I_NENN)
                                        versch_fp = (((fp - FP_I_NENN) * 100) / (FP_I_MAX - FP_I_NENN));
                                    else versch_fp = (((FP_I_NENN - fp) * 100) / (FP_I_NENN - FP_I_MIN));
                                    if (versch_zp > versch_fp) // Maximalwert
                                        versch = versch_zp;
                                    else versch = versch_fp;
                                    verschmutzung = versch.ToString() + " %";
                                    break;
                                case ((int)PrgBlocks.Melder.MeldertypOpt.H_HD_IOMD):  // H_IOMD_HD
                                    // empf is masked with M_ID_OEHD and compared to M_ID_OE and to
                                    // M_ID_OEHD. The optical calculation runs only when neither
                                    // matches; otherwise the text is "-" and versch keeps its
                                    // previous value.
                                    if ((this.empf & (int)MeldergruppenTyp.M_ID_OEHD) != (int)MeldergruppenTyp.M_ID_OE && (this.empf & (int)MeldergruppenTyp.M_ID_OEHD) != (int)MeldergruppenTyp.M_ID_OEHD) // nicht für IOMD m oder hd Melder umprogrammiert
                                    {
                                        if (zp >= ZP_O_NENN) // offset toleranz
                                            versch_zp = (((zp - ZP_O_NENN) * 100) / (ZP_O_MAX - ZP_O_NENN));
                                        else versch_zp = (((ZP_O_NENN - zp) * 100) / (ZP_O_NENN - ZP_O_MIN));
                                        if (fp >= FP_O_NENN)
                                            versch_fp = (((fp - FP_O_NENN) * 100) / (FP_O_MAX - FP_O_NENN));
                                        else versch_fp = (((FP_O_NENN - fp) * 100) / (FP_O_NENN - FP_O_MIN));
                                        if (versch_zp > versch_fp) // Maximalwert
                                            versch = versch_zp;
                                        else versch = versch_fp;
                                        verschmutzung = versch.ToString() + " %";
                                    }
                                    else verschmutzung = "-";
                                    break;
                                // Type codes without a formula show "-", while versch, versch_zp
                                // and versch_fp keep their values from an earlier call.
                                default:
                                    verschmutzung = "-";
                                    break;
                            }
                        }
                        else 
                            if (m.Hersteller == "Apollo")
                            {
                                hersteller = "Apollo";
                                switch (TypCode)
				                {
					                case 3: // ohne Beruhigung ?
                                    case 5: // Alarmoptik
                                    case (int)PrgBlocks.Melder.MeldertypOpt.A_HD: // A_HD hd
                                    case (int)PrgBlocks.Melder.MeldertypOpt.A_H:  // A_H : Alarmoptik   // hd und norm 
                                    case (int)PrgBlocks.Melder.MeldertypOpt.A_H_V_ANA:    // A_HOPT_ANA
                                    case 101:  // Kombi
                                        // aw above AW_O_NENN is scaled against AW_O_MAX. For
                                        // example, aw = 40 gives (8 * 100) / 13 = 61, shown as "61
                                        // %". aw = 50 gives 138, which is shown as "100 %" while
                                        // versch_zp and versch hold 138.
                                        if (aw > AW_O_NENN)
                                        {
                                            versch_zp = (((aw - AW_O_NENN) * 100) / (AW_O_MAX - AW_O_NENN));
                                            if (versch_zp <= 100)
                                                verschmutzung = versch_zp.ToString() + " %";
                                            else
                                                verschmutzung = "100 %";
                                        }
                                        else
                                             if (aw < AW_U_NENN)
                                            {
                                                // Below AW_U_NENN the span is AW_U_NENN - AW_U_MIN =
                                                // 9, so aw = 12 gives (6 * 100) / 9 = 66.
                                                versch_zp = (((AW_U_NENN - aw) * 100) / (AW_U_NENN - AW_U_MIN));
                                                if (versch_zp <= 100)
                                                    verschmutzung = versch_zp.ToString() + " %";
                                                else
                                                    verschmutzung = "100 %";
                                            }
                                            else
                                            {
                                                // Readings from AW_U_NENN to AW_O_NENN inclusive
                                                // give 0 %.
                                                verschmutzung = "0 %";
                                                versch_zp = 0;
                                            }
                                        // In this branch only versch_zp feeds versch; versch_fp is
                                        // left as it was.
                                        versch = versch_zp;
                                     break;
				                    default:
                                        verschmutzung = "-";
                                        break;
                                }
                            }
                        else 
                        {
                            verschmutzung = "-";
                            hersteller="?";
                        }
                        return m.Name;
                     }
                    else
                        if (bmz.BMZtyp == "F2" && m.KeyF2 == TypCode)
                        {
                            // Hersteller
                            if (m.Hersteller == "Hochiki")
                            {   hersteller = "Hochiki";
                                // Verschmutzung
                                switch (TypCode)
                                {
                                    case ((int)PrgBlocks.Melder.MeldertypOptF2.H_OPT):
                                    case ((int)PrgBlocks.Melder.MeldertypOptF2.H_HDOPT):
                                        if (zp >= ZP_O_NENN) // offset toleranz
                                            versch_zp = (((zp - ZP_O_NENN) * 100) / (ZP_O_MAX - ZP_O_NENN));
                                        else versch_zp = (((ZP_O_NENN - zp) * 100) / (ZP_O_NENN - ZP_O_MIN));
                                        if (fp >= FP_O_NENN)
                                            versch_fp = (((fp - FP_O_NENN) * 100) / (FP_O_MAX - FP_O_NENN));
                                        else versch_fp = (((FP_O_NENN - fp) * 100) / (FP_O_NENN - FP_O_MIN));
                                        if (versch_zp > versch_fp) // Maximalwert
                                            versch = versch_zp;
                                        else versch = versch_fp;
                                        verschmutzung = versch.ToString() + " %";
                                        break;
                                    case ((int)PrgBlocks.Melder.MeldertypOptF2.H_HORWICHOPT):
                                        if (zp >= ZP_I_NENN) // offset toleranz
                                            versch_zp = (((zp - ZP_I_NENN) * 100) / (ZP_I_MAX - ZP_I_NENN));
                                        else versch_zp = (((ZP_I_NENN - zp) * 100) / (ZP_I_NENN - ZP_I_MIN));
                                        if (fp >= FP_I_NENN)
                                            versch_fp = (((fp - FP_I_NENN) * 100) / (FP_I_MAX - FP_I_NENN));
                                        else versch_fp = (((FP_I_NENN - fp) * 100) / (FP_I_NENN - FP_I_MIN));
                                        if (versch_zp > versch_fp) // Maximalwert
                                            versch = versch_zp;
                                        else versch = versch_fp;
                                        verschmutzung = versch.ToString() + " %";
                                        break;
                                    case ((int)PrgBlocks.Melder.MeldertypOptF2.H_HD_IOMD):  
                                        if ( (this.empf & (int)MeldergruppenTyp.M_ID_OEHD) != (int)MeldergruppenTyp.M_ID_OE &&  (this.empf &  (int)MeldergruppenTyp.M_ID_OEHD) != (int)MeldergruppenTyp.M_ID_OEHD ) // nicht für IOMD m oder hd Melder umprogrammiert
                                        {
                                            if (zp >= ZP_O_NENN) // offset toleranz
                                                versch_zp = (((zp - ZP_O_NENN) * 100) / (ZP_O_MAX - ZP_O_NENN));
                                            else versch_zp = (((ZP_O_NENN - zp) * 100) / (ZP_O_NENN - ZP_O_MIN));
                                            if (fp >= FP_O_NENN)
                                                versch_fp = (((fp - FP_O_NENN) * 100) / (FP_O_MAX - FP_O_NENN));
                                            else versch_fp = (((FP_O_NENN - fp) * 100) / (FP_O_NENN - FP_O_MIN));
                                            if (versch_zp > versch_fp) // Maximalwert
                                                versch = versch_zp;
                                            else versch = versch_fp;
                                            verschmutzung = versch.ToString() + " %";
                                        }
                                        else verschmutzung = "-";
                                        break;
                                    default:
                                        verschmutzung = "-";
                                        break;
                                }
                            }
                            else 
                                if (m.Hersteller == "Apollo")
                                {
                                    // hd, mcp,ceasefire
                                    hersteller = "Apollo";
                                    switch (TypCode)
                                    {
                                        // This list of codes for the aw formula is separate from
                                        // the F1 list above; a code missing from the list for the
                                        // current central type shows "-".
                                        case 84:  // A_HDDIS
                                        case 86: // A_DIS
                                        case 91:  // A_MCP_HD
                                        case 93: // A_MDCP_HD
                                        case 99: // Temperatur
                                        case 109: // Alarm und Meldefeuer Multisensor
                                            if (aw > AW_O_NENN)
                                            {
                                                versch_zp = (((aw - AW_O_NENN) * 100) / (AW_O_MAX - AW_O_NENN));
                                                if (versch_zp <= 100)
                                                    verschmutzung = versch_zp.ToString() + " %";
                                                else
                                                    verschmutzung = "100 %";
                                            }
                                            else
                                                if (aw < AW_U_NENN)
                                                {
                                                    versch_zp = (((AW_U_NENN - aw) * 100) / (AW_U_NENN - AW_U_MIN));
                                                    if (versch_zp <= 100)
                                                        verschmutzung = versch_zp.ToString() + " %";
                                                    else
                                                        verschmutzung = "100 %";
                                                }
                                                else
                                                {
                                                    verschmutzung = "0 %";
                                                    versch_zp = 0;
                                                }
                                            versch = versch_zp;
                                            break;
                                        default:
                                            verschmutzung = "-";
                                            break;
                                    }
                                }
                                else
                                {
                                    verschmutzung = "-";
                                    hersteller = "?";
                                }
                            return m.Name;
                        }
                }
                // gibt es nicht
                if (bmz.BMZtyp == "F1")
                {
                    Melder neu = new Melder();
                    if (bmz.OEM == "SELVEVIK")
                        neu.TypCode = PrgBlocks.Meldertyp.ALG_E_F1;
                    else
                        if (bmz.OEM == "Schraner" || bmz.OEM == "Apollo")
                        {
                            neu.TypCode = PrgBlocks.Meldertyp.XP95_O_F1;
                        }
                    return neu.TypObject.Name;
                }
                else//F2
                {
                    Melder neu = new Melder();
                    if (bmz.OEM == "SELVEVIK")
                        neu.TypCode = PrgBlocks.Meldertyp.ALG_E_F2;
                    else
                        if (bmz.OEM == "Schraner" || bmz.OEM == "Apollo")
                        {
                            neu.TypCode = PrgBlocks.Meldertyp.XP95_O_F2;
                        }
                    return neu.TypObject.Name;
                }
            }
		}

        /// <summary>
        /// Set together with prog_typ by the P line; both the Meldertyp and TypObject lookups key
        /// on it.
        /// </summary>
        public int TypCode
		{
			get{ return typcode;}
			set{ typcode = value;}
		}
         public int Zst
        {
            get{ return zst;}
        }
        public int Prog_Typ
        {
            get{ return this.prog_typ;}
        }
        public int Analogwert 
        {
            get{ return this.aw;}
        }
        public int Firepoint
        {
            get{ return this.fp;}
        }
        public int Zeropoint
        {
            get{ return this.zp;}
        }
        public int Alarmschwelle
        {
            get{ return this.als;}
        }
        public int Voralarmschwelle
        {
            get{ return this.vas;}
        }
        public int Alarmdelay
        {
            get{ return this.za;}
        }
        public int Stoerdelay
        {
            get{ return this.zs;}
        }
        public int Empf
        {
            get{ return empf;}
        }       
        public int EA_Soll
        {
            get{ return ea_soll;}
        }
        public int EA_Ist
        {
            get{ return ea_ist;}
        }
        public int Ausg_Bits
        {
            get{ return ausg_bits;}
        }
        public int Loop_Stich_Herst
        {
            get{ return loop_stich_herst;}
        }
        public string Hersteller
        {
            get{ return hersteller;}
        }
        public int Eing_Bits
        {
            get{ return eing_bits;}
        }
        public string Verschmutzung
        {
            get{ return verschmutzung; }
        }
        public int Versch
        {
            get{ return versch;}
        }       
        /// <summary>
        /// Tests the zst flags in a fixed priority order and keeps the first hit. If the
        /// M_ALARMSTROB flag is clear the status is inactive; if no flag in the M_ALL_ALARMSTROB
        /// mask is set it is open; otherwise alarm is checked before pre-alarm and the remaining
        /// single flags. If no test hits, the status text from the previous read is returned.
        /// </summary>
        public string Status
        {
            get
            {
                    if ((zst & (int)MeldungsTyp.M_ALARMSTROB) == 0x0000) // 32768
                        status = Sprache.tx[181];    // inaktiv
                    else
                    if ((zst & (int)MeldungsTyp.M_ALL_ALARMSTROB) == 0x0000) // 255
					    status = Sprache.tx[446]; //offen
                    else
					    if ((zst & (int)MeldungsTyp.M_ALARM) == (int)MeldungsTyp.M_ALARM) // 1
						    status = Sprache.tx[124];  // Alarm
					    else
						    if ((zst & (int)MeldungsTyp.M_VORALARM) == (int)MeldungsTyp.M_VORALARM) // 2
							    status = Sprache.tx[222];  // Vorwarnung
						    else
							    if ((zst & (int)MeldungsTyp.M_ERDSCHLU) == (int)MeldungsTyp.M_ERDSCHLU) // 4
								    status = Sprache.tx[425];  // Erdschluss
							    else
								    if ((zst & (int)MeldungsTyp.M_STOER) == (int)MeldungsTyp.M_STOER) // 8
									    status = Sprache.tx[123]; // Störung
								    else
									    if ((zst & (int)MeldungsTyp.M_UNTERBR) == (int)MeldungsTyp.M_UNTERBR) // 16
										    status = Sprache.tx[289];  // Unterbruch
									    else
										    if ((zst & (int)MeldungsTyp.M_FEHLER) == (int)MeldungsTyp.M_FEHLER) // 32
											    status = Sprache.tx[447]; // Fehler
										    else
											    if ((zst & (int)MeldungsTyp.M_ABSCHALT) == (int)MeldungsTyp.M_ABSCHALT) // 64
												    status = Sprache.tx[448];  // Abschaltung
                return status;
            }
        }
        #endregion
   
        #region Parsermethoden
        /// <summary>
        /// Localized display name of this block kind, taken from Sprache.tx.
        /// </summary>
        public override string Typ
        {
            get{ return Sprache.tx[64];}
        }
        /// <summary>
        /// BlockMatch and the header test in FromString both use this prefix, including its
        /// trailing space.
        /// </summary>
        protected override string Token
        {
            get{ return "[R ";}
        }
        /// <summary>
        /// Builds a new Melder_Diag from one block's text. It returns null when the block is not of
        /// this kind or its header fails to parse, which lets Parser try the next prototype.
        /// </summary>
        public override PrgBlock FromString(string block)
        {
            if (!BlockMatch(block)) return null;
            string myLine = null;
            Melder_Diag melder_diag = new Melder_Diag();
            while ((myLine = ReadLine(ref block)) != null)
            {
                // On the header line, the segment is the two characters right after the token and
                // the address the three characters at index 8. A non-numeric or too short header
                // makes the whole block parse to null.
                if (myLine.ToUpper().StartsWith(Token)) // nicht R für ab 1999
                {
                    try
                    {
                        melder_diag.segment = Int32.Parse(myLine.Substring(3,2));
                        melder_diag.adresse = Int32.Parse(myLine.Substring(8,3));
                    }
                    catch
                    {
                        melder_diag = null;
                        break;
                    }
                }
                else
                {
                    // Every other line is split into name and value. Unlisted names are ignored,
                    // and a later line with the same name overwrites the earlier value. The P
                    // value is stored both as prog_typ and as TypCode, so it drives the type
                    // lookup.
                    NameValuePair pair = this.Expression(myLine);
                    if (pair.Name == "T"){ melder_diag.text = pair.Value;}
					else if (pair.Name == "G"){ melder_diag.gruppe = pair.IntValue;}
					else if (pair.Name == "M"){ melder_diag.melder = pair.IntValue;}
                    else if (pair.Name == "P"){ melder_diag.prog_typ = pair.IntValue; melder_diag.TypCode = pair.IntValue;}
                    else if (pair.Name == "Z"){ melder_diag.zst = pair.IntValue;}
                    else if (pair.Name == "D"){ melder_diag.typ = pair.IntValue;}
                    else if (pair.Name == "AW"){ melder_diag.aw = pair.IntValue;}
                    else if (pair.Name == "FP"){ melder_diag.fp = pair.IntValue;}
                    else if (pair.Name == "ZP"){ melder_diag.zp = pair.IntValue;}
                    else if (pair.Name == "AS"){ melder_diag.als = pair.IntValue;}
                    else if (pair.Name == "VAS"){ melder_diag.vas = pair.IntValue;}
                    else if (pair.Name == "ZA"){ melder_diag.za = pair.IntValue;}
                    else if (pair.Name == "ZS"){ melder_diag.zs = pair.IntValue;}
                    else if (pair.Name == "E"){ melder_diag.empf = pair.IntValue;}
                    else if (pair.Name == "EA"){ melder_diag.ea_soll = pair.IntValue;}
                    else if (pair.Name == "EZ"){ melder_diag.ea_ist = pair.IntValue;}
                    else if (pair.Name == "R"){ melder_diag.ausg_bits = pair.IntValue;}
                    else if (pair.Name == "M"){ melder_diag.loop_stich_herst = pair.IntValue;}
                    else if (pair.Name == "IB"){ melder_diag.eing_bits = pair.IntValue;}

                }
            }
            return melder_diag;
        }

        /// <summary>
        /// Returns the argument unchanged; this block is not rebuilt from its fields.
        /// </summary>
        public override string ToString(string sw)
        {
            return sw;
        }
        #endregion
    }
    #endregion
	
}
