/*
 * Reads each Protokoll element of the section, in document order, into a UARTProtokoll and returns
 * them as an array. Each entry takes its numeric key, the Sprache.tx text found at the index given
 * by name, and that name number itself.
 */
using System;
using System.Collections;
using System.Xml;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;


namespace TELLERIO.SELVEVIK.SolF1.Konfig
{
/// <summary>
/// Konfiguration: UARTProtokolle
/// </summary>
    public class UARTProtokolle : System.Configuration.IConfigurationSectionHandler
    {
    //*************************************************************************************
	/// <summary>
	/// Konstruktor
	/// </summary>
        public UARTProtokolle()
	{
	} //UARTProtokolle 19 frei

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
            // Only direct Protokoll children are considered. None gives an empty array.
            XmlNodeList protoNodes = section.SelectNodes("./Protokoll");
            if (protoNodes != null && protoNodes.Count>0)
            {
                foreach (XmlNode protoNode in protoNodes)
                {
                    XmlAttributeCollection protoAttr = protoNode.Attributes;
                    // name is parsed twice, once as the Sprache.tx index and once as the stored
                    // number. A non-numeric key or name throws out of Create.
                    list.Add(new UARTProtokoll(
                        int.Parse((protoAttr["key"]).Value),
                        Sprache.tx[int.Parse((protoAttr["name"]).Value)],
                        int.Parse((protoAttr["name"]).Value)
                    ));
                } //foreach
            } //if

            return((UARTProtokoll[])list.ToArray(typeof(UARTProtokoll)));
        } //Create 49 frei
    } //class UARTProtokolle 96
} //namespace TELLERIO.SELVEVIK.SolF1.Konfig 101
