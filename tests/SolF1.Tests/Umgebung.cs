using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using TELLERIO.SELVEVIK.Rs232;
using TELLERIO.SELVEVIK.SolF1;
using TELLERIO.SELVEVIK.SolF1.Controls.Blocks;
using TELLERIO.SELVEVIK.SolF1.Controls.Panes;
using TELLERIO.SELVEVIK.SolF1.Menu;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolF1.Tests
{
	/// <summary>
	/// Was MainForm.Main vor dem ersten Fenster tut, und ein Helfer, der die modalen Fenster
	/// eines Ablaufs beantwortet, damit kein Test an einem Dialog hängen bleibt.
	/// </summary>
	static class Umgebung
	{
		static Umgebung()
		{
			RegistryKey key = Application.CommonAppDataRegistry;
			if (key.GetValue("sprache") == null)
				key.SetValue("sprache", 0, RegistryValueKind.DWord);
			Sprache.Init_Sprache();
		}

		public static void Start() { }

		/// <summary>Wie Datei > Neu im Hauptfenster: Zentralentyp setzen, Standardprojekt.</summary>
		public static Project Neu(string typ = "F1", int nr = 1)
		{
			new BMZ().BMZtyp = typ;
			Project p = new Project();
			Assert.True(p.CreateDefault(nr));
			return p;
		}

		/// <summary>
		/// Führt aktion aus; jedes modale Fenster, das dabei aufgeht, bekommt antwort(form) als
		/// DialogResult (null: Fenster bleibt offen, z.B. bis der Test es selbst füllt). Gibt die
		/// Titel der beantworteten Fenster zurück.
		/// </summary>
		public static List<string> Dialoge(Action aktion, Func<Form, DialogResult?> antwort)
		{
			List<string> titel = new List<string>();
			Timer t = new Timer();
			t.Interval = 50;
			t.Tick += delegate
			{
				foreach (Form f in new List<Form>(OffeneFormen()))
					if (f.Modal && f.Visible)
					{
						DialogResult? r = antwort(f);
						if (r == null) continue;
						titel.Add(f.Text);
						f.DialogResult = r.Value;
					}
			};
			t.Start();
			try { aktion(); }
			finally { t.Stop(); t.Dispose(); }
			return titel;
		}

		static IEnumerable<Form> OffeneFormen()
		{
			foreach (Form f in Application.OpenForms) yield return f;
		}

		public static T Feld<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}

		// Eine private Methode, z.B. ein Handler mit (sender, EventArgs).
		public static void Klick(object o, string methode, params object[] args)
		{
			o.GetType().GetMethod(methode, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
		}

		public static void Menue(Form f, string menu)
		{
			Feld<MenuItem>(f, menu).PerformClick();
		}

		// Zentrale > Schnittstelle: wahl eintragen, OK.
		public static Rs232 Schnittstelle(Rs232 port, string wahl)
		{
			Dialoge(() => new ComPara(port).ShowDialog(), f =>
			{
				Feld<ComboBox>(f, "cbxPort").Text = wahl;
				Feld<Button>(f, "bnOK").PerformClick();
				return null;
			});
			return port;
		}

		// "Neu" im Editor: von (Steuerung: Anzahl) und bis im AddObjectForm, OK.
		public static void Hinzufuegen(object editor, string methode, int von, int bis = 0)
		{
			Dialoge(() => Klick(editor, methode), f =>
			{
				Feld<NumEdit>(f, "neVon").Value = von;
				Feld<NumEdit>(f, "neBis").Value = bis;
				return DialogResult.OK;
			});
		}

		// Alle Knoten in der Reihenfolge des Baums.
		public static IEnumerable<TreeNode> Alle(TreeNodeCollection nodes)
		{
			foreach (TreeNode n in nodes)
			{
				yield return n;
				foreach (TreeNode k in Alle(n.Nodes)) yield return k;
			}
		}

		// Der Gerätebaum des Projekts im Projektmodus.
		public static TreeView Geraetebaum(Project p)
		{
			Hardware h = new Hardware();
			h.Traverse(p, new Rs232(), 0, "");
			return Feld<TreeView>(h, "tvDevice");
		}

		// Wie ein Klick auf den Knoten: sein Editor, Initialize(p), im Fenster (Listenauswahl braucht Handles).
		public static T Editor<T>(TreeNode n, Project p, Control fenster) where T : BlockEdit
		{
			T e = (T)n.Tag;
			e.Initialize(p);
			fenster.Controls.Add(e);
			return e;
		}

		// Der Editor am ersten Knoten mit dem Text.
		public static T Editor<T>(TreeView baum, string text, Project p, Control fenster) where T : BlockEdit
		{
			return Editor<T>(Alle(baum.Nodes).First(n => n.Text == text), p, fenster);
		}

		// Wie ein Mausklick: nur diese Zeilen der Liste sind ausgewählt.
		public static void Waehle(object editor, string liste, params int[] zeilen)
		{
			ListView lv = Feld<ListView>(Feld<SimpleList>(editor, liste), "lvItems");
			foreach (ListViewItem i in lv.Items) i.Selected = false;
			foreach (int z in zeilen) lv.Items[z].Selected = true;
		}

		// Der Text des in eine neue Datei gespeicherten Projekts.
		public static string Gespeichert(Project p)
		{
			p.ProjectFile = Path.GetTempFileName();
			Assert.True(p.ToFile());
			string s = File.ReadAllText(p.ProjectFile);
			File.Delete(p.ProjectFile);
			return s;
		}

		// Ein Knopf der Werkzeugleiste des Ereignisspeichers.
		public static void Knopf(EreignisEdit e, string knopf, Func<Form, DialogResult?> antwort)
		{
			ToolBarButtonClickEventArgs a = new ToolBarButtonClickEventArgs(Feld<ToolBarButton>(e, knopf));
			Dialoge(() => typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Feld<ToolBar>(e, "tbEreig"), new object[] { a }), antwort);
		}

		// Aktualisieren: die Ereignisse der Zentrale, wie die Liste sie zeigt.
		public static Ereignis[] Holen(EreignisEdit e, Func<Form, DialogResult?> antwort)
		{
			Knopf(e, "tbbRefresh", antwort);
			return Feld<ArrayList>(e, "eventList").Cast<Ereignis>().ToArray();
		}
	}
}
