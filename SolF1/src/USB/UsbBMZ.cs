/*
 * Finds a USB device through two interface GUIDs and exchanges up to 64-byte packets with it over
 * one of two transports: overlapped Win32 handles on pipe paths for type "F1", or an FT_ library
 * handle for "F2" and "LED". FindTheDevice stores the device path in the static compldevname and
 * may open the static FT_Handle. USB_open builds pipe paths from that stored path. usb_senden and
 * usb_empfangen choose a transport by the bmztyp string, and wartenACKusb combines them with
 * retries and reopening. Both static fields are shared by every instance.
 */
using System;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using WUDFController;
using TELLERIO.SELVEVIK.Rs232;

namespace TELLERIO.SELVEVIK.SolF1.USB{
public class UsbBMZ {
	#region UsbBMZ Variablen

	/// <summary>
	/// Static, so the path found by any instance's FindTheDevice is the one every instance's
	/// USB_open builds its pipe paths from. It is reset to empty when no device is found.
	/// </summary>
	private static string		compldevname = "";

	public  TELLERIO.SELVEVIK.Rs232.Rs232	serPort;

	public  int				_USBHandle              = 0;

	/// <summary>
	/// Shared transfer buffers: callers fill usb_write before usb_senden and read usb_empfangen's
	/// result from usb_read, whose full 64 bytes are always requested.
	/// </summary>
	public byte[]			usb_write = new byte[64];
	public byte[]			usb_read  = new byte[64];

	public int				BytesWritten = 0;
	public int				BytesRead    = 0;

	private string			usbname = "";
	private int				LocalTimeout = 0;

	#region F2

	private int				FT_Status   = 0;
	/// <summary>
	/// Static, so a handle opened by one instance is reused by the others. FindTheDevice skips
	/// init_F2_comm while it is non-zero, and close_F2_comm or the no-device path sets it back to
	/// 0.
	/// </summary>
	private static int		FT_Handle   = 0;

	#endregion

	#region F1

	/// <summary>
	/// Per-instance pipe handles where 0 means closed; USB_open tests for 0 before opening and
	/// CloseUsbHandle restores it.
	/// </summary>
	private int				hWrite           = 0;
	private int             hRead            = 0;

	#endregion

	#region WUD

	private DeviceManagement	_MyDeviceManagement = new DeviceManagement();

	#endregion
	#endregion
	#region Eigenschaftsprozeduren
	public  int				FTH{get{return FT_Handle;}}
	public  string			USBName{get{return usbname;}}
	public  string			UsbDevName{ get{ return compldevname; }}
	#endregion

