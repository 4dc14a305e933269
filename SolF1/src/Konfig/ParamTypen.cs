/*
 * Reads each ParamTyp element of the section, in document order, into a ParamTyp. Each one is
 * built from its nr, the Sprache.tx text at the index given by name, the name number itself and
 * its first Edit child node, and all of them are returned as an array.
 */
using System;
using System.Collections;
using System.Xml;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;


namespace TELLERIO.SELVEVIK.SolF1.Konfig
{
/// <summary>
/// Konfiguration: Parameter-Typen
/// </summary>
    public class ParamTypen : System.Configuration.IConfigurationSectionHandler
    {
    //*************************************************************************************
	/// <summary>
	/// Konstruktor
	/// </summary>
        public ParamTypen()
	{
	} //ParamTypen 19 frei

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

            XmlNodeList paraNodes = section.SelectNodes("./ParamTyp");
            if (paraNodes != null && paraNodes.Count>0)
            {
                foreach (XmlNode paraNode in paraNodes)
                {
                    // Only the first Edit child is passed on. With none, the indexer yields null,
                    // so a ParamTyp can receive a null edit node.
                    XmlNode edit = paraNode.SelectNodes("./Edit")[0];
                    XmlAttributeCollection paraAttr = paraNode.Attributes;
                    list.Add(new ParamTyp(
                        int.Parse((paraAttr["nr"]).Value),
                        Sprache.tx[int.Parse((paraAttr["name"]).Value)],
                        int.Parse((paraAttr["name"]).Value),
                        edit
                    ));
                } //foreach
            } //if

            // No ParamTyp elements give an empty array. A bad nr or name makes int.Parse throw out
            // of Create.
            return((ParamTyp[])list.ToArray(typeof(ParamTyp)));
        } //Create 49 frei
    } //class ParamTypen 127
} //namespace TELLERIO.SELVEVIK.SolF1.Konfig 132
