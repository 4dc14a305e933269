/*
 * Draws a caption bar as a vertical gradient with one line of text over it. Each property setter
 * stores its value and calls Invalidate, so the next OnPaint picks the change up. OnPaint first
 * decides whether the bar counts as active, and that single choice selects both the gradient pair
 * and the text colour.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Panes
{
	/// <summary>
	/// Titelleiste über einem Bereich: Farbverlauf (oben High-, unten Low-Farbe) und Beschriftung.
	/// Aktiv gezeichnet wird nur, wenn Active und AllowActive gesetzt sind.
	/// </summary>
	public class PaneCaption : System.Windows.Forms.Control
	{
		/// <summary>
		/// Drawn as-is with no-wrap and ellipsis trimming, so a long caption ends in "…" instead of
		/// breaking onto a second line.
		/// </summary>
		private string caption = "";
		private bool active;
		private bool allowActive = true;
		private bool antiAlias = true;
		/// <summary>
		/// Only set here; no property exposes it, so the active text stays black unless this
		/// initializer changes.
		/// </summary>
		private Color activeTextColor = Color.Black;
		private Color inactiveTextColor = SystemColors.ActiveCaptionText;
		private Color activeGradientLowColor = Color.Orange;
		private Color activeGradientHighColor = Color.Wheat;
		private Color inactiveGradientLowColor = SystemColors.ActiveCaption;
		private Color inactiveGradientHighColor = SystemColors.GradientActiveCaption;

		public PaneCaption()
		{
			// UserPaint with AllPaintingInWmPaint and DoubleBuffer paints the whole bar off-screen
			// in OnPaint, which avoids flicker; ResizeRedraw repaints the full gradient on every
			// resize rather than only the newly exposed strip.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			Size = new Size(150, 24);
		}

		public string Caption
		{
			get { return caption; }
			set { caption = value; Invalidate(); }
		}

		public bool Active
		{
			get { return active; }
			set { active = value; Invalidate(); }
		}

		public bool AllowActive
		{
			get { return allowActive; }
			set { allowActive = value; Invalidate(); }
		}

		public bool AntiAlias
		{
			get { return antiAlias; }
			set { antiAlias = value; Invalidate(); }
		}

		public Color InactiveTextColor
		{
			get { return inactiveTextColor; }
			set { inactiveTextColor = value; Invalidate(); }
		}

		public Color ActiveGradientLowColor
		{
			get { return activeGradientLowColor; }
			set { activeGradientLowColor = value; Invalidate(); }
		}

		public Color ActiveGradientHighColor
		{
			get { return activeGradientHighColor; }
			set { activeGradientHighColor = value; Invalidate(); }
		}

		public Color InactiveGradientLowColor
		{
			get { return inactiveGradientLowColor; }
			set { inactiveGradientLowColor = value; Invalidate(); }
		}

		public Color InactiveGradientHighColor
		{
			get { return inactiveGradientHighColor; }
			set { inactiveGradientHighColor = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// A LinearGradientBrush cannot be built from an empty rectangle, so a collapsed
			// control draws nothing instead of throwing.
			if (Width <= 0 || Height <= 0)
				return;
			// Active alone is not enough: with AllowActive false the bar always uses the inactive
			// colours, whatever Active says.
			bool aktiv = active && allowActive;
			Rectangle r = ClientRectangle;
			using (LinearGradientBrush b = new LinearGradientBrush(r,
					   aktiv ? activeGradientHighColor : inactiveGradientHighColor,
					   aktiv ? activeGradientLowColor : inactiveGradientLowColor,
					   LinearGradientMode.Vertical))
				e.Graphics.FillRectangle(b, r);

			// SystemDefault leaves the text smoothing to the system setting when AntiAlias is off.
			e.Graphics.TextRenderingHint = antiAlias ? TextRenderingHint.AntiAlias : TextRenderingHint.SystemDefault;
			using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
			using (SolidBrush t = new SolidBrush(aktiv ? activeTextColor : inactiveTextColor))
			{
				sf.LineAlignment = StringAlignment.Center;
				sf.Trimming = StringTrimming.EllipsisCharacter;
				// The text box starts 4 pixels in and is 4 pixels narrower, e.g. a 150×24 bar
				// gives (4, 0, 146, 24); Math.Max keeps the width at 0 for bars narrower than 4
				// pixels.
				e.Graphics.DrawString(caption, Font, t, new RectangleF(4, 0, Math.Max(0, r.Width - 4), r.Height), sf);
			}
		}
	}
}
