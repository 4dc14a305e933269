// Stand-in for the device lookup of the USB driver package (WUDFController, SetupDi calls on Windows):
// it reports the USB side of the panel stand-in Zentrale while ZENTRALE_USB attaches it.
using System;
using TELLERIO.SELVEVIK.Rs232;

namespace WUDFController
{
	public class DeviceManagement
	{
		/// <summary>Interface class of plain USB devices, under which the FTDI-based F2 and LED tableau show.</summary>
		private static readonly Guid UsbGeraet = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");

		/// <summary>Device path of the attached panel; the product id tells F1 (b471), F2 (b470) and LED tableau (b472).</summary>
		internal static string Pfad
		{
			get { return "\\\\?\\usb#vid_0403&pid_" + (Zentrale.Typ == "F1" ? "b471" : Zentrale.Typ == "F2" ? "b470" : "b472") + "#" + Zentrale.Seriennummer; }
		}

		/// <summary>
		/// Looks for a device of the interface class guid: the F1 under its own class, the F2 and LED
		/// tableau under the USB device class. Returns its description and sets devicePath, or "" when
		/// none is there.
		/// </summary>
		public string FindDeviceFromGuid(ref Guid guid, ref string devicePath)
		{
			if (!Zentrale.Usb || (guid == UsbGeraet) == (Zentrale.Typ == "F1"))
				return "";
			devicePath = Pfad + "#{" + guid + "}";
			return Zentrale.Typ == "F1" ? "BMZ Solution F1" : Zentrale.Typ == "F2" ? "BMZ Solution F2" : "LED Tableau";
		}
	}
}
