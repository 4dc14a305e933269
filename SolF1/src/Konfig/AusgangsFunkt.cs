using System;
using System.Collections;
using System.Xml;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;


namespace TELLERIO.SELVEVIK.SolF1.Konfig
{
/// <summary>
/// Konfiguration: Ausloese- und Schaltfunktionen -> Zentrale
/// </summary>
    public class AusgangsFunkt : System.Configuration.IConfigurationSectionHandler
    {
    //*************************************************************************************
	/// <summary>
	/// Konstruktor
	/// </summary>
        public AusgangsFunkt()
	{
	} //AusgangsFunkt 19 frei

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
			// Switching functions are added before trigger functions, so every SF entry comes
			// first in the array. Each entry carries its own type, which lets both kinds share one
			// array.
			list.AddRange(Funktion(AF_SF.AF_SFTyp.SF,section.SelectNodes("./Schaltfunktionen/Funktion")));
			list.AddRange(Funktion(AF_SF.AF_SFTyp.AF,section.SelectNodes("./Ausloesefunktionen/Funktion")));
			// A section with neither element gives an empty array, never null.
			return(AF_SF[])list.ToArray(typeof(AF_SF));
        } //Create 35 frei

    //*************************************************************************************
	/// <summary>
	/// Gruppe der Funktionen
    /// </summary>
    /// <param name="typ"></param>
    /// <param name="funkNodes"></param>
    /// <returns></returns>
        private ArrayList Funktion(AF_SF.AF_SFTyp typ, System.Xml.XmlNodeList funkNodes)
        {
			ArrayList list = new ArrayList();
            if (funkNodes != null && funkNodes.Count>0)
            {
                foreach (XmlNode funkNode in funkNodes)
                {
                    XmlAttributeCollection funkAttr = funkNode.Attributes;
                    // bit and name must both be present and hold integers. Otherwise the exception
                    // leaves Create. The name number is stored next to the text it selects in
                    // Sprache.tx.
                    list.Add(new AF_SF(typ,int.Parse(funkAttr["bit"].Value),Sprache.tx[int.Parse(funkAttr["name"].Value)],int.Parse(funkAttr["name"].Value)));
                } //foreach
            } //if
            return (list);
        } //Funktion 30 frei
    } //class AusgangsFunkt 227
} //namespace TELLERIO.SELVEVIK.SolF1.Konfig 232
