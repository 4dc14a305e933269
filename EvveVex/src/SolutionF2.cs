using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;

namespace EvveVex
{
	static class SolutionF2
	{
		//Bootloader F2 - Commands

		public const int M16C_PcErr = 0x0F;
		public const int M16C_S0Rec = 0x10;
		public const int M16C_S2Rec = 0x12;
		public const int M16C_S8Rec = 0x18;
		public const int M16C_SwReq = 0x1A;
		public const int M16C_SnReq = 0x1B;
		public const int M16C_SnWrite = 0x1C;
		public const int M16C_FlStReq = 0x1E;
		public const int M16C_Erase = 0x1F;
		
		public const int M16C_Ok_Pause = 0x40;
		public const int M16C_Ok_Next = 0x41;
		
		public const int M16C_Info = 0x4E;
		public const int M16C_F2Err = 0x4F;

		public const int M16C_SwRec = 0x5A;
		public const int M16C_SnRec = 0x5B;
		public const int M16C_FlStRec = 0x5E;

		/// <summary>
		/// R8C commands are the M16C codes with bit 7 set. SolutionF2_Comm uses that bit to choose
		/// which repeat frame to send.
		/// </summary>
		public const int R8C_PcErr = 0x8F;
		public const int R8C_S0Rec = 0x90;
		public const int R8C_S2Rec = 0x92;
		public const int R8C_S8Rec = 0x98;
		public const int R8C_SwReq = 0x9A;
		public const int R8C_FlStReq = 0x9E;
		public const int R8C_Erase = 0x9F;
		
		public const int R8C_Ok_Pause = 0xC0;
		public const int R8C_Ok_Next = 0xC1;
		
		public const int R8C_Info = 0xCE;
		public const int R8C_F2Err = 0xCF;

		public const int R8C_SwRec = 0xDA;
		public const int R8C_FlStRec = 0xDE;

		//Timeouts

		public const int Timeout_RxD_short = 1000;
		public const int Timeout_Erase_M16C = 15000;
		public const int Timeout_Erase_R8C = 5000;
		public const int Timeout_Prog_M16C = 2000;
		public const int Timeout_Prog_R8C = 2000;
		public const int Timeout_TxD_lang = 1000;

		public static string M16C_SwVersion_alt;
		public static string M16C_SwDatum_alt;
		public static string M16C_SwBuild_alt;
		public static string M16C_SwChecksumme_alt = "";
		public static string M16C_SwVersion_neu;
		public static string M16C_SwDatum_neu;
		public static string M16C_SwBuild_neu;
		public static string M16C_SwChecksumme_neu = "";

		public static string R8C_SwVersion_alt;
		public static string R8C_SwDatum_alt;
		public static string R8C_SwBuild_alt;
		public static string R8C_SwChecksumme_alt = "";
		public static string R8C_SwVersion_neu;
		public static string R8C_SwDatum_neu;
		public static string R8C_SwBuild_neu;
		public static string R8C_SwChecksumme_neu = "";

		public static string M16C_SerNummer;

		public static int M16C_FlashStatus_Inhalt;

		public static bool M16C_FlashBlank;
		public static int M16C_FlashWritten;
		public static byte[] M16C_FlashStatus = new byte[81];

		public static int R8C_FlashStatus_Inhalt;

		public static bool R8C_FlashBlank;
		public static int R8C_FlashWritten;
		public static byte[] R8C_FlashStatus = new byte[41];

		/// <summary>
		/// These are prebuilt request-repeat frames that already carry their checksum:
		/// 0x0F+0x02+0xEE = 0xFF and 0x8F+0x02+0x6E = 0xFF.
		/// </summary>
		public static byte[] M16C_Repeat = new byte[] { M16C_PcErr, 0x2, 0xEE };
		public static byte[] R8C_Repeat = new byte[] { R8C_PcErr, 0x2, 0x6E };

		public static byte[] UsbRec = new byte[257];
		public static short UsbRec_Inhalt;

		public static byte[] UsbSend = new byte[257];
		public static short UsbSend_Inhalt;

		public static bool M16C_NewVersion;
		public static bool M16C_RqErase;
		public static bool M16C_RqProg;
		public static bool StartFlashUpdate = false;

		public static bool R8C_NewVersion;
		public static bool R8C_RqErase;
		public static bool R8C_RqProg;

