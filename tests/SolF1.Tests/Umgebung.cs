using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using TELLERIO.SELVEVIK.SolF1;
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
	}
}
