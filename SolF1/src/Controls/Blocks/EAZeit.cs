/*
 * Combines an HH:mm up/down time picker and a check box into one control that exposes the time as
 * Zeit and the on/off flag as Ein. A change in either child control raises the single
 * parameterless ValueChanged event. CheckWith compares the current values with a Schaltzeit and,
 * on a mismatch, shows a neutral time of "00:00" or puts the check box into its indeterminate
 * state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;



namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Zusammenfassung für EAZeit.
	/// </summary>
	public class EAZeit : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.DateTimePicker time;
		private System.Windows.Forms.CheckBox cbEA;
		/// <summary>
		///Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EAZeit()
		{
			// Dieser Aufruf ist für den Windows.Forms-Formulárdesigner erforderlich.
			InitializeComponent();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Vom Komponentendesigner generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.time = new System.Windows.Forms.DateTimePicker();
			this.cbEA = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// time
			// 
			this.time.CustomFormat = "HH:mm";
			this.time.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.time.Location = new System.Drawing.Point(0, 0);
			this.time.Name = "time";
			this.time.ShowUpDown = true;
			this.time.Size = new System.Drawing.Size(64, 21);
			this.time.TabIndex = 0;
			this.time.Value = new System.DateTime(2004, 11, 1, 0, 0, 0, 0);
			this.time.ValueChanged += new System.EventHandler(this.time_ValueChanged);
			// 
			// cbEA
			// 
			this.cbEA.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbEA.Location = new System.Drawing.Point(64, 0);
			this.cbEA.Name = "cbEA";
			this.cbEA.Size = new System.Drawing.Size(24, 21);
			this.cbEA.TabIndex = 1;
			this.cbEA.CheckedChanged += new System.EventHandler(this.cbEA_CheckedChanged);
			// 
			// EAZeit
			// 
			this.Controls.Add(this.cbEA);
			this.Controls.Add(this.time);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "EAZeit";
			this.Size = new System.Drawing.Size(88, 24);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Each call can only move the control further into the mixed state, never back out of it.
		/// Both values must be set through Zeit and Ein before the first call, and CheckWith is
		/// then called once per Schaltzeit.
		/// </summary>
		public void CheckWith(Schaltzeit z)
		{
			if (time.Text != string.Empty && this.Zeit != z.ToDateTime()) 
				time.Text = "00:00";
			// Once the check box is indeterminate, further comparisons are skipped, so later
			// entries cannot overwrite the mixed state.
			if (cbEA.CheckState != CheckState.Indeterminate && this.Ein != z.Ein) 
				cbEA.CheckState = CheckState.Indeterminate;
		}
		
		private void cbEA_CheckedChanged(object sender, System.EventArgs e)
		{
			// Without subscribers valueChangedHandler is null, so the check keeps the event from
			// throwing.
			if (valueChangedHandler != null) valueChangedHandler();
		}
		public DateTime Zeit 
		{
			get { return time.Value; }
			set { time.Value = value; }
		}
		/// <summary>
		/// In WinForms, Checked is also true while the check box is indeterminate, so after a
		/// mismatch in CheckWith this getter reads true.
		/// </summary>
		public bool Ein 
		{
			get {return cbEA.Checked;}
			set 
			{
				// Setting CheckState explicitly clears any indeterminate state left by CheckWith
				// before Checked is assigned.
				if (value) cbEA.CheckState = CheckState.Checked;
				else cbEA.CheckState = CheckState.Unchecked;
				cbEA.Checked = value;
			}
		}
		public delegate void ValueChangedEventHandler();
		ValueChangedEventHandler valueChangedHandler;
		/// <summary>
		/// Explicit accessors keep the handlers in the private delegate field, which both
		/// child-control handlers invoke directly.
		/// </summary>
		public event ValueChangedEventHandler ValueChanged
		{
			add { valueChangedHandler += value; }
			remove { valueChangedHandler -= value; }
		}

		private void time_ValueChanged(object sender, System.EventArgs e)
		{
			if (valueChangedHandler != null) valueChangedHandler();
		}
	}
}
