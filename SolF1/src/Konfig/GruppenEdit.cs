using System.Configuration;

using TELLERIO.SELVEVIK.SolF1.PrgBlocks;



namespace TELLERIO.SELVEVIK.SolF1.Konfig
{
/// <summary>
/// Konfiguration: Gruppeneditoren
/// </summary>
    public class GruppenEdit : IConfigurationSectionHandler
    {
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
            // Returns the section node unchanged, so no setting is checked when the file loads.
            // Whoever reads this section parses the XML itself.
            return (section);
      } //Create 132
    } //class GruppenEdit 718
} //namespace TELLERIO.SELVEVIK.SolF1.Konfig 706
