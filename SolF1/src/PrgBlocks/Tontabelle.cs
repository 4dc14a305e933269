/*
 * Holds the tone settings written into the "[TON]" programming block, together with fixed lookup
 * tables for tone choices. The Hanip part pairs tone keys with readable descriptions and keeps
 * seven tone keys and seven related values, which FromString fills and ToString writes out. The
 * generic part is a set of parallel arrays: a 23-entry dropdown list and several 14-entry arrays
 * whose positions line up with one another. Every instance, including each one FromString creates,
 * starts from the defaults built in the constructor.
 */
using System;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
    /// <summary>
    /// Tontabelle.
    /// </summary>
    public class Tontabelle : PrgBlock
    {
        #region Tontabelle Hanip
        /// <summary>
        /// Highest key in ton_H_tabelle; the table has 52 rows with keys 0 through 51.
        /// </summary>
        public int ton_H_max;
        /// <summary>
        /// Each row holds a key as text in column 0 and its description in column 1. The
        /// description for key 0 comes from the language table and is not fixed text.
        /// </summary>
        public string[,] ton_H_tabelle;
        /// <summary>
        /// Repeats the descriptions without key 0, so position i holds the text of key i + 1. For
        /// example, position 0 is the text of key 1 in ton_H_tabelle.
        /// </summary>
        public string[] ton_H_tabelle1;
        /// <summary>
        /// Seven tone keys, written as T1 to T7 by ToString; ToString reads exactly seven entries.
        /// </summary>
        private int[] ton_H;
        /// <summary>
        /// Seven values written as P1 to P7 by ToString; these keep their constructor values unless
        /// FromString finds P lines.
        /// </summary>
        private int[] anst_H;
        #endregion

        #region Tontabelle Generisch
        public int ton_alle_A_max;
        /// <summary>
        /// Shared length of the five 14-entry arrays below; the same position in each array belongs
        /// to the same T label in the trailing comments.
        /// </summary>
        public int ton12_A_max;
        /// <summary>
        /// Three of the 23 entries get their text from the language table, so the list reflects the
        /// current language at construction time.
        /// </summary>
        public string[] ton_A_tabelle;
        public int[] ton_A_tabelle_ton1;
        public int[] ton_A_tabelle_ton2;
        public int[] ton_A_tabelle_ton1_index;
        public int[] ton_A_anst_ton1;
        public int[] ton_A_anst_ton_alle;
        public int[] ton_A_tabelle_ton1_org;
        public int[] ton_A_tabelle_ton2_org;
        #endregion

        public Tontabelle()
        {
            #region Hanip

            ton_H_max = 51;

            ton_H_tabelle = new string[52, 2]
            {
                {"0", Sprache.tx[289]},  // aus
                {"1" , "925Hz : 250ms - 628Hz : 250ms"},
                {"2" , "925Hz"},
                {"3" , "628Hz"},
                {"4" , "554Hz : 100ms - 440Hz : 400ms"},
                {"5" , "660Hz : 150ms - 0Hz : 150ms"},
                {"6" , "925Hz : 150ms - 0Hz : 600ms"},
                {"7" , "670Hz : 250ms - 845Hz : 370ms"},
                {"8" ,  "500Hz-1200Hz 3000ms - 0Hz : 500ms"},
                {"9" , "1200Hz : 500ms - 500Hz : 500ms"},
                {"10" , "970Hz : 500ms - 0Hz : 500ms"},
                {"11" , "800Hz-970Hz : 140ms (7Hz)"},
                {"12" , "800Hz-970Hz : 1000ms (1Hz)"},
                {"13" , "800Hz-970Hz : 20ms (50Hz)"},
                {"14" , "2400Hz-2850Hz : 140ms (7Hz)"},
                {"15" , "2400Hz-2850Hz : 1000ms (1Hz)"},
                {"16" , "300Hz-1200Hz : 1000ms (1Hz)"},
                {"17" , "ISO8201 : 970Hz : 500ms"},
                {"18" , "ISO8201 : 2850Hz : 500ms"},
                {"19" , "800Hz : 250ms - 970Hz : 250ms"},
                {"20" , "2850Hz"},
                {"21" , "2400Hz : 250ms - 2850Hz : 250ms"},
                {"22" , "800Hz : 500ms - 970Hz : 500ms"},
                {"23" , "2850Hz : 500ms - 0Hz : 500ms"},
                {"24" , "925Hz : 250ms - 0Hz : 1000ms"},
                {"25" , "970Hz"},
                {"26" , "660Hz : 1800ms - 0Hz : 1800ms"},
                {"27" , "660Hz : 6500ms - 0Hz : 13000ms"},
                {"28" , "660Hz"},
                {"29" , "554Hz : 500ms - 440Hz : 500ms"},
                {"30" , "660Hz : 1800ms - 0Hz : 1800ms"},
                {"31" , "2850Hz : 150ms - 0Hz : 100ms"},
                {"32" , "2400Hz-2850Hz : 20ms (50Hz)"},
                {"33" , "800Hz-970Hz : 500ms (2Hz)"},
                {"34" , "988Hz : 250ms - 645Hz : 250ms"},
                {"35" , "510Hz : 250ms - 610Hz : 250ms"},
                {"36" , "800Hz-970Hz : 110ms (9Hz)"},
                {"37" , "800Hz-970Hz : 330ms (3Hz)"},
                {"38" , "845Hz"},
                {"39" , "970Hz : 1000ms - 0Hz : 1000ms"},
                {"40" , "800Hz : 150ms - 970Hz : 150ms"},
                {"41" , "2400Hz-2850Hz : 110ms (9Hz)"},
                {"42" , "2400Hz-2850Hz : 330ms (3Hz)" },
                {"43" , "2850Hz : 1000ms - 0Hz : 1000ms" },
                {"44" , "2400Hz : 150ms - 2850Hz : 150ms" },
                {"45" , "1200Hz-500Hz : 1000ms - 0Hz : 10ms (DIN)" },
                {"46" , "440Hz : 600ms - 0Hz : 600ms" },
                {"47" , "500Hz-1200Hz : 3750ms - 0Hz : 250ms" },
                {"48" , "ISO8201 : 925Hz,628Hz : 250ms - 0Hz : 500ms" },
                {"49" , "ISO8201 : 300Hz-1200Hz : 500ms - 0Hz : 500ms" },
                {"50" , "ISO8201 : 1200Hz-300Hz : 500ms - 0Hz : 500ms" },
                {"51" , "500Hz-1200Hz : 3500ms - 0Hz : 500ms" }
            };

            // zur Anzeige in DG Ton fuß Liste identisch zum Baustein Control "Ton"
            ton_H_tabelle1 = new string[]
            {
                "925Hz : 250ms - 628Hz : 250ms",
                "925Hz",                                                // 1
                "628Hz",                                                // 2
                "554Hz : 100ms - 440Hz : 400ms",                        // 3
                "660Hz : 150ms - 0Hz : 150ms",                          // 4
                "925Hz : 150ms - 0Hz : 600ms",                          // 5
                "670Hz : 250ms - 845Hz : 370ms",                        // 6
                "500Hz-1200Hz 3000ms - 0Hz : 500ms",                    // 7
                "1200Hz : 500ms - 500Hz : 500ms",                       // 8
                "970Hz : 500ms - 0Hz : 500ms",                          // 9

                "800Hz-970Hz : 140ms (7Hz)",                            // 10
                "800Hz-970Hz : 1000ms (1Hz)",                           // 11
                "800Hz-970Hz : 20ms (50Hz)",                            // 12

                "2400Hz-2850Hz : 140ms (7Hz)",                          // 13
                "2400Hz-2850Hz : 1000ms (1Hz)",                         // 14
                "300Hz-1200Hz : 1000ms (1Hz)",                          // 15
                "ISO8201 : 970Hz : 500ms",                              // 16
                "ISO8201 : 2850Hz : 500ms",                             // 17
                "800Hz : 250ms - 970Hz : 250ms",                        // 18
                "2850Hz",                                               // 19

                "2400Hz : 250ms - 2850Hz : 250ms",                      // 20
                "800Hz : 500ms - 970Hz : 500ms",                        // 21
                "2850Hz : 500ms - 0Hz : 500ms",                         // 22
                "925Hz : 250ms - 0Hz : 1000ms",                         // 23
                "970Hz",                                                // 24

                "660Hz : 1800ms - 0Hz : 1800ms",                        // 25
                "660Hz : 6500ms - 0Hz : 13000ms",                       // 26
                "660Hz",                                                // 27
                "554Hz : 500ms - 440Hz : 500ms",                        // 28
                "660Hz : 1800ms - 0Hz : 1800ms",                        // 29
                "2850Hz : 150ms - 0Hz : 100ms",                         // 30
                "2400Hz-2850Hz : 20ms (50Hz)",                          // 31
                "800Hz-970Hz : 500ms (2Hz)",                            // 32

                "988Hz : 250ms - 645Hz : 250ms",                        // 33
                "510Hz : 250ms - 610Hz : 250ms",                        // 34
                "800Hz-970Hz : 110ms (9Hz)",                            // 35
                "800Hz-970Hz : 330ms (3Hz)",                            // 36
                "845Hz",                                                // 37

                "970Hz : 1000ms - 0Hz : 1000ms",                        // 38
                "800Hz : 150ms - 970Hz : 150ms",                        // 39

                "2400Hz-2850Hz : 110ms (9Hz)",                          // 40
                "2400Hz-2850Hz : 330ms (3Hz)",                          // 41
                "2850Hz : 1000ms - 0Hz : 1000ms",                       // 42
                "2400Hz : 150ms - 2850Hz : 150ms",                      // 43
                "1200Hz-500Hz : 1000ms - 0Hz : 10ms (DIN)",             // 44
                "440Hz : 600ms - 0Hz : 600ms",                          // 45
                "500Hz-1200Hz : 3750ms - 0Hz : 250ms",                  // 46
                "ISO8201 : 925Hz,628Hz : 250ms - 0Hz : 500ms",          // 47
                "ISO8201 : 300Hz-1200Hz : 500ms - 0Hz : 500ms",         // 48
                "ISO8201 : 1200Hz-300Hz : 500ms - 0Hz : 500ms",         // 49

                "500Hz-1200Hz : 3500ms - 0Hz : 500ms",                  // 50
            };

            // Defaults for instances that are never parsed; the header line in FromString
            // overwrites all seven entries.
            ton_H = new int[7] { 1, 45, 8, 4, 17, 18, 12 };
                        
            // FromString does not reset these on the header line, so P values absent from the
            // input keep these defaults.
            anst_H = new int[7] { 9, 10, 11, 12, 13, 14, 15 };

            #endregion

            #region Generische

            ton_alle_A_max = 23; // = Anzahl der Eintraege
            ton12_A_max = 14; // = Anzahl der Eintraege

            ton_A_tabelle = new string[]  // = Tonliste fuer DropDown
            {
                "T0 - 825Hz :  1s - 0Hz : 1s",  // 0
                "T1 - 550Hz : 500ms - 825Hz : 500ms", //1
                "T2 - 825Hz",   // 2
                
                "T3 - 500Hz-1200Hz 3500ms - 0Hz : 500ms",       // 3
                "T4 -1200Hz-500Hz : 1000ms - 0Hz : 10ms (DIN)", // 4
                "T5 - 420Hz : 625ms - 0Hz : 625ms", //5
                "T6 - 3x(500Hz-1200Hz : 500ms - 0Hz : 500ms",// 6
                "T7 - 500Hz-1200Hz 3750ms - 0Hz : 250ms",    // 7
                "T8 - " + Sprache.tx[586],  // 8
                "T9 - " + Sprache.tx[587],  // 9

                "T10 - " + Sprache.tx[588], // 10

                "T11 - 925Hz", // 11
                "T12 - 925Hz : 250ms - 628Hz : 250ms",//12
                "T13 - 970Hz",// 13
                "T14 - 800Hz-970Hz : 1000ms (1Hz)",// 14
                "T15 - 2850Hz", // 15
                "T16 - 2500Hz-2850Hz : 110ms (9Hz)", // 16
                "T17 - 660Hz", // 17
                "T18 - 660Hz : 150ms - 0Hz : 150ms",//18
                "T19 - 3x(970Hz : 500ms - 0Hz : 500ms) - 0Hz : 1000ms", //19
                "T20 - 3x(2850Hz : 500ms - 0Hz : 500ms) - 0Hz : 1000ms", //20
                "T21 - 970Hz : 1000ms - 0Hz : 1000ms",//21
                "T22 - " + Sprache.tx[589] //22
            };

            ton_A_tabelle_ton1 = new int[14] // = Index fuer Anstaeuerung = Route + alle
            { 
                1,  //T0
                3,  //T1
                4,  //T2
                6,  //T4
                
                7,  //T5
                8,  //T6
                10, //T7
                12, //T9
                
                13, //T11
                14, //T12
                16, //T13
                18, //T16
                
                19, //T17
                20  //T18
            };

            ton_A_tabelle_ton2 = new int[14] // = Gegenton
            {   
                0,  //T0
                2,  //T1
                2,  //T2
                5,  //T4

                5,  //T5
                9,  //T6
                22, //T7
                11, //T9

                21, //T11
                13, //T12
                15, //T13
                17, //T16
                
                13, //T17
                15  //T18
            };

            ton_A_tabelle_ton1_index = new int[14] // = Index fuer Anstaeuerung = von Route + alle
            {
                // aus Tabelle ton_a_tabelle
                0, // 0 "T0 - 825Hz :  1s - 0Hz : 1s", 
                7, // 1
                9, // 2
                10, // 3
                
                1,  // 4
                2,  // 5
                11, // 6
                3,  // 7
                
                4,  // 8
                12,
                13,
                5,  // 11 "T11 - 925Hz",

                6,  // 12 "T12 - 925Hz : 250ms - 628Hz : 250ms",
                8 // 13 
            }; 

            ton_A_anst_ton1 = new int[14] //  = int Anstaeuerung
            {
                1,  //T0
                5,  //T1
                6,  //T2
                8,  //T4

                9,  //T5
                12, //T6
                13, //T7
                2, //T9

                14, //T11
                3, //T12
                4, //T13
                7, //T16

                10, //T17
                11 //T18
            };

            // Has 23 entries to match ton_alle_A_max. The first 14 follow the same T order as the
            // 14-entry arrays, and the last nine carry no label.
            ton_A_anst_ton_alle = new int[23] //  = int Anstaeuerung = c
            {
                129,    // T0
                1,      // T1
                133,    // T2
                5,      // T4

                6,      // T5
                136,    // T6
                8,      // T7
                9,      // T9

                12,     // T11
                140,    // T12
                13,     // T13
                130,    // T16

                2,      // T17
                14,     // T18

                3,  // T19
                132, // T20
                4,  // T21
                135, //T22

                7,
                10,
                11,

                142,
                141

            };
            #endregion

            #region Tabelle fs- und 7-LED's
            // A second pair of 14-entry arrays in the same T order as ton_A_tabelle_ton1 and
            // ton_A_tabelle_ton2, with their own values.
            ton_A_tabelle_ton1_org = new int[14] // = Index fuer Anstaeuerung = Route + alle
            { 
                1,  //T0
                12, //T1
                14,  //T2
                16,  //T4
                
                3,  //T5
                4,  //T6
                18, //T7
                6, //T9
                
                7, //T11
                19, //T12
                20, //T13
                8, //T16
                
                10, //T17
                13  //T18
            };

            ton_A_tabelle_ton2_org = new int[14] // = Gegenton
            {   
                0,  //T0
                11,  //T1
                13,  //T2
                15,  //T4

                2,  //T5
                2,  //T6
                17, //T7
                5, //T9

                5, //T11
                13, //T12
                15, //T13
                9, //T16
                
                22, //T17
                21  //T18
            };
            #endregion
        }

        /// <summary>
        /// Returns the array itself, so changing its elements changes this instance. A replacement
        /// must have at least seven entries, or ToString throws.
        /// </summary>
        public int[] Ton_H
        {
            get { return this.ton_H; }
            set { this.ton_H = value; }
        }

        public int[] Anst_H
        {
            get { return this.anst_H; }
            set { this.anst_H = value; }
        }

        #region nur lesende Eigenschaften

        public string Info
		{
			get
			{
                return "Tontabelle";
			}
		}
        #endregion

        #region Methoden
        /// <summary>
        /// Das Signalwort zur Erkennung des Blockes.
        /// </summary>
        protected override string Token
		{
			get { return "[TON]"; }
		}

        /// <summary>
        /// Die Zeichenkette zur Beschreibung des Datentyps.
        /// </summary>
        public override string Typ
        {
            get { return Sprache.tx[550]; }
        }

        /// <summary>
        /// Erzeugt eine Tontabelle aus dem Programmiereinheitstring.
        /// </summary>
        /// <param name="block">Die zeichenkette mit der Tontabelle.</param>
        /// <returns></returns>
        public override PrgBlock FromString(string block)
        {
            // Returns null for any block that does not match the "[TON]" token, so callers can try
            // each block type in turn.
            if (!BlockMatch(block))
                return null;

            string line = null;
            // A fresh instance is filled, so its generic tables and anst_H come from the
            // constructor and not from the instance this method is called on.
            Tontabelle tabelle = new Tontabelle();
            // Separate counters let T and P lines interleave in any order while each list is
            // filled from index 0.
            int zaehlerTon = 0;
            int zaehlerAnst = 0;
            BMZ bmz = new BMZ();

            while (true)
            {
                line = ReadLine(ref block);

                if (line == null) break;

                if (line.ToUpper().StartsWith(Token))
                {
                    try
                    {
                        // The detector manufacturer decides which of two fixed sets of seven tone
                        // keys the header installs. T lines that follow then overwrite these one
                        // by one.
                        if (bmz.MelderHersteller == "Apollo")
                        {
                            tabelle.ton_H[0] = 1;
                            tabelle.ton_H[1] = 2;
                            tabelle.ton_H[2] = 3;
                            tabelle.ton_H[3] = 4;
                            tabelle.ton_H[4] = 5;
                            tabelle.ton_H[5] = 6;
                            tabelle.ton_H[6] = 7;
                        }
                        else
                        {
                            tabelle.ton_H[0] = 1;
                            tabelle.ton_H[1] = 45;
                            tabelle.ton_H[2] = 8;
                            tabelle.ton_H[3] = 4;
                            tabelle.ton_H[4] = 17;
                            tabelle.ton_H[5] = 18;
                            tabelle.ton_H[6] = 22;
                        }
                    }
                    catch
                    {
                        tabelle = null;
                        break;
                    }
                }
                else
                {
                    NameValuePair par = Expression(line);
                    // Only the first character of the name is checked, and the digit after it is
                    // ignored. If the first T line is "T5=012", it still lands in ton_H[0].
                    if (par.Name.IndexOf("T",0,1) == 0)
                    {
                        // An eighth T line would index past the seven-entry array; it is outside
                        // the try block, so the exception reaches the caller.
                        tabelle.ton_H[zaehlerTon] = par.IntValue;
                        zaehlerTon++;
                    }
                    // This is a separate if and not an else. A name starting with T cannot start
                    // with P, so each line fills at most one list.
                    if (par.Name.IndexOf("P", 0, 1) == 0)
                    {
                        tabelle.anst_H[zaehlerAnst] = par.IntValue;
                        zaehlerAnst++;
                    }
                }
            }
            return tabelle;
        }

        /// <summary>
        /// Gibt den Inhalt des Tabelleblockes als String wieder.
        /// </summary>
        /// <param name="sw">Der Softwarestand des BMZ.</param>
        /// <returns>Die Zeichenkette mit der Tontabelle.</returns>
        public override string ToString(string sw)
        {
            string block;
            int swMa, swMi;
            swMa = 6;
            swMi = 1;
            BMZ bmz = new BMZ();

            // The version string is split by position: characters 5–6 give the major and 8–9 the
            // minor. Strings shorter than 10 characters keep major 6.
            if (sw.Length >= 10)
            {
                swMa = int.Parse(sw.Substring(5, 2));
                swMi = int.Parse(sw.Substring(8, 2));
            }
            // With the default major 6, F1 yields an empty block and F2 yields a full one. F1
            // needs major 10 or more, and other BMZ types always get an empty string.
            if (((bmz.BMZtyp == "F1") && (swMa >= 10))
                || ((bmz.BMZtyp == "F2") && (swMa >= 1)))
            {
                block = "[TON]" + CRLF;
                // The loops count from 1 for the key names but read index i - 1, so T1 is written
                // from Ton_H[0] and P7 from Anst_H[6].
                for (int i = 1; i < 8; i++)
                    block = block + "T" + i.ToString() + "=" + Ton_H[i - 1].ToString(FormatStrings.F3) + CRLF;
                for (int i = 1; i < 8; i++)
                    block = block + "P" + i.ToString() + "=" + Anst_H[i - 1].ToString(FormatStrings.F3) + CRLF;
            }
            else
                block = "";

            return block;
        }
        #endregion
    }
}