		/// <summary>
		/// Converts the S-record hex text after its two-character type ("S0", "S2", "S8") into
		/// bytes, appending from UsbSend_Inhalt. The callers set UsbSend_Inhalt to 1 first, so the
		/// S-record count byte lands in UsbSend[1]; for example "S2080..." puts 0x08 there. Odd or
		/// empty text returns false and leaves UsbSend untouched.
		/// </summary>
		private static bool SRec2UsbSend(string sr)
		{
			//Contents of Srec convert to Byte and put to global Array UsbSend
			if (sr.Length > 0 & sr.Length % 2 == 0)
			{
				for (int Lauf1 = 0x2; Lauf1 < sr.Length; Lauf1 += 0x2)
				{
					string h = "&H" + sr.Substring(Lauf1, 0x2);
					UsbSend[UsbSend_Inhalt] = Conversions.ToByte(h);
					UsbSend_Inhalt += 0x1;
				}
			}
			else
			{//oops odd length of Srec
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns 0 when the byte sum of the received frame, taken mod 256, is 0xFF, and otherwise
		/// returns 0x20. Display_ComError maps 0x20 (32) to the checksum message.
		/// </summary>
		public static int check_F2_rec(byte[] rdata)
		{
			//checkt den Inhalt des F2Recs auf gültige Prüfsumme
			int Check_Sum = 0;
			for (int Lauf1 =0; Lauf1 <= UsbRec_Inhalt; Lauf1++)
			{
				Check_Sum += rdata[Lauf1];
			}
			Check_Sum = Check_Sum % 0x100;
			if (Check_Sum == 0xFF)
			{
				return 0;
			}
			else
			{
				return 0x20;
			}
		}

		/// <summary>
		/// Writes the frame length into UsbSend[1], then appends a checksum so that all bytes sum
		/// to 0xFF mod 256, which is the rule check_F2_rec applies on the receiving side. For
		/// example, SwReq 0x1A with length 2 sums to 0x1C, so the checksum is 0xE3. Any length a
		/// caller put in UsbSend[1] is overwritten here.
		/// </summary>
		public static void Add_Check()
		{
			int Chk = 0;
			// The length counts the command and length bytes but not the checksum that is appended
			// below.
			UsbSend[1] = (byte)(UsbSend_Inhalt);
			for (int I = 0; I <= UsbSend_Inhalt - 1; I++)
			{
				Chk += UsbSend[I];
			}
			while (Chk > 255)
			{
				Chk -= 0x100;
			}
			UsbSend[UsbSend_Inhalt] = (byte)(0xFF - Chk);
			UsbSend_Inhalt += 0x1;
		}

		/// <summary>
		/// Sends UsbSend and waits for a reply, storing it in UsbRec and UsbRec_Inhalt. It returns
		/// the reply command byte, or 0 after reporting an error. A reply with a bad checksum
		/// triggers up to three repeat requests. A device-reported F2Err that has communication
		/// bits set triggers up to three resends of the whole frame. An F2Err that has only flash
		/// bits set ends at Display_F2Error.
		/// </summary>
		public static int SolutionF2_Comm(int TimeOutRxd)
		{
			int rd_count = 0;
			int rtnval = 0;
			int Tries = 0;
			int TriesCheck;
			bool TryAgain1, TryAgain2;

			TriesCheck = 0;
			rtnval = USB_FTD2XX.Set_F2_TimeOut(TimeOutRxd, Timeout_RxD_short);
			if (rtnval != 0)
			{//Sema Fehler
				Display_ComError(rtnval);
				return 0;
			}
			do
			{
				TryAgain1 = false;
				rtnval = USB_FTD2XX.write_F2(UsbSend, UsbSend_Inhalt);
				if (rtnval != 0)
				{//Sema Fehler
					Display_ComError(rtnval);
					return 0;
				}
				do
				{
					TryAgain2 = false;
					rtnval = USB_FTD2XX.WaitRead_F2(ref UsbRec, ref rd_count);
					if (rtnval != 0)
					{
						Display_ComError(rtnval);
						return 0;
					}
					// Fewer than two bytes is treated as a timeout or an inactive bootloader.
					if (rd_count < 0x2)
					{//zu wenig Zeichen empfangen
						rtnval = 0x1F;
						Display_ComError(rtnval);
						return 0;//wahrscheinlich Zeitüberschreitung
					}
					UsbRec_Inhalt = (short)rd_count;
					rtnval = check_F2_rec(UsbRec);
					if (rtnval != 0)
					{
						if (Tries > 0x2)
						{
							Display_ComError(rtnval);
							return 0;
						}
						Tries++;
						// The high bit of the command picks the controller, so the repeat request
						// goes to the same controller that was addressed.
						if (UsbSend[0] < 0x80)
						{
							rtnval = USB_FTD2XX.write_F2(M16C_Repeat, 0x3);
						}
						else
						{
							rtnval = USB_FTD2XX.write_F2(R8C_Repeat, 0x3);
						}
						if (rtnval != 0)
						{//USB Error
							Display_ComError(rtnval);
							return 0;
						}
						TryAgain2 = true;
					}
					else
					{
						TryAgain2 = false;
					}
				} while (TryAgain2);
				if (UsbRec[0] == M16C_F2Err | UsbRec[0] == R8C_F2Err)
				{//gemeldeter Fehler
					// UsbRec[2] holds the communication-error bits and UsbRec[3] holds the
					// flash-error bits. Only communication errors are retried, because they may
					// come from interference.
					if (UsbRec[0x2] != 0)
					{//Kommunikationsfehler 
						//machmal liegt der an Störung, daher variable Zahl an Löschversuchen
						if (TriesCheck > 2)
						{//viel Zeit vergeht, wenn wir bei der Zielreceiption ankommen
							Display_F2Error();
							return 0;
						}
						//kann auch ein COMM Error vorliegen (bitflip)
						TriesCheck++;
						TryAgain1 = true;
					}
					else
					{
						Display_F2Error();
						return 0;
					}
				}
			} while (TryAgain1);
			//antwort geht in Ordnung, wir reichen aber auch Flashfehler weiter
			//Send Response überprüfen (TXD falls für Auswertung wichtig)
			return UsbRec[0];
		}

		/// <summary>
		/// Codes up to 0x1E are passed to the FTDI error display and then return normally. All
		/// higher codes throw with a bilingual message.
		/// </summary>
		public static void Display_ComError(int Val)
		{
			string Val_Text;
			if (Val <= 0x1E)
			{
				USB_FTD2XX.FTDI_Error(Val);
			}
			else
			{
				switch (Val)
				{
					case 0x1F:
						Val_Text = "ZEITÜBERSCHREITUNG oder FLASHUPDATE ROUTINE IST NICHT AKTIV\r\n"
							+ "TIMEOUT or FLASHUPDATE ROUTINE IS NOT ACTIVE.";
						break;
					case 32:
						Val_Text = "PRÜFSUMMENFEHLER der Antwort /  CHECKSUM of Response Message";
						break;
					case 33:
						Val_Text = "Unerwartete Antwort / Unexpected Response : Cmd = 0x";
						Val_Text += Conversion.Hex(UsbRec[0]);
						break;
					default:
						Val_Text = "Undefinierter Fehler / Undefined Error";
						break;
				}
				throw new Exception("Bootloader Error : \r\n" + Val_Text);
			}
		}

		/// <summary>
		/// Decodes the error bytes bit by bit, from bit 7 down, by subtracting each weight in turn.
		/// This method always throws.
		/// </summary>
		public static void Display_F2Error()
		{
			byte Bit_Field;
			bool Adr_linked = false;
			string Err_Str = "";
			if (UsbRec[0x2] != 0)
			{//Comm Error
				Err_Str += "Kommunikationsfehler / Communication Error : \r\n";
				Bit_Field = UsbRec[0x2];
				if (Bit_Field > 127)
				{ //Bit7 
					Err_Str += "??\r\n";
					Bit_Field = (byte)(Bit_Field - 128);
				}
				if (Bit_Field > 63)
				{ //Bit6 
					Err_Str += "??\r\n";
					Bit_Field = (byte)(Bit_Field - 64);
				}
				if (Bit_Field > 31)
				{ //Bit5 
					Err_Str += "??\r\n";
					Bit_Field = (byte)(Bit_Field - 32);
				}
				if (Bit_Field > 15)
				{ //Bit4
					Err_Str += "??\r\n";
					Bit_Field = (byte)(Bit_Field - 16);
				}
				if (Bit_Field > 7)
				{ //Bit3
					Err_Str += "??\r\n";
					Bit_Field = (byte)(Bit_Field - 8);
				}
				if (Bit_Field > 3)
				{ //Bit2
					Err_Str += "??\r\n";
					Bit_Field = (byte)(Bit_Field - 4);
				}
				if (Bit_Field > 1)
				{ //Bit1
					Err_Str += "??\r\n";
					Bit_Field = (byte)(Bit_Field - 2);
				}
				if (Bit_Field > 0)
				{ //Bit0
					Err_Str += "Prüfsumme Antwort / Checksum response\r\n";
				}
				Err_Str += "\r\n";
			}
			if (UsbRec[0x3] != 0)
			{//Programming Error 
				Err_Str += "Fehler bei Flashfunktion / Error of flashroutine :\r\n";
				Bit_Field = UsbRec[0x3];
				if (Bit_Field > 127)
				{ //Bit7 
					Err_Str += "Seriennummer konnte nicht geschrieben werden / Unable to write Serialnumber\r\n";
					Bit_Field = (byte)(Bit_Field - 128);
				}
				if (Bit_Field > 63)
				{ //Bit6 
					Err_Str += "??\r\n";
					Bit_Field = (byte)(Bit_Field - 64);
				}
				if (Bit_Field > 31)
				{ //Bit5 
					Err_Str += "??\r\n";
					Bit_Field = (byte)(Bit_Field - 32);
				}
				if (Bit_Field > 15)
				{ //Bit4
					Err_Str += "??\r\n";
					Bit_Field = (byte)(Bit_Field - 16);
				}
				if (Bit_Field > 7)
				{ //Bit3
					Err_Str += "Schreibkommando / Write command\r\n";
					Bit_Field = (byte)(Bit_Field - 8);
				}
				if (Bit_Field > 3)
				{ //Bit2
					Err_Str += "Ungültige Flash-Adresse / Illegal Flash-address\r\n";
					Bit_Field = (byte)(Bit_Field - 4);
				}
				if (Bit_Field > 1)
				{ //Bit1
					Err_Str += "Flashbereich nicht leer / Flasharea not empty\r\n";
					Bit_Field = (byte)(Bit_Field - 2);
				}
				if (Bit_Field > 0)
				{ //Bit0
					Err_Str += "Löschkommando / Erase command\r\n";
				}

				Err_Str += "\r\n";
			}
			if (Adr_linked)
			{
				Err_Str += "Adresse : 0x";
				Err_Str += Conversion.Hex(UsbSend[0x2]);
				Err_Str += Conversion.Hex(UsbSend[0x3]);
				Err_Str += Conversion.Hex(UsbSend[0x4]);
			}
			throw new Exception(Err_Str);
		}

		/// <summary>
		/// Reads the stored firmware identity from the reply. Bytes 2..15 hold the version text and
		/// bytes 16..27 hold the date text; each text stops at the first zero byte, and bytes above
		/// 127 become "#". Bytes 28..29 hold the build number, high byte first, and bytes 30..33
		/// hold the checksum.
		/// </summary>
		public static void Read_M16C_Version()
		{
			int Lauf;
			bool Null;

			UsbSend[0] = M16C_SwReq;
			UsbSend[1] = 0x2;
			UsbSend_Inhalt = 0x2;
			Add_Check();
			if (SolutionF2_Comm(Timeout_RxD_short) != M16C_SwRec)
			{
				throw new Exception("Error reading M16C Firmwareversion");
			}
			M16C_SwVersion_alt = "";
			Null = false;
			for (Lauf = 0x2; Lauf <= 0xF; Lauf++)
			{
				//Software-Version
				if (Null == false)
				{
					if (UsbRec[Lauf] > 127)
					{
						M16C_SwVersion_alt += "#";
					}
					else if (UsbRec[Lauf] != 0)
					{
						M16C_SwVersion_alt += Convert.ToChar(UsbRec[Lauf]);
					}
					else
					{
						Null = true;
					}
				}
			}
			M16C_SwDatum_alt = "";
			Null = false;
			for (Lauf = 0x10; Lauf <= 0x1B; Lauf++)
			{
				//SoftwareDatum
				if (Null == false)
				{
					if (UsbRec[Lauf] > 127)
					{
						M16C_SwDatum_alt += "#";
					}
					else if (UsbRec[Lauf] != 0)
					{
						M16C_SwDatum_alt += Convert.ToChar(UsbRec[Lauf]);
					}
					else
					{
						Null = true;
					}
				}
			}
			// The build number is high byte first: 0x01, 0x2C gives 300.
			M16C_SwBuild_alt = Convert.ToString(UsbRec[0x1C] * 0x100 + UsbRec[0x1D]);
			M16C_SwChecksumme_alt = "";
			// Conversion.Hex does not pad, so a byte 0x0A contributes "A", not "0A".
			for (Lauf = 0x1E; Lauf <= 0x21; Lauf++)
			{
				M16C_SwChecksumme_alt += Conversion.Hex(UsbRec[Lauf]);
			}
		}

		/// <summary>
		/// This uses the same reply layout and the same index values as Read_M16C_Version.
		/// </summary>
		public static void Read_R8C_Version()
		{
			int Lauf;
			bool Null;

			UsbSend[0] = R8C_SwReq;
			UsbSend[1] = 0x2;
			UsbSend_Inhalt = 0x2;
			Add_Check();
			if (SolutionF2_Comm(Timeout_RxD_short) != R8C_SwRec)
			{
				throw new Exception("Error reading R8C Firmwareversion");
			}
			R8C_SwVersion_alt = "";
			Null = false;
			for (Lauf = 0x2; Lauf <= 0xF; Lauf++)
			{
				//Software-Version
				if (Null == false)
				{
					if (UsbRec[Lauf] > 127)
					{
						R8C_SwVersion_alt += "#";
					}
					else if (UsbRec[Lauf] != 0)
					{
						R8C_SwVersion_alt += Convert.ToChar(UsbRec[Lauf]);
					}
					else
					{
						Null = true;
					}
				}
			}
			R8C_SwDatum_alt = "";
			Null = false;
			for (Lauf = 0x10; Lauf <= 0x1B; Lauf++)
			{
				//SoftwareDatum
				if (Null == false)
				{
					if (UsbRec[Lauf] > 127)
					{
						R8C_SwDatum_alt += "#";
					}
					else if (UsbRec[Lauf] != 0)
					{
						R8C_SwDatum_alt += Convert.ToChar(UsbRec[Lauf]);
					}
					else
					{
						Null = true;
					}
				}
			}
			R8C_SwBuild_alt = Convert.ToString(UsbRec[0x1C] * 0x100 + UsbRec[0x1D]);
			R8C_SwChecksumme_alt = "";
			for (Lauf = 0x1E; Lauf <= 0x21; Lauf++)
			{
				R8C_SwChecksumme_alt += Conversion.Hex(UsbRec[Lauf]);
			}
		}

		/// <summary>
		/// Returns 1 when any of bytes 2..11 differs from 0xFF. Returns 2 when all ten are 0xFF,
		/// meaning the device has no serial number stored yet.
		/// </summary>
		public static int Read_M16C_SerNum()
		{
			//Gerät braucht eine Seriennummer, damit FlashUpdate möglich wird
			int Lauf;
			bool R_Flag = false;
			//do response über serielle Nummer erfragen
			UsbSend[0] = M16C_SnReq;
			UsbSend[1] = 0x2;
			UsbSend_Inhalt = 0x2;
			Add_Check();
			if (SolutionF2_Comm(Timeout_RxD_short) != M16C_SnRec)
			{
				throw new Exception("Error reading M16C Serialnumber");
			}
			//wenn wir hierher kommen, haben wir eine Antwort erhalten
			M16C_SerNummer = "";
			for (Lauf = 0x2; Lauf <= 0xB; Lauf++)
			{
				if (UsbRec[Lauf] != 0xFF)
				{
					R_Flag = true;
				}
				if (UsbRec[Lauf] > 127)
				{
					M16C_SerNummer += "#";
				}
				else
				{
					M16C_SerNummer += Convert.ToChar(UsbRec[Lauf]);
				}
			}
			//wenn Seriennummer nur FF enthält, hat es noch keine, Fall1
			//wenn Seriennummer noch nicht in Ordnung, Fall2
			//ansonsten kann man flashen
			if (R_Flag)
			{
				return 1;
			}
			else
			{
				return 2;
			}
		}

		/// <summary>
		/// Copies the status block that starts at UsbRec[2] into M16C_FlashStatus. The written
		/// counter is taken from the last four received bytes, high byte first; for example 00 00
		/// 01 2C gives 300. The same parsing is repeated in Erase_M16C and Write_M16C_SRec.
		/// </summary>
		public static bool Read_M16C_FlashStatus()
		{
			UsbSend[0] = M16C_FlStReq;
			UsbSend[1] = 0;
			UsbSend_Inhalt = 0x2;
			Add_Check();
			if (SolutionF2_Comm(Timeout_RxD_short) == M16C_FlStRec)
			{
				int Lauf;
				// All offsets are relative to the received byte count, so the copied length
				// follows whatever length the device sends.
				int Stop_Lauf = UsbRec_Inhalt - 0x7;

				//UsbRec[0]         M16C_FlStRec
				//UsbRec[1]         LaengeB
				//UsbRec[2]         Mess_Stat von Kernprogramm,  r_Mess_Stat
				//UsbRec[3]         Programm_Stat,  r_Programm_Stat
				//UsbRec[4 - 72]    Flash_State 69 Byte,  r_Flash_State(69)
				//UsbRec[73 - 76]   R_Flash_written As Long,  NumberRw
				//UsbRec[77]        Prüfsumme

				for (Lauf = 0; Lauf <= Stop_Lauf; Lauf++)
				{
					M16C_FlashStatus[Lauf] = UsbRec[Lauf + 2];
				}

				M16C_FlashStatus_Inhalt = UsbRec_Inhalt - 0x6;
				M16C_FlashWritten = UsbRec[UsbRec_Inhalt - 0x4];
				M16C_FlashWritten *= 0x100;
				M16C_FlashWritten += UsbRec[UsbRec_Inhalt - 3];
				M16C_FlashWritten *= 0x100;
				M16C_FlashWritten += UsbRec[UsbRec_Inhalt - 0x2];
				M16C_FlashWritten *= 0x100;
				M16C_FlashWritten += UsbRec[UsbRec_Inhalt - 0x1];
				return true;
			}
			else
			{
				throw new Exception("Error reading M16C Flashstate");
			}
		}

		/// <summary>
		/// Erasing can take much longer than other commands, hence its own timeout. The device
		/// answers with a flash-status frame. Any other answer returns false and sets
		/// M16C_FlashStatus_Inhalt to 0.
		/// </summary>
		public static bool Erase_M16C()
		{
			int Lauf;
			int Stop_Lauf;

			UsbSend[0] = M16C_Erase;
			UsbSend[1] = 0x0;
			UsbSend_Inhalt = 0x2;
			Add_Check();
			if (SolutionF2_Comm(Timeout_Erase_M16C) == M16C_FlStRec)
			{
				//UsbRec[0]         M16C_FlStRec
				//UsbRec[1]         LaengeB
				//UsbRec[2]         Mess_Stat von Kernprogramm,  r_Mess_Stat
				//UsbRec[3]         Programm_Stat,  r_Programm_Stat
				//UsbRec[4 - 72]    Flash_State 69 Byte,  r_Flash_State(69)
				//UsbRec[73 - 76]   R_Flash_written As Long,  NumberRw
				//UsbRec[77]        Prüfsumme

				Stop_Lauf = UsbRec_Inhalt - 7;
				for (Lauf = 0x0; Lauf <= Stop_Lauf; Lauf++)
				{
					M16C_FlashStatus[Lauf] = UsbRec[Lauf + 2];
				}

				M16C_FlashStatus_Inhalt = UsbRec_Inhalt - 6;

				M16C_FlashWritten = UsbRec[UsbRec_Inhalt - 0x4];
				M16C_FlashWritten *= 0x100;
				M16C_FlashWritten += UsbRec[UsbRec_Inhalt - 0x3];
				M16C_FlashWritten *= 0x100;
				M16C_FlashWritten += UsbRec[UsbRec_Inhalt - 0x2];
				M16C_FlashWritten *= 0x100;
				M16C_FlashWritten += UsbRec[UsbRec_Inhalt - 0x1];
				return true;
			}
			M16C_FlashStatus_Inhalt = 0x0;
			return false;
		}

		/// <summary>
		/// Sends one S-record line. It returns 1 when the device asks for the next line and 2 when
		/// it answers with a flash status after a flash error. It returns 0 for an unknown record
		/// type, an odd-length line, or any other reply.
		/// </summary>
		public static int Write_M16C_SRec(string SRec)
		{
			//send S-Records via USB
			int Lauf;

			if (SRec.StartsWith("S0")) UsbSend[0] = M16C_S0Rec;
			else if (SRec.StartsWith("S2")) UsbSend[0] = M16C_S2Rec;
			else if (SRec.StartsWith("S8")) UsbSend[0] = M16C_S8Rec;
			else return 0;

			UsbSend_Inhalt = 0x1;
			if (SRec2UsbSend(SRec) == true)
			{
				// The frame length is one more than the S-record count because the frame also
				// carries the command byte.
				UsbSend[1] += 1;
				// The S-record checksum covers the count, address and data bytes. Adding the
				// command byte and the extra count moves the frame sum, so both are subtracted to
				// keep the total at 0xFF. For example, with command 0x12 and record checksum 0x30,
				// the new checksum is 0x30-0x12-1 = 0x1D.
				Lauf = UsbSend[UsbSend_Inhalt - 0x1]; //Prüfsumme Anwender S-Rec
				Lauf -= UsbSend[0]; //löschen Kennung UsbSend(0)
				Lauf -= 0x1; //weil eins dazu gezählt wurde (Anz Bytes -1)
				// Wraps back into the 0..255 range before the byte cast.
				if (Lauf < 0) Lauf += 0x100;
				UsbSend[UsbSend_Inhalt - 0x1] = (byte)Lauf;
				Lauf = SolutionF2_Comm(Timeout_Prog_M16C);
				if (Lauf == M16C_Ok_Next)
				{
					return 1;
				}
				else if (Lauf == M16C_FlStRec)
				{ //Fehler beim Flashen
					int Lauf1, Stop_Lauf;

					//UsbRec[0]         M16C_FlStRec
					//UsbRec[1]         LaengeB
					//UsbRec[2]         Mess_Stat von Kernprogramm,  r_Mess_Stat
					//UsbRec[3]         Programm_Stat,  r_Programm_Stat
					//UsbRec[4 - 72]    Flash_State 69 Byte,  r_Flash_State(69)
					//UsbRec[73 - 76]   R_Flash_written As Long,  NumberRw
					//UsbRec[77]        Prüfsumme

					Stop_Lauf = UsbRec_Inhalt - 7;
					for (Lauf1 = 0x0; Lauf1 <= Stop_Lauf; Lauf1++)
					{
						M16C_FlashStatus[Lauf1] = UsbRec[Lauf1 + 2];
					}

					M16C_FlashStatus_Inhalt = UsbRec_Inhalt - 6;

					M16C_FlashWritten = UsbRec[UsbRec_Inhalt - 0x4];
					M16C_FlashWritten *= 0x100;
					M16C_FlashWritten += UsbRec[UsbRec_Inhalt - 0x3];
					M16C_FlashWritten *= 0x100;
					M16C_FlashWritten += UsbRec[UsbRec_Inhalt - 0x2];
					M16C_FlashWritten *= 0x100;
					M16C_FlashWritten += UsbRec[UsbRec_Inhalt - 0x1];
					return 2;
				}
			}
			return 0;
		}

		/// <summary>
		/// This is the R8C form of the flash-status read. The written counter here is two bytes,
		/// high byte first, taken from the last two received bytes.
		/// </summary>
		public static bool Read_R8C_FlashStatus()
		{
			UsbSend[0] = R8C_FlStReq;
			UsbSend[1] = 0;
			UsbSend_Inhalt = 0x2;
			Add_Check();
			// This call uses a 100 timeout value rather than one of the named timeout constants.
			if (SolutionF2_Comm(100) == R8C_FlStRec)
			{
				int Lauf;
				int Stop_Lauf = UsbRec_Inhalt - 0x5;

				//UsbRec[0]         M16C_FlStRec
				//UsbRec[1]         LaengeB
				//UsbRec[2]         Mess_Stat von Kernprogramm,  r_Mess_Stat
				//UsbRec[3]         Programm_Stat,  r_Programm_Stat
				//UsbRec[4 - 40]    Flash_State 37 Byte,  r_Flash_State(37)
				//UsbRec[41 - 42]   R_Flash_written As Long,  NumberRw
				//UsbRec[43]        Prüfsumme

				for (Lauf = 0; Lauf <= Stop_Lauf; Lauf++)
				{
					R8C_FlashStatus[Lauf] = UsbRec[Lauf + 2];
				}

				R8C_FlashStatus_Inhalt = UsbRec_Inhalt - 0x4;
				R8C_FlashWritten = UsbRec[UsbRec_Inhalt - 0x2];
				R8C_FlashWritten *= 0x100;
				R8C_FlashWritten += UsbRec[UsbRec_Inhalt - 0x1];
				return true;
			}
			else
			{
				throw new Exception("Error reading R8C Flashstate");
			}
		}

		/// <summary>
		/// The R8C erase uses its own timeout. Any reply other than a flash-status frame returns
		/// false and sets R8C_FlashStatus_Inhalt to 0.
		/// </summary>
		public static bool Erase_R8C()
		{
			int Lauf;
			int Stop_Lauf;

			UsbSend[0] = R8C_Erase;
			UsbSend[1] = 0x0;
			UsbSend_Inhalt = 0x2;
			Add_Check();
			if (SolutionF2_Comm(Timeout_Erase_R8C) == R8C_FlStRec)
			{
				//UsbRec[0]         M16C_FlStRec
				//UsbRec[1]         LaengeB
				//UsbRec[2]         Mess_Stat von Kernprogramm,  r_Mess_Stat
				//UsbRec[3]         Programm_Stat,  r_Programm_Stat
				//UsbRec[4 - 40]    Flash_State 37 Byte,  r_Flash_State(37)
				//UsbRec[41 - 42]   R_Flash_written As Long,  NumberRw
				//UsbRec[43]        Prüfsumme

				Stop_Lauf = UsbRec_Inhalt - 5;
				for (Lauf = 0x0; Lauf <= Stop_Lauf; Lauf++)
				{
					R8C_FlashStatus[Lauf] = UsbRec[Lauf + 2];
				}

				R8C_FlashStatus_Inhalt = UsbRec_Inhalt - 0x4;
				R8C_FlashWritten = UsbRec[UsbRec_Inhalt - 0x2];
				R8C_FlashWritten *= 0x100;
				R8C_FlashWritten += UsbRec[UsbRec_Inhalt - 0x1];
				return true;
			}
			R8C_FlashStatus_Inhalt = 0x0;
			return false;
		}

		/// <summary>
		/// This follows the same flow and return values as Write_M16C_SRec, but uses the R8C
		/// command codes and the R8C two-byte counter.
		/// </summary>
		public static int Write_R8C_SRec(string SRec)
		{
			//send S-Records via USB
			int Lauf;
			if (SRec.StartsWith("S0")) UsbSend[0] = R8C_S0Rec;
			else if (SRec.StartsWith("S2")) UsbSend[0] = R8C_S2Rec;
			else if (SRec.StartsWith("S8")) UsbSend[0] = R8C_S8Rec;
			else return 0;

			UsbSend_Inhalt = 0x1;
			if (SRec2UsbSend(SRec) == true)
			{
				// As for the M16C, the frame length and checksum are adjusted so the added command
				// byte keeps the frame sum at 0xFF.
				UsbSend[1] += 1;
				Lauf = UsbSend[UsbSend_Inhalt - 0x1]; //Prüfsumme Anwender S-Rec
				Lauf -= UsbSend[0]; //löschen Kennung UsbSend(0)
				Lauf -= 0x1; //weil eins dazu gezählt wurde (Anz Bytes -1)
				if (Lauf < 0) Lauf += 0x100;
				UsbSend[UsbSend_Inhalt - 0x1] = (byte)Lauf;

				Lauf = SolutionF2_Comm(Timeout_Prog_R8C);
				if (Lauf == R8C_Ok_Next)
				{
					return 1;
				}
				else if (Lauf == R8C_FlStRec) //Fehler beim Flashen
				{
					int Lauf1, Stop_Lauf;

					//UsbRec[0]         M16C_FlStRec
					//UsbRec[1]         LaengeB
					//UsbRec[2]         Mess_Stat von Kernprogramm,  r_Mess_Stat
					//UsbRec[3]         Programm_Stat,  r_Programm_Stat
					//UsbRec[4 - 40]    Flash_State 37 Byte,  r_Flash_State(37)
					//UsbRec[41 - 42]   R_Flash_written As Long,  NumberRw
					//UsbRec[43]        Prüfsumme

					Stop_Lauf = UsbRec_Inhalt - 5;
					for (Lauf1 = 0x0; Lauf1 <= Stop_Lauf; Lauf1++)
					{
						R8C_FlashStatus[Lauf1] = UsbRec[Lauf1 + 2];
					}

					R8C_FlashStatus_Inhalt = UsbRec_Inhalt - 0x4;
					R8C_FlashWritten = UsbRec[UsbRec_Inhalt - 0x2];
					R8C_FlashWritten *= 0x100;
					R8C_FlashWritten += UsbRec[UsbRec_Inhalt - 0x1];
					return 2;
				}
			}
			return 0;
		}
	}
}
