/*
 * Provides the [PARA] block, a list of numbered parameters whose set and texts come from a
 * configuration section chosen by central type and software number. The Parameter constructor
 * loads the template array, replaces each name with its Sprache.tx text and copies it into new
 * ParamTyp objects that start from built-in defaults. FromString fills a fresh Parameter by
 * number, and ToString writes it back as NN=VVV lines.
 */
using System;
using System.Data;
using System.Collections;
using System.Xml;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	public class ParamTyp
	{
        public const int umax = 30;
        public const int umin = 20;
        public const int ledint = 7;
        public const int channel = 1;

        #region private variables
        private int nr=-1;
		private string name="";
		private int textindex=-1;
		private int val=0;
		private System.Xml.XmlNode editInfo=null;
        #endregion

        /// <summary>
		/// Constructor
		/// </summary>
		public ParamTyp(){}
		/// <summary>
		/// Value starts at 0 except where a default is set by number. On non-LED centrals,
		/// parameter 9 gets ledint and 17 gets channel; on LED centrals, 1 gets umax, 2 gets umin
		/// and 3 gets 1.
		/// </summary>
		public ParamTyp(int ix, string n, int ti, XmlNode ei)
		{
			nr = ix;
			BMZ bmz = new BMZ();
			if(bmz.BMZtyp!="LED")
			{
				if(nr == 9)
					val = ledint;
				if(nr == 17)
					val = channel;
			}
			else
			{
				if(nr == 1)
					val = umax;
				if(nr == 2)
					val = umin;
				if(nr == 3)
					val = 1;
			}
			name=n;
			textindex=ti;
			editInfo=ei;
		}

		#region Properties
        public XmlNode EditInfo
		{
			get{return editInfo;}
		}
		public int Nummer
		{
			get{return nr;}
			set{nr=value;}
		}
		public int Value
		{
			get{return val;}
			set{val=value;}
		}
		public string Name
		{
			get{return name;}
			set{name=value;}
		}
		public int Textindex
		{
			get{return textindex;}
		}
		#endregion

		#region Parsermethoden
		/// <summary>
		/// Produces one output line; for example, parameter 9 with value 7 gives "09=007" followed
		/// by CRLF.
		/// </summary>
		public override string ToString()
		{
			return Nummer.ToString(FormatStrings.F2) + "="
				+ Value.ToString(FormatStrings.F3) + PrgBlock.CRLF;
		}
		#endregion
	}
    #region Paramter
    public class Parameter : PrgBlock
    {
        #region private variables
		private ParamTyp[] parameter = null;
        #endregion
        
        public Parameter()
        {
            bool neu = true;
            int SWNr = 10;
            int index;
            BMZ bmz = new BMZ();
            // SWNr is the two characters at index 5 of the software string. Without a string of at
            // least 10 characters it counts as 10, which selects the newer table.
            if (bmz.SW != null && bmz.SW.Length >= 10)
                SWNr = Int32.Parse(bmz.SW.Substring(5, 2));
            else
                SWNr = 10;
            // neu only changes the chosen section on F2; the F1 and LED branches do not consult
            // it.
            if ((bmz.BMZtyp == "F1" && SWNr < 10) || (bmz.BMZtyp == "F2" && SWNr < 1))
                neu = false; 
            ParamTyp[] x = null;
            try
            {
                if (bmz.BMZtyp == "LED")
					x = (ParamTyp[])System.Configuration.ConfigurationSettings.GetConfig("Parameterledtab");
				else if (bmz.BMZtyp == "F2")
                {
                    if (!neu)
                        x = (ParamTyp[])System.Configuration.ConfigurationSettings.GetConfig("ParametertypenF2Alt");
                    else
                        x = (ParamTyp[])System.Configuration.ConfigurationSettings.GetConfig("ParametertypenF2");
                }
				else if (bmz.BMZtyp == "F1")
                {
                    x = (ParamTyp[])System.Configuration.ConfigurationSettings.GetConfig("Parametertypen");
                }
                // Sprachauswahl nach Parameter  variable per zugriff  
				System.Collections.ArrayList items = new System.Collections.ArrayList(x.Length);
				foreach(ParamTyp t in x)
				{
					index=t.Textindex;
					t.Name=Sprache.tx[index];
					// The copy takes the number, localized name, text index and edit info, but not
					// the template's Value, so the ParamTyp constructor's defaults apply.
					items.Add(new ParamTyp(t.Nummer, t.Name, index,t.EditInfo));
				}
				parameter = (ParamTyp[])items.ToArray(typeof(ParamTyp));
 			}
			catch(Exception e)
            {
                // On any failure the message is shown and parameter stays null, so Typen returns
                // null.
                MessageBox.Show(e.Message);
            }            
        }
        #region properties
        public ParamTyp[] Typen
        {
            get
            {
                return this.parameter;
            }
        }
        #endregion
		
        #region Parsermethoden
        protected override string Token
        {
            get { return "[PARA]"; }
        }
        public override string Typ
        {
            get { return Sprache.tx[102]; }
        }
        public override PrgBlock FromString(string block)
        {
            if (!BlockMatch(block)) return null;
            string myLine = null;
            Parameter x = new Parameter();
            while ((myLine = ReadLine(ref block)) != null)
            {
                NameValuePair pair = this.Expression(myLine);
                if (pair.Name == string.Empty) continue;
                try
                {
                    // Each line's name is the 1-based parameter number, so "09=007" sets Typen[8]
                    // to number 9 and value 7. Non-numeric names, numbers outside the array and
                    // non-numeric values are skipped by the empty catch.
                    int i = Int32.Parse(pair.Name) - 1;
                    x.Typen[i].Nummer=i + 1;
                    x.Typen[i].Value=Int32.Parse(pair.Value);                    
                }
                catch { }
            }
            return x;
        }
        public override string ToString(string sw)
        {
            // Lines come out in array order, one per parameter, each produced by
            // ParamTyp.ToString.
            string x = "[Para]" + CRLF;
            foreach (ParamTyp pt in this.Typen)
                x += pt.ToString();
            return x;
        }
        #endregion
    }
    #endregion
}
