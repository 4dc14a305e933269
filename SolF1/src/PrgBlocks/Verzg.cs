using System;
namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks 
{
	/// <summary>
	/// Verzögerungszeiten.
	/// </summary>
	public class Verzg : PrgBlock
	{
		private int program = 0;
		private int reakZeit = 0;
		private int erkundZeit = 0;
        
        #region Constructor
        public Verzg()
		{
		}
		#endregion

		#region Methoden
		/// <summary>
		/// Das Signalwort zur Erkennung des Blockes.
		/// </summary>
		protected override string Token
		{
			get { return "[VZ]"; }
		}

		/// <summary>
		/// Die Zeichenkette zur Beschreibung des Datentyps.
		/// </summary>
		public override string Typ
		{
			get { return Sprache.tx[69]; }
		}

		/// <summary>
		/// Das Brandfallprogramm des Voralarms.
		/// </summary>
		public int Programm
		{
			get { return program; }
			// Values above 16 become 0, not 16; negative values are stored unchanged.
			set { if(value <= 16) program = value; else program = 0; }
		}

		/// <summary>
		/// Die Reaktionszeit des Voralarms.
		/// </summary>
		public int Reaktionszeit
		{
			get { return reakZeit; }
			set { reakZeit = value; }
		}

		/// <summary>
		/// Die Erkundungszeit des Voralarms.
		/// </summary>
		public int Erkundungszeit
		{
			get { return erkundZeit; }
			set { erkundZeit = value; }
		}

		/// <summary>
		/// Erzeugt die Verzögerungszeiten aus dem Programmiereinheitstring.
		/// </summary>
		/// <param name="block">Die zeichenkette mit den Verzögerungszeiten.</param>
		/// <returns></returns>
		public override PrgBlock FromString(string block)
		{
			if(!BlockMatch(block))
				return null;

			string line = null;
			Verzg zg = new Verzg();

			while(true)
			{
				line = ReadLine(ref block);

				if(line == null) break;

				// The header line also goes through Expression here, but its name matches none of
				// the keys, so it changes nothing.
				NameValuePair par = Expression(line);
				if(par.Name == "TP")
					zg.program = par.IntValue;
				else if(par.Name == "RZ")
					zg.reakZeit = par.IntValue;
				else if(par.Name == "EZ")
					zg.erkundZeit = par.IntValue;
			}
			return zg;
		}

		/// <summary>
		/// Gibt den Inhalt des Verzögerungszeitblockes als String wieder.
		/// </summary>
		/// <param name="sw">Der Softwarestand des BMZ.</param>
		/// <returns>Die Zeichenkette mit der Verzögerungszeit-Information.</returns>
		public override string ToString(string sw)
		{
			string block;
			// The key names are written in mixed case ("Rz", "Ez"), while FromString compares
			// against "RZ" and "EZ".
			block = "[Vz]" + CRLF
				+ "TP=" + this.program.ToString(FormatStrings.F2)  + CRLF 
				+ "Rz=" + this.reakZeit.ToString(FormatStrings.F3) + CRLF
				+ "Ez=" + this.erkundZeit.ToString(FormatStrings.F3) + CRLF;
			
			return block;
		}
		#endregion
	}
}
