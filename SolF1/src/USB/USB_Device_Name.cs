using System;

namespace TELLERIO.SELVEVIK.SolF1.USB{
/// <summary>
/// Looks for an attached panel on construction. USB_Name is the device path that
/// UsbBMZ.FindTheDevice reports, or "" when no device is attached.
/// </summary>
public class USB_Device_Name {
	private string usb_name = "";

	public USB_Device_Name(){
		new UsbBMZ().FindTheDevice(ref usb_name);
	}

	public string USB_Name{ get{ return usb_name; }}
}
}
