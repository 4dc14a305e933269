using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Summary description for SteuerungDiag.
	/// </summary>
	public class SteuerungDiagAnz : BlockEdit
	{
		private SimpleList strgListe;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
    private Project project = null;

    public SteuerungDiagAnz()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    public override void Initialize(Project p)
    {
      // The designer layout is rebuilt, so each call binds a new list instead of the one from an
      // earlier call, which is disposed.
      for (int i = Controls.Count - 1; i >= 0; i--) Controls[i].Dispose();
      Controls.Clear();
      InitializeComponent();

      project = p;

			// Each heading in text sits at the same position as its name in praef; keep both
			// arrays in step when adding a column.
			string[] text = {Sprache.tx[172], Sprache.tx[173], Sprache.tx[144], Sprache.tx[397]};
			string[] praef = {"Nummer", "Info", "Operator_Info", "Zst"};

      strgListe.Bind(text, praef, project.FilterBy(typeof(TELLERIO.SELVEVIK.SolF1.PrgBlocks.AuslEreig_Diag)),
        SimpleList.ImageIndex.Steuerung);
    }

		#region Dispose
	    /// <summary>
	    /// Clean up any resources being used.
	    /// </summary>
	    protected override void Dispose( bool disposing )
	    {
		    if( disposing )
		    {
			    if (components != null) 
			    {
				    components.Dispose();
			    }
		    }
		    base.Dispose( disposing );
	    }
		#endregion

		#region Vom Designer generiert
		private void InitializeComponent()
		{
			this.strgListe = new SimpleList();
			this.SuspendLayout();
			// 
			// strgListe
			// 
			this.strgListe.Dock = System.Windows.Forms.DockStyle.Top;
			this.strgListe.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.strgListe.Location = new System.Drawing.Point(0, 0);
			this.strgListe.MultiSelect = true;
			this.strgListe.Name = "strgListe";
			this.strgListe.Size = new System.Drawing.Size(824, 584);
			this.strgListe.TabIndex = 1;
			// 
			// SteuerungDiagAnz
			// 
			this.Controls.Add(this.strgListe);
			this.Name = "SteuerungDiagAnz";
			this.Size = new System.Drawing.Size(824, 600);
			this.ResumeLayout(false);

		}
		#endregion
  }
}