	#region USB Device finden
	/// <summary>
	/// Tries the first GUID, and the second only if the first yields an empty name. A lookup
	/// exception is shown and leaves device empty, which takes the close-everything branch. Returns
	/// the device name, also kept in usbname, and on success writes the path to CompleteDeviceName
	/// and compldevname.
	/// </summary>
	public string FindTheDevice(ref string CompleteDeviceName){
		Guid				InterfaceGuid = new Guid("00873FDF-61A8-11D1-AA5E-00C04FB1728B");
		Guid				InterfaceGuid2 = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");
		
		Guid				guid = Guid.Empty;
		bool				success			= false;
		int					a		= 0; 
		int					ind		= 0;
		string				device   = "";
		string				devicename = "";

		FileIOApiDeclarations.SECURITY_ATTRIBUTES	SecAtt;

		SecAtt = new FileIOApiDeclarations.SECURITY_ATTRIBUTES();

		try{
			SecAtt.lpSecurityDescriptor	= 0;
			SecAtt.bInheritHandle			= Convert.ToInt32(true);
			SecAtt.nLength					= Marshal.SizeOf(SecAtt);

			guid = InterfaceGuid;
			device = _MyDeviceManagement.FindDeviceFromGuid(ref guid, ref devicename);
			if (device == ""){
				guid = InterfaceGuid2;
				device = _MyDeviceManagement.FindDeviceFromGuid(ref guid, ref devicename);
			}
		}
		catch (Exception e) {
			MessageBox.Show(e.Message, Sprache.tx[27], MessageBoxButtons.OK);
		}

		if (device != ""){
			// device does not change inside the loop, so the open is repeated until it succeeds or
			// ind reaches devicename.Length + 1. A 40-character path allows 41 attempts, and an
			// unmatched name just counts through them.
			do{
				if (device == "BMZ Solution F1" || device == "BMZ profiSYS 200"){
					_USBHandle = FileIOApiDeclarations.CreateFile(devicename, FileIOApiDeclarations.GENERIC_READ | FileIOApiDeclarations.GENERIC_WRITE, FileIOApiDeclarations.FILE_SHARE_READ | FileIOApiDeclarations.FILE_SHARE_WRITE, ref SecAtt, FileIOApiDeclarations.OPEN_EXISTING, FileIOApiDeclarations.FILE_FLAG_OVERLAPPED, 0);
					a = FileIOApiDeclarations.GetLastError();

					if (_USBHandle != FileIOApiDeclarations.INVALID_HANDLE_VALUE){
						success = true;
						compldevname = CompleteDeviceName = devicename;
					}
				}
				else if (device == "BMZ Solution F2" || device == "BMZ profiSYS 100" || device == "LED Tableau"){
					// An FT handle that is already open counts as success without reinitialising;
					// otherwise only a 0 from init_F2_comm counts.
					if (FT_Handle == 0){
						a = init_F2_comm(device);

						if (a == 0){
							success = true;
							compldevname = CompleteDeviceName = devicename;
						}
					}
					else{
						success = true;
						compldevname = CompleteDeviceName = devicename;
					}
				}
				ind++;
			} while (!(success | ind == devicename.Length + 1));
		}
		else{
			// With no device found, both transports are released so later calls do not use stale
			// handles.
			if (_USBHandle != 0){
				a = FileIOApiDeclarations.CloseHandle(_USBHandle);
				_USBHandle = 0;
			}
			if (FT_Handle != 0){
				a = FileIOApiDeclarations.FT_Close(FT_Handle);
				FT_Handle = 0;
			}

			success = false;
			compldevname = CompleteDeviceName = "";
		}
		usbname = device;
		return device;
	}

	#endregion	

	#region F2-DeviceCommunication

	/// <summary>
	/// Returns FT_DEVICE_NOT_FOUND when the device count is not exactly one, without opening a
	/// handle. Any other non-zero return is an FT status, or 1 after an exception has been shown
	/// to the user; 0 means the device is open.
	/// </summary>
	public int init_F2_comm(string DevTyp){
		int		nbrDevices = 0;		

		try{
			FT_Status = FileIOApiDeclarations.FT_ListDevices(ref nbrDevices, null, FileIOApiDeclarations.FT_LIST_NUMBER_ONLY);

			if (FT_Status != FileIOApiDeclarations.FT_OK)
				return FT_Status;

			if (nbrDevices == 1){
				// Waits one second, then opens device index 0, which is the only device because
				// exactly one was counted.
				System.Threading.Thread.Sleep(1000);
				FT_Status = FileIOApiDeclarations.FT_Open(0, ref FT_Handle);

				if (FT_Status != FileIOApiDeclarations.FT_OK)
					return FT_Status;

				FT_Status = FileIOApiDeclarations.FT_ResetDevice(FT_Handle);
				if (FT_Status != FileIOApiDeclarations.FT_OK)
					return FT_Status;

				// Sets read and write timeouts of 1000 each; these bound how long a single FT_Read
				// in usb_empfangen can block.
				FT_Status = Set_F2_TimeOut(FT_Handle, 1000, 1000);

				if (FT_Status != FileIOApiDeclarations.FT_OK)
					return FT_Status;

				// Only the LED type gets line settings: 115200 baud, 8 data bits, 1 stop bit, no
				// parity, then flow control. Each step returns its status as soon as one fails.
				if (DevTyp == "LED Tableau"){
					TELLERIO.SELVEVIK.SolF1.Menu.ComPara myComPara = new TELLERIO.SELVEVIK.SolF1.Menu.ComPara(serPort);

					FT_Status = FileIOApiDeclarations.FT_SetBaudRate(FT_Handle, 115200);

					if (FT_Status != FileIOApiDeclarations.FT_OK)
						return FT_Status;

					FT_Status = FileIOApiDeclarations.FT_SetDataCharacteristics(FT_Handle, FileIOApiDeclarations.FT_DATA_BITS_8, FileIOApiDeclarations.FT_STOP_BITS_1, FileIOApiDeclarations.FT_PARITY_NONE);					

					if (FT_Status != FileIOApiDeclarations.FT_OK)
						return FT_Status;

					FT_Status = FileIOApiDeclarations.FT_SetFlowControl(FT_Handle, 0x100, 0, 0);

					if (FT_Status != FileIOApiDeclarations.FT_OK)
						return FT_Status;

				}
			}
			else
				return FileIOApiDeclarations.FT_DEVICE_NOT_FOUND;
			return 0;
		}
		catch (Exception e) {
			MessageBox.Show(e.Message, Sprache.tx[27], MessageBoxButtons.OK);
			return 1;
		}
	}

