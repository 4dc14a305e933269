namespace TELLERIO.SELVEVIK.SolF1
{
	/// <summary>
	/// Konfiguration: Standarddiagnose LED-Tableau. Handler of the "StandarddiagnoseLED" section;
	/// the Block elements are read exactly as for StandarddiagnoseF1.
	/// </summary>
	public class StandardDiagnoseLED : Konfig.StandarddiagnoseF1
	{
		public StandardDiagnoseLED()
		{
		}
	}
}
