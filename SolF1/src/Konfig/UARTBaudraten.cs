/*
 * Reads each Baudrate element of the section into a UARTBaudrate built from its numeric key and
 * its name string. The name is taken verbatim rather than looked up in Sprache.tx, and the entries
 * come back in document order as an array.
 */
using System.Collections;
using System.Xml;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Konfig
{
/// <summary>
/// Konfiguration: UARTBaudraten
/// </summary>
    public class UARTBaudraten : System.Configuration.IConfigurationSectionHandler
    {
    //*************************************************************************************
	/// <summary>
	/// Konstruktor
	/// </summary>
        public UARTBaudraten()
	{
	} //UARTBaudraten 19

    //*************************************************************************************
    /// <summary>
    /// Interface IConfigurationSectionHandler
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="configContext"></param>
    /// <param name="section"></param>
    /// <returns></returns>
        public object Create(object parent, object configContext, System.Xml.XmlNode section)
        {
            ArrayList list = new ArrayList();
            // Only direct Baudrate children are read. A section with none yields an empty array.
            XmlNodeList baudrNodes = section.SelectNodes("./Baudrate");
            if (baudrNodes != null && baudrNodes.Count>0)
            {
                foreach (XmlNode baudrNode in baudrNodes)
                {
                    XmlAttributeCollection baudrAttr = baudrNode.Attributes;
                    // A non-numeric key makes int.Parse throw, and a missing attribute throws as
                    // well, so one bad entry ends the whole section.
                    list.Add(new UARTBaudrate(
                        int.Parse((baudrAttr["key"]).Value),
                        baudrAttr["name"].Value
                    ));
                } //foreach
            } //if

            return((UARTBaudrate[])list.ToArray(typeof(UARTBaudrate)));
        } //Create 49 frei
    } //class UARTBaudraten 86
} //namespace TELLERIO.SELVEVIK.SolF1.Konfig 91
