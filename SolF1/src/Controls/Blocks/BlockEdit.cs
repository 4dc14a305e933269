using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Zusammenfassung für BlockEdit.
	/// </summary>
	public class BlockEdit : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Base for the block editing panels; subclasses add their own controls.
		/// </summary>
		public BlockEdit()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
		}

		/// <summary>
		/// Does nothing here; panels override it to redraw after their data changed.
		/// </summary>
		public virtual void RefreshData()
		{
		}


		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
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
		
		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt dieser Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "BlockEdit";
			this.Size = new System.Drawing.Size(248, 400);
		}
		#endregion

		/// <summary>
		/// Empty by default; each panel overrides it to bind its controls to the given project.
		/// </summary>
		public virtual void Initialize(Project p)
		{


		}
	
	}
}
