/*
 * Builds, from one XML parameter node, an editor row for a field packed into the bits of one
 * integer word, and converts between that word and the editor. Create reads the node's attributes
 * and builds a NumEdit, a CheckBox or a GroupBox of RadioButtons according to the typ attribute.
 * It then loads the value from the default or from m.Parameter. Value reads and writes the field
 * at its bit position, and SetState marks the editor where another word array differs. An "inthi"
 * control and the "intlo" control created after it share the "inthi" control's NumEdit, which
 * holds the high byte times 256 plus the low byte.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	public class MelderParam : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private const int defHeight = 21;
		/// <summary>
		/// Position of this parameter's word in the arrays given to Create and SetState; it stays
		/// -1 until Create parses it.
		/// </summary>
		private int index = -1;
		/// <summary>
		/// bit1 and bit2 are the lowest and highest bits of the field in the word; bit1 is also the
		/// shift used on every read and write.
		/// </summary>
		private int bit1 = 0;
		private int bit2 = 0;
		private string type = "";
		private System.Windows.Forms.Control valueControl = null;
		private int bitMask = 0;
		/// <summary>
		/// The control built just before this one; an "intlo" parameter reads and writes through
		/// its NumEdit.
		/// </summary>
		private MelderParam prev = null;
		/// <summary>
		/// The default value, already shifted left by bit1 so that it lines up with the word.
		/// </summary>
		private int defVal = 0;

		public MelderParam()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Create can be called again, because it clears the controls and resets every field. For
		/// an "intlo" parameter, previous must already be created, since the low byte is added onto
		/// its editor value.
		/// </summary>
		public void Create(MelderParam previous, XmlNode p, Melder m, bool useDefault)
		{
			//Code to create all controls dynamically

			//clear all
			Controls.Clear();

			XmlAttributeCollection a = p.Attributes;
			string t = "";
			int ind = -1;
			string prompt = "";
			int i1 = 0;
			int i2 = 0;
			string einheit = "";
			int vmin = 0;
			int vmax = 0;
			defVal = 0;
			this.prev = previous;
			// One try covers all these attributes in order, so the first missing or unparsable one
			// leaves itself and every later value at its initial value. For example, an absent
			// "einheit" also leaves min, max and default at 0.
			try
			{
				t = a["typ"].Value;
				ind = int.Parse(a["index"].Value);
				prompt = Sprache.tx[int.Parse(a["prompt"].Value)];
				i1 = int.Parse(a["bit1"].Value);
				i2 = int.Parse(a["bit2"].Value);
				einheit = a["einheit"].Value;
				vmin = int.Parse(a["min"].Value);
				vmax = int.Parse(a["max"].Value);
				defVal = int.Parse(a["default"].Value);
				// Example: a default of 3 with bit1 2 becomes 12.
				defVal <<= i1;
			}
			catch
			{
			}
			// The readonly attribute is optional; when it is absent or unparsable, the control
			// stays enabled.
			bool bReadonly = false;
			try
			{
				bReadonly = (int.Parse(a["readonly"].Value) == 1);
			}
			catch
			{
			}
			Top = 0;
			Left = 0;
			Width = 0;
			Height = defHeight;
			Enabled = !bReadonly;

			index = ind;
			bit1 = i1;
			bit2 = i2;
			type = t;

			//calculate bit mask
			// Mask covers bits bit1..bit2 inclusive, built by widening one bit at a time; bit1=2,
			// bit2=4 gives 0b11100 (28). When bit2 <= bit1 the loop does not run and only bit1 is
			// set.
			bitMask = 1 << bit1;
			for(int i = bit1; i < bit2; i++)
				bitMask |= bitMask<<1;

			if(t == "intlo")
			{
				// An "intlo" parameter has no editor of its own and takes no height. It re-raises
				// ValueChanged when the previous control's editor changes.
				Height = 0;
				//update value after change of prev value
				if(prev != null && prev.valueControl.GetType() == typeof(NumEdit))
				{
					NumEdit ed = (NumEdit)prev.valueControl;
					ed.ValueChanged += new NumEdit.ValueChangedEventHandler(ed_ValueChanged);
				}
			}
			else if(t == "int" || t == "inthi")
			{
				Label lab = new Label();
				lab.Top = 0;
				lab.Left = 0;
				lab.Width = 180;
				lab.Height = defHeight;
				lab.Text = prompt;
				Controls.Add(lab);

				NumEdit ed = new NumEdit();
                ed.Minimum = vmin;

                // For these two prompt texts the maximum depends on m.TypCode: 8 for codes 16 and
                // 152, 7 for codes 17 and 168, and the max attribute otherwise.
                if (prompt == Sprache.tx[218] || prompt == Sprache.tx[219])
                    switch (m.TypCode)
                    {
                        case 16:
                        case 152:
                            ed.Maximum = 8;
                            break;
                        case 17:
                        case 168:
                            ed.Maximum = 7;
                            break;
                        default:
                            ed.Maximum = vmax;
                            break;
                    }
                else
                    ed.Maximum = vmax;

				ed.Top = 0;
				ed.Left = lab.Width +3;
				ed.Width = 60;
				ed.Height = defHeight;
				ed.ValueChanged += new NumEdit.ValueChangedEventHandler(ed_ValueChanged);
				valueControl = ed;
				Controls.Add(ed);
				Width = ed.Right;
			}
			else if(t == "bool")
			{
				CheckBox cb = new CheckBox();
				cb.Top = 0;
				cb.Left = 0;
				cb.Width = 240;
				cb.Height = defHeight;
				cb.Text = prompt;
				cb.FlatStyle = FlatStyle.Popup;
				cb.CheckAlign = ContentAlignment.MiddleLeft;
				cb.CheckedChanged += new EventHandler(cb_CheckedChanged);

				valueControl = cb;
				Controls.Add(cb);
				Width = cb.Right;
			}
			else if(t == "option")
			{
				GroupBox gb = new GroupBox();
				gb.Top = 0;
				gb.Left = 0;
				gb.Width = 240;
				gb.Height = defHeight;
				gb.FlatStyle = FlatStyle.Popup;
				gb.Text = prompt;

				// Buttons are stacked 24 pixels apart below the caption; with three options, top
				// ends at 87 and the group is 97 high.
				int top = 15;
				
				XmlNodeList l = p.SelectNodes("./Option");
				foreach(XmlNode o in l)
				{
					XmlAttributeCollection att = o.Attributes;
					RadioButton rb = new RadioButton();
					rb.FlatStyle = FlatStyle.Popup;
					rb.Top = top;
					rb.Left = 10;
					rb.Width = 150;
					rb.Height = defHeight;
					rb.Text = Sprache.tx[int.Parse(att["prompt"].Value)];
					rb.Tag = int.Parse(att["value"].Value);
					// Each option overwrites bitMask, so the mask of the last Option node is the
					// one used.
					bitMask = int.Parse(att["mask"].Value);
					rb.CheckedChanged += new EventHandler(rb_CheckedChanged);
					gb.Controls.Add(rb);

					top += 24;
				}
				gb.Height = top+10;

				valueControl = gb;
				Controls.Add(gb);
				Height = gb.Height;
				Width = gb.Width;
			}

			if(einheit != string.Empty)
			{
				Label lab = new Label();
				lab.Top = 0;
				// Left is 0, so Right equals the width so far. After an "int" row (183 + 60 =
				// 243), the unit label starts at 246 and the row widens to 306.
				lab.Left = this.Right + 3;
				lab.Width = 60;
				lab.Height = defHeight;
				lab.Text = einheit;
				Controls.Add(lab);
				Width = lab.Right;
			}
			// The high part is written first. A default of 1000 sets the shared editor to 3 << 8 =
			// 768, and the "intlo" parameter then adds 1000 & 255 = 232, giving 1000. Stored words
			// follow the same path.
			if(useDefault)
				if(type == "inthi")
					Value = defVal >> 8;
				else if(type == "intlo" && prev != null)
					Value = prev.defVal & 255;
				else
					Value = defVal;
			else
				Value = m.Parameter[index];
		}
		public int Index
		{
			get
			{
				return index;
			}
		}
		/// <summary>
		/// Compares the shown value with the word array pars and marks only the differences: the
		/// NumEdit is emptied, the CheckBox turns indeterminate and non-matching RadioButtons are
		/// unchecked.
		/// </summary>
		public void SetState(int[] pars)
		{
			int lP = pars[index];

			if(type == "int")
			{
				NumEdit ed = (NumEdit)valueControl;
				lP = (lP & bitMask) >> bit1;
				if(lP != ed.Value)
					ed.SetEmpty();
			}
			else if(type == "inthi")
			{
			}
			else if(type == "intlo")
			{
				// The "inthi" branch does nothing; the pair is checked here, as this word plus the
				// previous control's word shifted by 8 against the shared editor. Any exception is
				// ignored.
				if(prev.valueControl != null && prev.valueControl.GetType() == typeof(NumEdit))
				{
					try
					{
						NumEdit ed = (NumEdit)prev.valueControl;
						lP += pars[prev.Index] << 8;
						if(ed.Value != lP)
							ed.SetEmpty();
					}
					catch{}
				}
			}
			else if(type == "bool")
			{
				CheckBox cb = (CheckBox)valueControl;
				lP = (lP & bitMask) >> bit1;
				// The field counts as set when any bit under the mask is nonzero.
				if((cb.Checked && lP == 0) || (!cb.Checked && lP != 0))
					cb.CheckState = CheckState.Indeterminate;
			}
			else if(type == "option")
			{
				// The option value is taken from the whole word once, before the buttons are
				// compared with it.
				lP = (lP & bitMask) >> bit1;
				foreach(Control ct in valueControl.Controls)
					if(ct.GetType() == typeof(RadioButton))
					{
						RadioButton rb = (RadioButton)ct;
						if(lP != int.Parse(rb.Tag.ToString()))
							rb.Checked = false;
					}
			}
		}
		/// <summary>
		/// For "int", "bool" and "option", the getter returns just this field's bits at their
		/// place, with all other bits zero, and the setter masks the field out of a whole word.
		/// Unknown types read 0 and ignore writes.
		/// </summary>
		public int Value
		{
			get
			{
				if(type == "int")
					return IntValue;
				else if(type == "inthi")
					return IntHiValue;
				else if(type == "intlo")
					return IntLoValue;
				else if(type == "bool")
					return BoolValue;
				else if(type == "option")
					return OptValue;
				return 0;
			}
			set
			{
				if(type == "int")
					IntValue = value;
				else if(type == "inthi")
					IntHiValue = value;
				else if(type == "intlo")
					IntLoValue = value;
				else if(type == "bool")
					BoolValue = value;
				else if(type == "option")
					OptValue = value;
			}
		}
		#region Type Int
		/// <summary>
		/// Example: an editor value of 5 with bit1 2 reads as 20, and writing 28 with mask 28 shows
		/// 7. Exceptions from the editor on write are ignored.
		/// </summary>
		private int IntValue
		{
			get
			{
				int lRet = 0;
				if(valueControl != null && valueControl.GetType() == typeof(NumEdit))
				{
					NumEdit ed = (NumEdit)valueControl;
					lRet = ed.Value << bit1;
				}
				return lRet;
			}
			set
			{
				if(valueControl != null && valueControl.GetType() == typeof(NumEdit))
				{
					NumEdit ed = (NumEdit)valueControl;
					try
					{
						ed.Value = (value & bitMask) >> bit1;
					}
					catch{}
				}
			}
		}
		/// <summary>
		/// The unshifted editor value, which the following "intlo" control reads to get the low
		/// byte.
		/// </summary>
		private int IntOriginal
		{
			get
			{
				int lRet = 0;
				if(valueControl != null && valueControl.GetType() == typeof(NumEdit))
				{
					NumEdit ed = (NumEdit)valueControl;
					lRet = ed.Value;
				}
				return lRet;
			}
		}
		#endregion
		#region Type IntHi
		/// <summary>
		/// Writing replaces the shared editor value with value times 256, clearing the low byte.
		/// Reading gives the high byte and ignores bit1.
		/// </summary>
		private int IntHiValue
		{
			get
			{
				int lRet = 0;
				if(valueControl != null && valueControl.GetType() == typeof(NumEdit))
				{
					NumEdit ed = (NumEdit)valueControl;
					lRet = (ed.Value >> 8);
				}
				return lRet;
			}
			set
			{
				if(valueControl != null && valueControl.GetType() == typeof(NumEdit))
				{
					NumEdit ed = (NumEdit)valueControl;
					try
					{
						ed.Value = value << 8;
					}
					catch{}
				}
			}
		}
		#endregion
		#region Type IntLo
		/// <summary>
		/// Reads the low byte of the previous control's editor, or 0 when there is no previous
		/// control.
		/// </summary>
		private int IntLoValue
		{
			get
			{
				int lRet = 0;
				if(prev != null)
				{
					lRet = prev.IntOriginal;
					lRet &= 255;
				}
				return lRet;
			}
			// recover order of the value by changing prev value
			set
			{
				// This adds to the previous editor instead of replacing it, so the "inthi" write
				// that clears the low byte must come first.
				if(prev != null && prev.valueControl != null && prev.valueControl.GetType() == typeof(NumEdit))
				{
					NumEdit ed = (NumEdit)prev.valueControl;
					ed.Value += value;
				}
			}
		}
		#endregion
		#region Type Bool
		private int BoolValue
		{
			get
			{
				// Reads 1 << bit1 when the box is checked, and 0 otherwise.
				int lRet = 0;
				if(valueControl != null && valueControl.GetType() == typeof(CheckBox))
				{
					CheckBox cb = (CheckBox)valueControl;
					lRet = ((cb.Checked?1:0) << bit1);
				}
				return lRet;
			}
			set
			{
				if(valueControl != null && valueControl.GetType() == typeof(CheckBox))
				{
					CheckBox cb = (CheckBox)valueControl;
					// Any nonzero bit of the field checks the box. Changing Checked raises
					// CheckedChanged and, through it, ValueChanged.
					cb.Checked = (((value & bitMask) >> bit1) == 0?false:true);
				}
			}
		}
		#endregion
		#region Type Option
		private int OptValue
		{
			get
			{
				// Reads the Tag of the first checked button, shifted by bit1; for example, Tag 2
				// with bit1 4 gives 32. It stays 0 when no button is checked or the Tag does not
				// parse.
				int lRet = 0;
				if(valueControl != null && valueControl.GetType() == typeof(GroupBox))
				{
					GroupBox gb = (GroupBox)valueControl;
					foreach(Control c in gb.Controls)
						if(c.GetType() == typeof(RadioButton))
						{
							RadioButton rb = (RadioButton)c;
							if(rb.Checked)
							{
								try{lRet = int.Parse(rb.Tag.ToString());} catch{}
								break;
							}
						}
					lRet <<= bit1;
				}
				return lRet;
			}
			set
			{
				if(valueControl != null && valueControl.GetType() == typeof(GroupBox))
				{
					GroupBox gb = (GroupBox)valueControl;
					foreach(Control c in gb.Controls)
						if(c.GetType() == typeof(RadioButton))
						{
							RadioButton rb = (RadioButton)c;
							// Each button is checked exactly when its Tag equals the field taken
							// from the word.
							int i = ((value & bitMask) >> bit1);
							try
							{
								int v = int.Parse(rb.Tag.ToString());
								rb.Checked = (i == v || (i==0 && v==0)); 
							}
							catch{}
						}
				}
			}
		}
		#endregion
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// MelderParam
			// 
			this.Name = "MelderParam";
			this.Size = new System.Drawing.Size(680, 544);
		}
		#endregion
		#region Event handling in controls

		#region ValueChanged event
		/// <summary>
		/// index is the Index of the control that reports the change; every raise in this class
		/// passes -1 as prevIndex.
		/// </summary>
		public delegate void ValueChangedEventHandler(int index, int prevIndex);
		public event ValueChangedEventHandler ValueChanged = null;
		#endregion
		#region Catch Control events
		/// <summary>
		/// For an "intlo" control this handler is also attached to the previous control's editor,
		/// so edits there report this control's Index.
		/// </summary>
		private void ed_ValueChanged(int newValue)
		{
			if(ValueChanged != null)
				ValueChanged(Index, -1);
		}

		private void cb_CheckedChanged(object sender, EventArgs e)
		{
			if(ValueChanged != null)
				ValueChanged(Index, -1);
		}

		private void rb_CheckedChanged(object sender, EventArgs e)
		{
			if(ValueChanged != null)
				ValueChanged(Index, -1);
		}
		#endregion

		#endregion
	}
}
