/*
 * Parses a diagnostic trigger-event block into a new AuslEreig_Diag and builds readable text from
 * its numeric fields. FromString fills the fields from key=value lines, and Info combines them
 * with labels from the *_Info lookups. Those lookups, and both Parameter overloads, search a
 * static StrgParam table built from the "SteuerungsParameter" config section. Each constructor
 * builds that table only while it is still null. A Parameter call made before any instance exists
 * therefore finds no table. Zst turns the state value into one of two texts.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Xml;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	/// <summary>
	/// Diagnostic view of a trigger event. It uses the same keys as AuslEreig plus "Z" for state.
	/// ToString returns its argument, so this block is only read.
	/// </summary>
	public class AuslEreig_Diag : PrgBlock
	{
		#region --- common data and methods

		/// <summary>
		/// This class has its own cache, separate from AuslEreig's, built from the same config
		/// section.
		/// </summary>
		private static StrgParam[]	param = null;

		/// <summary>
		/// EATypcode below returns AuslEreig.EATypCode, not this enum.
		/// </summary>
		public enum EATypCode { OC_Ausgang = 1, Relais = 2, Steuerlinie = 3, Ausgangsmodul = 4, Eingangsmodul = 5, 
									Eingang = 6, Eingangslinie = 7, Sondertaste = 8, Unbekannt = 0 }

		/// <summary>
		/// Reads the EATyp, Kennung, Ausgangstyp and Operator lists in that order. Each "name"
		/// attribute is parsed twice: once to fetch the label from Sprache.tx, and once to be kept
		/// as the text index. "value" becomes the code that the lookups compare.
		/// </summary>
		private void InitParams ()
		{
			ArrayList alist = new ArrayList ();
			XmlNode xml = (XmlNode) ConfigurationSettings.GetConfig ("SteuerungsParameter");
			foreach (XmlNode node in xml.SelectNodes ("./EATypen/EATyp")) 
			{
				XmlAttributeCollection attributes = node.Attributes;
				alist.Add (new StrgParam (StrgParam.ParamTyp.EATyp, Sprache.tx[Int32.Parse (attributes ["name"].Value)],
					Int32.Parse (attributes ["name"].Value), Int32.Parse (attributes ["value"].Value)));
			}
			foreach (XmlNode node in xml.SelectNodes ("./Kennungen/Kennung")) 
			{
				XmlAttributeCollection attributes = node.Attributes;
				alist.Add (new StrgParam (StrgParam.ParamTyp.Kennung, Sprache.tx[Int32.Parse (attributes ["name"].Value)],
					Int32.Parse (attributes ["name"].Value), Int32.Parse (attributes ["value"].Value)));
			}
			foreach (XmlNode node in xml.SelectNodes ("./Ausgangstypen/Ausgangstyp")) 
			{
				XmlAttributeCollection attributes = node.Attributes;
				alist.Add (new StrgParam (StrgParam.ParamTyp.Ausgangstyp, Sprache.tx[Int32.Parse (attributes ["name"].Value)],
					Int32.Parse (attributes ["name"].Value), Int32.Parse (attributes ["value"].Value)));
			}
			foreach (XmlNode node in xml.SelectNodes ("./Operatoren/Operator")) 
			{
				XmlAttributeCollection attributes = node.Attributes;
				alist.Add (new StrgParam (StrgParam.ParamTyp.Operator, Sprache.tx[Int32.Parse (attributes ["name"].Value)],
					Int32.Parse (attributes ["name"].Value), Int32.Parse (attributes ["value"].Value)));
			}

			// The table is assigned only after all four loops finish. If an attribute fails to
			// parse, param stays null and the next constructor tries the load again.
			param = (StrgParam[]) alist.ToArray (typeof (StrgParam));
		}

		/// <summary>
		/// Builds a new array on each call, keeping config order, and returns an empty array when
		/// no entry has that type. Before any constructor has run, param is null and the foreach
		/// throws NullReferenceException.
		/// </summary>
		public static	StrgParam[] Parameter (StrgParam.ParamTyp filter)
		{
			ArrayList alist = new ArrayList ();
			foreach (StrgParam p in param) if (p.Typ == filter) alist.Add (p);
			return (StrgParam[]) alist.ToArray (typeof (StrgParam));
		}

		/// <summary>
		/// Returns the shared array itself, so a caller that writes into its slots changes the
		/// table for every instance of this class.
		/// </summary>
		public static	StrgParam[] Parameter ()
		{ return param; }

		#endregion

		#region --- Properties

		/// <summary>
		/// Starts with the BMZ number and the type text. Only module types add segment/address, and
		/// there is no LED handling.
		/// </summary>
		public 	string	Info
		{
			get
			{
				string	s = Sprache.tx[351] + " " + bmz.ToString (FormatStrings.F3) + "  " + EATyp_Info + " ";

				if ((EATypcode == AuslEreig.EATypCode.Ausgangsmodul) || (EATypcode == AuslEreig.EATypCode.Eingangsmodul))
				{
					s = s + segment.ToString (FormatStrings.F2) + "/" + adresse.ToString (FormatStrings.F3) + "/";
				}

				s += eanr.ToString (FormatStrings.F2); 
				// The BMZ number already opens the string here, so the arrow is followed only by
				// the identifier text.
				s += "  ->  ";
				s += " " + Kennung_Info;
				// Unlike AuslEreig, 128 is listed here and 18 is not, so 18 falls through and
				// prints nothing more.
				if ((kennung <= 4)			||
					(kennung == 128)		||
					(kennung == 129)		||
					(kennung == 16))
				{
					s += " " + Gruppe1.ToString (FormatStrings.F4) + "/" + Melder1.ToString (FormatStrings.F3);
					// The switch maps 9 and 10 to Unbekannt (0), so those types also get the
					// second pair.
					if ((kennung >= 5)										||
						(EATypcode <= AuslEreig.EATypCode.Ausgangsmodul))
					{
						s += " - " + Gruppe2.ToString (FormatStrings.F4) + "/" + Melder2.ToString (FormatStrings.F3);
					}
				}
				else
				{
					// Kennung 15 prints the two group numbers only, with no detector numbers.
					if (kennung == 15)
					{
						s += " " + Gruppe1.ToString (FormatStrings.F4) + " - " + Gruppe2.ToString (FormatStrings.F4);
					}
					// Only 130 shows output details. Output type 4 adds the Ausg numbers with
					// two-digit groups.
					if (kennung == 130)
					{
						s += " " + Ausgangstyp_Info;
						if (ausgangstyp == 4)
						{
							s += " " + Gruppe1.ToString (FormatStrings.F2) + "/" + Melder1.ToString (FormatStrings.F3) + "/" + Ausg1.ToString (FormatStrings.F1)
								+ " - " + Gruppe2.ToString (FormatStrings.F2) + "/" + Melder2.ToString (FormatStrings.F3) + "/" + Ausg2.ToString (FormatStrings.F1);
						}
						else
						{
							s += " " + Gruppe1.ToString (FormatStrings.F3) + " - " + Gruppe2.ToString (FormatStrings.F3);
						}
					}
				}
				return s;
			}
		}

		public 	override string Typ { get { return Sprache.tx[47]; } }

		protected 		override string Token { get { return "[AL "; } }

		public 	int		Nummer
		{
			get { return nr; }
			set { nr = value; }
		}

		public 	int		BMZ
		{
			get { return bmz; }
			set	{ bmz = value; }
		}

		public 	int		EATyp
		{
			get { return eatyp; }
			set	{ eatyp = value; }
		}

		public	AuslEreig.EATypCode	EATypcode
		{
			get
			{
				// Only 1 to 8 are mapped, and anything else gives Unbekannt. Returning AuslEreig's
				// enum lets callers compare the result directly with AuslEreig values.
				switch (eatyp)
				{
					case 1:		return AuslEreig.EATypCode.OC_Ausgang;
					case 2:		return AuslEreig.EATypCode.Relais;
					case 3:		return AuslEreig.EATypCode.Steuerlinie;
					case 4:		return AuslEreig.EATypCode.Ausgangsmodul;
					case 5:		return AuslEreig.EATypCode.Eingangsmodul;
					case 6:		return AuslEreig.EATypCode.Eingang;
					case 7:		return AuslEreig.EATypCode.Eingangslinie;
					case 8:		return AuslEreig.EATypCode.Sondertaste;
					default:	return AuslEreig.EATypCode.Unbekannt;
				}
			}
		}

		/// <summary>
		/// The first entry that matches both type and code wins. Its Bezeichnung is rewritten from
		/// Sprache.tx on each read, which changes the shared cached object. "?" means the code is
		/// not in the config.
		/// </summary>
		public 	string	EATyp_Info
		{
			get 
			{ 
				foreach (StrgParam p in param) 
				{
					if (p.Typ == StrgParam.ParamTyp.EATyp)
						if (eatyp == p.Value) 
						{
							p.Bezeichnung = Sprache.tx[p.Textindex];
							return p.Bezeichnung;
						}
				}
				return "?"; 
			}
		}

		/// <summary>
		/// Same lookup as EATyp_Info, over Kennung entries keyed by kennung.
		/// </summary>
		public 	string	Kennung_Info
		{
			get 
			{ 
				foreach (StrgParam p in param) 
				{
					if (p.Typ == StrgParam.ParamTyp.Kennung)
						if (kennung == p.Value) 
						{
							p.Bezeichnung = Sprache.tx[p.Textindex];
							return p.Bezeichnung;
						}
				}
				return "?"; 
			}
		}

		/// <summary>
		/// Same lookup, over Ausgangstyp entries keyed by ausgangstyp.
		/// </summary>
		public 	string	Ausgangstyp_Info
		{
			get 
			{ 
				foreach (StrgParam p in param) 
				{
					if (p.Typ == StrgParam.ParamTyp.Ausgangstyp)
						if (ausgangstyp == p.Value) 
						{
							p.Bezeichnung = Sprache.tx[p.Textindex];
							return p.Bezeichnung;
						}
				}
				return "?"; 
			}
		}

		/// <summary>
		/// Same lookup, over Operator entries keyed by andor, which FromString reads from the "V"
		/// key.
		/// </summary>
		public 	string	Operator_Info
		{
			get 
			{ 
				foreach (StrgParam p in param) 
				{
					if (p.Typ == StrgParam.ParamTyp.Operator)
						if (andor == p.Value) 
						{
							p.Bezeichnung = Sprache.tx[p.Textindex];
							return p.Bezeichnung;
						}
				}
				return "?"; 
			}
		}


		public 	int		Segment
		{
			get { return segment; }
			set	{ segment = value; }
		}
 
		public 	int		Adresse
		{
			get { return adresse; }
			set	{ adresse = value; }
		}
 
		public 	int		EANummer
		{
			get { return eanr; }
			set	{ eanr = value; }
		}
 
		public 	int		Kennung
		{
			get { return kennung; }
			set	{ kennung = value; }
		}
 
		public 	int		Ausgangstyp
		{
			get { return ausgangstyp; }
			set	{ ausgangstyp = value; }
		}
 
		public 	int		Operator
		{
			get { return andor; }
			set	{ andor = value; }
		}
 
		public 	int		Gruppe1
		{
			get { return gruppe1; }
			set	{ gruppe1 = value; }
		}
 
		public 	int		Gruppe2
		{
			get { return gruppe2; }
			set	{ gruppe2 = value; }
		}
 
		public 	int		Melder1
		{
			get { return melder1; }
			set	{ melder1 = value; }
		}
 
		public 	int		Melder2
		{
			get { return melder2; }
			set	{ melder2 = value; }
		}
 
		public 	int		Ausg1
		{
			get { return ausg1; }
			set	{ ausg1 = value; }
		}
 
		public 	int		Ausg2
		{
			get { return ausg2; }
			set	{ ausg2 = value; }
		}
 
		/// <summary>
		/// Only bit 0 of zst decides the text: zst=3 gives text 448 and zst=2 gives 446. Each read
		/// also overwrites status.
		/// </summary>
		public 	string		Zst
		{
			get 
			{ 
				if ((zst & 0x01) != 0) status = Sprache.tx[448]; else status = Sprache.tx[446]; 
				return status; 
			}
		}

		#endregion

		#region --- Fields

		/// <summary>
		/// Holds the most recent text from Zst and is written only by that getter.
		/// </summary>
		private	string	status;
		private 		int		nr = 0;
		private 		int		bmz = 0;
		private 		int		eatyp = 0;
		private 		int		segment = 0;
		private 		int		adresse = 0;
		private 		int		eanr = 0;
		private 		int		kennung = 0;
		private 		int		ausgangstyp = 0;
		private 		int		andor = 0;
		private 		int		gruppe1 = 0;
		private 		int		gruppe2 = 0;
		private 		int		melder1 = 0;
		private 		int		melder2 = 0;
		private			int		ausg1 = 0;
		private 		int		ausg2 = 0;
		/// <summary>
		/// Set from the "Z" key. Zst looks only at bit 0, so all other bits have no effect on the
		/// displayed text.
		/// </summary>
		private 		int		zst = 0;

		#endregion

		#region --- Constructors

		/// <summary>
		/// FromString constructs an instance too, so parsing a block also loads the parameter table
		/// if it is still missing.
		/// </summary>
		public 					AuslEreig_Diag()
		{
			if (param == null) InitParams ();
		}

		public 					AuslEreig_Diag (int nummer)
		{
			if (param == null) InitParams ();
			nr = nummer;
		}

		public 					AuslEreig_Diag (int nummer, int eaTyp)
		{
			if (param == null) InitParams ();
			nr = nummer;
			eatyp = eaTyp;
		}

		#endregion

		#region --- Parse and generate program block text
		/// <summary>
		/// Same parse rules as AuslEreig.FromString, with the extra "Z" key for the state bits.
		/// </summary>
		public 	override PrgBlock		FromString (string block)
		{
			if (!BlockMatch (block)) return null;

			string		s = null;
			AuslEreig_Diag	ptb = new AuslEreig_Diag ();

			while (true)
			{
				s = ReadLine (ref block);
				if (s == null) break;

				// The header number is the four characters after the token. For example, "[AL
				// 0012]" gives 12. A header line shorter than eight characters makes Substring
				// throw, and the catch below handles it.
				if (s.ToUpper().StartsWith (Token))
				{
					try
					{
						ptb.nr = Int32.Parse (s.Substring (4, 4));
					}
					catch
					{
						// Any fields already read are dropped along with the object, and the
						// method returns null.
						ptb = null;
						break;
					}
				}
				else
				{
					// Keys are compared case-sensitively. Unknown keys are skipped, and a repeated
					// key overwrites the earlier value.
					NameValuePair	nvp = Expression (s);
					if (nvp.Name == "BMZ") ptb.bmz = nvp.IntValue;				else
					if (nvp.Name == "D")  ptb.eatyp = nvp.IntValue;				else
					if (nvp.Name == "R") ptb.segment = nvp.IntValue;			else
					if (nvp.Name == "A") ptb.adresse = nvp.IntValue;			else
					if (nvp.Name == "N") ptb.eanr = nvp.IntValue;				else
					if (nvp.Name == "K") ptb.kennung = nvp.IntValue;			else
					if (nvp.Name == "F") ptb.ausgangstyp = nvp.IntValue;		else
					if (nvp.Name == "V") ptb.andor = nvp.IntValue;				else
					if (nvp.Name == "G1") ptb.gruppe1 = nvp.IntValue;			else
					if (nvp.Name == "M1") ptb.melder1 = nvp.IntValue;			else
					if (nvp.Name == "G2") ptb.gruppe2 = nvp.IntValue;			else
					if (nvp.Name == "M2") ptb.melder2 = nvp.IntValue;			else
					if (nvp.Name == "A1") ptb.ausg1 = nvp.IntValue;				else
					if (nvp.Name == "A2") ptb.ausg2 = nvp.IntValue;				else
					if (nvp.Name == "Z") ptb.zst = nvp.IntValue;
				}
			}
			
			// If no line starts with the token, nr stays 0 while the other fields still come from
			// their keys.
			return ptb;
		}

		public 	override string			ToString (string sw)
		{
			return sw;
		}
		#endregion
	}
}
