/*
 * Builds the detector and element type table from a configuration section. Each Hersteller element
 * whose aktiv attribute parses to 1 adds one Meldertyp per Melder child, in document order, and
 * the result comes back as a Meldertyp array. Inactive manufacturers are skipped entirely. Every
 * number goes through int.Parse without a catch, so a missing or non-numeric attribute makes
 * Create throw rather than return a partial table.
 */
using System;
using System.Collections;
using System.Xml;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;


namespace TELLERIO.SELVEVIK.SolF1.Konfig
{
/// <summary>
/// Konfiguration: Melder- / Elementetypen
/// </summary>
    public class Meldertypen : System.Configuration.IConfigurationSectionHandler
    {
    //*************************************************************************************
	/// <summary>
	/// Kostruktor
	/// </summary>
        public Meldertypen()
	{
	} //Meldertypen 19 frei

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
            string herst;

            XmlNodeList herstNodes = section.SelectNodes("./Hersteller");
            if (herstNodes != null && herstNodes.Count>0)
            {
                foreach (XmlNode herstNode in herstNodes)
                {
                    XmlAttributeCollection herstAttr = herstNode.Attributes;
                    // Only aktiv="1" counts. Any other number, such as 0 or 2, skips the
                    // manufacturer, while a non-numeric value throws.
                    if(int.Parse(herstAttr["aktiv"].Value) == 1)
                    {
                        // Only the first EditTypen child serves as the pool for the edit lookups
                        // below. The Melder loop dereferences it, so an active manufacturer with
                        // Melder entries needs one.
                        XmlNode allEdits = herstNode.SelectNodes("./EditTypen")[0];
                        herst = herstAttr["name"].Value;
                        XmlNodeList meldNodes = herstNode.SelectNodes("./Melder");
                        if (meldNodes != null && meldNodes.Count>0)
                        {
                            foreach (XmlNode meldNode in meldNodes)
                            {
                                XmlAttributeCollection meldAttr = meldNode.Attributes;
								// The "(n)" placeholder is replaced by the Melder's edit
								// attribute, so edit="T1" gives ./EditTyp[@name='T1']. Only the
								// first match is kept; with no match the indexer yields null, and
								// that null is passed on as the edit node.
								String search = "./EditTyp[@name='(n)']";
								XmlNode edit = allEdits.SelectNodes(search.Replace("(n)", meldAttr["edit"].Value))[0];
                                // The name attribute is used twice: as an index into Sprache.tx
                                // for the text, and as the raw number. Both the edit name string
                                // and its resolved node are passed.
                                list.Add(new Meldertyp(
                                    herst,
                                    int.Parse((meldAttr["keyF2"]).Value),
                                    int.Parse((meldAttr["key"]).Value),
                                    meldAttr["type"].Value,
                                    Sprache.tx[int.Parse((meldAttr["name"]).Value)],
                                    meldAttr["edit"].Value,
                                    int.Parse((meldAttr["input"]).Value),
                                    int.Parse((meldAttr["output"]).Value),
                                    meldAttr["modul"].Value,
                                    edit,
                                    int.Parse((meldAttr["name"]).Value),
                                    int.Parse((meldAttr["image"]).Value),
                                    int.Parse((meldAttr["ruhe"]).Value),
                                    int.Parse((meldAttr["alarm"]).Value),
                                    int.Parse((meldAttr["sleep"]).Value)
                                ));
                            } //foreach
                        } //if
                    }
                } //foreach
            } //if

            // A section without active manufacturers or Melder entries yields an empty array, not
            // null.
            return((Meldertyp[])list.ToArray(typeof(Meldertyp)));
        } //Create 137 frei
    } //class Meldertypen 323
} //namespace TELLERIO.SELVEVIK.SolF1.Konfig 328
