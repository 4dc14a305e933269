/*
 * A right-aligned numeric text box that limits input to decimal digits within a min–max range and
 * a digit count derived from the maximum. Key presses are trial-parsed before they land,
 * Validating holds focus while the text is out of range, and each text change raises ValueChanged
 * with the clamped Value. SetEmpty clears the box under dontFireChangeEvent so neither
 * ValueChanged nor validation reacts.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Summary description for NumEdit.
	/// </summary>
	public class NumEdit : System.Windows.Forms.UserControl
	{
		public delegate void ValueChangedEventHandler(int newValue);
		public event ValueChangedEventHandler ValueChanged;

		public delegate void neLeaveEventHandler();
		public event neLeaveEventHandler neLeave;

		private System.Windows.Forms.TextBox edit;
		private System.ComponentModel.Container components = null;

		private int max = 65535;
		private int min = 0;
		private int charCount = 3;
		private string validKeys = "0123456789";
		private bool dontFireChangeEvent = false;

		public NumEdit()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Height = 21;
			Width = 56;
		}

		public int Maximum
		{
			get { return max; }
			set 
			{ 
				max = value; 
				// Digit count of max: for 65535, Log10 gives about 4.82, cast to 4, plus 1 makes 5
				// characters.
				charCount = 1 + (int)Math.Log(max, 10); 
			}
		}

		public int Minimum
		{
			get { return min; }
			set 
			{ 
				min = value; 
			}
		}

		public bool ReadOnly
		{
			get { return edit.ReadOnly; }
			set
			{
				  edit.ReadOnly = value;
			}
		}

		public int Value
		{
			get 
			{
				// Starting below min makes empty or unparsable text fall back to min, e.g. "" with
				// min 0 gives -1, returned as 0.
				int v = min - 1;
				
				try { v = int.Parse(edit.Text); }
				catch (Exception) { }

				if (v < min) return min;
				if (v > max) return max;
					return v;
			}
			set
			{
				if (value < min) value = min;
				else if (value > max) value = max;

				edit.Text = value.ToString();
			}
		}

		public void MakeValid()
		{
			// Round-trips through the clamping getter and setter so the text is rewritten as an
			// in-range number.
			Value = Value;
		}

		public void SetEmpty()
		{
			dontFireChangeEvent = true;
			edit.Text = string.Empty;
			dontFireChangeEvent = false;
		}

		public bool IsEmpty
		{
			get { return edit.Text == string.Empty; }
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.edit = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// edit
			// 
			this.edit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edit.Location = new System.Drawing.Point(0, 0);
			this.edit.Name = "edit";
			this.edit.Size = new System.Drawing.Size(56, 20);
			this.edit.TabIndex = 0;
			this.edit.Text = "";
			this.edit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.edit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.edit_MouseDown);
			this.edit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edit_KeyPress);
			this.edit.Validating += new System.ComponentModel.CancelEventHandler(this.edit_Validating);
			this.edit.TextChanged += new System.EventHandler(this.edit_TextChanged);
			this.edit.Enter += new System.EventHandler(this.edit_Enter);
			// 
			// NumEdit
			// 
			this.Controls.Add(this.edit);
			this.Name = "NumEdit";
			this.Size = new System.Drawing.Size(56, 24);
			this.Load += new System.EventHandler(this.NumEdit_Load);
			this.Enter += new System.EventHandler(this.NumEdit_Enter);
			this.Leave += new System.EventHandler(this.NumEdit_Leave);
			this.ResumeLayout(false);

		}
		#endregion

		private void edit_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Backspace always passes, non-digits are swallowed, and a digit is swallowed once
			// charCount characters are present with nothing selected to replace.
			if (e.KeyChar == 8 /*BS*/)
				e.Handled = false;
			else
				if (validKeys.IndexOf(e.KeyChar) < 0 /*not numeric*/)
					e.Handled = true;
				else
					if (edit.SelectionLength == 0 && edit.Text.Length == charCount)
						e.Handled = true;

			// The prospective text keeps the trailing CR, which int.Parse accepts as trailing
			// whitespace; out-of-range input is replaced by the nearer bound.
			if (e.KeyChar == 13 /*CR*/) 
			{
				string ch = new string(e.KeyChar, 1);
				string txt = edit.Text.Substring(0, edit.SelectionStart) + ch + edit.Text.Substring(edit.SelectionStart + edit.SelectionLength);

				int v = min - 1;
				
				try { v = int.Parse(txt); }
				catch (Exception) {
					MessageBox.Show(Sprache.tx[527]);
				}

				if (v < min) 
					edit.Text = min.ToString();
				else if (v > max) 
					edit.Text = max.ToString();

				e.Handled = (v < min || v > max);
			}
			else
			{
				string ch = new string(e.KeyChar, 1);
				string oldTxt = edit.Text;
				// Builds the text as it would read after the key; on a failed parse the old text
				// is restored, and the message is skipped for backspace.
				string txt = edit.Text.Substring(0, edit.SelectionStart) + ch + edit.Text.Substring(edit.SelectionStart + edit.SelectionLength);
				int v = min - 1;
				
				try { v = int.Parse(txt); }
				catch (Exception) {
					edit.Text = oldTxt;
					if (e.KeyChar != 8 /*BS*/) 
						MessageBox.Show(Sprache.tx[527]);
				}
			}
		}

		private void edit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (dontFireChangeEvent) return;

			string txt = edit.Text.Trim();
			int v = min - 1;
				
			try { v = int.Parse(txt); }
			catch (Exception) {
			}

			// A failed parse leaves v below min, so unparsable text also cancels.
			e.Cancel = (v < min || v > max);
		}

		private void NumEdit_Load(object sender, System.EventArgs e)
		{
		}

		private void edit_Enter(object sender, System.EventArgs e)
		{
			edit.SelectAll();
		}

		private void edit_TextChanged(object sender, System.EventArgs e)
		{
			if (dontFireChangeEvent) return;

			// Reports the clamped Value rather than the raw text, so empty text reports min.
			if (ValueChanged != null)
				ValueChanged(Value);
		}

		private void NumEdit_Enter(object sender, System.EventArgs e)
		{
			edit.SelectAll();
		}

		private void edit_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			edit.SelectAll();
		}

		private void NumEdit_Leave(object sender, System.EventArgs e)
		{
			if (neLeave != null)
				neLeave();
		}
	}
}
