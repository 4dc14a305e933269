namespace TELLERIO.SELVEVIK.SolF1
{
	/// <summary>
	/// Holds no state and has only the parameterless constructor.
	/// </summary>
	public class StandardDiagnoseLED
	{
		public StandardDiagnoseLED()
		{
		}
	}
}
