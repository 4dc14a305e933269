/*
 * Runs project handling the way the program connects it: new projects from the menu, opening files
 * whose trailing version tag sets the controller type, saving and reopening, the program-file and
 * change-comparison dialogs, the program check, insert and delete rules per mode, and the
 * interface choice. Most tests build a MainForm, call menu items and private handlers through
 * Umgebung, and read private fields such as project, hardware and gruppen to compare tree text
 * with project blocks. Dialogs opened during a step are answered by a callback and collected, so a
 * test can count or compare them. Datei writes the project text to files in the temp folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1;
using TELLERIO.SELVEVIK.SolF1.Controls.Blocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;
using TELLERIO.SELVEVIK.SolF1.Menu;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using Xunit;

namespace SolF1.Tests
{
	/// <summary>
	/// Projekte anlegen, öffnen, speichern, zeigen, vergleichen, prüfen und die
	/// Schnittstellenwahl, über MainForm und Project so, wie das Programm sie verbindet.
	/// </summary>
	public class ProjektTests
	{
		/// <summary>
		/// Runs before each test, because xUnit creates a new instance for each one.
		/// </summary>
		public ProjektTests() { Umgebung.Start(); }


		static string Datei(string inhalt)
		{
			// A GUID in "N" format gives 32 hex digits without dashes, so each call writes to its
			// own file.
			string pfad = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".prj");
			File.WriteAllText(pfad, inhalt);
			return pfad;
		}

		[Fact]
		public void NeuesProjekt_ZeigtStandardprojektJedesTypsInDenBaeumen()
		{
			using (MainForm f = new MainForm())
			{
				TreeView geraete = Umgebung.Feld<TreeView>(Umgebung.Feld<Hardware>(f, "hardware"), "tvDevice");
				TreeView gruppen = Umgebung.Feld<Gruppen>(f, "gruppen").tvSettings;
				// Each triple holds the menu item, the expected controller type and the class name
				// of the single controller block.
				foreach (string[] t in new[] { new[] { "miNeuF1", "F1", "BMZ" }, new[] { "miNeuF2", "F2", "BMZ" }, new[] { "miNeuLED", "LED", "LED_Tableau" } })
				{
					Umgebung.Menue(f, t[0]);
					Assert.Equal(t[1], new BMZ().BMZtyp);
					Project p = Umgebung.Feld<Project>(f, "project");
					PrgBlock zentrale = Assert.Single(p.BlockListe, b => b.GetType().Name == t[2]);
					// The controller block's node must be the first child under the device tree's
					// root.
					Assert.Equal(zentrale.DeviceNode.Text, geraete.Nodes[0].Nodes[0].Text);
					// Right after creation, the stored original text equals the current text.
					Assert.Equal(p.Original, p.ToString());
					// Gruppen nur unter einer BMZ.
					Assert.Equal(t[1] != "LED", gruppen.Nodes[0].Nodes[0].Nodes.Count > 0);
				}
			}
		}

		[Fact]
		public void JederKnotenBeiderBaeume_OeffnetSeinenEditorOhneFehler()
		{
			using (MainForm f = new MainForm())
			{
				// The form is shown so the trees and the edit pane have handles for selection.
				f.Show();
				Edit edit = Umgebung.Feld<Edit>(f, "edit");
				TreeView[] baeume = { Umgebung.Feld<TreeView>(Umgebung.Feld<Hardware>(f, "hardware"), "tvDevice"), Umgebung.Feld<Gruppen>(f, "gruppen").tvSettings };
				foreach (string neu in new[] { "miNeuF1", "miNeuF2", "miNeuLED" })
				{
					Umgebung.Menue(f, neu);
					var meldungen = Umgebung.Dialoge(() =>
					{
						foreach (TreeView tv in baeume)
						{
							int editoren = 0;
							foreach (TreeNode n in Umgebung.Alle(tv.Nodes))
							{
								tv.SelectedNode = n;
								if (!(n.Tag is BlockEdit)) continue;
								// A node that carries an editor must place that same editor first
								// in the edit pane.
								Assert.Same(n.Tag, edit.Controls[0]);
								editoren++;
							}
							// At least one editor per tree, so a tree with no editor nodes cannot
							// pass by default.
							Assert.True(editoren > 0);
						}
					}, d => DialogResult.OK);
					// Any dialog during the node walk counts as an error.
					Assert.Empty(meldungen);
				}
			}
		}

		[Fact]
		public void Oeffnen_ErkenntDenTypAnDerVersionskennungOderFragtNach()
		{
			string text = Umgebung.Neu("F2", 2).ToString();
			foreach (string[] t in new[] { new[] { "S040A11.00", "F1" }, new[] { "S031A00.44", "F2" }, new[] { "S155A00.10", "LED" } })
			{
				Project p = new Project();
				// The version tag goes on its own line after the project text. F1, F2 and LED are
				// each recognised from their own tag, and SW takes the tag.
				Assert.True(p.FromFile(Datei(text + PrgBlock.CRLF + "[" + t[0] + "]")));
				Assert.Equal(t[1], new BMZ().BMZtyp);
				Assert.Equal(t[0], p.SW);
				// Kennung ohne "["
				Assert.True(p.FromFile(Datei(text + PrgBlock.CRLF + t[0] + "]")));
				Assert.Equal(t[0], p.SW);
			}
			// Ohne Kennung fragt UnbekanntesGeraet nach dem Gerät; das Projekt bekommt dessen Version.
			Project q = Umgebung.Neu("F2", 2);
			string pfad = Datei(text);
			bool gefragt = false;
			Umgebung.Dialoge(() => Assert.True(q.FromFile(pfad)), f =>
			{
				gefragt = f is UnbekanntesGeraet;
				// F1 is chosen for a file holding an F2 project. The project takes the F1 type and
				// the version S040A11.00 and still has detectors.
				Umgebung.Feld<RadioButton>(f, "rbF1").Checked = true;
				Umgebung.Feld<Button>(f, "bnOK").PerformClick();
				// Null leaves closing to the OK button clicked above.
				return null;
			});
			Assert.True(gefragt);
			Assert.Equal("F1", new BMZ().BMZtyp);
			Assert.Equal("S040A11.00", q.SW);
			Assert.NotEmpty(q.FilterBy(typeof(Melder)));
		}

		[Fact]
		public void Oeffnen_AbgebrochenOderGescheitert_LaesstProjektTitelUndDateiWieSieWaren()
		{
			Project p = Umgebung.Neu("F1", 1);
			p.ProjectFile = Datei("");
			// Saving once gives the baseline that the failed openings must not change.
			Assert.True(p.ToFile());
			string original = p.Original, titel = p.Titel;
			// ohne Kennung, Gerätefrage abgebrochen; Kennung ohne "]"
			foreach (string text in new[] { "[BMZ]\r\n", "[BMZ]\r\n[S031A00.44" })
			{
				// FromFile must return false both when the device question is cancelled and when
				// the tag has no closing bracket.
				Umgebung.Dialoge(() => Assert.False(p.FromFile(Datei(text))), f => DialogResult.Cancel);
				Assert.Equal(new[] { original, titel, "F1" }, new[] { p.Original, p.Titel, new BMZ().BMZtyp });
				Assert.True(p.ToFile());
				// A later save still writes the old project; only the appended F1 tag line is
				// removed before comparing.
				Assert.Equal(original, File.ReadAllText(p.ProjectFile).Replace(PrgBlock.CRLF + "[S040A11.00]", ""));
			}
		}

		[Fact]
		public void SpeichernUndWiederOeffnen_GibtDasselbeProjekt()
		{
			Project p = Umgebung.Neu("F1", 1);
			// A new project has no file set, so ToFile returns false.
			Assert.False(p.ToFile());
			((Melder)p.FilterBy(typeof(Melder))[1]).Text = "Treppenhaus";
			p.ProjectFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".prj");
			Assert.True(p.ToFile());
			// The file holds the project text plus the F1 tag on its own line, and saving clears
			// HasChanges.
			Assert.Equal(p.ToString() + PrgBlock.CRLF + "[S040A11.00]", File.ReadAllText(p.ProjectFile));
			Assert.False(p.HasChanges);

			Project q = new Project();
			Assert.True(q.FromFile(p.ProjectFile));
			Assert.Equal(p.ToString(), q.ToString());
			Assert.Contains("Treppenhaus", q.ToString());
		}

		[Fact]
		public void Programmdatei_ZeigtDenProjekttext()
		{
			using (MainForm f = new MainForm())
			{
				Umgebung.Menue(f, "miNeuF1");
				string gezeigt = null;
				Umgebung.Dialoge(() => Umgebung.Menue(f, "miPrgDatei"), d =>
				{
					gezeigt = Umgebung.Feld<TextBox>(d, "tbPrgFile").Text;
					return DialogResult.Cancel;
				});
				// The program-file dialog shows exactly the project text.
				Assert.Equal(Umgebung.Feld<Project>(f, "project").ToString(), gezeigt);
			}
		}

		[Fact]
		public void Aenderung_FragtUndListetDieGeaendertenBloecke()
		{
			Project p = Umgebung.Neu("F1", 1);
			Assert.False(p.HasChanges);
			Melder m = (Melder)p.FilterBy(typeof(Melder))[2];
			m.Text = "Keller";
			string gelistet = null;
			bool geaendert = false;
			// Reading HasChanges after an edit first asks a question titled tx[182], answered Yes.
			// The comparison window then lists the changed blocks and is closed with Cancel.
			var titel = Umgebung.Dialoge(() => geaendert = p.HasChanges, f =>
			{
				if (f is BlockVergleich)
					gelistet = string.Join("|", Umgebung.Feld<ListBox>(f, "lbBloecke").Items.Cast<object>());
				return f is BlockVergleich ? DialogResult.Cancel : DialogResult.Yes;
			});
			Assert.True(geaendert);
			Assert.Equal(Sprache.tx[182], titel[0]);
			// Only the edited detector's header line is listed, not the unchanged [BMZ] block.
			Assert.Contains(m.ToString("").Split('\r')[0], gelistet);
			Assert.DoesNotContain("[BMZ]", gelistet);
		}

		[Fact]
		public void Programmpruefung_MeldetJedenFehler()
		{
			using (MainForm f = new MainForm())
			{
				Umgebung.Menue(f, "miNeuF1");
				Project p = Umgebung.Feld<Project>(f, "project");
				foreach (Melder m in p.FilterBy(typeof(Melder)))
				{
					// Every detector is first made valid with group 1 and a number equal to its
					// address, so only the one changed below is reported.
					m.Gruppe = 1;
					m.Nummer = m.Adresse;
				}
				Melder falsch = (Melder)p.FilterBy(typeof(Melder))[1];
				falsch.Gruppe = 0;
				// Group 0 and parameter value 11 are two faults on one detector. Each gives a
				// message with the same location title, so the count is 2.
				falsch.Parameter[2] = 11;
				var titel = Umgebung.Dialoge(() => Umgebung.Menue(f, "miProgCheck"), d => DialogResult.OK);
				string ort = Sprache.tx[491] + " " + Sprache.tx[167] + " " + falsch.Segment + "  " + Sprache.tx[60] + falsch.Adresse;
				Assert.Equal(2, titel.Count(t => t == ort));

				// Nur Melder und eine Gruppe: die Prüfung bricht ab (Fortschritt über dem Maximum)
				// und meldet danach nicht "keine Fehler".
				falsch.Gruppe = 1;
				falsch.Parameter[2] = 0;
				string text = string.Concat(p.BlockListe.Where(b => b is Melder || b is Gruppe).Select(b => b.ToString("")));
				Assert.True(p.FromFile(Datei(text + "[ENDE]" + PrgBlock.CRLF + "[S040A11.00]")));
				Assert.Single(Umgebung.Dialoge(() => Umgebung.Menue(f, "miProgCheck"), d => DialogResult.OK));
			}
		}

		[Fact]
		public void Einfuegen_und_Loeschen_nur_im_Projektmodus_und_nur_unter_einer_Zentrale()
		{
			using (MainForm f = new MainForm())
			{
				f.Show();
				Hardware h = Umgebung.Feld<Hardware>(f, "hardware");
				Gruppen g = Umgebung.Feld<Gruppen>(f, "gruppen");
				TreeView geraete = Umgebung.Feld<TreeView>(h, "tvDevice");
				Project p = Umgebung.Feld<Project>(f, "project");
				// Node texts of both trees plus the block count; the same value before and after
				// means nothing was inserted or deleted.
				Func<string> baeume = () => string.Join("|", Umgebung.Alle(geraete.Nodes).Concat(Umgebung.Alle(g.tvSettings.Nodes)).Select(n => n.Text)) + p.BlockListe.Length;
				// Passes the key straight to a private KeyDown handler.
				Action<Control, string, Keys> taste = (c, handler, k) => Umgebung.Klick(c, handler, null, new KeyEventArgs(k));

				// Diagnose: Ringkarte und Gruppe weder löschen noch anfügen.
				Umgebung.Menue(f, "miNeuF1");
				Umgebung.Menue(f, "miDiagnose");
				string vorher = baeume();
				geraete.SelectedNode = Umgebung.Alle(geraete.Nodes).First(n => n.Text == Sprache.tx[166] + "1");
				taste(h, "tvDevice_KeyDown", Keys.Delete);
				taste(h, "tvDevice_KeyDown", Keys.Insert);
				g.tvSettings.SelectedNode = Umgebung.Alle(g.tvSettings.Nodes).Last();
				taste(g, "tvSettings_KeyDown", Keys.Insert);
				Assert.Equal(vorher, baeume());

				// Diagnose, Projektdatei eines LED-Tableaus: ohne Zentralenblock nur die Wurzel.
				Assert.True(p.FromFile(Datei(Umgebung.Neu("LED", 3).ToString() + PrgBlock.CRLF + "[S155A00.10]")));
				Umgebung.Klick(f, "Anzeigen");
				Assert.Empty(geraete.Nodes[0].Nodes);

				// Projektierung, Datei ohne Zentralenblock: Einfügen findet keine Zentrale.
				Umgebung.Menue(f, "miProjektierung");
				string text = Umgebung.Neu("F1", 1).ToString();
				// Cutting the text at the first [UART section drops the blocks before it,
				// including the controller block.
				Assert.True(p.FromFile(Datei(text.Substring(text.IndexOf("[UART")) + PrgBlock.CRLF + "[S040A11.00]")));
				Umgebung.Klick(f, "Anzeigen");
				taste(h, "tvDevice_KeyDown", Keys.Insert);
				// With no controller block found, Insert adds nothing under the root.
				Assert.Empty(geraete.Nodes[0].Nodes);
			}
		}

		[Fact]
		public void Schnittstelle_BleibtGewaehltUndKeineMeldetFehlendeSchnittstelle()
		{
			TELLERIO.SELVEVIK.Rs232.Rs232 port = new TELLERIO.SELVEVIK.Rs232.Rs232();
			foreach (string wahl in new[] { TELLERIO.SELVEVIK.Rs232.Zentrale.PortName, "keine" })
			{
				Umgebung.Schnittstelle(port, wahl);
				Assert.Equal(wahl, new ComPara(null).ComName);
			}
			// Choosing "keine" is kept as the ComPara name but does not overwrite the port's name
			// from the earlier choice.
			Assert.Equal(TELLERIO.SELVEVIK.Rs232.Zentrale.PortName, port.Port);
			bool empfangen = true;
			// With "keine" chosen, FromDevice returns false and shows a single message.
			var titel = Umgebung.Dialoge(() => empfangen = Umgebung.Neu("F1", 1).FromDevice(port), f => DialogResult.OK);
			Assert.False(empfangen);
			Assert.Single(titel);
		}

		[Fact]
		public void AddBlock_OrdnetMelderNachSegmentUndAdresseEin()
		{
			Project p = Umgebung.Neu("F1", 1);
			// A copy of the first detector, made through its text form and moved to address 2.
			Melder neu = (Melder)new Melder().FromString(((Melder)p.FilterBy(typeof(Melder))[0]).ToString(""));
			neu.Adresse = 2;
			p.AddBlock(neu);
			// The sort key is segment times 1000 plus address, so segment 1, address 2 gives 1002.
			// The keys must already be in ascending order.
			int[] adressen = p.FilterBy(typeof(Melder)).Select(b => ((Melder)b).Segment * 1000 + ((Melder)b).Adresse).ToArray();
			Assert.Equal(adressen.OrderBy(a => a), adressen);
			Assert.Contains(neu, p.FilterBy(typeof(Melder)));
			// Der erste Melder eines Projekts ohne Melder, Gruppen und Netzwerk.
			foreach (PrgBlock b in p.BlockListe.Where(b => b is Melder || b is Gruppe || b is NetzwerkPara).ToArray())
				p.RemoveBlock(b);
			p.AddBlock(neu);
			// Adding to a project with no detectors, groups or network block still inserts the
			// same instance as the only detector.
			Assert.Same(neu, Assert.Single(p.FilterBy(typeof(Melder))));
		}

		[Fact]
		public void FilterBy_MitFilterNimmtNurPassendeBloecke()
		{
			Project p = Umgebung.Neu("F1", 1);
			// The filter "Nummer = 3" keeps a single input, while "alle" keeps the same number as
			// no filter.
			PrgBlock[] e = p.FilterBy(typeof(Eingang), "Nummer = 3");
			Assert.Equal(3, ((Eingang)Assert.Single(e)).Nummer);
			Assert.Equal(p.FilterBy(typeof(Eingang)).Length, p.FilterBy(typeof(Eingang), "alle").Length);
		}
	}
}
