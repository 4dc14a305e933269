/*
 * Models the central unit's program block: FromString builds a new BMZ from a [BMZ block and
 * ToString writes one back. The type, USB type, detector maker, software version and USB GUID
 * array live in static fields, so every BMZ instance sees the same values; other blocks create a
 * throwaway new BMZ() just to read BMZtyp. The OEM name, the two Kulo strings and the serial
 * number belong to each instance.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	public class BMZ : PrgBlock
	{
		/// <summary>
		/// Static, so setting BMZtyp on any BMZ changes it for every other instance, including
		/// those that other blocks create only to test the type.
		/// </summary>
		private static string bmztyp;
		private static string usbtyp;
		private static string melderhersteller;
		private static string sw_version;
		/// <summary>
		/// Ten slots that stay null until set; the USBGUID setter replaces the shared array itself.
		/// </summary>
		private static string[] usbguid = new string[10];
		
		public string[] USBGUID
		{
			get {return(usbguid);}
			set {usbguid = value;}
		}
	    public string OEM
		{
			get { return oem; } 
			set { oem = value; } 
		}

		public string BMZtyp
		{
			get { return bmztyp; } 
			set { bmztyp = value; } 
		}

		public string USBtyp
		{
			get { return usbtyp; } 
			set { usbtyp = value; } 
		}

		private string oem = "SELVEVIK";

		private string kulo1 = "";
		private string kulo2 = "";
		private string ser_nr = "";

		public BMZ()
		{
			// NOP
		}

		public string Kulo1
		{
			get { return kulo1; } 
			set { kulo1 = value; } 
		}

		public string Kulo2
		{
			get { return kulo2; } 
			set { kulo2 = value; } 
		}

		public string MelderHersteller
		{
			get { return melderhersteller; } 
			set { melderhersteller = value; } 
		}

		public string SW
		{
			get { return sw_version; } 
			set { sw_version = value; } 
		}

		public string SN
	        {
			get { return ser_nr; } 
			set { ser_nr = value; } 
		}

		public override string Typ
		{
            get { return Sprache.tx[101]; }
		}

		protected override string Token
		{
			get { return "[BMZ"; }
		}
		public override PrgBlock FromString(string block)
		{
			if (!BlockMatch(block)) return null;
			string line = null;
			BMZ bmz = new BMZ();
			while ((line = ReadLine(ref block)) != null)
			{
				// The line is upper-cased before the compare, so "[bmz" matches as well.
				if (line.ToUpper().StartsWith(Token))
				{   
					NameValuePair nv = Expression(line, "]");
					if (nv.Name == "BMZ")
					{

						try 
						{
						    // A default is filled in only while no version is set; since SW is
						    // static, a version set earlier survives later parses, and a type
						    // other than F1 or F2 leaves it empty.
						    if(string.IsNullOrEmpty(bmz.SW))
							    if(bmz.BMZtyp == "F1")
						        	bmz.SW = "S040A11.00"; //SW-Version der letzten gPrF1
						    	else if(bmz.BMZtyp == "F2")
						        	bmz.SW = "S031A00.44"; //SW-Version der letzten gPrF2
						}
						catch
						{
							// Any exception discards the partly built block, and FromString
							// returns null.
							bmz = null;
							break;
						}
					}
				}
				else
				{
					NameValuePair nv = Expression(line);
					if (nv.Name == "KULO1") bmz.kulo1 = nv.Value;
					else if (nv.Name == "KULO2") bmz.kulo2 = nv.Value;

				}
			}
            
			return bmz;
		}

		public override string ToString(string sw)
		{
			// Writes only the header and the two Kulo lines; the sw argument, type, version and
			// serial number are not written.
			string block = this.Token + "]" + CRLF +
				"Kulo1=" + kulo1 + CRLF +
				"Kulo2=" + kulo2 + CRLF;
			return block;
		}
	}
}
