/*
 * Shows a caption above four stacked EAZeit slot controls and exposes each slot's time and on/off
 * flag as Zeit1 to Zeit4 and EA1 to EA4. Those properties read and write the slot controls
 * directly, so ZPTag keeps no copy of the times; its only own state is the caption colour. A
 * change in any slot is raised again as ValueChanged with that slot's fixed number. CheckWith
 * hands the first four entries of a day's zeiten to the matching slots, and CaptionColor switches
 * the caption between two gradient styles.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Editor for one weekday with four switching times, each an EAZeit slot with a time and an
	/// on/off flag.
	/// </summary>
	public class ZPTag : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// nr is the 1-based slot that changed, 1 to 4, matching Zeit1/EA1 through Zeit4/EA4.
		/// </summary>
		public delegate void ValueChangedEventHandler(int nr);
		public event ValueChangedEventHandler ValueChanged;

		/// <summary>
		/// Die beiden Werte für CaptionColor.
		/// </summary>
		public class Colors
		{
			public const int Blue = 1;
			public const int Orange = 2;
		}

		private System.ComponentModel.Container components = null;
		private Panes.PaneCaption paneCaption1;
		private EAZeit eaZeit1;
		private EAZeit eaZeit2;
		private EAZeit eaZeit3;
		private EAZeit eaZeit4;
		/// <summary>
		/// Holds only Blue or Orange once CaptionColor has been set, because the setter maps every
		/// value other than Blue to Orange.
		/// </summary>
		private int color;

		public ZPTag()
		{
			InitializeComponent();
			// Must run after InitializeComponent because the setter writes to paneCaption1, which
			// is created there. It replaces the designer's Silver/LightGray gradient with the Blue
			// style and sets color to 1, so the starting state matches the DefaultValue attribute.
			CaptionColor = Colors.Blue;
		}
		/// <summary>
		/// Vergleicht einen anderen Tag mit diesem und setzt die Reporteigenschaft entsprechend.
		/// </summary>
		/// <param name="otherday"></param>
		public void CheckWith(TELLERIO.SELVEVIK.SolF1.PrgBlocks.TagSchaltZeit otherday)
		{
			 // otherday.zeiten needs at least four entries; index 0 to 3 maps to slots 1 to 4.
			 eaZeit1.CheckWith(otherday.zeiten[0]);
			 eaZeit2.CheckWith(otherday.zeiten[1]);
			 eaZeit3.CheckWith(otherday.zeiten[2]);
			 eaZeit4.CheckWith(otherday.zeiten[3]);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		[DefaultValue("")]
		[Category("Appearance")]
		[Description("Wochentag")]
		public string Wochentag
		{
			// Reads and writes the caption text directly, so the designer's initial text stays
			// until a caller assigns another.
			get {return paneCaption1.Caption;}
			set {paneCaption1.Caption=value;}
		}

		[Category("Appearance")]
		[Description("Alternating Caption-Color")]
		[DefaultValue(Colors.Blue)]
		public int CaptionColor
		{
			// Only two styles exist: Blue stays Blue and any other value reads back as Orange, so
			// neighbouring days can alternate.
			get {if (color==Colors.Blue) return Colors.Blue; else return Colors.Orange;}
			set {if (value==Colors.Blue)
				{
					color=Colors.Blue;
					paneCaption1.InactiveGradientHighColor=Color.Gainsboro;
					paneCaption1.InactiveGradientLowColor=Color.WhiteSmoke;
				}
				else
				{
					color=Colors.Orange;
					paneCaption1.InactiveGradientHighColor=Color.Silver;
					paneCaption1.InactiveGradientLowColor=Color.LightGray;
				}}
		}

		/// <summary>
		/// Each ZeitN/EAN pair reads and writes the matching eaZeit control, so a value set here
		/// shows at once in that slot.
		/// </summary>
		public DateTime Zeit1
		{
			get {return eaZeit1.Zeit;}
			set {eaZeit1.Zeit=value;}
		}

		public bool EA1
		{
			get {return eaZeit1.Ein;}
			set {eaZeit1.Ein=value;}
		}
		public DateTime Zeit2
		{
			get {return eaZeit2.Zeit;}
			set {eaZeit2.Zeit=value;}
		}

		public bool EA2
		{
			get {return eaZeit2.Ein;}
			set {eaZeit2.Ein=value;}
		}
		public DateTime Zeit3
		{
			get {return eaZeit3.Zeit;}
			set {eaZeit3.Zeit=value;}
		}

		public bool EA3
		{
			get {return eaZeit3.Ein;}
			set {eaZeit3.Ein=value;}
		}
		public DateTime Zeit4
		{
			get {return eaZeit4.Zeit;}
			set {eaZeit4.Zeit=value;}
		}

		public bool EA4
		{
			get {return eaZeit4.Ein;}
			set {eaZeit4.Ein=value;}
		}


		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.paneCaption1 = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.PaneCaption();
			this.eaZeit1 = new EAZeit();
			this.eaZeit2 = new EAZeit();
			this.eaZeit3 = new EAZeit();
			this.eaZeit4 = new EAZeit();
			this.SuspendLayout();
			// 
			// paneCaption1
			// 
			this.paneCaption1.Active = false;
			this.paneCaption1.AllowActive = false;
			this.paneCaption1.AntiAlias = false;
			this.paneCaption1.Caption = "Donnerstag";
			this.paneCaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.paneCaption1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.paneCaption1.InactiveGradientHighColor = System.Drawing.Color.Silver;
			this.paneCaption1.InactiveGradientLowColor = System.Drawing.Color.LightGray;
			this.paneCaption1.InactiveTextColor = System.Drawing.Color.DimGray;
			this.paneCaption1.Location = new System.Drawing.Point(0, 0);
			this.paneCaption1.Name = "paneCaption1";
			this.paneCaption1.Size = new System.Drawing.Size(88, 20);
			this.paneCaption1.TabIndex = 0;
			// 
			// eaZeit1
			// 
			this.eaZeit1.Ein = false;
			this.eaZeit1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.eaZeit1.Location = new System.Drawing.Point(0, 24);
			this.eaZeit1.Name = "eaZeit1";
			this.eaZeit1.Size = new System.Drawing.Size(88, 24);
			this.eaZeit1.TabIndex = 1;
			this.eaZeit1.Zeit = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.eaZeit1.ValueChanged += new EAZeit.ValueChangedEventHandler(this.eaZeit1_ValueChanged);
			// 
			// eaZeit2
			// 
			this.eaZeit2.Ein = false;
			this.eaZeit2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.eaZeit2.Location = new System.Drawing.Point(0, 48);
			this.eaZeit2.Name = "eaZeit2";
			this.eaZeit2.Size = new System.Drawing.Size(88, 24);
			this.eaZeit2.TabIndex = 2;
			this.eaZeit2.Zeit = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.eaZeit2.ValueChanged += new EAZeit.ValueChangedEventHandler(this.eaZeit2_ValueChanged);
			// 
			// eaZeit3
			// 
			this.eaZeit3.Ein = false;
			this.eaZeit3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.eaZeit3.Location = new System.Drawing.Point(0, 72);
			this.eaZeit3.Name = "eaZeit3";
			this.eaZeit3.Size = new System.Drawing.Size(88, 24);
			this.eaZeit3.TabIndex = 3;
			this.eaZeit3.Zeit = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.eaZeit3.ValueChanged += new EAZeit.ValueChangedEventHandler(this.eaZeit3_ValueChanged);
			// 
			// eaZeit4
			// 
			this.eaZeit4.Ein = false;
			this.eaZeit4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.eaZeit4.Location = new System.Drawing.Point(0, 96);
			this.eaZeit4.Name = "eaZeit4";
			this.eaZeit4.Size = new System.Drawing.Size(88, 24);
			this.eaZeit4.TabIndex = 4;
			this.eaZeit4.Zeit = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.eaZeit4.ValueChanged += new EAZeit.ValueChangedEventHandler(this.eaZeit4_ValueChanged);
			// 
			// ZPTag
			// 
			this.Controls.Add(this.eaZeit4);
			this.Controls.Add(this.eaZeit3);
			this.Controls.Add(this.eaZeit2);
			this.Controls.Add(this.eaZeit1);
			this.Controls.Add(this.paneCaption1);
			this.Name = "ZPTag";
			this.Size = new System.Drawing.Size(88, 120);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each slot handler forwards its own fixed slot number.
		/// </summary>
		private void eaZeit1_ValueChanged()
		{
			// Without this check, a slot change with no subscriber would throw a
			// NullReferenceException.
			if (ValueChanged!=null)
				ValueChanged(1);
		}

		private void eaZeit2_ValueChanged()
		{
			if (ValueChanged!=null)
				ValueChanged(2);
		}

		private void eaZeit3_ValueChanged()
		{
			if (ValueChanged!=null)
				ValueChanged(3);
		}

		private void eaZeit4_ValueChanged()
		{
			if (ValueChanged!=null)
				ValueChanged(4);
		}
	}
}
