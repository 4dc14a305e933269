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
		private Rs232.Rs232 comPort = new Rs232.Rs232();
		private Project project = new Project();

		private Hardware hardware;
		private Gruppen gruppen;
		private Edit edit;
		private Splitter splitter1;
		private Splitter splitter2;
		private Panel panelLinks;
		private MainMenu mainMenu1;
		private MenuItem miDatei, miNeuF1, miNeuF2, miNeuLED, miOeffnen, miSpeichern, miSpeichernUnter, miPrgDatei, miBeenden;
		private MenuItem miModus, miProjektierung, miDiagnose;
		private MenuItem miZentrale, miEmpfangen, miSenden, miProgCheck, miComPara;
		private ToolBar toolBar1;
		private ToolBarButton tbbNeu, tbbOeffnen, tbbSpeichern, tbbEmpfangen, tbbSenden;
		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			InitializeComponent();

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
			sendenCommand = new Command(new Command.Action(Senden));
			Verbinden(miSenden, tbbSenden, sendenCommand);
			Verbinden(miProgCheck, null, new Command(new Command.Action(ProgrammierungPruefen)));
			Verbinden(miComPara, null, new Command(new Command.Action(Schnittstelle)));
		}

		private Command sendenCommand;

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
			this.hardware = new Hardware();
			this.gruppen = new Gruppen();
			this.edit = new Edit();
			this.splitter1 = new Splitter();
			this.splitter2 = new Splitter();
			this.panelLinks = new Panel();
			this.toolBar1 = new ToolBar();
			this.mainMenu1 = new MainMenu();
			this.miDatei = new MenuItem("&Datei");
			this.miNeuF1 = new MenuItem("Neu F&1");
			this.miNeuF2 = new MenuItem("&Neu F2");
			this.miNeuLED = new MenuItem("Neu &LED-Tableau");
			this.miOeffnen = new MenuItem("Ö&ffnen...");
			this.miSpeichern = new MenuItem("&Speichern");
			this.miSpeichernUnter = new MenuItem("Speichern &unter...");
			this.miPrgDatei = new MenuItem("&Programmdatei");
			this.miBeenden = new MenuItem("&Beenden");
			this.miModus = new MenuItem("&Modus");
			this.miProjektierung = new MenuItem("&Projektierung");
			this.miDiagnose = new MenuItem("&Diagnose");
			this.miZentrale = new MenuItem("&Zentrale");
			this.miEmpfangen = new MenuItem("&Empfangen");
			this.miSenden = new MenuItem("&Senden");
			this.miProgCheck = new MenuItem("Programmierung &prüfen");
			this.miComPara = new MenuItem("Sc&hnittstelle...");
			this.tbbNeu = new ToolBarButton("Neu");
			this.tbbOeffnen = new ToolBarButton("Öffnen");
			this.tbbSpeichern = new ToolBarButton("Speichern");
			this.tbbEmpfangen = new ToolBarButton("Empfangen");
			this.tbbSenden = new ToolBarButton("Senden");
			this.panelLinks.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.miDatei.MenuItems.AddRange(new MenuItem[] {
				this.miNeuF1, this.miNeuF2, this.miNeuLED, this.miOeffnen, this.miSpeichern,
				this.miSpeichernUnter, this.miPrgDatei, new MenuItem("-"), this.miBeenden});
			this.miModus.MenuItems.AddRange(new MenuItem[] {this.miProjektierung, this.miDiagnose});
			this.miZentrale.MenuItems.AddRange(new MenuItem[] {
				this.miEmpfangen, this.miSenden, this.miProgCheck, this.miComPara});
			this.mainMenu1.MenuItems.AddRange(new MenuItem[] {this.miDatei, this.miModus, this.miZentrale});
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new ToolBarButton[] {
				this.tbbNeu, this.tbbOeffnen, this.tbbSpeichern, this.tbbEmpfangen, this.tbbSenden});
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.TextAlign = ToolBarTextAlign.Right;
			// 
			// hardware
			// 
			this.hardware.Dock = DockStyle.Top;
			this.hardware.Height = 330;
			this.hardware.Name = "hardware";
			// 
			// splitter2
			// 
			this.splitter2.Dock = DockStyle.Top;
			// 
			// gruppen
			// 
			this.gruppen.Dock = DockStyle.Fill;
			this.gruppen.Name = "gruppen";
			// 
			// panelLinks
			// 
			this.panelLinks.Controls.Add(this.gruppen);
			this.panelLinks.Controls.Add(this.splitter2);
			this.panelLinks.Controls.Add(this.hardware);
			this.panelLinks.Dock = DockStyle.Left;
			this.panelLinks.Width = 280;
			// 
			// splitter1
			// 
			this.splitter1.Dock = DockStyle.Left;
			// 
			// edit
			// 
			this.edit.Dock = DockStyle.Fill;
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
			RegistryKey key = Application.CommonAppDataRegistry;
			if (key.GetValue("sprache") == null)
				key.SetValue("sprache", 0, RegistryValueKind.DWord);
			Sprache.Init_Sprache();
			Application.ThreadException += delegate(object s, System.Threading.ThreadExceptionEventArgs e) { MessageBox.Show(e.Exception.Message); };
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Nach jedem Laden: beide Bäume neu aufbauen.
		/// </summary>
		private void Anzeigen()
		{
			string usbName = new USB.USB_Device_Name().USB_Name;
			edit.Controls.Clear();
			hardware.Traverse(project, comPort, project.PDM, usbName);
			gruppen.Traverse(project, comPort, project.PDM, usbName);
			sendenCommand.IsEnabled = project.PDM == 0;
			Text = project.Titel;
		}

		/// <summary>
		/// Vor Neu, Öffnen, Empfangen und Beenden: HasChanges fragt selbst nach (tx 440) und
		/// zeigt auf Wunsch den Blockvergleich. Diagnosedaten werden nicht bearbeitet.
		/// </summary>
		private void AenderungenPruefen()
		{
			if (project.PDM == 0 && project.HasChanges)
				Text = project.Titel + " *";
		}

		private void NodeClick(TreeNode n, BlockEdit e)
		{
			GruppenEdit ge = e as GruppenEdit;
			if (ge != null)
			{
				ge.TextAltered -= new GruppenEdit.TextAlteredEventHandler(gruppen.RefreshData);
				ge.TextAltered += new GruppenEdit.TextAlteredEventHandler(gruppen.RefreshData);
			}
			edit.SetControl(e);
		}

		private void Neu(string typ, int nr)
		{
			AenderungenPruefen();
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
			return bmz.BMZtyp == "F1" ? 1 : bmz.BMZtyp == "LED" ? 3 : 2;
		}

		private void Projektierungsmodus()
		{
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
