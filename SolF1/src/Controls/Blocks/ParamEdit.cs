using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;


namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Supports editing of a parameter in its specific form
	/// </summary>
	public class ParamEdit : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;

		private ParamTyp typ = null;
		private bool initalizing = true;

		/// <summary>
		/// Constructor
		/// </summary>
		public ParamEdit()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Initializes and arranges the editor userinterface according to
		/// the parameter's configuration
		/// </summary>
		/// <param name="t">Parameter</param>
		public void Initialize(ParamTyp t)
		{
			typ = t;
			this.Controls.Clear();
			
			XmlAttributeCollection atts = t.EditInfo.Attributes;
		
			// EditInfo must carry a type attribute; "option" builds one radio button per Option
			// child node, "integer" one numeric field. Any other type leaves the editor empty.
			if (atts["type"].Value == "option") 
			{
				int top = 5;

				foreach (XmlNode node in t.EditInfo.SelectNodes("./Option"))
				{
					XmlAttributeCollection natts = node.Attributes;
					// Both prompt and value must be integers; prompt is an index into the Sprache
					// text table.
					top = CreateOptionButton(t, top, Sprache.tx[int.Parse(natts["prompt"].Value)], int.Parse(natts["value"].Value));
				}
			} 
			else if (atts["type"].Value == "integer")
				CreateNumEdit(t,
					int.Parse(atts["min"].Value), 
					int.Parse(atts["max"].Value), 
					Sprache.tx[int.Parse(atts["prompt"].Value)]);
		}

		/// <summary>
		/// Die Kontrolle ist gerade dabei Ihre Elemente anzuordnen
		/// </summary>
		public bool Initializing
		{
			get { return initalizing; }
			set { initalizing = value; }
		}

		/// <summary>
		/// Dynamically creates the edit control
		/// </summary>
		/// <param name="t">Parameter</param>
		/// <param name="min">Min value</param>
		/// <param name="max">Max value</param>
		/// <param name="prompt">Prompt label</param>
		private void CreateNumEdit(ParamTyp t, int min, int max, string prompt)
		{
			NumEdit ne = new NumEdit();
			ne.Top = 5;
			ne.Left = 5;
			ne.Width = 50;
			ne.Height = 24;
			ne.Minimum = min;
			ne.Maximum = max;
			// Set before the handlers are attached, so the initial value, clamped to min..max, is
			// not written back to the parameter.
			ne.Value = t.Value;
			ne.ValueChanged += new NumEdit.ValueChangedEventHandler(ne_ValueChanged);
			ne.neLeave += new NumEdit.neLeaveEventHandler(ne_Leave);
			this.Controls.Add(ne);

			Label lbl = new Label();
			lbl.FlatStyle = FlatStyle.System;
			lbl.Top = 5;
			lbl.Left = 60;
			lbl.Width = 130;
			lbl.Height = 40;
			// For example min 0 and max 255 show "prompt (0...255)".
			lbl.Text = prompt + " (" + min.ToString() + "..." + max.ToString() + ")";
			this.Controls.Add(lbl);
		}

		/// <summary>
		/// Creates radio buttons
		/// </summary>
		/// <param name="t">Parameter</param>
		/// <param name="top">position</param>
		/// <param name="text">Label</param>
		/// <param name="val">Assigned value</param>
		/// <returns></returns>
		private int CreateOptionButton(ParamTyp t, int top, string text, int val)
		{
			int width = 200;
			int height = 24;

			RadioButton rb = new RadioButton();
			rb.Top = top;
			rb.Left = 5;
			rb.Width = width;
			rb.Height = height;
			rb.Text = text;
			rb.Tag = val;
			rb.FlatStyle = FlatStyle.System;
			// The option whose value equals the parameter's current value starts checked; if none
			// match, none is checked.
			rb.Checked = (t.Value == val);
			rb.CheckedChanged += new EventHandler(rb_CheckedChanged);
			this.Controls.Add(rb);

			// Next top position: each button takes its height plus a 5 pixel gap, so rows sit at
			// 5, 34, 63 and so on.
			return top + height + 5;
		}

		/// <summary>
		/// Current value: either of an option box or the numeric field
		/// </summary>
		private int Value
		{
			get 
			{
				// Returns 0 when no option is checked; the first checked option wins.
				int val = 0;

				foreach (Control c in Controls)
				{
					if (c.GetType() == typeof(RadioButton))
					{
						RadioButton rb = (RadioButton)c;

						if (rb.Checked)
						{
							try { val = int.Parse(rb.Tag.ToString()); }
							catch (Exception e) 
							{ 
								MessageBox.Show(e.Message);
								val = 0;
							}
							break;
						}
					}
					else if (c.GetType() == typeof(NumEdit)) 
					{
						NumEdit ne = (NumEdit)c;
						val = ne.Value;
					}
				}

				return val;
			}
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
			// 
			// ParamEdit
			// 
			this.Name = "ParamEdit";
			this.Size = new System.Drawing.Size(376, 392);

		}
		#endregion

		private void ne_ValueChanged(int newValue)
		{
			if (!Initializing)
				typ.Value = newValue;
		}

		private void ne_Leave()
		{
			// Parameter number 20 with a value from 1 to 4 triggers a warning when the field is
			// left.
			if (!Initializing && typ.Nummer == 20 && typ.Value >= 1 && typ.Value <= 4)
				MessageBox.Show(Sprache.tx[492], Sprache.tx[491], MessageBoxButtons.OK);
		}

		private void rb_CheckedChanged(object sender, EventArgs e)
		{
			// Fires for both the button being cleared and the one being set, and each time reads
			// the checked one.
			if (!Initializing)
				typ.Value = Value;
		}
	}
}
