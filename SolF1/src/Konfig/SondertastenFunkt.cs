using System;
using System.Collections;
using System.Xml;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;


namespace TELLERIO.SELVEVIK.SolF1.Konfig
{
/// <summary>
/// Konfiguration: Schaltfunktionen -> Zentrale
/// </summary>
    public class SondertastenFunkt : System.Configuration.IConfigurationSectionHandler
    {
    //*************************************************************************************
	/// <summary>
	/// Konstruktor
	/// </summary>
        public SondertastenFunkt()
	{
	} //SondertastenFunkt 19 frei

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
			list.AddRange(Funktion(section.SelectNodes("./Schaltfunktionen/Funktion")));
			// Only switching functions are read here. A missing or empty Schaltfunktionen element
			// gives an empty array, not null.
			return(SFST[])list.ToArray(typeof(SFST));
        } //Create 35 frei

    //*************************************************************************************
	/// <summary>
	/// Gruppe der Funktionen
    /// </summary>
    /// <param name="funkNodes"></param>
    /// <returns></returns>
        private ArrayList Funktion(System.Xml.XmlNodeList funkNodes)
        {
			ArrayList list = new ArrayList();
            if (funkNodes != null && funkNodes.Count>0)
            {
                foreach (XmlNode funkNode in funkNodes)
                {
                    XmlAttributeCollection funkAttr = funkNode.Attributes;
                    // bit and name must be integer attributes on every Funktion, or the exception
                    // ends the whole section. The name number is kept along with its looked-up
                    // text.
                    list.Add(new SFST(int.Parse(funkAttr["bit"].Value),Sprache.tx[int.Parse(funkAttr["name"].Value)],int.Parse(funkAttr["name"].Value)));
                } //foreach
            } //if
            return (list);
        } //Funktion 30 frei
    } //class SondertastenFunkt 190
} //namespace TELLERIO.SELVEVIK.SolF1.Konfig 195
