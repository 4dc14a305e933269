/*
 * Runs a Windows Forms tool that finds a USB adapter, reads versions and flash maps from the
 * attached device through the static USB_FTD2XX and SolutionF2 members, and erases and reprograms
 * its M16C controller, plus its R8C controller for device type 1, from a sectioned .xmot file.
 * Control goes from Connect to the file dialog, whose FileOk handler parses both section headers,
 * then to a status request that compares file and device versions and preselects erase and
 * program, then to Erase + Program, which streams each section line by line. State passes between
 * these steps in SolutionF2's static fields and in the form's UsbDevType, FwFile and reader
 * fields. Each handler that opens the connection closes it again in a finally block.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvveVex.TELLERIO.SELVEVIK.SolF1
{

    /// <summary>
    /// The form is the program's entry point and holds both the user interface and the whole update
    /// flow. Its handlers share the private fields below and static members of SolutionF2 and
    /// USB_FTD2XX, so the order in which they run matters.
    /// </summary>
    public class Form2 : System.Windows.Forms.Form {
          	/// <summary>
          	/// Device kind set by Button4_Click: 0 means none recognised, 1 shows both controller
          	/// sections, and 2 shows only the main controller. Display_Usb_Geraet, Button5_Click
          	/// and Button3_Click branch on it.
          	/// </summary>
          	int UsbDevType;
	        /// <summary>
	        /// Filled by FT_GetNumberOfDevices in Button4_Click. Only the returned status is tested
	        /// afterwards, not this count.
	        /// </summary>
	        int DeviceCount;
            int DeviceIndex;
            /// <summary>
            /// Output of FT_GetDeviceInfo. Only DeviceId below decides the device kind.
            /// </summary>
            int DeviceType;
            /// <summary>
            /// Compared against two fixed IDs in Button4_Click. It starts at 0, so until an info
            /// call fills it the device kind resolves to 0.
            /// </summary>
            int DeviceId;
            /// <summary>
            /// Receives the serial number string from FT_GetDeviceInfo. The serial shown on the
            /// form comes from SolutionF2 instead.
            /// </summary>
            string DeviceSerNb;
            string DeviceDescriptor;
            string TempDevString;
            /// <summary>
            /// Result of the last M16C download. Download_M16C clears it at the start and sets it
            /// only on reaching the next "[" section line. Button3_Click reads it to pick the
            /// result text.
            /// </summary>
            bool M16C_UpdateErfolg;
            /// <summary>
            /// Same role for the loop controller: set by Download_R8C and read in Button3_Click.
            /// </summary>
            bool R8C_UpdateErfolg;
            /// <summary>
            /// Path of the chosen firmware file. FileOk sets it and clears it to "" on any error,
            /// Button3_Click opens it again, and both dialog calls use it to prefill the file name.
            /// </summary>
            public string FwFile;
            public System.Collections.ArrayList usbcfg;
            /// <summary>
            /// Stream beneath r_xmot, opened read-only by FileOk and by Button3_Click. It is closed
            /// through r_xmot.Close.
            /// </summary>
            System.IO.FileStream fs_xmot;
            /// <summary>
            /// Reader over the firmware file. The search, header and download methods all read
            /// through this field, whatever reader they are passed, so it must be open before any
            /// of them runs.
            /// </summary>
            System.IO.StreamReader r_xmot;

            /// <summary>
            /// Designer component container, released in Dispose when it is not null.
            /// </summary>
            private System.ComponentModel.IContainer components;
            /// <summary>
            /// Outer "Status" box holding the serial row, the status-request button and both
            /// version groups.
            /// </summary>
            private System.Windows.Forms.GroupBox _GroupBox2;
            /// <summary>
            /// Shows connection errors from Button4_Click and the current erase or program step
            /// from Button3_Click. Each connect clears it first.
            /// </summary>
            private System.Windows.Forms.StatusBar _StatusBar1;
            private System.Windows.Forms.Label _Label12;
            /// <summary>
            /// Read-only path of the chosen firmware file. FileOk fills it, its catch clears it,
            /// and Button3_Click disables it while flashing.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox1;
            /// <summary>
            /// Second part of the serial number, characters 5 to 8 of M16C_SerNummer, or the
            /// placeholder when the serial read returns 2.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox9;
            private System.Windows.Forms.Label _Label8;
            /// <summary>
            /// First four characters of M16C_SerNummer, or the placeholder.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox8;
            private System.Windows.Forms.Label _Label7;
            /// <summary>
            /// Status request. It is clicked from code after every file choice and after every
            /// flash run, and it is disabled during a run.
            /// </summary>
            private System.Windows.Forms.Button _Button5;
            /// <summary>
            /// Main-controller version group: panel values on the left, file values on the right,
            /// comparison glyph in between.
            /// </summary>
            private System.Windows.Forms.GroupBox _GroupBox4;
            /// <summary>
            /// M16C checksum from the file, shown lower-cased.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox17;
            /// <summary>
            /// This and the other caption labels only carry the text set in InitializeComponent. No
            /// handler changes them.
            /// </summary>
            private System.Windows.Forms.Label _Label17;
            /// <summary>
            /// M16C date text from the file header.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox19;
            private System.Windows.Forms.Label _Label19;
            /// <summary>
            /// M16C version text from the file header.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox20;
            private System.Windows.Forms.Label _Label20;
            /// <summary>
            /// M16C checksum read from the panel, shown lower-cased.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox16;
            private System.Windows.Forms.Label _Label16;
            /// <summary>
            /// M16C date read from the panel.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox14;
            private System.Windows.Forms.Label _Label14;
            /// <summary>
            /// M16C version read from the panel.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox13;
            private System.Windows.Forms.Label _Label13;
            /// <summary>
            /// M16C comparison glyph, redrawn by Display_M16C_Sw.
            /// </summary>
            private System.Windows.Forms.Label _Label21;
            /// <summary>
            /// Loop-controller version group. Display_Usb_Geraet shows it for device type 1 and
            /// hides it for type 2.
            /// </summary>
            private System.Windows.Forms.GroupBox _GroupBox1;
            /// <summary>
            /// R8C checksum from the file, lower-cased.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox21;
            private System.Windows.Forms.Label _Label22;
            /// <summary>
            /// R8C date from the file header.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox23;
            private System.Windows.Forms.Label _Label24;
            /// <summary>
            /// R8C version from the file header.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox24;
            private System.Windows.Forms.Label _Label25;
            /// <summary>
            /// R8C checksum read from the panel, lower-cased.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox25;
            private System.Windows.Forms.Label _Label26;
            /// <summary>
            /// R8C date read from the panel.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox27;
            private System.Windows.Forms.Label _Label28;
            /// <summary>
            /// R8C version read from the panel.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox28;
            private System.Windows.Forms.Label _Label29;
            /// <summary>
            /// R8C comparison glyph, redrawn by Display_R8C_Sw.
            /// </summary>
            private System.Windows.Forms.Label _Label30;
            /// <summary>
            /// Cancel button. It only clears SolutionF2.StartFlashUpdate after confirmation.
            /// </summary>
            private System.Windows.Forms.Button _Button2;
            /// <summary>
            /// Erase + Program button. It is enabled by FileOk and ChangedControl, and disabled
            /// while a run is in progress.
            /// </summary>
            private System.Windows.Forms.Button _Button3;
            /// <summary>
            /// Main-controller option group with the two request boxes and two state labels.
            /// </summary>
            private System.Windows.Forms.GroupBox _GroupBox5;
            /// <summary>
            /// M16C program request, kept in step with SolutionF2.M16C_RqProg.
            /// </summary>
            private System.Windows.Forms.CheckBox _CheckBox2;
            /// <summary>
            /// M16C erase request, kept in step with SolutionF2.M16C_RqErase.
            /// </summary>
            private System.Windows.Forms.CheckBox _CheckBox1;
            /// <summary>
            /// Loop-controller option group, hidden for device type 2.
            /// </summary>
            private System.Windows.Forms.GroupBox _GroupBox7;
            /// <summary>
            /// R8C program request, kept in step with SolutionF2.R8C_RqProg.
            /// </summary>
            private System.Windows.Forms.CheckBox _CheckBox3;
            /// <summary>
            /// R8C erase request, kept in step with SolutionF2.R8C_RqErase.
            /// </summary>
            private System.Windows.Forms.CheckBox _CheckBox4;
            /// <summary>
            /// R8C version state text written by Button5_Click.
            /// </summary>
            private System.Windows.Forms.Label _Label2;
            /// <summary>
            /// R8C flash empty or occupied text written by Button5_Click.
            /// </summary>
            private System.Windows.Forms.Label _Label4;
            /// <summary>
            /// M16C flash empty or occupied text written by Button5_Click.
            /// </summary>
            private System.Windows.Forms.Label _Label3;
            /// <summary>
            /// "Flash Update" group holding the option groups and the Exit, Cancel and Erase +
            /// Program buttons.
            /// </summary>
            private System.Windows.Forms.GroupBox _ErProg;
            /// <summary>
            /// Firmware file dialog. Its filter is set per device kind in Display_Usb_Geraet.
            /// </summary>
            private System.Windows.Forms.OpenFileDialog _OpenFileDialog1;
            /// <summary>
            /// Caption next to the R8C bytes-written counter, hidden for device type 2.
            /// </summary>
            private System.Windows.Forms.Label _Label42;
            /// <summary>
            /// Caption next to the M16C bytes-written counter.
            /// </summary>
            private System.Windows.Forms.Label _Label41;
            /// <summary>
            /// Shows SolutionF2.R8C_FlashWritten, hidden for device type 2.
            /// </summary>
            private System.Windows.Forms.Label _Label40;
            /// <summary>
            /// Shows SolutionF2.M16C_FlashWritten.
            /// </summary>
            private System.Windows.Forms.Label _Label39;
            /// <summary>
            /// R8C erase and update result text during a flash run.
            /// </summary>
            private System.Windows.Forms.Label _Label36;
            /// <summary>
            /// Legend for the characters used in the two flash-map boxes.
            /// </summary>
            private System.Windows.Forms.Label _Label38;
            /// <summary>
            /// M16C erase and update result text during a flash run.
            /// </summary>
            private System.Windows.Forms.Label _Label35;
            /// <summary>
            /// M16C flash map, one character per entry.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox31;
            /// <summary>
            /// R8C flash map, hidden for device type 2.
            /// </summary>
            private System.Windows.Forms.TextBox _TextBox32;
            /// <summary>
            /// Caption for the R8C row of the flash status group.
            /// </summary>
            private System.Windows.Forms.Label _Label37;
            /// <summary>
            /// Flash status group, visible only while Button3_Click runs.
            /// </summary>
            private System.Windows.Forms.GroupBox _FlashStatus;
            /// <summary>
            /// Exit button, which closes the form.
            /// </summary>
            private System.Windows.Forms.Button _Button1;
            /// <summary>
            /// Caption for the M16C row of the flash status group.
            /// </summary>
            private System.Windows.Forms.Label _Label5;
            /// <summary>
            /// Connect button. Its text becomes the detected device name.
            /// </summary>
            private System.Windows.Forms.Button _Button4;
            /// <summary>
            /// M16C version state text written by Button5_Click.
            /// </summary>
            private System.Windows.Forms.Label _Label1;


			/// <summary>
			/// Windows Forms dialogs such as OpenFileDialog need a single-threaded apartment.
			/// </summary>
			[STAThread]
			public static void Main () {
				// Run shows the form and keeps the message loop going until the form closes. Load,
				// and with it the connect step, fires when the form is first shown.
				Application.Run (new Form2 ());
			}

			/// <summary>
			/// The handler is attached before InitializeComponent, so the Load event always
			/// triggers the connect step.
			/// </summary>
			public Form2 () {
				Load += new System.EventHandler (Form2_Load);
				usbcfg = new System.Collections.ArrayList ();
				// 0 means no device is recognised until Button4_Click has run.
				UsbDevType = 0;
				M16C_UpdateErfolg = false;
				R8C_UpdateErfolg = false;
				// InitializeComponent assigns each control through its property, not its field.
				// That makes the property setters attach the Click, CheckedChanged and FileOk
				// handlers. Assigning the underscore fields directly would skip that wiring.
				InitializeComponent ();
			}

			/// <summary>
			/// When disposing is true, the component container is released first and then the Form
			/// base class disposes the form and its child controls.
			/// </summary>
			protected override void Dispose (bool disposing) {
				if (disposing) {
					if (components != null) {
						components.Dispose ();
					}
				}
				base.Dispose (disposing);
			}

			/// <summary>
			/// Each control property has this shape. The getter returns the backing field, and the
			/// setter is marked Synchronized, which locks the form instance while the field is
			/// replaced.
			/// </summary>
			internal virtual System.Windows.Forms.GroupBox GroupBox2 {
				get {
					return _GroupBox2;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_GroupBox2 = value;
				}
			}

			internal virtual System.Windows.Forms.StatusBar StatusBar1 {
				get {
					return _StatusBar1;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_StatusBar1 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label12 {
				get {
					return _Label12;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label12 = value;
				}
			}

			/// <summary>
			/// Assigning the control moves the Click handler from the old instance to the new one.
			/// Without this, the old box would keep the handler and the new one would get none.
			/// </summary>
			internal virtual System.Windows.Forms.TextBox TextBox1 {
				get {
					return _TextBox1;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					if ((_TextBox1 != null)) {
						_TextBox1.Click -= new System.EventHandler (TextBox1_Click);
					}

					_TextBox1 = value;
					if ((_TextBox1 != null)) {
						_TextBox1.Click += new System.EventHandler (TextBox1_Click);
					}
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox9 {
				get {
					return _TextBox9;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox9 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label8 {
				get {
					return _Label8;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label8 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox8 {
				get {
					return _TextBox8;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox8 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label7 {
				get {
					return _Label7;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label7 = value;
				}
			}

			/// <summary>
			/// Same handler re-wiring as the TextBox1 property, for the status-request button.
			/// </summary>
			internal virtual System.Windows.Forms.Button Button5 {
				get {
					return _Button5;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					if ((_Button5 != null)) {
						_Button5.Click -= new System.EventHandler (Button5_Click);
					}

					_Button5 = value;
					if ((_Button5 != null)) {
						_Button5.Click += new System.EventHandler (Button5_Click);
					}
				}
			}

			internal virtual System.Windows.Forms.GroupBox GroupBox4 {
				get {
					return _GroupBox4;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_GroupBox4 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox17 {
				get {
					return _TextBox17;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox17 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label17 {
				get {
					return _Label17;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label17 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox19 {
				get {
					return _TextBox19;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox19 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label19 {
				get {
					return _Label19;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label19 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox20 {
				get {
					return _TextBox20;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox20 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label20 {
				get {
					return _Label20;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label20 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox16 {
				get {
					return _TextBox16;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox16 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label16 {
				get {
					return _Label16;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label16 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox14 {
				get {
					return _TextBox14;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox14 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label14 {
				get {
					return _Label14;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label14 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox13 {
				get {
					return _TextBox13;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox13 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label13 {
				get {
					return _Label13;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label13 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label21 {
				get {
					return _Label21;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label21 = value;
				}
			}

			internal virtual System.Windows.Forms.GroupBox GroupBox1 {
				get {
					return _GroupBox1;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_GroupBox1 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox21 {
				get {
					return _TextBox21;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox21 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label22 {
				get {
					return _Label22;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label22 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox23 {
				get {
					return _TextBox23;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox23 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label24 {
				get {
					return _Label24;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label24 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox24 {
				get {
					return _TextBox24;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox24 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label25 {
				get {
					return _Label25;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label25 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox25 {
				get {
					return _TextBox25;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox25 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label26 {
				get {
					return _Label26;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label26 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox27 {
				get {
					return _TextBox27;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox27 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label28 {
				get {
					return _Label28;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label28 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox28 {
				get {
					return _TextBox28;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox28 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label29 {
				get {
					return _Label29;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label29 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label30 {
				get {
					return _Label30;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label30 = value;
				}
			}

			/// <summary>
			/// Wires Cancel's Click to Button2_Click and detaches it from any earlier button
			/// instance first.
			/// </summary>
			internal virtual System.Windows.Forms.Button Button2 {
				get {
					return _Button2;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					if ((_Button2 != null)) {
						_Button2.Click -= new System.EventHandler (Button2_Click);
					}

					_Button2 = value;
					if ((_Button2 != null)) {
						_Button2.Click += new System.EventHandler (Button2_Click);
					}
				}
			}

			/// <summary>
			/// Wires Erase + Program to Button3_Click in the same way. The assignment in
			/// InitializeComponent is what attaches it.
			/// </summary>
			internal virtual System.Windows.Forms.Button Button3 {
				get {
					return _Button3;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					if ((_Button3 != null)) {
						_Button3.Click -= new System.EventHandler (Button3_Click);
					}

					_Button3 = value;
					if ((_Button3 != null)) {
						_Button3.Click += new System.EventHandler (Button3_Click);
					}
				}
			}

			internal virtual System.Windows.Forms.GroupBox GroupBox5 {
				get {
					return _GroupBox5;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_GroupBox5 = value;
				}
			}

			/// <summary>
			/// Attaches CheckedChanged rather than Click, so the handler runs both for user clicks
			/// and for Checked assignments made in code, such as those in Button5_Click.
			/// </summary>
			internal virtual System.Windows.Forms.CheckBox CheckBox2 {
				get {
					return _CheckBox2;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					if ((_CheckBox2 != null)) {
						_CheckBox2.CheckedChanged -= new System.EventHandler (CheckBox2_CheckedChanged);
					}

					_CheckBox2 = value;
					if ((_CheckBox2 != null)) {
						_CheckBox2.CheckedChanged += new System.EventHandler (CheckBox2_CheckedChanged);
					}
				}
			}

			/// <summary>
			/// Same wiring for the M16C erase box. When CheckBox2_CheckedChanged sets this box,
			/// that runs CheckBox1_CheckedChanged as well.
			/// </summary>
			internal virtual System.Windows.Forms.CheckBox CheckBox1 {
				get {
					return _CheckBox1;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					if ((_CheckBox1 != null)) {
						_CheckBox1.CheckedChanged -= new System.EventHandler (CheckBox1_CheckedChanged);
					}

					_CheckBox1 = value;
					if ((_CheckBox1 != null)) {
						_CheckBox1.CheckedChanged += new System.EventHandler (CheckBox1_CheckedChanged);
					}
				}
			}

			internal virtual System.Windows.Forms.GroupBox GroupBox7 {
				get {
					return _GroupBox7;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_GroupBox7 = value;
				}
			}

			/// <summary>
			/// R8C program box, wired to CheckBox3_CheckedChanged.
			/// </summary>
			internal virtual System.Windows.Forms.CheckBox CheckBox3 {
				get {
					return _CheckBox3;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					if ((_CheckBox3 != null)) {
						_CheckBox3.CheckedChanged -= new System.EventHandler (CheckBox3_CheckedChanged);
					}

					_CheckBox3 = value;
					if ((_CheckBox3 != null)) {
						_CheckBox3.CheckedChanged += new System.EventHandler (CheckBox3_CheckedChanged);
					}
				}
			}

			/// <summary>
			/// R8C erase box. It is set from CheckBox3_CheckedChanged and Button5_Click and wired
			/// to CheckBox4_CheckedChanged.
			/// </summary>
			internal virtual System.Windows.Forms.CheckBox CheckBox4 {
				get {
					return _CheckBox4;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					if ((_CheckBox4 != null)) {
						_CheckBox4.CheckedChanged -= new System.EventHandler (CheckBox4_CheckedChanged);
					}

					_CheckBox4 = value;
					if ((_CheckBox4 != null)) {
						_CheckBox4.CheckedChanged += new System.EventHandler (CheckBox4_CheckedChanged);
					}
				}
			}

			internal virtual System.Windows.Forms.Label Label2 {
				get {
					return _Label2;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label2 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label4 {
				get {
					return _Label4;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label4 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label3 {
				get {
					return _Label3;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label3 = value;
				}
			}

			internal virtual System.Windows.Forms.GroupBox ErProg {
				get {
					return _ErProg;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_ErProg = value;
				}
			}

			/// <summary>
			/// FileOk is the only place where a chosen file is read. Replacing the dialog without
			/// this wiring would leave the flash buttons disabled.
			/// </summary>
			internal virtual System.Windows.Forms.OpenFileDialog OpenFileDialog1 {
				get {
					return _OpenFileDialog1;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					if ((_OpenFileDialog1 != null)) {
						_OpenFileDialog1.FileOk -= new System.ComponentModel.CancelEventHandler (OpenFileDialog1_FileOk);
					}

					_OpenFileDialog1 = value;
					if ((_OpenFileDialog1 != null)) {
						_OpenFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler (OpenFileDialog1_FileOk);
					}
				}
			}

			internal virtual System.Windows.Forms.Label Label42 {
				get {
					return _Label42;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label42 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label41 {
				get {
					return _Label41;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label41 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label40 {
				get {
					return _Label40;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label40 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label39 {
				get {
					return _Label39;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label39 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label36 {
				get {
					return _Label36;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label36 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label38 {
				get {
					return _Label38;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label38 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label35 {
				get {
					return _Label35;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label35 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox31 {
				get {
					return _TextBox31;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox31 = value;
				}
			}

			internal virtual System.Windows.Forms.TextBox TextBox32 {
				get {
					return _TextBox32;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_TextBox32 = value;
				}
			}

			internal virtual System.Windows.Forms.Label Label37 {
				get {
					return _Label37;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label37 = value;
				}
			}

			internal virtual System.Windows.Forms.GroupBox FlashStatus {
				get {
					return _FlashStatus;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_FlashStatus = value;
				}
			}

			/// <summary>
			/// Exit button wiring. Button3_Click disables the button for the length of a run.
			/// </summary>
			internal virtual System.Windows.Forms.Button Button1 {
				get {
					return _Button1;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					if ((_Button1 != null)) {
						_Button1.Click -= new System.EventHandler (Button1_Click);
					}

					_Button1 = value;
					if ((_Button1 != null)) {
						_Button1.Click += new System.EventHandler (Button1_Click);
					}
				}
			}

			internal virtual System.Windows.Forms.Label Label5 {
				get {
					return _Label5;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label5 = value;
				}
			}

			/// <summary>
			/// Connect button wiring. Form2_Load clicks it from code at startup.
			/// </summary>
			internal virtual System.Windows.Forms.Button Button4 {
				get {
					return _Button4;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					if ((_Button4 != null)) {
						_Button4.Click -= new System.EventHandler (Button4_Click);
					}

					_Button4 = value;
					if ((_Button4 != null)) {
						_Button4.Click += new System.EventHandler (Button4_Click);
					}
				}
			}

			internal virtual System.Windows.Forms.Label Label1 {
				get {
					return _Label1;
				}
				[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				set {
					_Label1 = value;
				}
			}

	        #region VS Component Code

			/// <summary>
			/// DebuggerStepThrough makes the debugger step over this method. It creates the
			/// controls, nests them in their group boxes, sets positions and initial states, and
			/// adds the top-level parts to the form.
			/// </summary>
			[System.Diagnostics.DebuggerStepThrough ()]
			private void InitializeComponent () {
				// Bound to Form2's type. It supplies the form icon under the "$this.Icon" name
				// near the end of this method.
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof(EvveVex.TELLERIO.SELVEVIK.SolF1.Form2));
				this.GroupBox2 = new System.Windows.Forms.GroupBox ();
				this.GroupBox1 = new System.Windows.Forms.GroupBox ();
				this.TextBox21 = new System.Windows.Forms.TextBox ();
				this.Label22 = new System.Windows.Forms.Label ();
				this.TextBox23 = new System.Windows.Forms.TextBox ();
				this.Label24 = new System.Windows.Forms.Label ();
				this.TextBox24 = new System.Windows.Forms.TextBox ();
				this.Label25 = new System.Windows.Forms.Label ();
				this.TextBox25 = new System.Windows.Forms.TextBox ();
				this.Label26 = new System.Windows.Forms.Label ();
				this.TextBox27 = new System.Windows.Forms.TextBox ();
				this.Label28 = new System.Windows.Forms.Label ();
				this.TextBox28 = new System.Windows.Forms.TextBox ();
				this.Label29 = new System.Windows.Forms.Label ();
				this.Label30 = new System.Windows.Forms.Label ();
				this.GroupBox4 = new System.Windows.Forms.GroupBox ();
				this.TextBox17 = new System.Windows.Forms.TextBox ();
				this.Label17 = new System.Windows.Forms.Label ();
				this.TextBox19 = new System.Windows.Forms.TextBox ();
				this.Label19 = new System.Windows.Forms.Label ();
				this.TextBox20 = new System.Windows.Forms.TextBox ();
				this.Label20 = new System.Windows.Forms.Label ();
				this.TextBox16 = new System.Windows.Forms.TextBox ();
				this.Label16 = new System.Windows.Forms.Label ();
				this.TextBox14 = new System.Windows.Forms.TextBox ();
				this.Label14 = new System.Windows.Forms.Label ();
				this.TextBox13 = new System.Windows.Forms.TextBox ();
				this.Label13 = new System.Windows.Forms.Label ();
				this.Label21 = new System.Windows.Forms.Label ();
				this.Button5 = new System.Windows.Forms.Button ();
				this.TextBox9 = new System.Windows.Forms.TextBox ();
				this.Label8 = new System.Windows.Forms.Label ();
				this.TextBox8 = new System.Windows.Forms.TextBox ();
				this.Label7 = new System.Windows.Forms.Label ();
				this.StatusBar1 = new System.Windows.Forms.StatusBar ();
				this.ErProg = new System.Windows.Forms.GroupBox ();
				this.Button1 = new System.Windows.Forms.Button ();
				this.Button2 = new System.Windows.Forms.Button ();
				this.Button3 = new System.Windows.Forms.Button ();
				this.GroupBox5 = new System.Windows.Forms.GroupBox ();
				this.CheckBox2 = new System.Windows.Forms.CheckBox ();
				this.CheckBox1 = new System.Windows.Forms.CheckBox ();
				this.Label3 = new System.Windows.Forms.Label ();
				this.Label1 = new System.Windows.Forms.Label ();
				this.GroupBox7 = new System.Windows.Forms.GroupBox ();
				this.CheckBox3 = new System.Windows.Forms.CheckBox ();
				this.CheckBox4 = new System.Windows.Forms.CheckBox ();
				this.Label4 = new System.Windows.Forms.Label ();
				this.Label2 = new System.Windows.Forms.Label ();
				this.Label12 = new System.Windows.Forms.Label ();
				this.TextBox1 = new System.Windows.Forms.TextBox ();
				this.OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog ();
				this.FlashStatus = new System.Windows.Forms.GroupBox ();
				this.Label5 = new System.Windows.Forms.Label ();
				this.Label42 = new System.Windows.Forms.Label ();
				this.Label41 = new System.Windows.Forms.Label ();
				this.Label40 = new System.Windows.Forms.Label ();
				this.Label39 = new System.Windows.Forms.Label ();
				this.Label36 = new System.Windows.Forms.Label ();
				this.Label38 = new System.Windows.Forms.Label ();
				this.Label35 = new System.Windows.Forms.Label ();
				this.TextBox31 = new System.Windows.Forms.TextBox ();
				this.TextBox32 = new System.Windows.Forms.TextBox ();
				this.Label37 = new System.Windows.Forms.Label ();
				this.Button4 = new System.Windows.Forms.Button ();
				// Layout is suspended on each container while children are added and positioned,
				// and resumed for the same containers at the end. Layout therefore runs once
				// rather than after every change.
				this.GroupBox2.SuspendLayout ();
				this.GroupBox1.SuspendLayout ();
				this.GroupBox4.SuspendLayout ();
				this.ErProg.SuspendLayout ();
				this.GroupBox5.SuspendLayout ();
				this.GroupBox7.SuspendLayout ();
				this.FlashStatus.SuspendLayout ();
				this.SuspendLayout ();
				//
				//GroupBox2
				//
				this.GroupBox2.Controls.Add (this.GroupBox1);
				this.GroupBox2.Controls.Add (this.GroupBox4);
				this.GroupBox2.Controls.Add (this.Button5);
				this.GroupBox2.Controls.Add (this.TextBox9);
				this.GroupBox2.Controls.Add (this.Label8);
				this.GroupBox2.Controls.Add (this.TextBox8);
				this.GroupBox2.Controls.Add (this.Label7);
				this.GroupBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				// Vertical stacking of the form: Connect at y 16, the file row at 64, this Status
				// box from 88 to 352, Flash Update from 360 to 520, Flash Status from 528 to 680,
				// and the status bar from 684 to the 706-pixel client height.
				this.GroupBox2.Location = new System.Drawing.Point (16, 88);
				this.GroupBox2.Name = "GroupBox2";
				this.GroupBox2.Size = new System.Drawing.Size (600, 264);
				this.GroupBox2.TabIndex = 3;
				this.GroupBox2.TabStop = false;
				this.GroupBox2.Text = "Status";
				//
				//GroupBox1
				//
				this.GroupBox1.Controls.Add (this.TextBox21);
				this.GroupBox1.Controls.Add (this.Label22);
				this.GroupBox1.Controls.Add (this.TextBox23);
				this.GroupBox1.Controls.Add (this.Label24);
				this.GroupBox1.Controls.Add (this.TextBox24);
				this.GroupBox1.Controls.Add (this.Label25);
				this.GroupBox1.Controls.Add (this.TextBox25);
				this.GroupBox1.Controls.Add (this.Label26);
				this.GroupBox1.Controls.Add (this.TextBox27);
				this.GroupBox1.Controls.Add (this.Label28);
				this.GroupBox1.Controls.Add (this.TextBox28);
				this.GroupBox1.Controls.Add (this.Label29);
				this.GroupBox1.Controls.Add (this.Label30);
				// Sits below GroupBox4, which spans y 56 to 152 inside the same Status box.
				this.GroupBox1.Location = new System.Drawing.Point (8, 160);
				this.GroupBox1.Name = "GroupBox1";
				this.GroupBox1.Size = new System.Drawing.Size (584, 96);
				this.GroupBox1.TabIndex = 48;
				this.GroupBox1.TabStop = false;
				this.GroupBox1.Text = "Ringcontroller / Loop controller";
				//
				//TextBox21
				//
				this.TextBox21.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				this.TextBox21.Location = new System.Drawing.Point (432, 64);
				this.TextBox21.Name = "TextBox21";
				this.TextBox21.ReadOnly = true;
				this.TextBox21.Size = new System.Drawing.Size (144, 20);
				this.TextBox21.TabIndex = 21;
				this.TextBox21.Text = "";
				//
				//Label22
				//
				this.Label22.BackColor = System.Drawing.SystemColors.Info;
				this.Label22.Location = new System.Drawing.Point (344, 64);
				this.Label22.Name = "Label22";
				this.Label22.Size = new System.Drawing.Size (88, 20);
				this.Label22.TabIndex = 20;
				this.Label22.Text = "Checksum :";
				this.Label22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//TextBox23
				//
				this.TextBox23.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				this.TextBox23.Location = new System.Drawing.Point (432, 40);
				this.TextBox23.Name = "TextBox23";
				this.TextBox23.ReadOnly = true;
				this.TextBox23.Size = new System.Drawing.Size (144, 20);
				this.TextBox23.TabIndex = 17;
				this.TextBox23.Text = "";
				//
				//Label24
				//
				this.Label24.BackColor = System.Drawing.SystemColors.Info;
				this.Label24.Location = new System.Drawing.Point (344, 40);
				this.Label24.Name = "Label24";
				this.Label24.Size = new System.Drawing.Size (88, 20);
				this.Label24.TabIndex = 16;
				this.Label24.Text = "vom / from:";
				this.Label24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//TextBox24
				//
				this.TextBox24.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				this.TextBox24.Location = new System.Drawing.Point (432, 16);
				this.TextBox24.Name = "TextBox24";
				this.TextBox24.ReadOnly = true;
				this.TextBox24.Size = new System.Drawing.Size (144, 20);
				this.TextBox24.TabIndex = 15;
				this.TextBox24.Text = "";
				//
				//Label25
				//
				this.Label25.BackColor = System.Drawing.SystemColors.Info;
				this.Label25.Location = new System.Drawing.Point (344, 16);
				this.Label25.Name = "Label25";
				this.Label25.Size = new System.Drawing.Size (88, 20);
				this.Label25.TabIndex = 14;
				this.Label25.Text = "neu / new:";
				this.Label25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//TextBox25
				//
				this.TextBox25.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				this.TextBox25.Location = new System.Drawing.Point (96, 64);
				this.TextBox25.Name = "TextBox25";
				this.TextBox25.ReadOnly = true;
				this.TextBox25.Size = new System.Drawing.Size (144, 20);
				this.TextBox25.TabIndex = 13;
				this.TextBox25.Text = "";
				//
				//Label26
				//
				this.Label26.BackColor = System.Drawing.SystemColors.Info;
				this.Label26.Location = new System.Drawing.Point (8, 64);
				this.Label26.Name = "Label26";
				this.Label26.Size = new System.Drawing.Size (88, 20);
				this.Label26.TabIndex = 12;
				this.Label26.Text = "Checksum :";
				this.Label26.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//TextBox27
				//
				this.TextBox27.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				this.TextBox27.Location = new System.Drawing.Point (96, 40);
				this.TextBox27.Name = "TextBox27";
				this.TextBox27.ReadOnly = true;
				this.TextBox27.Size = new System.Drawing.Size (144, 20);
				this.TextBox27.TabIndex = 9;
				this.TextBox27.Text = "";
				//
				//Label28
				//
				this.Label28.BackColor = System.Drawing.SystemColors.Info;
				this.Label28.Location = new System.Drawing.Point (8, 40);
				this.Label28.Name = "Label28";
				this.Label28.Size = new System.Drawing.Size (88, 20);
				this.Label28.TabIndex = 8;
				this.Label28.Text = "vom / from:";
				this.Label28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//TextBox28
				//
				this.TextBox28.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				this.TextBox28.Location = new System.Drawing.Point (96, 16);
				this.TextBox28.Name = "TextBox28";
				this.TextBox28.ReadOnly = true;
				this.TextBox28.Size = new System.Drawing.Size (144, 20);
				this.TextBox28.TabIndex = 7;
				this.TextBox28.Text = "";
				//
				//Label29
				//
				this.Label29.BackColor = System.Drawing.SystemColors.Info;
				this.Label29.Location = new System.Drawing.Point (8, 16);
				this.Label29.Name = "Label29";
				this.Label29.Size = new System.Drawing.Size (88, 20);
				this.Label29.TabIndex = 3;
				this.Label29.Text = "alt / old:";
				this.Label29.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//Label30
				//
				this.Label30.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				// The initial "?" stays until Display_R8C_Sw first runs. The Symbol font with
				// character set 2 applies to it and to every later glyph.
				this.Label30.Font = new System.Drawing.Font ("Symbol", 20.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)2);
				this.Label30.Location = new System.Drawing.Point (248, 16);
				this.Label30.Name = "Label30";
				this.Label30.Size = new System.Drawing.Size (88, 64);
				this.Label30.TabIndex = 3;
				this.Label30.Text = "?";
				this.Label30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//GroupBox4
				//
				this.GroupBox4.Controls.Add (this.TextBox17);
				this.GroupBox4.Controls.Add (this.Label17);
				this.GroupBox4.Controls.Add (this.TextBox19);
				this.GroupBox4.Controls.Add (this.Label19);
				this.GroupBox4.Controls.Add (this.TextBox20);
				this.GroupBox4.Controls.Add (this.Label20);
				this.GroupBox4.Controls.Add (this.TextBox16);
				this.GroupBox4.Controls.Add (this.Label16);
				this.GroupBox4.Controls.Add (this.TextBox14);
				this.GroupBox4.Controls.Add (this.Label14);
				this.GroupBox4.Controls.Add (this.TextBox13);
				this.GroupBox4.Controls.Add (this.Label13);
				this.GroupBox4.Controls.Add (this.Label21);
				this.GroupBox4.Location = new System.Drawing.Point (8, 56);
				this.GroupBox4.Name = "GroupBox4";
				this.GroupBox4.Size = new System.Drawing.Size (584, 96);
				this.GroupBox4.TabIndex = 47;
				this.GroupBox4.TabStop = false;
				this.GroupBox4.Text = "Hauptcontroller / Main controller";
				//
				//TextBox17
				//
				this.TextBox17.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				this.TextBox17.Location = new System.Drawing.Point (432, 64);
				this.TextBox17.Name = "TextBox17";
				this.TextBox17.ReadOnly = true;
				this.TextBox17.Size = new System.Drawing.Size (144, 20);
				this.TextBox17.TabIndex = 21;
				this.TextBox17.Text = "";
				//
				//Label17
				//
				this.Label17.BackColor = System.Drawing.SystemColors.Info;
				this.Label17.Location = new System.Drawing.Point (344, 64);
				this.Label17.Name = "Label17";
				this.Label17.Size = new System.Drawing.Size (88, 20);
				this.Label17.TabIndex = 20;
				this.Label17.Text = "Checksum :";
				this.Label17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//TextBox19
				//
				this.TextBox19.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				this.TextBox19.Location = new System.Drawing.Point (432, 40);
				this.TextBox19.Name = "TextBox19";
				this.TextBox19.ReadOnly = true;
				this.TextBox19.Size = new System.Drawing.Size (144, 20);
				this.TextBox19.TabIndex = 17;
				this.TextBox19.Text = "";
				//
				//Label19
				//
				this.Label19.BackColor = System.Drawing.SystemColors.Info;
				this.Label19.Location = new System.Drawing.Point (344, 40);
				this.Label19.Name = "Label19";
				this.Label19.Size = new System.Drawing.Size (88, 20);
				this.Label19.TabIndex = 16;
				this.Label19.Text = "vom / from:";
				this.Label19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//TextBox20
				//
				this.TextBox20.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				this.TextBox20.Location = new System.Drawing.Point (432, 16);
				this.TextBox20.Name = "TextBox20";
				this.TextBox20.ReadOnly = true;
				this.TextBox20.Size = new System.Drawing.Size (144, 20);
				this.TextBox20.TabIndex = 15;
				this.TextBox20.Text = "";
				//
				//Label20
				//
				this.Label20.BackColor = System.Drawing.SystemColors.Info;
				this.Label20.Location = new System.Drawing.Point (344, 16);
				this.Label20.Name = "Label20";
				this.Label20.Size = new System.Drawing.Size (88, 20);
				this.Label20.TabIndex = 14;
				this.Label20.Text = "neu / new:";
				this.Label20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//TextBox16
				//
				this.TextBox16.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				this.TextBox16.Location = new System.Drawing.Point (96, 64);
				this.TextBox16.Name = "TextBox16";
				this.TextBox16.ReadOnly = true;
				this.TextBox16.Size = new System.Drawing.Size (144, 20);
				this.TextBox16.TabIndex = 13;
				this.TextBox16.Text = "";
				//
				//Label16
				//
				this.Label16.BackColor = System.Drawing.SystemColors.Info;
				this.Label16.Location = new System.Drawing.Point (8, 64);
				this.Label16.Name = "Label16";
				this.Label16.Size = new System.Drawing.Size (88, 20);
				this.Label16.TabIndex = 12;
				this.Label16.Text = "Checksum :";
				this.Label16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//TextBox14
				//
				this.TextBox14.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				this.TextBox14.Location = new System.Drawing.Point (96, 40);
				this.TextBox14.Name = "TextBox14";
				this.TextBox14.ReadOnly = true;
				this.TextBox14.Size = new System.Drawing.Size (144, 20);
				this.TextBox14.TabIndex = 9;
				this.TextBox14.Text = "";
				//
				//Label14
				//
				this.Label14.BackColor = System.Drawing.SystemColors.Info;
				this.Label14.Location = new System.Drawing.Point (8, 40);
				this.Label14.Name = "Label14";
				this.Label14.Size = new System.Drawing.Size (88, 20);
				this.Label14.TabIndex = 8;
				this.Label14.Text = "vom / from:";
				this.Label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//TextBox13
				//
				this.TextBox13.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				this.TextBox13.Location = new System.Drawing.Point (96, 16);
				this.TextBox13.Name = "TextBox13";
				this.TextBox13.ReadOnly = true;
				this.TextBox13.Size = new System.Drawing.Size (144, 20);
				this.TextBox13.TabIndex = 7;
				this.TextBox13.Text = "";
				//
				//Label13
				//
				this.Label13.BackColor = System.Drawing.SystemColors.Info;
				this.Label13.Location = new System.Drawing.Point (8, 16);
				this.Label13.Name = "Label13";
				this.Label13.Size = new System.Drawing.Size (88, 20);
				this.Label13.TabIndex = 3;
				this.Label13.Text = "alt / old:";
				this.Label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//Label21
				//
				this.Label21.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.Label21.Font = new System.Drawing.Font ("Symbol", 20.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)2);
				this.Label21.Location = new System.Drawing.Point (248, 16);
				this.Label21.Name = "Label21";
				this.Label21.Size = new System.Drawing.Size (88, 64);
				this.Label21.TabIndex = 3;
				this.Label21.Text = "?";
				this.Label21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//Button5
				//
				this.Button5.Location = new System.Drawing.Point (352, 16);
				this.Button5.Name = "Button5";
				this.Button5.Size = new System.Drawing.Size (232, 32);
				this.Button5.TabIndex = 46;
				this.Button5.Text = "Statusabfrage / status request";
				//
				//TextBox9
				//
				this.TextBox9.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				// Both serial boxes start disabled and read-only. Only a serial status of 2 in
				// Button5_Click enables them, and status 1 disables them again.
				this.TextBox9.Enabled = false;
				this.TextBox9.Location = new System.Drawing.Point (256, 24);
				// MaxLength limits only what the user types. The ten-character "0xFFFFFFFF"
				// placeholder set from code is not shortened.
				this.TextBox9.MaxLength = 4;
				this.TextBox9.Name = "TextBox9";
				this.TextBox9.ReadOnly = true;
				this.TextBox9.Size = new System.Drawing.Size (72, 20);
				this.TextBox9.TabIndex = 45;
				this.TextBox9.Text = "";
				this.TextBox9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
				//
				//Label8
				//
				this.Label8.Location = new System.Drawing.Point (232, 24);
				this.Label8.Name = "Label8";
				this.Label8.Size = new System.Drawing.Size (24, 20);
				this.Label8.TabIndex = 44;
				this.Label8.Text = "/";
				this.Label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//TextBox8
				//
				this.TextBox8.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				this.TextBox8.Enabled = false;
				this.TextBox8.Location = new System.Drawing.Point (160, 24);
				this.TextBox8.MaxLength = 4;
				this.TextBox8.Name = "TextBox8";
				this.TextBox8.ReadOnly = true;
				this.TextBox8.Size = new System.Drawing.Size (72, 20);
				this.TextBox8.TabIndex = 43;
				this.TextBox8.Text = "";
				this.TextBox8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
				//
				//Label7
				//
				this.Label7.BackColor = System.Drawing.SystemColors.Info;
				this.Label7.Location = new System.Drawing.Point (16, 24);
				this.Label7.Name = "Label7";
				this.Label7.Size = new System.Drawing.Size (144, 20);
				this.Label7.TabIndex = 42;
				this.Label7.Text = "Serien-Nr. / Serial no.";
				this.Label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//StatusBar1
				//
				this.StatusBar1.Location = new System.Drawing.Point (0, 684);
				this.StatusBar1.Name = "StatusBar1";
				this.StatusBar1.Size = new System.Drawing.Size (632, 22);
				this.StatusBar1.TabIndex = 6;
				//
				//ErProg
				//
				this.ErProg.Controls.Add (this.Button1);
				this.ErProg.Controls.Add (this.Button2);
				this.ErProg.Controls.Add (this.Button3);
				this.ErProg.Controls.Add (this.GroupBox5);
				this.ErProg.Controls.Add (this.GroupBox7);
				this.ErProg.Location = new System.Drawing.Point (16, 360);
				this.ErProg.Name = "ErProg";
				this.ErProg.Size = new System.Drawing.Size (600, 160);
				this.ErProg.TabIndex = 7;
				this.ErProg.TabStop = false;
				this.ErProg.Text = "Flash Update";
				//
				//Button1
				//
				this.Button1.Location = new System.Drawing.Point (480, 112);
				this.Button1.Name = "Button1";
				this.Button1.Size = new System.Drawing.Size (112, 32);
				this.Button1.TabIndex = 37;
				this.Button1.Text = "Ende / Exit";
				//
				//Button2
				//
				this.Button2.Enabled = false;
				this.Button2.Location = new System.Drawing.Point (480, 72);
				this.Button2.Name = "Button2";
				this.Button2.Size = new System.Drawing.Size (112, 32);
				this.Button2.TabIndex = 36;
				this.Button2.Text = "Abbruch / Cancel";
				//
				//Button3
				//
				this.Button3.Enabled = false;
				this.Button3.Location = new System.Drawing.Point (480, 32);
				this.Button3.Name = "Button3";
				this.Button3.Size = new System.Drawing.Size (112, 32);
				this.Button3.TabIndex = 35;
				this.Button3.Text = "Erase + Program";
				//
				//GroupBox5
				//
				this.GroupBox5.Controls.Add (this.CheckBox2);
				this.GroupBox5.Controls.Add (this.CheckBox1);
				this.GroupBox5.Controls.Add (this.Label3);
				this.GroupBox5.Controls.Add (this.Label1);
				this.GroupBox5.Location = new System.Drawing.Point (16, 24);
				this.GroupBox5.Name = "GroupBox5";
				this.GroupBox5.Size = new System.Drawing.Size (224, 128);
				this.GroupBox5.TabIndex = 33;
				this.GroupBox5.TabStop = false;
				this.GroupBox5.Text = "Hauptcontroller / Main controller";
				//
				//CheckBox2
				//
				this.CheckBox2.Location = new System.Drawing.Point (56, 96);
				this.CheckBox2.Name = "CheckBox2";
				this.CheckBox2.TabIndex = 3;
				this.CheckBox2.Text = "Program Flash";
				//
				//CheckBox1
				//
				this.CheckBox1.Location = new System.Drawing.Point (56, 80);
				this.CheckBox1.Name = "CheckBox1";
				this.CheckBox1.TabIndex = 2;
				this.CheckBox1.Text = "Erase Flash";
				//
				//Label3
				//
				this.Label3.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
				this.Label3.Location = new System.Drawing.Point (16, 16);
				this.Label3.Name = "Label3";
				this.Label3.Size = new System.Drawing.Size (192, 32);
				this.Label3.TabIndex = 4;
				this.Label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//Label1
				//
				this.Label1.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
				this.Label1.Location = new System.Drawing.Point (16, 48);
				this.Label1.Name = "Label1";
				this.Label1.Size = new System.Drawing.Size (192, 32);
				this.Label1.TabIndex = 40;
				this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//GroupBox7
				//
				this.GroupBox7.Controls.Add (this.CheckBox3);
				this.GroupBox7.Controls.Add (this.CheckBox4);
				this.GroupBox7.Controls.Add (this.Label4);
				this.GroupBox7.Controls.Add (this.Label2);
				this.GroupBox7.Location = new System.Drawing.Point (256, 24);
				this.GroupBox7.Name = "GroupBox7";
				this.GroupBox7.Size = new System.Drawing.Size (216, 128);
				this.GroupBox7.TabIndex = 34;
				this.GroupBox7.TabStop = false;
				this.GroupBox7.Text = "Ringcontroller / Loop controller";
				//
				//CheckBox3
				//
				this.CheckBox3.Location = new System.Drawing.Point (56, 96);
				this.CheckBox3.Name = "CheckBox3";
				this.CheckBox3.TabIndex = 3;
				this.CheckBox3.Text = "Program Flash";
				//
				//CheckBox4
				//
				this.CheckBox4.Location = new System.Drawing.Point (56, 80);
				this.CheckBox4.Name = "CheckBox4";
				this.CheckBox4.TabIndex = 2;
				this.CheckBox4.Text = "Erase Flash";
				//
				//Label4
				//
				this.Label4.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
				this.Label4.Location = new System.Drawing.Point (16, 16);
				this.Label4.Name = "Label4";
				this.Label4.Size = new System.Drawing.Size (184, 32);
				this.Label4.TabIndex = 5;
				this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//Label2
				//
				this.Label2.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
				this.Label2.Location = new System.Drawing.Point (16, 48);
				this.Label2.Name = "Label2";
				this.Label2.Size = new System.Drawing.Size (184, 32);
				this.Label2.TabIndex = 1;
				this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//Label12
				//
				this.Label12.BackColor = System.Drawing.SystemColors.Info;
				this.Label12.Location = new System.Drawing.Point (32, 64);
				this.Label12.Name = "Label12";
				this.Label12.Size = new System.Drawing.Size (144, 20);
				this.Label12.TabIndex = 36;
				this.Label12.Text = "Datei / File";
				this.Label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//TextBox1
				//
				this.TextBox1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				this.TextBox1.Location = new System.Drawing.Point (176, 64);
				this.TextBox1.Name = "TextBox1";
				this.TextBox1.ReadOnly = true;
				this.TextBox1.Size = new System.Drawing.Size (424, 20);
				this.TextBox1.TabIndex = 37;
				this.TextBox1.Text = "";
				//
				//FlashStatus
				//
				this.FlashStatus.Controls.Add (this.Label5);
				this.FlashStatus.Controls.Add (this.Label42);
				this.FlashStatus.Controls.Add (this.Label41);
				this.FlashStatus.Controls.Add (this.Label40);
				this.FlashStatus.Controls.Add (this.Label39);
				this.FlashStatus.Controls.Add (this.Label36);
				this.FlashStatus.Controls.Add (this.Label38);
				this.FlashStatus.Controls.Add (this.Label35);
				this.FlashStatus.Controls.Add (this.TextBox31);
				this.FlashStatus.Controls.Add (this.TextBox32);
				this.FlashStatus.Controls.Add (this.Label37);
				this.FlashStatus.Location = new System.Drawing.Point (16, 528);
				this.FlashStatus.Name = "FlashStatus";
				this.FlashStatus.Size = new System.Drawing.Size (600, 152);
				this.FlashStatus.TabIndex = 38;
				this.FlashStatus.TabStop = false;
				this.FlashStatus.Text = "Flash Status";
				// Hidden until Button3_Click shows it. The finally block of that handler hides it
				// again.
				this.FlashStatus.Visible = false;
				//
				//Label5
				//
				this.Label5.Location = new System.Drawing.Point (8, 16);
				this.Label5.Name = "Label5";
				this.Label5.Size = new System.Drawing.Size (176, 26);
				this.Label5.TabIndex = 42;
				this.Label5.Text = "Hauptcontroller / Main Controller:";
				this.Label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				//
				//Label42
				//
				this.Label42.Location = new System.Drawing.Point (528, 104);
				this.Label42.Name = "Label42";
				this.Label42.Size = new System.Drawing.Size (64, 22);
				this.Label42.TabIndex = 41;
				this.Label42.Text = "Bytes prog.";
				this.Label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				//Label41
				//
				this.Label41.Location = new System.Drawing.Point (528, 45);
				this.Label41.Name = "Label41";
				this.Label41.Size = new System.Drawing.Size (64, 22);
				this.Label41.TabIndex = 40;
				this.Label41.Text = "Bytes prog.";
				this.Label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				//Label40
				//
				this.Label40.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.Label40.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
				this.Label40.Location = new System.Drawing.Point (432, 104);
				this.Label40.Name = "Label40";
				this.Label40.Size = new System.Drawing.Size (88, 22);
				this.Label40.TabIndex = 39;
				this.Label40.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//Label39
				//
				this.Label39.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.Label39.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
				this.Label39.Location = new System.Drawing.Point (432, 45);
				this.Label39.Name = "Label39";
				this.Label39.Size = new System.Drawing.Size (88, 22);
				this.Label39.TabIndex = 38;
				this.Label39.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//Label36
				//
				this.Label36.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.Label36.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
				this.Label36.Location = new System.Drawing.Point (192, 72);
				this.Label36.Name = "Label36";
				this.Label36.Size = new System.Drawing.Size (392, 26);
				this.Label36.TabIndex = 37;
				this.Label36.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//Label38
				//
				this.Label38.Font = new System.Drawing.Font ("Courier New", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
				this.Label38.Location = new System.Drawing.Point (16, 128);
				this.Label38.Name = "Label38";
				this.Label38.Size = new System.Drawing.Size (576, 20);
				this.Label38.TabIndex = 36;
				// Matches the characters drawn by the flash-status display methods. The "#" used
				// for any other entry value is not listed.
				this.Label38.Text = "- = Leer / empty,     X = alt / old,     P = neu / new";
				this.Label38.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//Label35
				//
				this.Label35.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.Label35.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
				this.Label35.Location = new System.Drawing.Point (192, 16);
				this.Label35.Name = "Label35";
				this.Label35.Size = new System.Drawing.Size (392, 26);
				this.Label35.TabIndex = 31;
				this.Label35.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				//
				//TextBox31
				//
				this.TextBox31.Font = new System.Drawing.Font ("Courier New", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
				this.TextBox31.Location = new System.Drawing.Point (16, 45);
				this.TextBox31.Name = "TextBox31";
				this.TextBox31.ReadOnly = true;
				this.TextBox31.Size = new System.Drawing.Size (408, 22);
				this.TextBox31.TabIndex = 30;
				this.TextBox31.Text = "";
				this.TextBox31.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
				//
				//TextBox32
				//
				this.TextBox32.Font = new System.Drawing.Font ("Courier New", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
				this.TextBox32.Location = new System.Drawing.Point (16, 104);
				this.TextBox32.Name = "TextBox32";
				this.TextBox32.ReadOnly = true;
				this.TextBox32.Size = new System.Drawing.Size (408, 22);
				this.TextBox32.TabIndex = 34;
				this.TextBox32.Text = "";
				this.TextBox32.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
				//
				//Label37
				//
				this.Label37.Location = new System.Drawing.Point (8, 72);
				this.Label37.Name = "Label37";
				this.Label37.Size = new System.Drawing.Size (176, 26);
				this.Label37.TabIndex = 33;
				this.Label37.Text = "Ringcontroller / Loop controller:";
				this.Label37.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				//
				//Button4
				//
				this.Button4.Font = new System.Drawing.Font ("Arial", 24f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
				this.Button4.ForeColor = System.Drawing.Color.DarkOrange;
				this.Button4.Location = new System.Drawing.Point (32, 16);
				this.Button4.Name = "Button4";
				this.Button4.Size = new System.Drawing.Size (568, 40);
				this.Button4.TabIndex = 39;
				// Display_Usb_Geraet replaces this text with the device name and restores it when
				// no device kind is recognised.
				this.Button4.Text = "- - - Verbinden / Connect - - -";
				//
				//Form2
				//
				this.AutoScaleBaseSize = new System.Drawing.Size (5, 13);
				this.ClientSize = new System.Drawing.Size (632, 706);
				this.Controls.Add (this.Button4);
				this.Controls.Add (this.FlashStatus);
				this.Controls.Add (this.TextBox1);
				this.Controls.Add (this.Label12);
				this.Controls.Add (this.ErProg);
				this.Controls.Add (this.StatusBar1);
				this.Controls.Add (this.GroupBox2);
				// The cast requires the resource to be an Icon.
				this.Icon = (System.Drawing.Icon)resources.GetObject ("$this.Icon");
				this.Name = "Form2";
				this.Text = "Flash Update";
				this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
				// ResumeLayout(false) does not force a layout pass now. The form lays out when it
				// is shown.
				this.GroupBox2.ResumeLayout (false);
				this.GroupBox1.ResumeLayout (false);
				this.GroupBox4.ResumeLayout (false);
				this.ErProg.ResumeLayout (false);
				this.GroupBox5.ResumeLayout (false);
				this.GroupBox7.ResumeLayout (false);
				this.FlashStatus.ResumeLayout (false);
				this.ResumeLayout (false);
			}

			#endregion

			/// <summary>
			/// Adapts the form to the detected device type and then clears all version fields, so
			/// nothing from an earlier device or file stays on screen. Type 1 shows the
			/// loop-controller parts. Type 2 hides them, and only the main controller is handled.
			/// Any other type re-enables Connect so the user can retry.
			/// </summary>
			private void Display_Usb_Geraet () {
				if ((UsbDevType == 1)) {
					// Button4 is disabled once a device is recognised. The only branch that
					// enables it again runs from its own click, so Connect is not offered again
					// after a device has been found.
					Button4.Text = "Solution F2";
					Button4.Enabled = false;
					// Makes the loop-controller parts visible: version group, option group, flash
					// map, result label, caption, bytes-written counter and its caption.
					GroupBox1.Visible = true;
					GroupBox7.Visible = true;
					TextBox32.Visible = true;
					Label36.Visible = true;
					Label37.Visible = true;
					Label40.Visible = true;
					Label42.Visible = true;
					// The filter restricts the dialog to firmware files whose names start with the
					// prefix belonging to this device type.
					OpenFileDialog1.Filter = "Solution F2(S031*.xmot)|S031*.xmot";
				}
				else if ((UsbDevType == 2)) {
					Button4.Text = "LED - Tableauansteuerung";
					Button4.Enabled = false;
					// For type 2 the same seven controls are hidden. Label41 and all
					// main-controller parts stay visible.
					GroupBox1.Visible = false;
					GroupBox7.Visible = false;
					TextBox32.Visible = false;
					Label36.Visible = false;
					Label37.Visible = false;
					Label40.Visible = false;
					Label42.Visible = false;
					OpenFileDialog1.Filter = "LED-Tableauansteuerung(S155*.xmot)|S155*.xmot";
				}
				else {
					// An unrecognised device only restores the button. Visibility and the dialog
					// filter keep their earlier state, and Button4_Click still opens the dialog
					// afterwards.
					Button4.Text = "- - - Verbinden / Connect - - -";
					Button4.Enabled = true;
				}
				
				// The fields are reset to "" rather than null because the display methods call
				// ToLower on the checksums, which would throw on null.
				SolutionF2.M16C_SwVersion_alt = "";
				SolutionF2.M16C_SwDatum_alt = "";
				SolutionF2.M16C_SwBuild_alt = "";
				SolutionF2.M16C_SwChecksumme_alt = "";
				SolutionF2.M16C_SwVersion_neu = "";
				SolutionF2.M16C_SwDatum_neu = "";
				SolutionF2.M16C_SwBuild_neu = "";
				SolutionF2.M16C_SwChecksumme_neu = "";
				SolutionF2.R8C_SwVersion_alt = "";
				SolutionF2.R8C_SwDatum_alt = "";
				SolutionF2.R8C_SwBuild_alt = "";
				SolutionF2.R8C_SwChecksumme_alt = "";
				SolutionF2.R8C_SwVersion_neu = "";
				SolutionF2.R8C_SwDatum_neu = "";
				SolutionF2.R8C_SwBuild_neu = "";
				SolutionF2.R8C_SwChecksumme_neu = "";
				// The serial string is cleared as well. The serial boxes keep their text until the
				// next status request writes them.
				SolutionF2.M16C_SerNummer = "";
				// With every field now "", all four comparisons in both display methods find equal
				// strings. Both glyphs therefore show the red "=" until a file or status request
				// fills in values.
				Display_M16C_Sw();
				Display_R8C_Sw();
			}

		 /// <summary>
		 /// Shows the panel (alt) and file (neu) values for the main controller and decides whether
		 /// they differ. Checksums are lower-cased first, so a difference only in letter case does
		 /// not count as a new version.
		 /// </summary>
		 private void Display_M16C_Sw () {
		     // Both checksums are written back lower-cased, so the boxes and any later reads see
		     // the lower-case form.
		     SolutionF2.M16C_SwChecksumme_alt = SolutionF2.M16C_SwChecksumme_alt.ToLower();
			 SolutionF2.M16C_SwChecksumme_neu = SolutionF2.M16C_SwChecksumme_neu.ToLower();
			 // Alt values come from Read_M16C_Version on the panel, and neu values from
			 // Parse_M16C_S0Record on the file.
			 TextBox13.Text = SolutionF2.M16C_SwVersion_alt;
			 TextBox14.Text = SolutionF2.M16C_SwDatum_alt;
			 TextBox16.Text = SolutionF2.M16C_SwChecksumme_alt;
			 TextBox20.Text = SolutionF2.M16C_SwVersion_neu;
			 TextBox19.Text = SolutionF2.M16C_SwDatum_neu;
			 TextBox17.Text = SolutionF2.M16C_SwChecksumme_neu;
			 // Cleared first, so only a real difference sets it. Example: alt version "V1.00" and
			 // neu "V1.01" make the first comparison nonzero, the flag becomes true and the glyph
			 // turns green. Button5_Click then preselects from this flag.
			 SolutionF2.M16C_NewVersion = false;
			 // Any difference in version, build, date or checksum marks the file as new. Build is
			 // compared even though it is not displayed. When both sides are empty, the result is
			 // "no new version".
			 if ((Microsoft.VisualBasic.CompilerServices.Operators.CompareString (SolutionF2.M16C_SwVersion_neu, SolutionF2.M16C_SwVersion_alt, false) != 0)) {
			     SolutionF2.M16C_NewVersion = true;
			 }
			 // The false argument selects a binary, case-sensitive comparison, so "v1.00" and
			 // "V1.00" count as different. Only the checksums are lower-cased beforehand.
			 if ((Microsoft.VisualBasic.CompilerServices.Operators.CompareString (SolutionF2.M16C_SwBuild_neu, SolutionF2.M16C_SwBuild_alt, false) != 0)) {
			     SolutionF2.M16C_NewVersion = true;
			 }
			 if ((Microsoft.VisualBasic.CompilerServices.Operators.CompareString (SolutionF2.M16C_SwDatum_neu, SolutionF2.M16C_SwDatum_alt, false) != 0)) {
			     SolutionF2.M16C_NewVersion = true;
			 }
			 if ((Microsoft.VisualBasic.CompilerServices.Operators.CompareString (SolutionF2.M16C_SwChecksumme_neu, SolutionF2.M16C_SwChecksumme_alt, false) != 0)) {
			     SolutionF2.M16C_NewVersion = true;
			 }
			 // The glyph is drawn in the Symbol font set on Label21. Green means the file differs
			 // from the panel; red "=" means they match.
			 if (SolutionF2.M16C_NewVersion) {
			     Label21.ForeColor = System.Drawing.Color.FromArgb (51, 204, 51);
			     Label21.Text = "®";
			  }
			 else {
			     Label21.ForeColor = System.Drawing.Color.FromArgb (255, 0, 0);
			     Label21.Text = "=";
			 }
			}

		 /// <summary>
		 /// Loop-controller counterpart of Display_M16C_Sw, with the same comparison rules, drawn
		 /// on Label30.
		 /// </summary>
		 private void Display_R8C_Sw () {
		     // Written back lower-cased, so the repeated R8C comparison in Button5_Click also sees
		     // lower-case checksums.
		     SolutionF2.R8C_SwChecksumme_alt = SolutionF2.R8C_SwChecksumme_alt.ToLower();
			 SolutionF2.R8C_SwChecksumme_neu = SolutionF2.R8C_SwChecksumme_neu.ToLower();
			 // Alt values come from Read_R8C_Version, and neu values from Parse_R8C_S0Record.
			 TextBox28.Text = SolutionF2.R8C_SwVersion_alt;
			 TextBox27.Text = SolutionF2.R8C_SwDatum_alt;
			 TextBox25.Text = SolutionF2.R8C_SwChecksumme_alt;
			 TextBox24.Text = SolutionF2.R8C_SwVersion_neu;
			 TextBox23.Text = SolutionF2.R8C_SwDatum_neu;
			 TextBox21.Text = SolutionF2.R8C_SwChecksumme_neu;
			 // Reset before comparing, as in the M16C version.
			 SolutionF2.R8C_NewVersion = false;
			 if ((Microsoft.VisualBasic.CompilerServices.Operators.CompareString (SolutionF2.R8C_SwVersion_neu, SolutionF2.R8C_SwVersion_alt, false) != 0)) {
			     SolutionF2.R8C_NewVersion = true;
			 }
			 if ((Microsoft.VisualBasic.CompilerServices.Operators.CompareString (SolutionF2.R8C_SwBuild_neu, SolutionF2.R8C_SwBuild_alt, false) != 0)) {
			     SolutionF2.R8C_NewVersion = true;
			 }
			 if ((Microsoft.VisualBasic.CompilerServices.Operators.CompareString (SolutionF2.R8C_SwDatum_neu, SolutionF2.R8C_SwDatum_alt, false) != 0)) {
			     SolutionF2.R8C_NewVersion = true;
			 }
			 if ((Microsoft.VisualBasic.CompilerServices.Operators.CompareString (SolutionF2.R8C_SwChecksumme_neu, SolutionF2.R8C_SwChecksumme_alt, false) != 0)) {
			     SolutionF2.R8C_NewVersion = true;
			 }
			 if (SolutionF2.R8C_NewVersion) {
			     Label30.ForeColor = System.Drawing.Color.FromArgb (51, 204, 51);
			     Label30.Text = "®";
			} else {
			     Label30.ForeColor = System.Drawing.Color.FromArgb (255, 0, 0);
			     Label30.Text = "=";
			}
			}

		 /// <summary>
		 /// Renders one character per flash entry: "-" empty (0), "X" old (1), "P" new (2), "#" any
		 /// other value. Flash counts as blank only if every entry is 0. With zero entries it stays
		 /// blank.
		 /// </summary>
		 private void Display_M16C_FlashStatus () {
		     int i;
			 string s="";
			 // Starts true, and any nonzero entry clears it. Button5_Click uses it to preselect
			 // erase, and Button3_Click uses it to judge whether an erase worked.
			 SolutionF2.M16C_FlashBlank = true;
			 // Reads exactly M16C_FlashStatus_Inhalt entries, so that count must not exceed the
			 // length of the status array.
			 for (i = 0; i <= (SolutionF2.M16C_FlashStatus_Inhalt - 1); i++) {
			     // Example: entries 0, 1, 2, 5 give "-XP#" and clear M16C_FlashBlank. Entries 0,
			     // 0, 0 give "---" and leave it true.
			     switch (SolutionF2.M16C_FlashStatus[i]) {
			         case 0:
			             s += "-";
			             break;
			         case 1:
			             s += "X";
			             SolutionF2.M16C_FlashBlank = false;
			             break;
			         case 2:
			             s += "P";
			             SolutionF2.M16C_FlashBlank = false;
			             break;
			         default:
			             s += "#";
			             SolutionF2.M16C_FlashBlank = false;
			             break;
			     }
			 }
			 TextBox31.Text = s;
			 // The written-byte count is formatted with Convert.ToString and shown next to the
			 // map.
			 Label39.Text = System.Convert.ToString (SolutionF2.M16C_FlashWritten);
			}

		 /// <summary>
		 /// Same rendering and blank rule as Display_M16C_FlashStatus, for the loop controller.
		 /// </summary>
		 private void Display_R8C_Flashstatus () {
		     int i;
			 string s="";
			 // Same blank rule: true at the start, and cleared by any nonzero entry.
			 SolutionF2.R8C_FlashBlank = true;
			 for (i = 0; i <= (SolutionF2.R8C_FlashStatus_Inhalt - 1); i++) {
			     switch (SolutionF2.R8C_FlashStatus[i]) {
			         case 0:
			             s += "-";
			             break;
			         case 1:
			             s += "X";
			             SolutionF2.R8C_FlashBlank = false;
			             break;
			         case 2:
			             s += "P";
			             SolutionF2.R8C_FlashBlank = false;
			             break;
			         default:
			             s += "#";
			             SolutionF2.R8C_FlashBlank = false;
			             break;
			     }
			 }
			 // The map goes into TextBox32, which is hidden for device type 2.
			 TextBox32.Text = s;
			 Label40.Text = System.Convert.ToString (SolutionF2.R8C_FlashWritten);
			}

		 /// <summary>
		 /// Turns one hex record line into bytes. The first two characters are skipped, and each
		 /// following pair of hex digits becomes one byte, starting at ba[0]. For example
		 /// "S0030000FC" gives ba = {0x03, 0x00, 0x00, 0xFC}. The bi argument is always restarted
		 /// at 0, so whatever the caller passes has no effect.
		 /// </summary>
		 private bool SRec2Byte (ref byte[] ba, int bi, string sr) {
		     // A null line throws at the length test below, before anything is written to ba.
		     int si;
			 // An empty line or one with an odd number of characters is rejected with false, and
			 // ba is left untouched. Callers then keep their previous "new" values.
			 if ((sr.Length > 0) && (sr.Length % 2 == 0)) {
				 bi = 0;
				 // Example: "S1A0FF" has length 6, so si takes 2 and 4 and reads "A0" and "FF"
				 // into ba[0] and ba[1]. The loop stops when si reaches 6.
				 for (si = 2; si < sr.Length; si += 2) {
			         // The "&H" prefix makes the VisualBasic conversion read the pair as
			         // hexadecimal rather than decimal.
			         string temp = "&H" + sr.Substring (si, 2);
			         // A pair that is not valid hex makes ToByte throw. A line longer than two
			         // characters plus two per array entry writes past ba and throws too. Neither
			         // is caught here, so both reach the caller's handler.
			         ba[bi] = Microsoft.VisualBasic.CompilerServices.Conversions.ToByte (temp);
			         bi++;
			     }
			 }
			 else {
			     return false;
			 }
			 // True means every pair was converted. Entries after the converted ones keep their
			 // earlier content, which in both callers is a freshly allocated, zeroed array.
			 return true;
			}

		 /// <summary>
		 /// Fills the M16C "new" fields from the header record that follows the [M16C] line. The
		 /// byte offsets here must match the layout the firmware file uses.
		 /// </summary>
		 private void Parse_M16C_S0Record (string sr) {
		     int i;
			 // Holds 41 bytes, so the record can carry at most 82 hex digits after its two type
			 // characters.
			 byte[] ctarget = new byte[41];
			 // When SRec2Byte returns false, nothing changes. Exceptions from it pass through to
			 // OpenFileDialog1_FileOk, whose catch clears the file choice.
			 if (SRec2Byte (ref ctarget, 0, sr)) {
				 string SwVersion = "";
				 // Version text is ten characters, bytes 4 through 13, each taken as one
				 // character.
				 for (i = 4; i <= 13; i++) {
			         // Convert.ToChar maps each byte to the character with the same code, so 0x41
			         // becomes "A". Zero bytes become NUL characters, which stay in the string and
			         // take part in the comparisons.
			         SwVersion += System.Convert.ToChar (ctarget[i]);
			     }
			     SolutionF2.M16C_SwVersion_neu = SwVersion;
			     SwVersion = "";
			     // Date text is ten characters, bytes 18 through 27.
			     for (i = 18; i <= 27; i++) {
			         SwVersion += System.Convert.ToChar (ctarget[i]);
			     }
			     SolutionF2.M16C_SwDatum_neu = SwVersion;
			     // Build is a big-endian 16-bit value. For example bytes 0x01, 0x2C give 256 + 44
			     // = 300, stored as the string "300".
			     i = ctarget[30] * 256;
			     i = i + ctarget[31];
			     // The build is stored as a decimal string and compared as text with the panel's
			     // build value.
			     SolutionF2.M16C_SwBuild_neu = System.Convert.ToString (i);
			     SwVersion = "";
			     // Checksum is four bytes joined as hex. Conversion.Hex adds no leading zero, so
			     // 0x12, 0x0A, 0x00, 0xFF give "12A0FF". The panel's value must be formatted the
			     // same way, or the comparison always reports a difference.
			     for (i = 32; i <= 35; i++) {
			         SwVersion += Microsoft.VisualBasic.Conversion.Hex (ctarget[i]);
			     }
			     SolutionF2.M16C_SwChecksumme_neu = SwVersion;
			 }
			}

		 /// <summary>
		 /// Same layout as the M16C header, except the version text is eleven characters (bytes 4
		 /// through 14).
		 /// </summary>
		 private void Parse_R8C_S0Record (string sr) {
		     int i;
			 byte[] ctarget = new byte[41];
			 // Same failure handling as Parse_M16C_S0Record.
			 if (SRec2Byte (ref ctarget, 0, sr)) {
				 string SwVersion = "";
				 for (i = 4; i <= 14; i++) {
			         SwVersion += System.Convert.ToChar (ctarget[i]);
			     }
			     SolutionF2.R8C_SwVersion_neu = SwVersion;
			     SwVersion = "";
			     for (i = 18; i <= 27; i++) {
			         SwVersion += System.Convert.ToChar (ctarget[i]);
			     }
			     SolutionF2.R8C_SwDatum_neu = SwVersion;
			     i = ctarget[30] * 256;
			     i = i + ctarget[31];
			     // Same big-endian build calculation as for the M16C header.
			     SolutionF2.R8C_SwBuild_neu = System.Convert.ToString (i);
			     SwVersion = "";
			     for (i = 32; i <= 35; i++) {
			         SwVersion += Microsoft.VisualBasic.Conversion.Hex (ctarget[i]);
			     }
			     SolutionF2.R8C_SwChecksumme_neu = SwVersion;
			 }
			}

		 /// <summary>
		 /// Sends the M16C section line by line. It must be called right after Search_M16C_Start,
		 /// so the first line read is the section's first record. It reads through r_xmot, not rd,
		 /// so callers pass that same reader.
		 /// </summary>
		 private void Download_M16C (ref System.IO.StreamReader rd) {
		     int i;
			 string block;
			 // Reset first, so a run that stops early reports failure.
			 M16C_UpdateErfolg = false;
			 // The S0 header line that FileOk parsed is the first line after "[M16C]", so it is
			 // also the first record passed to Write_M16C_SRec here.
			 block = r_xmot.ReadLine ();
			 // The Cancel button clears this flag. It is checked before every line, so a cancel
			 // stops the download between records.
			 SolutionF2.StartFlashUpdate = true;
			 // StartFlashUpdate is set just before this loop, so a cancel confirmed earlier, for
			 // example during the erase, is overwritten and has no effect. An empty line ends the
			 // loop like end of file, without setting success.
			 while (!string.IsNullOrEmpty (block) && SolutionF2.StartFlashUpdate) {
			     // Lets the Cancel click be processed while this loop runs on the UI thread.
			     System.Windows.Forms.Application.DoEvents ();
			     // The next "[" section header ends the M16C data and is the only way to report
			     // success. Reaching end of file without one leaves M16C_UpdateErfolg false.
			     if (block.StartsWith ("[")) {
			         // A null block ends the loop at the next check. The section line itself is
			         // not sent.
			         block = null;
			         M16C_UpdateErfolg = true;
			     }
			     else {
				     // Return 1 means accepted, go on. Return 2 means accepted and the flash map
				     // changed, so redraw it. Any other value aborts with failure.
				     i = SolutionF2.Write_M16C_SRec (block);
				     switch (i) {
					     case 1:
				             block = r_xmot.ReadLine ();
				             break;
				         case 2:
				             // Redraws the map from SolutionF2's current state. Refresh repaints
				             // at once, so progress shows while this loop holds the UI thread.
				             Display_M16C_FlashStatus ();
				             Refresh ();
				             block = r_xmot.ReadLine ();
				             break;
				         default:
				             // Any other return value, including 0, ends the loop with failure,
				             // and no further records are sent.
				             block = null;
				             M16C_UpdateErfolg = false;
				             break;
				     }
			     }
			 }
			}

		 /// <summary>
		 /// Loop-controller download. It ends the same way as the M16C download but has no DoEvents
		 /// and no cancel check, so it runs to completion once started. It also reads through
		 /// r_xmot rather than rd.
		 /// </summary>
		 private void Download_R8C (ref System.IO.StreamReader rd) {
		     int i;
			 string block;
			 // Reset first, as in the M16C download.
			 R8C_UpdateErfolg = false;
			 block = r_xmot.ReadLine ();
			 // Without DoEvents the window processes no input during this loop. It only repaints
			 // through the Refresh after a flash-map change.
			 while (!string.IsNullOrEmpty (block)) {
				 if (block.StartsWith ("[")) {
			         block = null;
			         R8C_UpdateErfolg = true;
			     }
			     else {
				     // Return codes are handled exactly as in Download_M16C.
				     i = SolutionF2.Write_R8C_SRec (block);
				     switch (i) {
					     case 1:
				             block = r_xmot.ReadLine ();
				             break;
				         case 2:
				             Display_R8C_Flashstatus ();
				             Refresh ();
				             block = r_xmot.ReadLine ();
				             break;
				         default:
				             block = null;
				             R8C_UpdateErfolg = false;
				             break;
				     }
			     }
			 }
			}

		 /// <summary>
		 /// Rewinds to the file start so the [M16C] section is found wherever it sits. On true, the
		 /// reader is positioned on the line after the header. On false, the reader is at end of
		 /// file.
		 /// </summary>
		 private bool Search_M16C_Start (ref System.IO.StreamReader rd) {
		     string block;
			 // Seek moves the file position, and DiscardBufferedData drops the text the reader had
			 // already buffered. Without the second step, ReadLine would keep returning lines from
			 // the old position.
			 rd.BaseStream.Seek (0, System.IO.SeekOrigin.Begin);
			 rd.DiscardBufferedData ();
			 // The loop also stops at the first blank line, so a blank line before the header ends
			 // the search with false.
			 do {
			     block = r_xmot.ReadLine ();
			     if (!string.IsNullOrEmpty (block)) {
			         if (block.StartsWith ("[M16C]")) {
			             return true;
			         }
			     }
			 } while (!string.IsNullOrEmpty (block));
			 return false;
			}

		 /// <summary>
		 /// Same as Search_M16C_Start for the [R8C] header. Because of the rewind, the two searches
		 /// can run in either order.
		 /// </summary>
		 private bool Search_R8C_Start (ref System.IO.StreamReader rd) {
		     string block;
			 // Same rewind and buffer discard as Search_M16C_Start.
			 rd.BaseStream.Seek (0, System.IO.SeekOrigin.Begin);
			 rd.DiscardBufferedData ();
			 do {
			     block = r_xmot.ReadLine ();
			     if (!string.IsNullOrEmpty (block)) {
			         if (block.StartsWith ("[R8C]")) {
			             return true;
			         }
			     }
			 } while (!string.IsNullOrEmpty (block));
			 return false;
			}

			/// <summary>
			/// Connects to the adapter immediately at startup, which also opens the file dialog.
			/// </summary>
			private void Form2_Load (object sender, System.EventArgs e) {
			 // Load fires before the form is first shown, so the connect step and its file dialog
			 // run before the main window appears.
			 Button4.PerformClick ();
			}

			/// <summary>
			/// Detects the attached device and then asks for a firmware file. The finally block
			/// closes the connection on every path, including the early returns. The ID check below
			/// still runs with whatever DeviceId holds after an error.
			/// </summary>
			private void Button4_Click (object sender, System.EventArgs e) {
				byte DevType = 0;
				// Clears the message left by an earlier connect attempt.
				StatusBar1.Text = "";
				// USB anschließen / open USB
				try	{
					string Description = "\0";
					// A non-zero status is treated as "no device", and UsbDevType is reset, so the
					// form keeps its Connect state.
					USB_FTD2XX.FT_Status = USB_FTD2XX.FT_GetNumberOfDevices (ref DeviceCount, ref Description, int.MinValue);
					if ((USB_FTD2XX.FT_Status != 0)) {
				        StatusBar1.Text = "Keine Gerät angeschlossen / No Device found";
				        UsbDevType = 0;
				        return;
				    }
				    // Only the first adapter (index 0) is opened, even if several are attached.
				    USB_FTD2XX.FT_Status = USB_FTD2XX.FT_OpenByIndex (0, ref USB_FTD2XX.FT_Handle);
				    if ((USB_FTD2XX.FT_Status != 0)) {
				        StatusBar1.Text = "Fehler beim öffnen der Verbindung / fault on opening connection";
				        // Each early return still runs the finally block but skips everything
				        // after it: the ID check, Display_Usb_Geraet and the file dialog. The form
				        // keeps its previous layout.
				        return;
				    }
				    // Fills DeviceType, DeviceId, DeviceSerNb, DeviceDescriptor and DevType from
				    // the open handle. Only DeviceId is used below.
				    USB_FTD2XX.FT_Status = USB_FTD2XX.FT_GetDeviceInfo (USB_FTD2XX.FT_Handle, ref DeviceType, ref DeviceId, ref DeviceSerNb, ref DeviceDescriptor, ref DevType);
				    if ((USB_FTD2XX.FT_Status != 0)) {
				        StatusBar1.Text = "Fehler beim lesen des Gerätetyps / Error reading device type";
				        return;
				    }
				}
				catch( Exception exc ) {
				    // An exception shows a message and then falls through the finally block to the
				    // ID check, unlike the status-code failures above, which return.
				    System.Windows.Forms.MessageBox.Show (exc.Message, "Fehler / Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
				}
			    finally {
				    try	{
						// close_F2_comm runs even when opening failed or never happened. Its own
						// exceptions are shown in a second message box and not rethrown.
						USB_FTD2XX.close_F2_comm();
					}
					catch(Exception exc ) {
				        System.Windows.Forms.MessageBox.Show (exc.Message, "Fehler / Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
				    }
				}

				// Only these two IDs are accepted. Any other ID leaves the device unrecognised
				// (type 0).
				if ((DeviceId == 0x0403B470)) {
				    UsbDevType = 1;
				}
				else if ((DeviceId == 0x0403B472)) {
				    UsbDevType = 2;
				}
				else {
				    UsbDevType = 0;
				}

				// Runs before the dialog, so the dialog's filter matches the detected device kind.
				Display_Usb_Geraet ();

				// The same dialog setup is used in TextBox1_Click. Keep the two in step.
				OpenFileDialog1.InitialDirectory = System.Windows.Forms.Application.StartupPath;
				OpenFileDialog1.RestoreDirectory = true;
				OpenFileDialog1.Multiselect = false;
				OpenFileDialog1.DefaultExt = "xmot";
				OpenFileDialog1.Title = "Firmware-Datei öffnen / Open firmware file";
				// Prefills the name box with the last chosen file, so a later dialog offers it
				// again.
				OpenFileDialog1.FileName = FwFile;
				// ShowDialog blocks. On OK, FileOk runs inside this call, so header parsing and
				// the status request finish before ShowDialog returns.
				OpenFileDialog1.ShowDialog ();
			}

			/// <summary>
			/// Clicking the file box reopens the firmware file dialog.
			/// </summary>
			private void TextBox1_Click (object sender, System.EventArgs e) {
			 // TextBox1 is read-only but still raises Click. It is disabled during a flash run, so
			 // the dialog cannot be reopened then.
			 OpenFileDialog1.InitialDirectory = System.Windows.Forms.Application.StartupPath;
			 OpenFileDialog1.RestoreDirectory = true;
			 OpenFileDialog1.Multiselect = false;
			 OpenFileDialog1.DefaultExt = "xmot";
			 OpenFileDialog1.Title = "Firmware-Datei öffnen / Open firmware file";
			 OpenFileDialog1.FileName = FwFile;
			 OpenFileDialog1.ShowDialog ();
			}

			/// <summary>
			/// Reads the M16C and R8C headers from the chosen file and enables the flash buttons.
			/// The reader is closed in finally, so the file is not held open. Button3_Click reopens
			/// it.
			/// </summary>
			private void OpenFileDialog1_FileOk (object sender, System.ComponentModel.CancelEventArgs e) {
			    try	{
				    // The path is stored and shown before the file is opened, which is why the
				    // catch below has to clear both.
				    FwFile = OpenFileDialog1.FileName;
				    TextBox1.Text = FwFile;
				    // FileMode.Open throws if the file does not exist, and that lands in the
				    // catch. FileAccess.Read opens the file read-only.
				    fs_xmot = new System.IO.FileStream (FwFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				    r_xmot = new System.IO.StreamReader (fs_xmot);
				    r_xmot.BaseStream.Seek (0, System.IO.SeekOrigin.Begin);
				    string block;
				    if (Search_M16C_Start (ref r_xmot)) {
				        // The header record is the first line after the section marker. A missing
				        // section leaves that controller's "new" fields unchanged.
				        block = r_xmot.ReadLine ();
				        // If "[M16C]" is the last line, ReadLine returns null and the parse
				        // throws. That also lands in the catch and clears the file choice.
				        Parse_M16C_S0Record (block);
				    }
				    if (Search_R8C_Start (ref r_xmot)) {
				        block = r_xmot.ReadLine ();
				        Parse_R8C_S0Record (block);
				    }
				    // Both buttons are enabled once the headers are read, even if neither section
				    // was found. The status request that follows can disable Erase + Program again
				    // through ChangedControl.
				    Button3.Enabled = true;
				    Button2.Enabled = true;
				    // Compares the new file values with the panel values still held from the last
				    // status request, until that request runs again.
				    Display_M16C_Sw ();
				    Display_R8C_Sw ();
				}
				catch( Exception exc ) {
				    System.Windows.Forms.MessageBox.Show (exc.Message, "Fehler / Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
				    // On any error, the file choice is cleared and the flash buttons are disabled,
				    // so no stale file can be programmed.
				    Button3.Enabled = false;
				    Button2.Enabled = false;
				    FwFile = "";
				    TextBox1.Text = "";
				}
			    finally {
				    try	{
				        // Closing the reader also closes fs_xmot beneath it. Button3_Click opens
				        // the file again.
				        r_xmot.Close();
				    }
					catch( Exception exc ) {
				        System.Windows.Forms.MessageBox.Show (exc.Message, "Fehler / Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
				    }
				}
			    // Runs a status request right after a file is chosen, so the old/new comparison
			    // reflects this file.
			    Button5.PerformClick ();
			}

			/// <summary>
			/// Reads versions, serial number and flash maps from the panel, then preselects erase
			/// and program for each controller. Erase is only preselected when the version differs
			/// and the flash is not blank. Program is preselected whenever the version differs.
			/// </summary>
			private void Button5_Click (object sender, System.EventArgs e) {
			    int StatusFlag;
			 try {
			     // Opens the connection for this request only. The finally block closes it, so
			     // each request stands alone.
			     USB_FTD2XX.init_F2_comm ();
			     // The version is read and displayed first because Display_M16C_Sw sets
			     // M16C_NewVersion, and the preselection below depends on it.
			     SolutionF2.Read_M16C_Version ();
			     Display_M16C_Sw ();
			     StatusFlag = SolutionF2.Read_M16C_SerNum ();
			     if ((StatusFlag == 1)) {
			         // Assumes the serial string has at least nine characters: two four-character
			         // parts with one separator between them.
			         TextBox8.Text = SolutionF2.M16C_SerNummer.Substring (0, 4);
			         // Example: "1234-5678" puts "1234" in TextBox8 and "5678" in TextBox9. The
			         // character at index 4 is skipped.
			         TextBox9.Text = SolutionF2.M16C_SerNummer.Substring (5, 4);
			         TextBox8.Enabled = false;
			         TextBox9.Enabled = false;
			     }
			     else if ((StatusFlag == 2)) {
			         // Status 2 shows a placeholder and enables the boxes. Any other status leaves
			         // the boxes as they were.
			         TextBox8.Text = "0xFFFFFFFF";
			         TextBox9.Text = "0xFFFFFFFF";
			         TextBox8.Enabled = true;
			         TextBox9.Enabled = true;
			     }

			     // The flash map is read before the requests are derived, so M16C_FlashBlank, set
			     // by Display_M16C_FlashStatus, is current.
			     SolutionF2.Read_M16C_FlashStatus ();
			     Display_M16C_FlashStatus ();
			     // Examples: a new version on occupied flash turns erase and program on. A new
			     // version on blank flash turns on program only. An equal version turns both off,
			     // whatever the flash holds.
			     if ((SolutionF2.M16C_NewVersion)) {
			         SolutionF2.M16C_RqErase = !SolutionF2.M16C_FlashBlank;
			         SolutionF2.M16C_RqProg = true;
			     }
			     else {
			         SolutionF2.M16C_RqErase = false;
			         SolutionF2.M16C_RqProg = false;
			     }
			     if (SolutionF2.M16C_NewVersion) {
			         Label1.ForeColor = System.Drawing.Color.FromArgb (51, 204, 51);
			         Label1.Text = "Neue Version verfügbar\r\nNew version available";
			     }
			     else {
			         Label1.ForeColor = System.Drawing.Color.FromArgb (255, 0, 0);
			         Label1.Text = "Version ist aktuell\r\nVersion is actual";
			     }

			     if (SolutionF2.M16C_FlashBlank) {
			         Label3.ForeColor = System.Drawing.Color.FromArgb (51, 204, 51);
			         Label3.Text = "Flash ist LEER\r\nFlash is empty";
			     }
			     else {
			         Label3.ForeColor = System.Drawing.Color.FromArgb (255, 0, 0);
			         Label3.Text = "Flash ist BELEGT\r\nFlash is not empty";
			     }
			     // Setting Checked fires the CheckedChanged handlers, which copy the values back
			     // and update the Erase + Program button.
			     CheckBox1.Checked = SolutionF2.M16C_RqErase;
			     // CheckedChanged fires only when the value actually changes, so a box that
			     // already holds the value runs no handler and does not call ChangedControl.
			     // CheckBox1 is set first, and CheckBox2's handler may set it again when the flash
			     // is not blank.
			     CheckBox2.Checked = SolutionF2.M16C_RqProg;
			     // Only device type 1 has a loop controller, so the R8C steps are skipped for type
			     // 2.
			     if ((UsbDevType == 1)) {
			         // The R8C reads use the same connection opened above, after the M16C steps.
			         SolutionF2.Read_R8C_Version ();
			         Display_R8C_Sw ();
			         SolutionF2.Read_R8C_FlashStatus ();
			         Display_R8C_Flashstatus ();
			         // Repeats the R8C comparison from Display_R8C_Sw here so the request flags
			         // are set from it.
			         SolutionF2.R8C_NewVersion = false;
			         if ((Microsoft.VisualBasic.CompilerServices.Operators.CompareString (SolutionF2.R8C_SwVersion_neu, SolutionF2.R8C_SwVersion_alt, false) != 0)) {
			             SolutionF2.R8C_NewVersion = true;
			         }
			         if ((Microsoft.VisualBasic.CompilerServices.Operators.CompareString (SolutionF2.R8C_SwBuild_neu, SolutionF2.R8C_SwBuild_alt, false) != 0)) {
			             SolutionF2.R8C_NewVersion = true;
			         }
			         if ((Microsoft.VisualBasic.CompilerServices.Operators.CompareString (SolutionF2.R8C_SwDatum_neu, SolutionF2.R8C_SwDatum_alt, false) != 0)) {
			             SolutionF2.R8C_NewVersion = true;
			         }
			         if ((Microsoft.VisualBasic.CompilerServices.Operators.CompareString (SolutionF2.R8C_SwChecksumme_neu, SolutionF2.R8C_SwChecksumme_alt, false) != 0)) {
			             SolutionF2.R8C_NewVersion = true;
			         }
			         if ((SolutionF2.R8C_NewVersion)) {
			             SolutionF2.R8C_RqErase = !SolutionF2.R8C_FlashBlank;
			             SolutionF2.R8C_RqProg = true;
			         }
			         else {
			             SolutionF2.R8C_RqErase = false;
			             SolutionF2.R8C_RqProg = false;
			         }
			         if (SolutionF2.R8C_NewVersion) {
			             Label2.ForeColor = System.Drawing.Color.FromArgb (51, 204, 51);
			             Label2.Text = "Neue Version verfügbar\r\nNew version available";
			         }
			         else {
			             Label2.ForeColor = System.Drawing.Color.FromArgb (255, 0, 0);
			             Label2.Text = "Version ist Aktuell\r\nVersion is actual";
			         }

			         if (SolutionF2.R8C_FlashBlank) {
			             Label4.ForeColor = System.Drawing.Color.FromArgb (51, 204, 51);
			             Label4.Text = "Flash ist LEER\r\nFlash is empty";
			         }
			         else {
			             Label4.ForeColor = System.Drawing.Color.FromArgb (255, 0, 0);
			             Label4.Text = "Flash ist BELEGT\r\nFlash is not empty";
			         }
			         // Set in the same order as the M16C boxes: erase first, then program.
			         CheckBox4.Checked = SolutionF2.R8C_RqErase;
			         CheckBox3.Checked = SolutionF2.R8C_RqProg;
			         // Cleared only on this path, so a device of type 2 leaves StartFlashUpdate as
			         // it was.
			         SolutionF2.StartFlashUpdate = false;
			     }
			 }
			 catch( Exception exc ) {
			     // An exception skips the remaining steps. Boxes and labels keep whatever was set
			     // before it.
			     System.Windows.Forms.MessageBox.Show (exc.Message, "Fehler / Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
			 }
			    finally {
				    try	{
						USB_FTD2XX.close_F2_comm();
					}
					catch( Exception exc ) {
				        System.Windows.Forms.MessageBox.Show (exc.Message, "Fehler / Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
				    }
				}
				// Repaints once more after the connection has been closed.
				Refresh ();
			}

			/// <summary>
			/// Programming over non-blank flash forces erase on. Setting CheckBox1 runs its handler
			/// too, so the flag and the box stay in step.
			/// </summary>
			private void CheckBox2_CheckedChanged (object sender, System.EventArgs e) {
			 // The box is copied into the flag first, so the test below uses the new state.
			 SolutionF2.M16C_RqProg = CheckBox2.Checked;
			 // Example: on occupied flash, ticking Program sets M16C_RqErase and ticks Erase. On
			 // blank flash, Erase is left alone. Unticking Program never changes Erase.
			 if ((SolutionF2.M16C_RqProg & !SolutionF2.M16C_FlashBlank)) {
			     SolutionF2.M16C_RqErase = true;
			     // If the box actually changes, this assignment runs CheckBox1_CheckedChanged,
			     // which calls ChangedControl before this handler's own call.
			     CheckBox1.Checked = SolutionF2.M16C_RqErase;
			 }
			 ChangedControl ();
			}

			/// <summary>
			/// Erase can be switched off by hand, even when program is on.
			/// </summary>
			private void CheckBox1_CheckedChanged (object sender, System.EventArgs e) {
			 // Copying the box back is how the erase flag follows a manual change.
			 SolutionF2.M16C_RqErase = CheckBox1.Checked;
			 ChangedControl ();
			}

			/// <summary>
			/// R8C program box, with the same rule as CheckBox2_CheckedChanged: it forces the R8C
			/// erase box on when the R8C flash is not blank.
			/// </summary>
			private void CheckBox3_CheckedChanged (object sender, System.EventArgs e) {
			 SolutionF2.R8C_RqProg = CheckBox3.Checked;
			 if ((SolutionF2.R8C_RqProg & !SolutionF2.R8C_FlashBlank)) {
			     SolutionF2.R8C_RqErase = true;
			     CheckBox4.Checked = SolutionF2.R8C_RqErase;
			 }
			 ChangedControl ();
			}

			/// <summary>
			/// R8C erase box. Like CheckBox1, it can be turned off by hand.
			/// </summary>
			private void CheckBox4_CheckedChanged (object sender, System.EventArgs e) {
			 SolutionF2.R8C_RqErase = CheckBox4.Checked;
			 ChangedControl ();
			}

			/// <summary>
			/// The Erase + Program button is enabled only while at least one erase or program
			/// request is set, for either controller.
			/// </summary>
			private void ChangedControl () {
			 // Example: with only R8C_RqErase set, the button is enabled. With all four flags
			 // false, it is disabled. The R8C flags count here even for device type 2, although
			 // Button3_Click skips the R8C steps for that type.
			 if ((SolutionF2.M16C_RqErase | SolutionF2.M16C_RqProg | SolutionF2.R8C_RqErase | SolutionF2.R8C_RqProg)) {
			     Button3.Enabled = true;
			 }
			 else {
			     Button3.Enabled = false;
			 }
			 // Focus moves to Erase + Program after each change. A disabled button cannot take
			 // focus, so the call has no effect then.
			 Button3.Focus ();
			}

			/// <summary>
			/// Locks the controls, then runs erase before program for the M16C and then the R8C.
			/// Erase must come first because programming is preselected only on top of a blank or
			/// erased flash.
			/// </summary>
			private void Button3_Click (object sender, System.EventArgs e) {
			 //Flash-Update 
			 SuspendLayout ();
			 // Shows the flash maps and result labels for the length of the run.
			 FlashStatus.Visible = true;
			 // Exit, Erase + Program, status request, the file box and all four option boxes are
			 // locked. Cancel stays enabled, so it can be clicked while Download_M16C calls
			 // DoEvents.
			 Button1.Enabled = false;
			 Button3.Enabled = false;
			 Button5.Enabled = false;
			 TextBox1.Enabled = false;
			 CheckBox1.Enabled = false;
			 CheckBox2.Enabled = false;
			 CheckBox3.Enabled = false;
			 CheckBox4.Enabled = false;
			 ResumeLayout ();
			try	{
			     // The file is reopened because FileOk closed it. If FwFile no longer names a
			     // readable file, the catch runs and nothing is erased or programmed.
			     fs_xmot = new System.IO.FileStream (FwFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			     r_xmot = new System.IO.StreamReader (fs_xmot);
			     r_xmot.BaseStream.Seek (0, System.IO.SeekOrigin.Begin);
			     // One connection serves the whole erase and program sequence and is closed in
			     // finally.
			     USB_FTD2XX.init_F2_comm ();
			     // Success is judged from the flash map read back after the erase, not only from
			     // the return value of Erase_M16C.
			     if (SolutionF2.M16C_RqErase) {
			         StatusBar1.Text = "Löschen Hauptcontroller / Erase main controller [M16C]";
			         // When Erase_M16C returns false, the error is shown without redrawing the
			         // map.
			         if (SolutionF2.Erase_M16C ()) {
			             // The redraw recomputes M16C_FlashBlank from the map as it now stands,
			             // and that value picks the message.
			             Display_M16C_FlashStatus ();
			             if (SolutionF2.M16C_FlashBlank) {
			                 Label35.ForeColor = System.Drawing.Color.FromArgb (51, 204, 51);
			                 Label35.Text = "Löschen erfolgreich / Erase successful";
			             }
			             else {
			                 Label35.ForeColor = System.Drawing.Color.FromArgb (255, 0, 0);
			                 Label35.Text = "Löschen fehlgeschlagen / Erase error";
			             }
			         }
			         else {
			             Label35.ForeColor = System.Drawing.Color.FromArgb (255, 0, 0);
			             Label35.Text = "Löschen fehlgeschlagen / Erase error";
			         }
			         Refresh ();
			     }
			     // Programming is skipped silently if the file has no [M16C] section.
			     if ((SolutionF2.M16C_RqProg && Search_M16C_Start (ref r_xmot))) {
			         StatusBar1.Text = "Programmierung Hauptcontroller / Programming main controller [M16C]";
			         Label35.ForeColor = System.Drawing.Color.Orange;
			         Label35.Text = "Update läuft / Update is running";
			         // Reads from r_xmot, which the search has just placed after the "[M16C]"
			         // line.
			         Download_M16C (ref r_xmot);
			         if (M16C_UpdateErfolg) {
			             Label35.ForeColor = System.Drawing.Color.FromArgb (51, 204, 51);
			             Label35.Text = "Update erfolgreich / Update successful";
			         }
			         else {
			             Label35.ForeColor = System.Drawing.Color.FromArgb (255, 0, 0);
			             Label35.Text = "Update fehlgeschlagen / Update error";
			         }
			         Refresh ();
			         // Reads the version back from the panel, so the display shows what is
			         // actually stored after the update.
			         SolutionF2.Read_M16C_Version ();
			         // If the panel now reports the same values as the file, the glyph changes to
			         // the red "=".
			         Display_M16C_Sw ();
			     }
			     // The loop-controller steps only apply to device type 1.
			     if ((UsbDevType == 1)) {
			         // Runs after the whole M16C part, with the same erase check as above.
			         if ((SolutionF2.R8C_RqErase)) {
			             StatusBar1.Text = "Löschen Loopcontroller / Erase Loopcontroller [R8C]";
			             if (SolutionF2.Erase_R8C ()) {
			                 Display_R8C_Flashstatus ();
			                 if (SolutionF2.R8C_FlashBlank) {
			                     Label36.ForeColor = System.Drawing.Color.FromArgb (51, 204, 51);
			                     Label36.Text = "Löschen erfolgreich / Erase successful";
			                 }
			                 else {
			                     Label36.ForeColor = System.Drawing.Color.FromArgb (255, 0, 0);
			                     Label36.Text = "Löschen fehlgeschlagen / Erase error";
			                 }
			             }
			             else {
			                 Label36.ForeColor = System.Drawing.Color.FromArgb (255, 0, 0);
			                 Label36.Text = "Löschen fehlgeschlagen / Erase error";
			             }
			             Refresh ();
			         }
			         // No orange "running" text is set here, so Label36 keeps the erase result
			         // until the download ends.
			         if (SolutionF2.R8C_RqProg && Search_R8C_Start (ref r_xmot)) {
			             StatusBar1.Text = "Programmierung Loopcontroller / Programming loop controller[R8C]";
			             Download_R8C (ref r_xmot);
			             if (R8C_UpdateErfolg) {
			                 Label36.ForeColor = System.Drawing.Color.FromArgb (51, 204, 51);
			                 Label36.Text = "Update erfolgreich / Update successful";
			             }
			             else {
			                 Label36.ForeColor = System.Drawing.Color.FromArgb (255, 0, 0);
			                 Label36.Text = "Update fehlgeschlagen /Update error";
			             }
			             Refresh ();
			             // Same read-back as for the M16C, so the R8C glyph reflects what the
			             // panel reports after the update.
			             SolutionF2.Read_R8C_Version ();
			             Display_R8C_Sw ();
			         }
			     }
			 }
			 catch( Exception exc ) {
			     // An exception ends the remaining steps, and the finally block still unlocks the
			     // controls.
			     System.Windows.Forms.MessageBox.Show (exc.Message, "Fehler / Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
			      }
			    finally {
				    try	{
						// The connection is closed before the file. A failure in one close does
						// not skip the other.
						USB_FTD2XX.close_F2_comm();
					}
					catch( Exception exc ) {
				        System.Windows.Forms.MessageBox.Show (exc.Message, "Fehler / Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
				    }
				    try	{
				        // Closes the reader and fs_xmot beneath it.
				        r_xmot.Close();
				    }
					catch( Exception exc ) {
				        System.Windows.Forms.MessageBox.Show (exc.Message, "Fehler / Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
				    }
				    // Hides the status group again, so the maps from this run are not visible
				    // until the next run.
				    FlashStatus.Visible = false;
				    Button1.Enabled = true;
				    // Erase + Program is re-enabled whatever the request flags hold. Button5 is
				    // enabled here before the PerformClick below, which raises Click only on a
				    // button that can be selected.
				    Button3.Enabled = true;
				    Button5.Enabled = true;
				    TextBox1.Enabled = true;
				    CheckBox1.Enabled = true;
				    CheckBox2.Enabled = true;
				    CheckBox3.Enabled = true;
				    CheckBox4.Enabled = true;
				}
				// A final status request refreshes the versions and flash maps and recomputes the
				// preselected requests.
				Button5.PerformClick ();
				}

			/// <summary>
			/// Cancel only clears StartFlashUpdate. The M16C download stops at its next line. The
			/// erase steps and the R8C download do not check this flag.
			/// </summary>
			private void Button2_Click (object sender, System.EventArgs e) {
			 // Abbruch
			 System.Windows.Forms.DialogResult ret;
			 // No is the default button, so pressing Enter keeps the run going.
			 ret = System.Windows.Forms.MessageBox.Show ("Flashfunktion wirklich abbrechen ? / really cancel flashfunktion ?", "Sind Sie sicher ? / Are you shure ?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2);
			 if ((ret == System.Windows.Forms.DialogResult.Yes)) {
			     // Only the flag changes here. Running steps are not interrupted directly.
			     SolutionF2.StartFlashUpdate = false;
			 }
			}

		 /// <summary>
		 /// Closing the main form ends Application.Run and the program.
		 /// </summary>
		 private void Button1_Click (object sender, System.EventArgs e) {
		  // Exit is disabled while Button3_Click runs, so this button cannot end the program
		  // during an update.
		  Close ();
			}
    }
}