	public int close_F2_comm(){
		// The handle is cleared even if closing fails, so a later FindTheDevice calls init_F2_comm
		// again.
		FT_Status = FileIOApiDeclarations.FT_Close(FT_Handle);
		FT_Handle = 0;

		if (FT_Status != FileIOApiDeclarations.FT_OK)
			return FT_Status;
		else
			return 0;
	}

	/// <summary>
	/// The parameter hides the static FT_Handle; the status is also left in the FT_Status field.
	/// </summary>
	private int Set_F2_TimeOut(int FT_Handle, int TimeRxd, int TimeTxd){
		FT_Status = FileIOApiDeclarations.FT_SetTimeouts(FT_Handle, TimeRxd, TimeTxd);
		if (FT_Status != FileIOApiDeclarations.FT_OK)
			return FT_Status;
		else
			return 0;
	}
	#endregion

	/// <summary>
	/// Sends the first length bytes of usb_write over the pipe handle for "F1" or over the FT
	/// handle for "F2"/"LED". Success is judged only by BytesWritten being non-zero. Any other
	/// outcome, an unknown type included, returns GetLastError, or 1 when that is 0, and never 0.
	/// </summary>
	public int usb_senden(int length, string bmztyp){
		FileIOApiDeclarations.OVERLAPPED lpOverlapped = new FileIOApiDeclarations.OVERLAPPED();
		int write_error = 0;
		int result      = 1;
		
		BytesWritten    = 0;
		LocalTimeout    = 0;
		
		if (bmztyp == "F1"){
			result = FileIOApiDeclarations.WriteFile(hWrite, ref usb_write[0], length, ref BytesWritten, ref lpOverlapped);

			if (result == 0){
				// A zero from WriteFile means the overlapped write is still running. The wait
				// returns 0 once hWrite is signalled, and InternalHigh then holds the bytes
				// transferred.
				LocalTimeout = FileIOApiDeclarations.WaitForSingleObject(hWrite, 1000); //warten bis Operation beendet

				if (LocalTimeout == 0)
					BytesWritten = lpOverlapped.InternalHigh;
				else{
					write_error = FileIOApiDeclarations.GetLastError();					

					if (write_error == FileIOApiDeclarations.ERROR_IO_PENDING)
						FileIOApiDeclarations.CancelIo(hWrite);
					else if (LocalTimeout == FileIOApiDeclarations.WAIT_TIMEOUT)
						write_error = FileIOApiDeclarations.WAIT_TIMEOUT;
				}
			}
		}
		else if (bmztyp == "F2" || bmztyp == "LED")
			result = FileIOApiDeclarations.FT_Write(FT_Handle, ref usb_write[0], length, ref BytesWritten);

		if (BytesWritten != 0)
			return 0;
		else{
			write_error = FileIOApiDeclarations.GetLastError();

			if (write_error == 0)
				write_error = 1;

			return write_error;
		}
	}

