using System;
using System.IO;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using Xunit;

namespace SolF1.Tests
{
	public class ProjektTests
	{
		public ProjektTests() { Umgebung.Start(); }

		[Fact]
		public void Probe()
		{
			Project p = new Project();
			new BMZ().BMZtyp = "F1";
			Assert.True(p.CreateDefault(1));
			((Melder)p.FilterBy(typeof(Melder))[0]).Text = "x";
			var t = Umgebung.Dialoge(() => { bool b = p.HasChanges; }, f => DialogResult.Yes);
			Assert.Equal("", string.Join("|", t));
		}
	}
}
