/*
 * Represents one entry of a control program as a set of integer fields, reads it from and writes
 * it to a text block of "Name=Value" lines, and builds a one-line summary for display. A static
 * parameter table, shared by every instance and filled from the "SteuerungsParameter"
 * configuration section the first time a constructor runs, turns the type, Kennung, output-type
 * and operator codes into language texts. FromString and ToString use the same short keys (BMZ, D,
 * R, A, N, K, F, V, G1, M1, G2, M2, A1, A2), so a block written by ToString can be parsed back.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Xml;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	public class AuslEreig : PrgBlock
	{
		#region --- common data and methods

		/// <summary>
		/// Shared by all instances and null until the first constructor call, so the static
		/// Parameter methods depend on at least one instance having been created.
		/// </summary>
		private static StrgParam[]	param = null;

		public enum EATypCode { OC_Ausgang = 1, Relais = 2, Steuerlinie = 3, Ausgangsmodul = 4, Eingangsmodul = 5, 
									Eingang = 6, Eingangslinie = 7, Sondertaste = 8, LED = 9, LEDgrup = 10, Unbekannt = 0 }

		/// <summary>
		/// Builds the table in four groups, in this order: EATyp, Kennung, Ausgangstyp and
		/// Operator, each in document order. The "name" attribute is used both as the index into
		/// Sprache.tx and as the stored text index. Int32.Parse throws if an attribute is not a
		/// number.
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

			param = (StrgParam[]) alist.ToArray (typeof (StrgParam));
		}

		/// <summary>
		/// Linear filter over the shared table that keeps the stored order, for example only the
		/// Kennung entries.
		/// </summary>
		public static	StrgParam[] Parameter (StrgParam.ParamTyp filter)
		{
			ArrayList alist = new ArrayList ();
			foreach (StrgParam p in param) if (p.Typ == filter) alist.Add (p);
			return (StrgParam[]) alist.ToArray (typeof (StrgParam));
		}

		public static	StrgParam[] Parameter ()
		{ return param; }

		#endregion

		#region --- Properties

		/// <summary>
		/// Starts with the type text, plus segment and address for I/O modules or address only for
		/// LED types. Then it adds the I/O number, the BMZ value and the Kennung text, followed by
		/// fields that depend on the Kennung. Kennung values that none of the branches below name,
		/// for example 7, add nothing after the Kennung text.
		/// </summary>
		public 	string	Info
		{
			get
			{
				string	s;
				if ((EATypcode == EATypCode.Ausgangsmodul) || (EATypcode == EATypCode.Eingangsmodul))
				{
					s = EATyp_Info + " " + segment.ToString (FormatStrings.F2) + "/" + adresse.ToString (FormatStrings.F3) + "/";
				}
				else if ((EATypcode == EATypCode.LED)	||
						 (EATypcode == EATypCode.LEDgrup))
				{
					s = EATyp_Info + " " + adresse.ToString (FormatStrings.F1) + "/";
				}
				else
				{
					s = EATyp_Info + " ";
				}

				s += eanr.ToString (FormatStrings.F2); 
				s += "  ->  " + Sprache.tx[351] + " " + bmz.ToString (FormatStrings.F3);
				s += " " + Kennung_Info;
				// Codes 0 to 4, 16, 18 and 129 show group/detector pairs, and LEDgrup drops the
				// detector part.
				if ((kennung <= 4)			||
					(kennung == 129)		||
					(kennung == 16)			||
					(kennung == 18))
				{
					s += " " + Gruppe1.ToString (FormatStrings.F4);
					if (EATypcode != EATypCode.LEDgrup) s += "/" + Melder1.ToString (FormatStrings.F3);
					// kennung >= 5 can only hold here for 16, 18 and 129. For example, Kennung 2
					// on type Eingang (6) shows only the first pair, while Kennung 16 on the same
					// type shows both.
					if ((kennung >= 5)										||
						(EATypcode <= EATypCode.Ausgangsmodul)				||
						(EATypcode == EATypCode.LED)						||
						(EATypcode == EATypCode.LEDgrup))
					{
						s += " - " + Gruppe2.ToString (FormatStrings.F4);
						if (EATypcode != EATypCode.LEDgrup) s += "/" + Melder2.ToString (FormatStrings.F3);
					}
				}
				else
				{
					if (kennung == 15)
					{
						s += " " + Gruppe1.ToString (FormatStrings.F4) + " - " + Gruppe2.ToString (FormatStrings.F4);
					}
					if ((kennung == 128)	||
						(kennung == 130))
					{
						s += " " + Ausgangstyp_Info;
						// The output-type code decides the layout: 0 with Kennung 128 gives
						// group/detector pairs, 4 with Kennung 130 adds the output number, and
						// every other case shows the groups alone.
						if ((kennung == 128) && (ausgangstyp == 0))
						{
							s += " " + Gruppe1.ToString (FormatStrings.F2) + "/" + Melder1.ToString (FormatStrings.F3)
								+ " - " + Gruppe2.ToString (FormatStrings.F2) + "/" + Melder2.ToString (FormatStrings.F3);
						}
						else if ((kennung == 130) && (ausgangstyp == 4))
						{
							s += " " + Gruppe1.ToString (FormatStrings.F4) + "/" + Melder1.ToString (FormatStrings.F3) + "/" + Ausg1.ToString (FormatStrings.F1)
								+ " - " + Gruppe2.ToString (FormatStrings.F4) + "/" + Melder2.ToString (FormatStrings.F3) + "/" + Ausg2.ToString (FormatStrings.F1);
						}
						else
						{
							s += " " + Gruppe1.ToString (FormatStrings.F3)
								+ " - " + Gruppe2.ToString (FormatStrings.F3);
						}
					}
					if (kennung == 133)
					{
						s += " " + Sprache.tx[63] + " " + Gruppe1.ToString (FormatStrings.F2)
							+ " - " + Gruppe2.ToString (FormatStrings.F2);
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

		/// <summary>
		/// Maps the raw code to the enum, and any value outside 1 to 10 becomes Unbekannt. Info
		/// compares on this enum, so "&lt;= Ausgangsmodul" includes Unbekannt (0).
		/// </summary>
		public	EATypCode	EATypcode
		{
			get
			{
				switch (eatyp)
				{
					case 1:		return EATypCode.OC_Ausgang;
					case 2:		return EATypCode.Relais;
					case 3:		return EATypCode.Steuerlinie;
					case 4:		return EATypCode.Ausgangsmodul;
					case 5:		return EATypCode.Eingangsmodul;
					case 6:		return EATypCode.Eingang;
					case 7:		return EATypCode.Eingangslinie;
					case 8:		return EATypCode.Sondertaste;
					case 9:		return EATypCode.LED;
					case 10:	return EATypCode.LEDgrup;
					default:	return EATypCode.Unbekannt;
				}
			}
		}

		public 	string	EATyp_Info
		{
			get 
			{ 
				// The first matching entry wins. Bezeichnung is read again from Sprache.tx on
				// every call, so the result follows the current contents of Sprache.tx. The method
				// returns "?" when no entry has this code, and the three lookups below work the
				// same way.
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
 
		#endregion

		#region --- Fields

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

		#endregion

		#region --- Constructors

		public 					AuslEreig()
		{
			// Only the first construction fills the shared table; later instances reuse it.
			if (param == null) InitParams ();
		}

		public 					AuslEreig (int nummer)
		{
			if (param == null) InitParams ();
			nr = nummer;
		}

		public 					AuslEreig (int nummer, int eaTyp)
		{
			if (param == null) InitParams ();
			nr = nummer;
			eatyp = eaTyp;
		}

		#endregion

		#region --- Parse and generate program block text
		/// <summary>
		/// Returns null if BlockMatch rejects the block or the header number cannot be read.
		/// Otherwise it fills a new instance line by line, so a repeated key keeps its last value,
		/// unknown keys are ignored and absent keys stay 0.
		/// </summary>
		public 	override PrgBlock		FromString (string block)
		{
			if (!BlockMatch (block)) return null;

			string		s = null;
			AuslEreig	ptb = new AuslEreig ();

			while (true)
			{
				s = ReadLine (ref block);
				if (s == null) break;

				// Comparison is done in upper case, so the "[Al " header written by ToString
				// matches "[AL ".
				if (s.ToUpper().StartsWith (Token))
				{
					try
					{
						// Reads the four characters after the four-character token, for example
						// "[AL 0012]" gives 12. A shorter line makes Substring throw, which also
						// ends in null.
						ptb.nr = Int32.Parse (s.Substring (4, 4));
					}
					catch
					{
						ptb = null;
						break;
					}
				}
				else
				{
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
					if (nvp.Name == "A2") ptb.ausg2 = nvp.IntValue;
				}
			}
			
			return ptb;
		}

		/// <summary>
		/// Emits the keys in a fixed order. When BMZtyp of a new BMZ object is "LED", the R, A1 and
		/// A2 lines are left out, and parsing such a block leaves segment, ausg1 and ausg2 at 0.
		/// </summary>
		public 	override string			ToString (string sw)
		{
			BMZ		bm = new BMZ ();
			string s = "[Al " + nr.ToString (FormatStrings.F4) + "]" + CRLF
				+ "BMZ=" + bmz.ToString (FormatStrings.F3) + CRLF
				+ "D=" + eatyp.ToString (FormatStrings.F2) + CRLF;
			if (bm.BMZtyp != "LED")
				s += "R=" + segment.ToString (FormatStrings.F2) + CRLF;
			s += "A=" + adresse.ToString (FormatStrings.F3) + CRLF
				+ "N=" + eanr.ToString (FormatStrings.F3) + CRLF
				+ "K=" + kennung.ToString (FormatStrings.F3) + CRLF;
			s += "F=" + ausgangstyp.ToString (FormatStrings.F2) + CRLF;
			s += "V=" + andor.ToString (FormatStrings.F1) + CRLF
				+ "G1=" + gruppe1.ToString (FormatStrings.F4) + CRLF
				+ "M1=" + melder1.ToString (FormatStrings.F3) + CRLF
				+ "G2=" + gruppe2.ToString (FormatStrings.F4) + CRLF
				+ "M2=" + melder2.ToString (FormatStrings.F3) + CRLF;
			if (bm.BMZtyp != "LED")
				s += "A1=" + ausg1.ToString (FormatStrings.F1) + CRLF
					+ "A2=" + ausg2.ToString (FormatStrings.F1) + CRLF;
			return s;
		}
		#endregion
	}
}