	/// <summary>
	/// Zeroes the buffer so a leftover reply byte is not taken for a new one by wartenACKusb.
	/// </summary>
	public void usb_read_clear(){
		for (int i = 0; i < 64; i++)
			usb_read[i] = 0;
		BytesRead = 0;
	}

	/// <summary>
	/// timeout counts loop passes, not time. For "F1" each pass waits up to 1000 ms on hRead, so 3
	/// means about three seconds; for "F2"/"LED" each empty FT_Read is followed by a 100 ms sleep.
	/// Returns 0 when bytes arrived, otherwise the last error code, which can itself be 0, so
	/// callers also check BytesRead.
	/// </summary>
	public int usb_empfangen(int timeout, string bmztyp){
		FileIOApiDeclarations.OVERLAPPED lpOverlapped = new FileIOApiDeclarations.OVERLAPPED();
		int i = 0;

		int ErrorCode = 0;
		LocalTimeout = 0;
		BytesRead    = 0;

		int	result = 0;

		if (bmztyp == "F1"){
			result = FileIOApiDeclarations.ReadFile(hRead, ref usb_read[0], usb_read.Length, ref BytesRead, ref lpOverlapped);

			if (result == 0 && BytesRead == 0){
				while (BytesRead == 0 && i < timeout){
					LocalTimeout = FileIOApiDeclarations.WaitForSingleObject(hRead, 1000); //warten bis Operation beendet

					BytesRead = lpOverlapped.InternalHigh;

					if (BytesRead == 0){
						if (LocalTimeout == 0 || LocalTimeout == FileIOApiDeclarations.WAIT_TIMEOUT){
							ErrorCode = FileIOApiDeclarations.GetLastError();

							// While the read is still pending, polls its result without waiting
							// and takes the byte count from InternalHigh.
							if (ErrorCode == FileIOApiDeclarations.ERROR_IO_PENDING && i < timeout){
								FileIOApiDeclarations.GetOverlappedResult(hRead, ref lpOverlapped, ref BytesRead, false);
								BytesRead = lpOverlapped.InternalHigh;
							}
						}
					}
					i++;
				}
			}
		}
		else if (bmztyp == "F2" || bmztyp == "LED"){
			while (BytesRead == 0 && i < timeout){			
				result = FileIOApiDeclarations.FT_Read(FT_Handle, ref usb_read[0], usb_read.Length, ref BytesRead);

				if (BytesRead == 0)
					System.Threading.Thread.Sleep(100);

				i++;
			}
			ErrorCode = FileIOApiDeclarations.GetLastError();
		}

		if (BytesRead != 0)
			return 0;
		else{
			// A pending overlapped read on hRead is cancelled before the error is returned.
			if (ErrorCode != 0)
				FileIOApiDeclarations.CancelIo(hRead);

			return ErrorCode;
		}
	}

	/// <summary>
	/// Makes up to 10 send/receive rounds and reopens the pipe handles after a send failing with
	/// the listed codes or after a failed read. Stops early when the first reply byte is ASCII ACK
	/// (6), NAK (0x15) or 0xF7; the 0xF7 test does not depend on BytesRead. Returns the last send
	/// or read result, so 0 does not tell ACK from NAK and callers look at usb_read[0].
	/// </summary>
	public int wartenACKusb(int anz, string bmztyp){
		int     err = 0;

		for (int i = 1; i <= 10; i++){
			try{
				// Keeps the window responsive between attempts.
				Application.DoEvents();
				err = usb_senden(anz, bmztyp);
				
				if (err == FileIOApiDeclarations.ERROR_IO_PENDING || err == 996){
					this.CloseUsbHandle();
					this.USB_open(bmztyp);
				}
			}
			catch (Exception e) {
				// Exceptions are shown, not rethrown, and their message picks which text appears.
				if (e.Message == "Read Timeout.")
					MessageBox.Show(Sprache.tx[178]);
				else
					MessageBox.Show(Sprache.tx[179]);
			}

			if (err == 0){
				try{
					err = usb_empfangen(3, bmztyp);   //von USB lesen, Timeout 3 Sekunden

					if (err != 0){
						this.CloseUsbHandle();
						this.USB_open(bmztyp);
					}
				}
				catch (Exception e) {
					if (e.Message == "Read Timeout.")
						MessageBox.Show(Sprache.tx[178]);
					else
						MessageBox.Show(Sprache.tx[179]);
				}
				
				if ((BytesRead >= 1 && (usb_read[0] == 6 || usb_read[0] == 0x15)) || usb_read[0] == 0xF7){
					// Setting i past 10 ends the for loop.
					i = 11; //ACK
				}
			}
		}

		return err;
	}

