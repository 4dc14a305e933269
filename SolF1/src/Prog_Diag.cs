/*
 * Declares one two-member enum, Prog_Diag, in three namespaces; each copy is a separate type, so
 * converting between them needs a cast.
 */
namespace TELLERIO.SELVEVIK.SolF1
{
    public enum Prog_Diag
    {
        PROG,
        DIAG
    }
}

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	public enum Prog_Diag
	{
		PROG, DIAG
	}
}

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	public enum Prog_Diag
	{
		PROG, DIAG
	}
}
