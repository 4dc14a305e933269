/*
 * Splits a program or diagnosis text into blocks at each "[" and turns every block into a PrgBlock
 * by offering it to a table of prototype instances. Parse picks the table by modus, and the first
 * prototype whose FromString returns non-null wins. Blocks that no prototype accepts are dropped.
 */
using System;
using System.Collections;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	public class Parser
	{
        #region Block Parse
        #region blocktableprog
        /// <summary>
        /// The prototypes are created once, when Parser's static fields are initialised, so their
        /// constructors run then, including Parameter's configuration lookup. Table order decides
        /// which prototype sees a block first.
        /// </summary>
        public static PrgBlock[] blockTableProg =
        {
            new BMZ(),
		    new LED_Tableau(),
		    new UART(),
            new Verzg(),
		    new Parameter(),
		    new Melder(),
		    new Gruppe(),
            new AlarmAbh(),
            new AuslEreig(),
		    new Ausgang(Ausgang.AusgArt.Ausgang),
		    new Ausgang(Ausgang.AusgArt.Relais),
		    new Ausgang(Ausgang.AusgArt.Stl),
		    new Eingang(),
		    new Feiertag(),
            new Zeitprogramm(),
		    new Sondertaste(),
            new NetzwerkPara(),
		    new BereicheNetzwerk(),
		    new BereicheRS485(),
		    new Modultext(),
		    new LED(),  // testtasten
            new RingPara(),
		    new Tontabelle(),
        };
        #endregion
        #region blocktablediag
        public static PrgBlock[] blockTableDiag =
        {
            new BMZ_Diag(),
            new BMZ_Net_Diag(),
            new Baugruppe_Diag(),
            new Melder_Diag(), 
            new Gruppe(),
            new Ausgang_Diag(Ausgang_Diag.AusgArt.Ausgang),
            new Ausgang_Diag(Ausgang_Diag.AusgArt.Relais),
            new Ausgang_Diag(Ausgang_Diag.AusgArt.Stl),
            new Eingang_Diag(),
            new FAT_Diag(),
            new Netzwerk_Diag(),
            new AuslEreig_Diag()
		};
        #endregion

        public Parser()
        {}

        /// <summary>
        /// Carriage returns are removed before splitting. modus 0 uses the program table; any other
        /// value uses the diagnosis table.
        /// </summary>
        public PrgBlock[] Parse(string prg, int modus)
        {
            ArrayList blocklist = new ArrayList();
            prg = prg.Replace("\r", "");
            string b = null;
            while ((b = readBlock(ref prg)) != null)
            {
                PrgBlock block=this.blockToObject(b, modus);
                if(block!=null)
					blocklist.Add(block);
            }
			return (PrgBlock[])blocklist.ToArray(typeof(PrgBlock));
        }
        /// <summary>
        /// Returns the text from the first "[" up to, but not including, the next one, and cuts it
        /// from prg; any text before the first "[" is dropped. It returns null once prg starts with
        /// "[ENDE]", contains no "[", or has no later "[", so a final block is returned only if
        /// another bracket such as "[ENDE]" follows it.
        /// </summary>
        private string readBlock(ref string prg)
		{
			string block=null;
			if(!prg.StartsWith("[ENDE]"))
			{
				int start=0, end=0;
				start=prg.IndexOf("[");
				if(start>0)
				{
					prg=prg.Substring(start);
					start=0;
				}
				if(start==0)
				{
					end=prg.IndexOf("[",1);
					if(end>=0)
					{
						block=prg.Substring(0, end);
						prg=prg.Substring(end);
					}
				}
			}
			return block;
		}
        private PrgBlock blockToObject(string block, int modus)
		{
			PrgBlock parsedBlock=null;
            if (modus == 0)
            {
                foreach (PrgBlock p in blockTableProg)
                {
                    parsedBlock = p.FromString(block);
                    if (parsedBlock != null)
                        break;
                }
            }
            else
            {
                foreach (PrgBlock p in blockTableDiag)
                {
                    parsedBlock = p.FromString(block);
                    if (parsedBlock != null)
                        break;
                }
            }
			return parsedBlock;
		}
		#endregion
	}
}
