/*
 * Describes detector types and reads and writes detector sections of the project file. The byte
 * constants give each type's code twice, once in the F1 numbering and once in the F2 numbering.
 * Meldertyp holds one configured type with both keys, its currents, module kind and text index.
 * Melder is one detector: FromString builds it from an "[R ss A aaa]" header and T, G, M, D and P1
 * to P8 lines, and ToString writes the same layout back. Type lookups use the statically cached
 * "Meldertypen" configuration list and compare TypCode with Key on an F1 BMZ and with KeyF2
 * otherwise, so one code can mean different types.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	/// <summary>
	/// Meldertypen (Auswal bei Meldererzeugung)
	/// </summary>
	/// <remarks>
	/// Präfix CHQ_: Cerberus HighQ Protokoll für F1, F2, Sintesi, Cerberus Ring
	/// Achtung: die Typ-nummern von F2 sind von den F1-Codes/BMZ-Interpretation abgesetzt
	/// </remarks>
	public class Meldertyp
	{
		/// <summary>
		/// F1 codes are not all distinct: XP95_M_F1 and CHQ_WSB_F1 are both 29, and CHQ_CP_F1
		/// equals KEIN_MELDER (0), so a code alone cannot tell these apart.
		/// </summary>
		public const byte CHQ_B_F1 = 120;
		public const byte CHQ_BS_F1 = 94;
		public const byte YBO_BS_F1 = 90;
		public const byte CHQ_WS2_F1 = 91;
		public const byte YBO_BSB_F1 = 92;
		public const byte CHQ_CP_F1 = 0;
		public const byte HCP_E_F1 = 8;
		public const byte CHQ_S_F1 = 57;
		public const byte ALG_E_F1 = 136;
		public const byte ALK_E_F1 = 137;
		public const byte ACA_E_F1 = 216;
		public const byte ATG_E_F1 = 152;
		public const byte ACB_E_F1 = 240;
		public const byte AIE_E_F1 = 168;
		public const byte YCA_RL3H2_F1 = 18;
		public const byte YCA_RL5H2_F1 = 20;
		public const byte CHQ_MZ_F1 = 21;
		public const byte CHQ_Z_F1 = 25;
		public const byte CHQ_R_F1 = 124;
		public const byte CHQ_SIO_F1 = 125;
		public const byte CHQ_FIO_F1 = 122;
		public const byte CHQ_AB_F1 = 65;
		public const byte CHQ_ARI_F1 = 66;
		public const byte CHQ_POM_F1 = 126;
		public const byte YBO_POM_F1 = 127;
		public const byte NT_FIO_F1 = 28;
		public const byte CHQ_WSB_F1 = 29;
		public const byte XPLO_O_F1 = 69;
		public const byte XPLO_H_F1 = 70;
		public const byte XPLO_HH_F1 = 78;
		public const byte XP95_I_F1 = 3;
		public const byte XP95_O_F1 = 5;
		public const byte XP95_H_F1 = 6;
		public const byte XP95_RB_F1 = 13;
		public const byte XP95_HH_F1 = 14;
		public const byte XP95_M_F1 = 29;
		public const byte XP95_MCP_F1 = 31;
		public const byte XP95_IR_F1 = 251;
		public const byte XP95_B_F1 = 37;
		public const byte DISC_I_F1 = 131;
		public const byte DISC_O_F1 = 133;
		public const byte DISC_H_F1 = 134;
		public const byte DISC_M_F1 = 157;
		public const byte DISC_C_F1 = 139;
		public const byte DISC_MCP_F1 = 159;
		public const byte DISC_SBB_F1 = 145;
		public const byte S90_SCU_F1 = 97;
		public const byte S90_IO_F1 = 98;
		public const byte S90_I_F1 = 99;
		public const byte S90_ZMU_F1 = 100;
		public const byte S90_O_F1 = 101;
		public const byte S90_H_F1 = 102;
		public const byte S90_MCP_F1 = 103;
		// Module
		public const byte XP95_SMU_F1 = 12;
		public const byte XP95_ZMU_F1 = 4;
		public const byte XP95_IO_F1 = 2;
		public const byte XP95_SCU_F1 = 1;

		/// <summary>
		/// F2 codes form a numbering of their own; the same number can name different types, e.g.
		/// 94 is CHQ_BS_F1 but XP95_H_F2.
		/// </summary>
		public const byte CHQ_B_F2 = 11;
		public const byte CHQ_BS_F2 = 10;
		public const byte YBO_BS_F2 = 20;
		public const byte CHQ_WS2_F2 = 21;
		public const byte YBO_BSB_F2 = 22;
		public const byte CHQ_CP_F2 = 2;
		public const byte HCP_E_F2 = 23;
		public const byte CHQ_S_F2 = 7;
		public const byte ALG_E_F2 = 15;
		public const byte ALK_E_F2 = 27;
		public const byte ACA_E_F2 = 18;
		public const byte ATG_E_F2 = 16;
		public const byte ACB_E_F2 = 19;
		public const byte AIE_E_F2 = 17;
		public const byte YCA_RL3H2_F2 = 3;
		public const byte YCA_RL5H2_F2 = 4;
		public const byte CHQ_MZ_F2 = 5;
		public const byte CHQ_Z_F2 = 6;
		public const byte CHQ_R_F2 = 13;
		public const byte CHQ_SIO_F2 = 14;
		public const byte CHQ_FIO_F2 = 12;
		public const byte CHQ_AB_F2 = 8;
		public const byte CHQ_ARI_F2 = 9;
		public const byte CHQ_POM_F2 = 25;
		public const byte YBO_POM_F2 = 26;
		public const byte NT_FIO_F2 = 28;
		public const byte CHQ_WSB_F2 = 29;
		public const byte XPLO_O_F2 = 109;
		public const byte XPLO_H_F2 = 110;
		public const byte XPLO_HH_F2 = 111;
		public const byte XP95_I_F2 = 91;
		public const byte XP95_O_F2 = 93;
		public const byte XP95_H_F2 = 94;
		public const byte XP95_RB_F2 = 96;
		public const byte XP95_HH_F2 = 97;
		public const byte XP95_M_F2 = 99;
		public const byte XP95_MCP_F2 = 100;
		public const byte XP95_IR_F2 = 98;
		public const byte XP95_B_F2 = 108;
		public const byte DISC_I_F2 = 101;
		public const byte DISC_O_F2 = 102;
		public const byte DISC_H_F2 = 103;
		public const byte DISC_M_F2 = 106;
		public const byte DISC_C_F2 = 104;
		public const byte DISC_MCP_F2 = 107;
		public const byte DISC_SBB_F2 = 105;
		public const byte S90_SCU_F2 = 82;
		public const byte S90_IO_F2 = 83;
		public const byte S90_I_F2 = 84;
		public const byte S90_ZMU_F2 = 85;
		public const byte S90_O_F2 = 86;
		public const byte S90_H_F2 = 87;
		public const byte S90_MCP_F2 = 88;
		// Module
		public const byte XP95_SMU_F2 = 95;
		public const byte XP95_ZMU_F2 = 92;
		public const byte XP95_IO_F2 = 90;
		public const byte XP95_SCU_F2 = 89;
		/// <summary>
		/// SEC15, VIRTUELL and GRENZWERT carry no F1/F2 suffix and sit at 252 to 254.
		/// </summary>
		public const byte SEC15 = 252;

		public const byte VIRTUELL = 253;
		public const byte GRENZWERT = 254;
		public const byte KEIN_MELDER = 0;

		private int i_ruhe;			// Ruhestrom, also Typcode
		private int i_alarm;		// Alarmstrom
		private int i_sleep;		// Sleep Strom
		private string hersteller = "";
		private int image = -1;
		private int key = - 1;
		private int keyF2 = - 1;
		private string typ = "";
		private string name = "";
		private string modul = "";
		private string editTyp="";
		private int input = 0;
		private int output = 0;
		private int anz = 0;
		private XmlNode editInfo = null;
		private int textindex = -1;

		public Meldertyp() {}

		/// <summary>
		/// Note the order: k2, the F2 key, comes before k, the F1 key. h is a text index given as a
		/// string and is looked up in Sprache.tx at once, so Hersteller holds the translated name;
		/// a non-numeric h makes int.Parse throw.
		/// </summary>
		public Meldertyp(string h, int k2, int k, string t, string n, string edTyp, int i, int o, string mdl, XmlNode ei, int ti, int im, int ru, int al, int sl)
		{
			hersteller = Sprache.tx[int.Parse(h)];
			key = k;
			keyF2 = k2;
			typ = t;
			name = n;
			editTyp = edTyp;
			output = o;
			input = i;
			modul = mdl;
			editInfo = ei;
			textindex = ti;
			image = im;
			i_ruhe = ru;
			i_alarm = al;
			i_sleep = sl;
		}

		/// <summary>Edit-Info</summary>
		public XmlNode EditInfo
		{
			get
			{
				return editInfo;
			}
		}		

		/// <summary>Hersteller</summary>
		public string Hersteller
		{
			get
			{
				return hersteller;
			}
			set
			{
				hersteller = value;
			}
		}

		/// <summary>Spezialeditor zuweisen zum Erzeugen von Meldern aus diesem Typ oder nicht vorhanden ("")</summary>
		public string EditTyp
		{
			get
			{
				return editTyp;
			}
			set
			{
				editTyp = value;
			}
		}

		/// <summary>Nenn-Ruhestrom</summary>
		public int I_Ruhe
		{
			get
			{
				return i_ruhe;
			}
			set
			{
				i_ruhe = value;
			}
		}

		/// <summary>Alarmstrom</summary>
		public int I_Alarm
		{
			get
			{
				return i_alarm;
			}
			set
			{
				i_alarm = value;
			}
		}

		/// <summary>Sleep-Strom</summary>
		public int I_Sleep
		{
			get
			{
				return i_sleep;
			}
			set
			{
				i_sleep = value;
			}
		}

		/// <summary>Datenbank-Schlüssel</summary>
		public int Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}

		/// <summary>Datenbank-Schlüssel F2</summary>
		public int KeyF2
		{
			get
			{
				return keyF2;
			}
			set
			{
				keyF2 = value;
			}
		}

		/// <summary>Typ lt. HSK</summary>
		public string Typ
		{
			get
			{
				return typ;
			}
			set
			{
				typ = value;
			}
		}

		/// <summary>Name des Typs in der aktuellen Sprache</summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>Index in die Sprachfelder für die Bezeichnung des Melders in der aktuellen Sprache</summary>
		public int Textindex
		{
			get
			{
				return textindex;
			}
		}

		/// <summary>Modularten</summary>
		public enum ModulTyp { Kein = 0, Eingang = 1, Ausgang = 2, EA = 3 };

		/// <summary>
		/// Modulart
		/// </summary>
		public ModulTyp ModulArt
		{
			// Matching is exact and case-sensitive; any other modul string, including the empty
			// default, gives Kein.
			get
			{
				if (modul == "e") return ModulTyp.Eingang;
				else if (modul == "a") return ModulTyp.Ausgang;
				else if (modul == "ea") return ModulTyp.EA;
				return ModulTyp.Kein;
			}
		}
		/// <summary>
		/// Name "X" with Typ "Y" gives "X (Y)"; an empty Typ gives just the name.
		/// </summary>
		public string FullName
		{
			get
			{
				if (Typ == string.Empty) return Name;
				return Name+" ("+Typ+")";
			}
		}

		public int Input
		{
			get { return input; }
			set { input = value; }
		}
		public int Output
		{
			get { return output; }
			set { output = value; }
		}
		public int Anz
		{
			get { return anz; }
			set { anz = value; }
		}
		public int Image
		{
			get { return image; }
			set { image = value; }
		}
	}


	/// <summary>
	/// Melder-Block
	/// </summary>
	public class Melder : PrgBlock
	{
		/// <summary>
		/// F1-Typcodes der Melder mit Verschmutzungsberechnung (Hochiki H_..., Apollo A_...).
		/// </summary>
		public enum MeldertypOpt
		{
			/// <summary>
			/// Inside Melder the plain name Meldertyp refers to the string property below, so the
			/// constants are reached through PrgBlocks. The values are F1 codes, e.g. H_OPT is 136.
			/// </summary>
			H_OPT = PrgBlocks.Meldertyp.ALG_E_F1,
			H_HDOPT = PrgBlocks.Meldertyp.ALK_E_F1,
			H_HORWICHOPT = PrgBlocks.Meldertyp.AIE_E_F1,
			H_HD_IOMD = PrgBlocks.Meldertyp.ACA_E_F1,
			A_HD = PrgBlocks.Meldertyp.S90_I_F1,
			A_H = PrgBlocks.Meldertyp.XPLO_O_F1,
			A_H_V_ANA = PrgBlocks.Meldertyp.XP95_M_F1
		}

		/// <summary>
		/// F2-Typcodes der Hochiki-Melder mit Verschmutzungsberechnung.
		/// </summary>
		public enum MeldertypOptF2
		{
			/// <summary>
			/// Only four members: the three A_ members of MeldertypOpt have no counterpart here.
			/// Values are F2 codes, e.g. H_OPT is 15.
			/// </summary>
			H_OPT = PrgBlocks.Meldertyp.ALG_E_F2,
			H_HDOPT = PrgBlocks.Meldertyp.ALK_E_F2,
			H_HORWICHOPT = PrgBlocks.Meldertyp.AIE_E_F2,
			H_HD_IOMD = PrgBlocks.Meldertyp.ACA_E_F2
		}

		/// <summary>
		/// Neither is read by FromString or written by ToString; they change only through EA_Nr and
		/// EA_Typ.
		/// </summary>
		int ea_nr;		// EA-Nummer gemäß Fertigungslistung
		int ea_typ;		// Modultyp (Eingang, Ausgang, E/A)

		private string text = "";
		private int gruppe = 0;
		private int segment = 0;
		private int adresse = 0;
		private int nr = 0;
		private int typcode = PrgBlocks.Meldertyp.ALG_E_F1;
		private int anst_gr = 0;
		/// <summary>
		/// Eight slots for P1 to P8. Parameter hands out this same array, so a caller's writes
		/// change this detector.
		/// </summary>
		private int[] parameter = new int[8];

		/// <summary>Standardkonstruktor für Serialisierung</summary>
		public Melder()
		{
			// The default code depends on the BMZ type at construction time: 15 (ALG_E_F2) on F2,
			// otherwise 136 (ALG_E_F1).
			BMZ b = new BMZ();
			if (b.BMZtyp == "F2")
				typcode = PrgBlocks.Meldertyp.ALG_E_F2;
			else
				typcode = PrgBlocks.Meldertyp.ALG_E_F1;
		}

		/// <summary>Konstruktor mit Adresse</summary>
		public Melder(int adr) : this()
		{
			// Chains to the parameterless constructor first, so the BMZ-dependent default code is
			// set before the address.
			adresse = adr;
		}

		/// <summary>
		/// Liste der Meldertypen
		/// </summary>
		public static Meldertyp[] Typen
		{
			get
			{
				// The list is fetched from the configuration section once and kept, so the counts
				// the callers store in its entries stay (Mono runs the section handler anew on
				// every GetConfig).
				if (typen == null)
					typen = (Meldertyp[])System.Configuration.ConfigurationSettings.GetConfig("Meldertypen");
				return typen;
			}
		}
		private static Meldertyp[] typen;

		/// <summary>
		/// Meldertyp als lesbarer Text
		/// </summary>
		public string Meldertyp
		{
			get
			{
				BMZ b = new BMZ();
				// Returns the FullName of the first entry whose key matches, or "-" when none
				// does; any BMZ type other than F1 compares KeyF2.
				if (b.BMZtyp == "F1")
				{
                    foreach (Meldertyp t in Typen)
						if (t.Key == TypCode)
							return t.FullName;
				}
				else	// F2
				{
					foreach (Meldertyp t in Typen)
                    if (t.KeyF2 == TypCode) return t.FullName;
				}
				return "-";
			}
		}

		/// <summary>
		/// Meldertyp als Referenz auf das Textelement der Typenliste
		/// </summary>
		public Meldertyp TypObject
		{
			get
			{
				BMZ b = new BMZ();
				if (b.BMZtyp == "F1")
				{
                    // Meldertyp returns the FullName of the first key match, so this loop returns
                    // that same first matching entry.
                    foreach (Meldertyp t in Typen)
						if (t.Key == TypCode && t.FullName == Meldertyp) return t;

					// When no entry matches, a temporary detector gets the OEM's default code and
					// its TypObject is returned instead; for any other OEM it keeps the
					// constructor's default ALG_E code.
					Melder m = new Melder();
					if (b.OEM == "SELVEVIK") m.TypCode = PrgBlocks.Meldertyp.ALG_E_F1;
					else if (b.OEM=="Schraner" || b.OEM=="Apollo")
						m.TypCode = PrgBlocks.Meldertyp.XP95_O_F1;
					return m.TypObject;
				}
					// BMZtyp=F2
                else
				{
					foreach (Meldertyp t in Typen)
						if (t.KeyF2 == TypCode && t.FullName == Meldertyp) return t;

					Melder m = new Melder();
					if (b.OEM == "SELVEVIK") m.TypCode = PrgBlocks.Meldertyp.ALG_E_F2;
					else if (b.OEM == "Schraner" || b.OEM=="Apollo")
						m.TypCode = PrgBlocks.Meldertyp.XP95_O_F2;
					return m.TypObject;
				}
				}
			}

		/// <summary>Art des zugeordneten Moduls</summary>
		public Meldertyp.ModulTyp ModulArt
		{
			get
			{
				// Resolves the type anew on every call through TypObject, so it follows later
				// TypCode changes.
				return TypObject.ModulArt;
			}
		}

		/// <summary>Meldertypenspezifische Parameter</summary>
		public int[] Parameter
		{
			get
			{
				return parameter;
			}
		}

		/// <summary>Löschen der Parameter bei verändertem Melder</summary>
		public void ClearParameter()
		{
			for (int i = 0; i < parameter.Length; i++)
				parameter[i] = 0;
		}

		/// <summary>
		/// Liste der Hersteller von Meldertypen
		/// </summary>
		public static string[] Hersteller
		{
			get
			{
				// Manufacturer names in order of first appearance in Typen, each once;
				// ArrayList.Contains compares the strings by value.
				ArrayList a = new ArrayList();
				foreach (Meldertyp f in Typen)
					if (!a.Contains(f.Hersteller)) 
						a.Add(f.Hersteller);
				return (string[])a.ToArray(typeof(string));
			}
		}

		/// <summary>
		/// Liste der Meldertypen eines Herstellers in der gewünschten Sprache
		/// </summary>
		/// <param name="Hersteller">Der Hersteller</param>
		/// <returns>Die Meldertypen des Herstellers</returns>
		public static Meldertyp[] HerstellerTypen(string Hersteller)
		{
			ArrayList a = new ArrayList();
			foreach (Meldertyp f in Typen)
			{
				if (f.Hersteller == Hersteller)
				{
					// Writes the translated name into the cached entry that all callers share, so
					// every later Name and FullName of that type returns it.
					f.Name = Sprache.tx[f.Textindex];
					a.Add(f);
				}
			}
			return (Meldertyp[])a.ToArray(typeof(Meldertyp));
		}


		/// <summary>Typ des Melders</summary>
		public int TypCode
		{
			get { return typcode; }
			set { typcode = value; }
		}

		/// <summary>Name des Melders</summary>
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		/// <summary>Vollständige Adresse des Melders</summary>
		public int Adresse
		{
			get { return adresse; }
			set { adresse = value; }
		}

		/// <summary>Adresse + Typname</summary>
		public string Info
		{
			// The getter shows only the address after the text at tx[60]; the setter changes text,
			// not the address.
			get { return Sprache.tx[60] + Adresse.ToString(FormatStrings.F3); }	// "Adresse: "
            set { text = value; }
        }

		/// <summary>Konstruktor der Klasse</summary>
		public Melder(string t, int g, int s, int a, byte n, byte tp)
		{
			text = t;
			// Negative group and segment are raised to 0. This constructor doesn't chain to
			// this(), so typcode comes only from tp and the BMZ is not read; n and tp are bytes,
			// so they lie between 0 and 255.
			gruppe = System.Math.Max(g, 0);
			segment = System.Math.Max(s, 0);
			adresse = a;
			nr = n;
            typcode = tp;
		}

		/// <summary>
		/// Kleiner Text für die Hinweismeldung
		/// </summary>
		public override string Typ
		{
			get
			{
				return Sprache.tx[64];	// "Melder";
			}
		}

		/// <summary>
		/// Token-Text, nach dem die Blöcke in einer Datei sortiert werden können
		/// </summary>
		protected override string Token
		{
			get
			{
				return "[R ";
			}
		}

		/// <summary>
		/// Ringleitungsnummer
		/// </summary>
		public int Ring
		{
			get
			{
				// Two segments per ring, with integer division: segments 1 and 2 give ring 1, and
				// 3 and 4 give ring 2. Segment 0 gives (-1)/2 = 0, because C# truncates toward
				// zero, so it also gives ring 1.
				return 1 + ((segment - 1) / 2);
			}
		}

		/// <summary>
		/// Segmentnummer
		/// </summary>
		public int Segment
		{
			get
			{
				return segment;
			}
			set
			{
				segment = value;
			}
		}

		/// <summary>
		/// Gruppennummer
		/// </summary>
		public int Gruppe
		{
			get
			{
				return gruppe;
			}
			set
			{
				gruppe = value;
			}
		}

		/// <summary>
		/// Melder-Nummer
		/// </summary>
		public int Nummer
		{
			get
			{
				return nr;
			}
			set
			{
				nr = value;
			}
		}


		/// <summary>
		/// EA-Nummer gemäß Fertigungslistung
		/// </summary>
		public int EA_Nr
		{
			get
			{
				return ea_nr;
			}
			set
			{
				ea_nr = value;
			}
		}

		/// <summary>
		/// Modultyp gemäß Fertigungslistung
		/// </summary>
		public int EA_Typ
		{
			get
			{
				return ea_typ;
			}
			set
			{
				ea_typ = value;
			}
		}

		/// <summary>
		/// Anstgruppe gemäß Fertigungslistung
		/// </summary>
		public string ANST_GR
		{
			get
			{
				// Comes from P2, that is parameter[1], not from a field of its own.
				return parameter[1].ToString();
			}
		}

		/// <summary>
		/// Meldetext aus dem Blockstring holen
		/// </summary>
		/// <param name="block">Datenblock</param>
		/// <returns>Fehlerhaften Block</returns>
		public override PrgBlock FromString(string block)
		{
			if (!BlockMatch(block))
				return null;
			string line = null;
			BMZ b = new BMZ();

			Melder a = new Melder();
			while ((line = ReadLine(ref block)) != null)
			{
				if (line.ToUpper().StartsWith(Token))	// Adresse
				{
					try
					{
						// Fixed positions after the three-character token: "[R 01 A 005]" gives
						// segment 1 from characters 3-4 and address 5 from characters 8-10. A
						// short or non-numeric header throws, and the catch makes the whole result
						// null.
						a.segment = int.Parse(line.Substring(3, 2));
						a.adresse = int.Parse(line.Substring(8, 3));
						// The header resets the type code to the BMZ default; a D line read after
						// it overrides that code.
						if (b.BMZtyp == "F2")
							a.TypCode = PrgBlocks.Meldertyp.ALG_E_F2;
						else
							a.TypCode = PrgBlocks.Meldertyp.ALG_E_F1;
					}
					catch
					{
						a = null;
						break;
					}
				}
				else
				{
					// Names are matched exactly and unknown ones are skipped. T keeps the raw
					// Value, all other keys use IntValue, and P1 to P8 fill parameter[0] to
					// parameter[7].
					NameValuePair nv = Expression(line);
					if (nv.Name == "T") a.text = nv.Value;
					else if (nv.Name == "G") a.gruppe = nv.IntValue;
					else if (nv.Name == "M") a.nr = nv.IntValue;
					else if (nv.Name == "D") a.typcode = nv.IntValue;
					else if (nv.Name == "P1") a.parameter[0] = nv.IntValue;
					else if (nv.Name == "P2") a.parameter[1] = nv.IntValue;
					else if (nv.Name == "P3") a.parameter[2] = nv.IntValue;
					else if (nv.Name == "P4") a.parameter[3] = nv.IntValue;
					else if (nv.Name == "P5") a.parameter[4] = nv.IntValue;
					else if (nv.Name == "P6") a.parameter[5] = nv.IntValue;
					else if (nv.Name == "P7") a.parameter[6] = nv.IntValue;
					else if (nv.Name == "P8") a.parameter[7] = nv.IntValue;
				}
			}
			return a;
		}

		/// <summary>
		/// Gibt den BMZ-Datenteil zurück
		/// </summary>
		/// <param name="sw">Firmwareversion</param>
		/// <returns>Melder-Produktionsdaten</returns>
		public override string ToString(string sw)
		{
			// Writes the layout FromString reads, including all eight parameters; sw is not used.
			string reinit = 
				Token + segment.ToString(FormatStrings.F2) + " A " + adresse.ToString(FormatStrings.F3) + "]" + CRLF +
				"T=" + text + CRLF +
				"G=" + gruppe.ToString(FormatStrings.F4) + CRLF +
				"M=" + nr.ToString(FormatStrings.F3) + CRLF +
				"D=" + typcode.ToString(FormatStrings.F3) + CRLF +
				"P1=" + parameter[0].ToString(FormatStrings.F3) + CRLF +
				"P2=" + parameter[1].ToString(FormatStrings.F3) + CRLF +
				"P3=" + parameter[2].ToString(FormatStrings.F3) + CRLF +
				"P4=" + parameter[3].ToString(FormatStrings.F3) + CRLF +
				"P5=" + parameter[4].ToString(FormatStrings.F3) + CRLF +
				"P6=" + parameter[5].ToString(FormatStrings.F3) + CRLF +
				"P7=" + parameter[6].ToString(FormatStrings.F3) + CRLF +
				"P8=" + parameter[7].ToString(FormatStrings.F3) + CRLF;
			return reinit;
		}
	}

	/// <summary>
	/// Umprogrammierung eines Melders in den Empfindlichkeitsbits (E) der Diagnose; OEHD enthält die Bits von OE.
	/// </summary>
	public enum MeldergruppenTyp
	{
		/// <summary>
		/// Masks in the top two bits of a byte: 0xC0 is 0x40 plus 0x80.
		/// </summary>
		M_ID_OE = 0x40,
		M_ID_OEHD = 0xC0
	}

	/// <summary>
	/// Bits des Meldungszustands (Z) der Melderdiagnose.
	/// </summary>
	public enum MeldungsTyp
	{
		/// <summary>
		/// Single-bit flags from 1 to 64 that can be combined. M_ALL_ALARMSTROB is 255, all eight
		/// low bits, while M_ALARMSTROB is bit 15 (32768) and lies outside a byte.
		/// </summary>
		M_ALARM = 1,
		M_VORALARM = 2,
		M_ERDSCHLU = 4,
		M_STOER = 8,
		M_UNTERBR = 16,
		M_FEHLER = 32,
		M_ABSCHALT = 64,
		M_ALL_ALARMSTROB = 255,
		M_ALARMSTROB = 32768
	}
}