	/// <summary>
	/// Opens only handles that are still 0, so a call with open handles keeps them. With
	/// compldevname X the write pipe is X\PIPE01 and the read pipe X\PIPE01PIPE00. Returns true
	/// only when both handles are non-zero and neither CreateFile reported an error; otherwise it
	/// shows the write error in preference to the read error.
	/// </summary>
	public bool USB_open(string bmztyp){
		FileIOApiDeclarations.SECURITY_ATTRIBUTES	SecAtt;

		SecAtt = new FileIOApiDeclarations.SECURITY_ATTRIBUTES();

		SecAtt.lpSecurityDescriptor	= 0;

		SecAtt.bInheritHandle			= Convert.ToInt32(true);

		SecAtt.nLength					= Marshal.SizeOf(SecAtt);

		string PipeName = "PIPE00";
		string WritePipe = "PIPE01";

		string devWritePipename = "";
		string devReadPipename = "";
		int		write_error = 0, read_error = 0;

		devWritePipename = compldevname + "\\";
		devWritePipename += WritePipe;
		devReadPipename = devWritePipename + PipeName;
		
		if (hWrite == 0){
			hWrite = FileIOApiDeclarations.CreateFile(devWritePipename, FileIOApiDeclarations.GENERIC_WRITE, FileIOApiDeclarations.FILE_SHARE_WRITE, ref SecAtt, FileIOApiDeclarations.OPEN_EXISTING, FileIOApiDeclarations.FILE_FLAG_OVERLAPPED, 0);
			// Read straight after CreateFile so later calls cannot overwrite it.
			write_error = FileIOApiDeclarations.GetLastError();
		}

		if (hRead == 0){
			hRead = FileIOApiDeclarations.CreateFile(devReadPipename, FileIOApiDeclarations.GENERIC_READ, FileIOApiDeclarations.FILE_SHARE_READ,	ref SecAtt, FileIOApiDeclarations.OPEN_EXISTING, FileIOApiDeclarations.FILE_FLAG_OVERLAPPED,0);
			read_error = FileIOApiDeclarations.GetLastError();
		}

		if (hWrite != 0 && hRead != 0 && write_error == 0 &&  read_error == 0){
			// For "F2" the FT device is also reset, through the static FT_Handle.
			if (bmztyp == "F2"){ 
				FT_Status = FileIOApiDeclarations.FT_ResetDevice(FT_Handle);
			}

			return true;
		}
		else{
			if (write_error != 0)
				this.usb_fehler(write_error);
			else
				this.usb_fehler(read_error);
			return false;
		}
	}

	/// <summary>
	/// Returns the result of the last CloseHandle performed, or 0 when neither handle was open.
	/// </summary>
	public int CloseUsbHandle(){

		int err = 0;

		if (hWrite != 0){
			err = FileIOApiDeclarations.CloseHandle(hWrite);
			hWrite = 0;
		}
		if (hRead != 0){
			err = FileIOApiDeclarations.CloseHandle(hRead);
			hRead = 0;
		}
		return err;
	}
	/// <summary>
	/// Shows the code between tx[427] and a closing parenthesis, with tx[179] as the caption.
	/// </summary>
	public void usb_fehler(int err){
		MessageBox.Show(Sprache.tx[427] + err.ToString() + ")", Sprache.tx[179]);
	}
}
}
