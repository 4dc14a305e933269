/*
 * Hosts one BlockEdit editor that fills this control. SetControl swaps the shown editor, and
 * RefreshData passes a refresh request to every hosted child. Any exception a child raises,
 * including a failed cast, is shown in a message box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.Rs232;
using TELLERIO.SELVEVIK.SolF1.Controls.Blocks;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Panes
{
	/// <summary>
	/// Zusammenfassung für Edit.
	/// </summary>
	public class Edit : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;

		public Edit()
		{
			InitializeComponent();
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// Edit
			// 
			this.Name = "Edit";
			this.Size = new System.Drawing.Size(248, 328);

		}
		#endregion
		public void SetControl (BlockEdit c)
		{
			// Clearing first keeps at most one editor hosted. Controls.Clear only removes the
			// previous editor; it does not dispose it.
			Controls.Clear();
			Controls.Add(c);
			c.Dock = System.Windows.Forms.DockStyle.Fill;
		}

		public void RefreshData()
		{
			foreach (Control i in Controls)
			{
				try
				{					
					// A child that is not a BlockEdit throws InvalidCastException here. The catch
					// shows it and the loop goes on.
					BlockEdit b = ((TELLERIO.SELVEVIK.SolF1.Controls.Blocks.BlockEdit)(i));
					b.RefreshData();
				}
				catch (Exception e)
				{
					MessageBox.Show(e.Message);
				}
			}			
		}

	}
}
