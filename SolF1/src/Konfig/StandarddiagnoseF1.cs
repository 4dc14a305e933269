/*
 * Expands the section's Block elements into program text, closes it with an [ENDE] line and
 * returns what a new Parser makes of it via Parse(source, 1). A key containing '#' is written num
 * times with the '#' run replaced by the running number, while a key without '#' is written once.
 * A failing block is reported in a message box and skipped, and the other blocks still reach the
 * parser.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Konfig
{
/// <summary>
/// Konfiguration: Standarddiagnose
/// </summary>
    public class StandarddiagnoseF1 : System.Configuration.IConfigurationSectionHandler
    {
    //*************************************************************************************
	/// <summary>
    /// Konstruktor
    /// </summary>
        public StandarddiagnoseF1()
	{
	} // StandarddiagnoseF1 19 frei

    //*************************************************************************************
    /// <summary>
    /// Interface IConfigurationSectionHandler
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="configContext"></param>
    /// <param name="section"></param>
    /// <returns></returns>
        public object Create (object parent, object configContext, XmlNode section)
        {
            string source = "";
            XmlNodeList blockNodes = section.SelectNodes("./Block");

            if(blockNodes!=null && blockNodes.Count>0)
            { //if 42
                XmlAttributeCollection blockAttr;
                foreach (XmlNode blockNode in blockNodes)
                {
				    blockAttr = blockNode.Attributes;
                    int num = 0;
                    string key="?";
                    try
                    {
                        num = int.Parse((blockAttr["num"]).Value.Trim());
                        // Before expansion the key is trimmed, upper-cased and given a trailing
                        // line feed.
                        key = (blockAttr["key"]).Value.Trim().ToUpper()+'\n';
                        // count is the number of '#' anywhere in the key. The replacement below
                        // only hits a run of exactly that many adjacent '#', so key A#B# (count 2)
                        // is repeated num times unnumbered.
                        int count = key.Length-key.Replace("#","").Length;
                        string platzhalter = "";
                        for(int i=1; i<=count; i++) platzhalter += "#";
                        string mask = "";
                        // The mask has three identical sections of count zeros, such as 00;00;00
                        // for count 2, so positive, negative and zero values pad alike. i=7 gives
                        // 07, and i=123 still prints all digits.
                        for(int i=1; i<=3; i++)
                        {
                            for(int j=1; j<=count; j++) mask += "0";
                            if(i<3) mask += ";";
                        } //for
                        if (count > 0)
                        {
                            // For example, key LED## with num 3 gives LED01, LED02, LED03. A num
                            // of 0 or less adds nothing.
                            for (int i = 1; i <= num; i++) source += key.Replace(platzhalter, i.ToString(mask)) + PrgBlock.CRLF;
                        }
                        else source += key + PrgBlock.CRLF;
                    } //try 62

                    catch(Exception e)
                    {
                        // num and key are parsed before anything is appended, so a failing block
                        // adds no lines.
                        System.Windows.Forms.MessageBox.Show(e.Message);
                    } //catch
                } //foreach
            } //if 54
            // The terminator is appended even when the section has no blocks.
            source +="[ENDE]" + PrgBlock.CRLF;
            Parser parser = new Parser();
            return parser.Parse(source,1);
        } // Create 59

    //*************************************************************************************
    /// <summary>
    /// Block von Typ Type extrahieren
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
        private PrgBlock BlockFromType(string type)
	{ //foreach 6
            // Linear search of Parser.blockTableDiag that returns the first block whose Typ equals
            // type, or null.
            foreach (PrgBlock bl in Parser.blockTableDiag)
                if(bl.Typ == type) return bl;
            return null;
	} //BlockFromType 13
    } //class StandarddiagnoseF1 123
} //TELLERIO.SELVEVIK.SolF1.Konfig 128
