/*
 * Reads and writes the ring-parameter block of the programming text. FromString walks the lines of
 * a block that begins with the "[RP " token. It takes the ring number from the header line and the
 * V, K and A values from the lines after it, and returns either null or a new instance, leaving
 * the object it is called on unchanged. ToString writes the same keys back out, but only when the
 * BMZ type and the software version in the version string pass its gate.
 */
using System;
namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks 
{
    /// <summary>
    /// Bedienung Ring.
    /// </summary>
    public class RingPara : PrgBlock
    {
        private int nr = 0;

        /// <summary>
        /// These start at zero for instances built directly; FromString gives a parsed ring 9999,
        /// 100 and 4 as soon as it reads the header line.
        /// </summary>
        int ring_db = 0;
        int ring_ks = 0;
        int ring_led = 0;

        #region constructor / destructor
        public RingPara() { }
        public RingPara(int n)
        {
            nr = n;
        }
        #endregion

        #region nur lesende Eigenschaften

        public string Info
        {
            get
            {
                return "Ring " + nr.ToString();
            }
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Die Ringnummer
        /// </summary>
        public int Nr
        {
            get { return nr; }
            set { nr = value; }
        }

        public int RING_DB
		{
            get { return ring_db; }
            set { ring_db = value; }
		}

        public int RING_KS
        {
            get { return ring_ks; }
            set { ring_ks = value; }
        }

        public int RING_LED
        {
            get { return ring_led; }
            set { ring_led = value; }
        }
        #endregion

        #region Methoden

        protected override string Token
        {
            get { return "[RP "; }
        }

        /// <summary>
        /// Die Zeichenkette zur Beschreibung des Datentyps.
        /// </summary>
        public override string Typ
        {
            get { return Sprache.tx[538]; }
        }

        /// <summary>
        /// Erzeugt einen Ringparameterblock aus dem Programmierstring.
        /// </summary>
        /// <param name="block">Die zeichenkette mit der Ringparameter-Information.</param>
        /// <returns></returns>
        public override PrgBlock FromString(string block)
        {
            if (!BlockMatch(block))
                return null;

            string line = null;
            RingPara zg = new RingPara();

            while (true)
            {
                line = ReadLine(ref block);

                if (line == null) break;

                // The header carries the ring number in the two characters after the token: "[RP
                // 03]" yields "03" and so 3. "[RP 3]" yields "3]", int.Parse throws, and the whole
                // parse returns null.
                if (line.ToUpper().StartsWith(Token))
                {
                    try
                    {
                        zg.nr = int.Parse(line.Substring(4, 2));
                        // These defaults are set when the header is read, so a V, K or A line only
                        // takes effect if it comes after the header.
                        zg.ring_db = 9999;
                        zg.ring_ks = 100;
                        zg.ring_led = 4;
                    }
                    catch
                    {
                        zg = null;
                        break;
                    }
                }
                else
                {
                    // Lines whose name is not V, K or A are skipped without error.
                    NameValuePair par = Expression(line);
                    if (par.Name == "V") zg.ring_db = par.IntValue;
                    else if (par.Name == "K") zg.ring_ks = par.IntValue;
                    else if (par.Name == "A") zg.ring_led = par.IntValue;
                }
            }
            return zg;
        }

        /// <summary>
        /// Gibt den Inhalt des Blockes als String wieder.
        /// </summary>
        /// <param name="sw">Der Softwarestand des BMZ.</param>
        /// <returns>Die Zeichenkette mit der Ringparameter-Information.</returns>
        public override string ToString(string sw)
        {
            string block;
            int swMa, swMi;
            swMa = 6;
            swMi = 1;
            BMZ bmz = new BMZ();

            // The version string is read by position: characters 5–6 give the major number and 8–9
            // the minor. Shorter strings keep the defaults 6 and 1.
            if (sw.Length >= 10)
            {
                swMa = int.Parse(sw.Substring(5, 2));
                swMi = int.Parse(sw.Substring(8, 2));
            }
            // With the default major 6, an F1 system writes nothing while an F2 system writes the
            // block. Any other BMZ type always yields the empty string.
            if (((bmz.BMZtyp == "F1") && (swMa >= 10))
                || ((bmz.BMZtyp == "F2") && (swMa >= 1)))
                block = "[RP " + this.nr.ToString(FormatStrings.F2) + "]" + CRLF
                    + "V=" + ring_db.ToString(FormatStrings.F4) + CRLF
                    + "K=" + ring_ks.ToString(FormatStrings.F3) + CRLF 
                    + "A=" + ring_led.ToString(FormatStrings.F2) + CRLF;
            else
                block = "";

            return block;
        }
        #endregion
    }
}
