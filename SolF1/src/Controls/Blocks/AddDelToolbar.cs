/*
 * A user control that wraps a flat two-button toolbar and passes its clicks on as parameterless
 * events to any subscribers. On Load it replaces the designer captions with entries from the
 * Sprache.tx table and scales itself and the toolbar to the primary screen's working area. If
 * Title is not empty, it also puts Title in front of both tooltips.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Zusammenfassung für AddDelToolbar.
	/// </summary>
	public class AddDelToolbar : System.Windows.Forms.UserControl
	{
		public delegate void NewClickedEventHandler();
		public event NewClickedEventHandler NewClicked;

		public delegate void DelClickedEventHandler();
		public event DelClickedEventHandler DelClicked;

		public delegate void RemClickedEventHandler();
		public event RemClickedEventHandler RemClicked;

		private System.Windows.Forms.ImageList toolbarImages;
		private System.Windows.Forms.ToolBar tbAD;
		private System.Windows.Forms.ToolBarButton tbNew;
		private System.Windows.Forms.ToolBarButton tbDel;
		private System.ComponentModel.IContainer components;

		public AddDelToolbar()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
		}

		/// <summary>
		/// Title is read only in AddDelToolbar_Load, so set it before the control first loads.
		/// </summary>
		string title = "";
		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AddDelToolbar));
			this.toolbarImages = new System.Windows.Forms.ImageList(this.components);
			this.tbAD = new System.Windows.Forms.ToolBar();
			this.tbNew = new System.Windows.Forms.ToolBarButton();
			this.tbDel = new System.Windows.Forms.ToolBarButton();
			this.SuspendLayout();
			// 
			// toolbarImages
			// 
			this.toolbarImages.ImageSize = new System.Drawing.Size(16, 16);
			this.toolbarImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolbarImages.ImageStream")));
			this.toolbarImages.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// tbAD
			// 
			this.tbAD.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbAD.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					this.tbNew,
																					this.tbDel});
			this.tbAD.DropDownArrows = true;
			this.tbAD.ImageList = this.toolbarImages;
			this.tbAD.Location = new System.Drawing.Point(0, 0);
			this.tbAD.Name = "tbAD";
			this.tbAD.ShowToolTips = true;
			this.tbAD.Size = new System.Drawing.Size(728, 28);
			this.tbAD.TabIndex = 1;
			this.tbAD.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.tbAD.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbAD_ButtonClick);
			// 
			// tbNew
			// 
			this.tbNew.ImageIndex = 0;
			this.tbNew.Tag = "new";
			this.tbNew.Text = "Neu";
			this.tbNew.ToolTipText = "Neu";
			// 
			// tbDel
			// 
			this.tbDel.ImageIndex = 1;
			this.tbDel.Tag = "del";
			this.tbDel.Text = "Löschen";
			this.tbDel.ToolTipText = "Auswahl Löschen";
			// 
			// AddDelToolbar
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tbAD});
			this.Name = "AddDelToolbar";
			this.Size = new System.Drawing.Size(728, 40);
			this.Load += new System.EventHandler(this.AddDelToolbar_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void AddDelToolbar_Load(object sender, System.EventArgs e)
		{
			tbNew.Text=Sprache.tx[0];
			tbNew.ToolTipText=Sprache.tx[0];
			tbDel.Text=Sprache.tx[91];
			tbDel.ToolTipText=Sprache.tx[92];

			// For example, a 1280×1024 working area gives wsl 1.25 and wsh about 1.3875, so the
			// 728×28 toolbar becomes 910×38 after truncation.
			Rectangle wa = Screen.PrimaryScreen.WorkingArea;
			float wsl=(float)wa.Width/1024;
			float wsh=(float)wa.Height/738;

			float w = this.tbAD.Width * wsl;
			float h = this.tbAD.Height * wsh;

			// The control takes the toolbar's scaled height rather than its own designer height of
			// 40.
			this.Height = (int) h;
			this.Width = (int) w;
			this.tbAD.Size = new System.Drawing.Size((int) w, (int) h);

			if(Title!=string.Empty)
			{
				tbDel.ToolTipText = Title + Sprache.tx[92];
				tbNew.ToolTipText = Title + Sprache.tx[94];
			}			
			
		}

		private void tbAD_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The button's Tag picks the event. A click on a button whose event has no subscriber
			// does nothing.
			if( e.Button.Tag.ToString()=="new" && NewClicked!=null)
				NewClicked();
			else if( e.Button.Tag.ToString()=="del" && DelClicked!=null)
				DelClicked();
			else if( e.Button.Tag.ToString()=="rem" && RemClicked!=null)
				RemClicked();

		}

	}
}
