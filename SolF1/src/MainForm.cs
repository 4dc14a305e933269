/*
 * Hosts the device tree, the group tree and the editor pane, and routes every menu and toolbar
 * action to the shared Project and serial port. The constructor binds each action to a Command
 * through Verbinden and hooks the tree click events to the editor. Actions that load or create a
 * project call Anzeigen afterwards, which rebuilds both trees. Anzeigen also re-enables or
 * disables Senden according to project.PDM. Transfers use the USB device when its name is
 * non-empty and fall back to the COM port otherwise.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using TELLERIO.SELVEVIK.SolF1.Controls.Blocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;
using TELLERIO.SELVEVIK.SolF1.Patterns;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1
{
	/// <summary>
	/// Hauptfenster: Gerätebaum und Gruppenbaum links, der Editor des gewählten Knotens rechts.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// One port object is shared by both trees, by Empfangen and Senden, and by the interface
		/// dialog, so settings made in that dialog apply to later transfers.
		/// </summary>
		private Rs232.Rs232 comPort = new Rs232.Rs232();
		private Project project = new Project();

		private TELLERIO.SELVEVIK.SolF1.Controls.Panes.Hardware hardware;
		private TELLERIO.SELVEVIK.SolF1.Controls.Panes.Gruppen gruppen;
		private TELLERIO.SELVEVIK.SolF1.Controls.Panes.Edit edit;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panelLinks;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem miDatei;
		private System.Windows.Forms.MenuItem miNeuF1;
		private System.Windows.Forms.MenuItem miNeuF2;
		private System.Windows.Forms.MenuItem miNeuLED;
		private System.Windows.Forms.MenuItem miOeffnen;
		private System.Windows.Forms.MenuItem miSpeichern;
		private System.Windows.Forms.MenuItem miSpeichernUnter;
		private System.Windows.Forms.MenuItem miPrgDatei;
		private System.Windows.Forms.MenuItem miBeenden;
		private System.Windows.Forms.MenuItem miModus;
		private System.Windows.Forms.MenuItem miProjektierung;
		private System.Windows.Forms.MenuItem miDiagnose;
		private System.Windows.Forms.MenuItem miZentrale;
		private System.Windows.Forms.MenuItem miEmpfangen;
		private System.Windows.Forms.MenuItem miSenden;
		private System.Windows.Forms.MenuItem miProgCheck;
		private System.Windows.Forms.MenuItem miComPara;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton tbbNeu;
		private System.Windows.Forms.ToolBarButton tbbOeffnen;
		private System.Windows.Forms.ToolBarButton tbbSpeichern;
		private System.Windows.Forms.ToolBarButton tbbEmpfangen;
		private System.Windows.Forms.ToolBarButton tbbSenden;
		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			InitializeComponent();
			miNeuF1.Text = Sprache.tx[0] + " F1";
			miNeuF2.Text = Sprache.tx[0] + " F2";
			miNeuLED.Text = Sprache.tx[0] + " " + Sprache.tx[412];
			miOeffnen.Text = Sprache.tx[2] + "...";
			miSpeichern.Text = Sprache.tx[4];
			miPrgDatei.Text = Sprache.tx[84];
			miZentrale.Text = Sprache.tx[101];
			miProgCheck.Text = Sprache.tx[513];
			tbbNeu.Text = Sprache.tx[0];
			tbbOeffnen.Text = Sprache.tx[2];
			tbbSpeichern.Text = Sprache.tx[4];

			// Both trees feed the same handler, so a click in either tree replaces the editor's
			// content.
			hardware.NodeClick += new Hardware.NodeClickEventHandler(NodeClick);
			gruppen.NodeClick += new Gruppen.NodeClickEventHandler(NodeClick);
			gruppen.MelderDropped += new Gruppen.MelderDroppedEventHandler(edit.RefreshData);

			Verbinden(miNeuF1, null, new Command(new Command.Action(NeuF1)));
			Verbinden(miNeuF2, tbbNeu, new Command(new Command.Action(NeuF2)));
			Verbinden(miNeuLED, null, new Command(new Command.Action(NeuLED)));
			Verbinden(miOeffnen, tbbOeffnen, new Command(new Command.Action(Oeffnen)));
			Verbinden(miSpeichern, tbbSpeichern, new Command(new Command.Action(Speichern)));
			Verbinden(miSpeichernUnter, null, new Command(new Command.Action(SpeichernUnter)));
			Verbinden(miPrgDatei, null, new Command(new Command.Action(Programmdatei)));
			Verbinden(miBeenden, null, new Command(new Command.Action(Close)));
			Verbinden(miProjektierung, null, new Command(new Command.Action(Projektierungsmodus)));
			Verbinden(miDiagnose, null, new Command(new Command.Action(Diagnosemodus)));
			Verbinden(miEmpfangen, tbbEmpfangen, new Command(new Command.Action(Empfangen)));
			// Kept in a field so Anzeigen can toggle IsEnabled after each load or mode change.
			sendenCommand = new Command(new Command.Action(Senden));
			Verbinden(miSenden, tbbSenden, sendenCommand);
			Verbinden(miProgCheck, null, new Command(new Command.Action(ProgrammierungPruefen)));
			Verbinden(miComPara, null, new Command(new Command.Action(Schnittstelle)));
		}

		private Command sendenCommand;

		/// <summary>
		/// The menu item is always bound. The toolbar button is optional, and when present it
		/// shares the same Command instance, so both trigger the same action.
		/// </summary>
		private void Verbinden(MenuItem mi, ToolBarButton tbb, Command c)
		{
			MenuItemCommander.Connect(mi, c);
			if (tbb != null) ToolBarButtonCommander.Connect(tbb, c);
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

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
			this.hardware = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.Hardware();
			this.gruppen = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.Gruppen();
			this.edit = new TELLERIO.SELVEVIK.SolF1.Controls.Panes.Edit();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panelLinks = new System.Windows.Forms.Panel();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.miDatei = new System.Windows.Forms.MenuItem("&Datei");
			this.miNeuF1 = new System.Windows.Forms.MenuItem("Neu F&1");
			this.miNeuF2 = new System.Windows.Forms.MenuItem("&Neu F2");
			this.miNeuLED = new System.Windows.Forms.MenuItem("Neu &LED-Tableau");
			this.miOeffnen = new System.Windows.Forms.MenuItem("Ö&ffnen...");
			this.miSpeichern = new System.Windows.Forms.MenuItem("&Speichern");
			this.miSpeichernUnter = new System.Windows.Forms.MenuItem("Speichern &unter...");
			this.miPrgDatei = new System.Windows.Forms.MenuItem("&Programmdatei");
			this.miBeenden = new System.Windows.Forms.MenuItem("&Beenden");
			this.miModus = new System.Windows.Forms.MenuItem("&Modus");
			this.miProjektierung = new System.Windows.Forms.MenuItem("&Projektierung");
			this.miDiagnose = new System.Windows.Forms.MenuItem("&Diagnose");
			this.miZentrale = new System.Windows.Forms.MenuItem("&Zentrale");
			this.miEmpfangen = new System.Windows.Forms.MenuItem("&Empfangen");
			this.miSenden = new System.Windows.Forms.MenuItem("&Senden");
			this.miProgCheck = new System.Windows.Forms.MenuItem("Programmierung &prüfen");
			this.miComPara = new System.Windows.Forms.MenuItem("Sc&hnittstelle...");
			this.tbbNeu = new System.Windows.Forms.ToolBarButton("Neu");
			this.tbbOeffnen = new System.Windows.Forms.ToolBarButton("Öffnen");
			this.tbbSpeichern = new System.Windows.Forms.ToolBarButton("Speichern");
			this.tbbEmpfangen = new System.Windows.Forms.ToolBarButton("Empfangen");
			this.tbbSenden = new System.Windows.Forms.ToolBarButton("Senden");
			this.panelLinks.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.miDatei.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.miNeuF1, this.miNeuF2, this.miNeuLED, this.miOeffnen, this.miSpeichern,
				this.miSpeichernUnter, this.miPrgDatei, new System.Windows.Forms.MenuItem("-"), this.miBeenden});
			this.miModus.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.miProjektierung, this.miDiagnose});
			this.miZentrale.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.miEmpfangen, this.miSenden, this.miProgCheck, this.miComPara});
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.miDatei, this.miModus, this.miZentrale});
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
				this.tbbNeu, this.tbbOeffnen, this.tbbSpeichern, this.tbbEmpfangen, this.tbbSenden});
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			// 
			// hardware
			// 
			this.hardware.Dock = System.Windows.Forms.DockStyle.Top;
			this.hardware.Height = 330;
			this.hardware.Name = "hardware";
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			// 
			// gruppen
			// 
			this.gruppen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gruppen.Name = "gruppen";
			// 
			// panelLinks
			// 
			this.panelLinks.Controls.Add(this.gruppen);
			this.panelLinks.Controls.Add(this.splitter2);
			this.panelLinks.Controls.Add(this.hardware);
			this.panelLinks.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLinks.Width = 280;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Left;
			// 
			// edit
			// 
			this.edit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edit.Name = "edit";
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(1000, 700);
			this.Controls.Add(this.edit);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panelLinks);
			this.Controls.Add(this.toolBar1);
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.panelLinks.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		[STAThread]
		static void Main()
		{
			// Writes "sprache" as DWord 0 only when it is absent, so a value exists before
			// Sprache.Init_Sprache runs and a stored choice is never overwritten.
			RegistryKey key = Application.CommonAppDataRegistry;
			if (key.GetValue("sprache") == null)
				key.SetValue("sprache", 0, RegistryValueKind.DWord);
			Sprache.Init_Sprache();
			// Unhandled UI-thread exceptions are shown as a message box titled with text 27
			// instead of ending the application.
			Application.ThreadException += delegate(object s, System.Threading.ThreadExceptionEventArgs e) { MessageBox.Show(e.Exception.Message, Sprache.tx[27]); };
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Nach jedem Laden: beide Bäume neu aufbauen.
		/// </summary>
		private void Anzeigen()
		{
			// An empty name means no USB device; the trees then receive the COM port together with
			// the empty name.
			string usbName = new USB.USB_Device_Name().USB_Name;
			edit.Controls.Clear();
			hardware.Traverse(project, comPort, project.PDM, usbName);
			gruppen.Traverse(project, comPort, project.PDM, usbName);
			// Sending is allowed only in mode 0; after a switch to diagnosis mode (PDM 1) the
			// command is disabled.
			sendenCommand.IsEnabled = project.PDM == 0;
			Text = project.Titel;
		}

		/// <summary>
		/// Vor Neu, Öffnen, Empfangen und Beenden: HasChanges fragt selbst nach (tx 440) und
		/// zeigt auf Wunsch den Blockvergleich. Diagnosedaten werden nicht bearbeitet.
		/// </summary>
		private void AenderungenPruefen()
		{
			// The code only appends " *" to the window title when mode is 0 and HasChanges is
			// true; callers continue regardless, and the Closing handler never sets e.Cancel.
			if (project.PDM == 0 && project.HasChanges)
				Text = project.Titel + " *";
		}

		private void NodeClick(TreeNode n, BlockEdit e)
		{
			GruppenEdit ge = e as GruppenEdit;
			if (ge != null)
			{
				// Removing first means a GruppenEdit clicked again is subscribed once, not once
				// per click, so gruppen.RefreshData runs a single time per text change.
				ge.TextAltered -= new GruppenEdit.TextAlteredEventHandler(gruppen.RefreshData);
				ge.TextAltered += new GruppenEdit.TextAlteredEventHandler(gruppen.RefreshData);
			}
			edit.SetControl(e);
		}

		private void Neu(string typ, int nr)
		{
			AenderungenPruefen();
			// Typ later reads this value back through a new BMZ, so the mode commands rebuild the
			// same device type that was last created.
			new BMZ().BMZtyp = typ;
			project.CreateDefault(nr);
			Anzeigen();
		}

		private void NeuF1() { Neu("F1", 1); }
		private void NeuF2() { Neu("F2", 2); }
		private void NeuLED() { Neu("LED", 3); }

		private void Oeffnen()
		{
			AenderungenPruefen();
			OpenFileDialog ofd = new OpenFileDialog();
			// FromFile runs only after OK, because && short-circuits; the trees are rebuilt only
			// when loading reports success.
			if (ofd.ShowDialog(this) == DialogResult.OK && project.FromFile(ofd.FileName))
				Anzeigen();
		}

		private void Speichern()
		{
			if (!project.HasFile)
				SpeichernUnter();
			else
				project.ToFile();
		}

		private void SpeichernUnter()
		{
			SaveFileDialog sfd = new SaveFileDialog();
			if (sfd.ShowDialog(this) != DialogResult.OK) return;
			// The file name is set before ToFile so the project writes to the chosen path;
			// Anzeigen on success refreshes the title.
			project.ProjectFile = sfd.FileName;
			if (project.ToFile())
				Anzeigen();
		}

		private void Programmdatei()
		{
			new PrgDatei(project.ToString()).ShowDialog(this);
		}

		/// <summary>
		/// Typ des aktuellen Projekts für CreateDefault; vor dem ersten Projekt gilt F2.
		/// </summary>
		private int Typ()
		{
			BMZ bmz = new BMZ();
			if (bmz.BMZtyp == null) bmz.BMZtyp = "F2";
			// Maps "F1" to 1 and "LED" to 3; "F2", null (set to "F2" just above) and any other
			// value give 2.
			return bmz.BMZtyp == "F1" ? 1 : bmz.BMZtyp == "LED" ? 3 : 2;
		}

		private void Projektierungsmodus()
		{
			// Switching mode discards the current project for a default of the remembered type,
			// without calling AenderungenPruefen first.
			project.PDM = 0;
			project.CreateDefault(Typ());
			Anzeigen();
		}

		private void Diagnosemodus()
		{
			project.PDM = 1;
			project.CreateDefault(Typ());
			Anzeigen();
		}

		private void Empfangen()
		{
			AenderungenPruefen();
			string usbName = new USB.USB_Device_Name().USB_Name;
			// A non-empty USB name selects the USB overload; otherwise the COM port is used.
			// Either way the trees are rebuilt only when receiving succeeds.
			if (usbName != "" ? project.FromDevice(usbName) : project.FromDevice(comPort))
				Anzeigen();
		}

		private void Senden()
		{
			string usbName = new USB.USB_Device_Name().USB_Name;
			if (usbName != "")
				project.ToDevice(usbName);
			else
				project.ToDevice(comPort);
		}

		private void ProgrammierungPruefen()
		{
			TELLERIO.SELVEVIK.SolF1.Menu.ProgCheck pc = new TELLERIO.SELVEVIK.SolF1.Menu.ProgCheck();
			// The check window is shown modeless before prog_check runs, so it is already on
			// screen while the project is checked.
			pc.Show(this);
			pc.prog_check(project);
		}

		private void Schnittstelle()
		{
			new TELLERIO.SELVEVIK.SolF1.Menu.ComPara(comPort).ShowDialog(this);
		}

		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			AenderungenPruefen();
		}
	}
}
