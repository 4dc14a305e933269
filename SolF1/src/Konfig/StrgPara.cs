using System.Xml;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;


namespace TELLERIO.SELVEVIK.SolF1.Konfig
{
/// <summary>
/// Konfiguration: Steuerungs-Parameter
/// </summary>
    public class StrgPara : System.Configuration.IConfigurationSectionHandler
    {
    //*************************************************************************************
	/// <summary>
	/// Konstruktor
	/// </summary>
        public StrgPara()
	{
	} //StrgPara 19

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
            // Returns the section node unchanged. The steering parameters are read from the XML
            // later by whoever asks for this section.
            return (section);
        } //Create 30
    } //class StrgPara 70
} //namespace TELLERIO.SELVEVIK.SolF1.Konfig 75
