/*
 * Holds one project as an array of typed program blocks plus the text it was parsed from, and
 * moves it between a text file, a device reached over a serial port or USB, and defaults from the
 * application configuration. FromFile, FromDevice and CreateDefault fill original and the software
 * version. Parse then turns original into blockArray. AddBlock and RemoveBlock rebuild that array,
 * and ToString writes it back to text in a fixed type order ending in "[ENDE]". HasChanges
 * compares that text with original, and ToFile and ToDevice send it out. modus decides whether the
 * blocks are serialised or the text as read is kept, and the panel type and version are set and
 * read through BMZ objects created on the spot.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Reflection;

using TELLERIO.SELVEVIK.SolF1.Menu;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using TELLERIO.SELVEVIK.Rs232;

namespace TELLERIO.SELVEVIK.SolF1
{
	public class Project
	{
		/// <summary>
		/// Serial port handed to the most recent Rs232 FromDevice or ToDevice call.
		/// </summary>
		Rs232.Rs232 comPort;

		/// <summary>
		/// Working mode: 0 is project mode, where ToFile writes freshly serialised blocks and
		/// CreateDefault loads the project defaults; any other value is diagnosis mode, where
		/// ToFile writes original as read and the diagnosis defaults are loaded.
		/// </summary>
		private int modus;

		#region private fields
		/// <summary>
		/// Text last read from a file or device, or last written by ToFile or CreateDefault; Parse
		/// builds blockArray from it and HasChanges compares the current serialisation with it.
		/// </summary>
		private string original = "";
		/// <summary>
		/// Null until Parse or CreateDefault assigns it; AddBlock, RemoveBlock and both FilterBy
		/// overloads enumerate it directly, so they need it set, while ToString returns "" for
		/// null.
		/// </summary>
		private PrgBlocks.PrgBlock[] blockArray = null;

		private string titel = "";
		private string projectpath = "";
		/// <summary>
		/// Null means no file is attached: HasFile tests for that and ToFile then writes nothing.
		/// </summary>
		private string projectFile = null;

		/// <summary>
		/// Version text such as "S040A11.00", passed to every block's ToString and written in
		/// brackets as the last line of a saved file.
		/// </summary>
		public string soft_vers = "";

		#endregion
        /// <summary>
        /// Leaves blockArray null, so ToString returns "" until a load or CreateDefault succeeds.
        /// </summary>
        public Project()
        {
        }

        public int PDM
        {
			get {return modus;}
			set {modus = value;}
		}
		public string Original
		{
			get { return original;}
			set { original = value;}
		}

		public string SW 
		{
			get {return soft_vers;}
			set {soft_vers = value;}
		}
		public string ProPath
		{
			get {return projectpath;}
			set {projectpath = value;}
		}
		public string Titel
		{
			get {return titel;}
			set {titel = value;}
		}
		/// <summary>
		/// Returns the live array; AddBlock and RemoveBlock assign a new array, so a reference
		/// taken earlier keeps the old contents.
		/// </summary>
		public PrgBlocks.PrgBlock[]  BlockListe
		{
			get {return blockArray;}
		}


//
// zugefügten Block in die richtige Position des Arrays einordnen
//
		public void AddBlock(PrgBlocks.PrgBlock pb)
		{
			// Set once pb has been placed; every later block is then copied as is, so pb is added
			// at most once.
			bool inserted = false;
			// Set in the Sondertaste case when an existing key with the same Nr is replaced by pb.
			bool sondertasteFlag = false;
			// Count of blocks of pb's own type seen so far; once nonzero, the first block of
			// another type marks the end of that run, which is where an unplaced pb goes.
			int c = 0;
			int Type = 0;
			
			// A null block leaves the array untouched.
			if (pb != null )
			{
				// Types are compared exactly, so a subclass of one of these types keeps Type 0.
				if (pb.GetType() == typeof(PrgBlocks.Melder)) Type = 1;
				if (pb.GetType() == typeof(PrgBlocks.Gruppe)) Type = 2;
				if (pb.GetType() == typeof(PrgBlocks.AlarmAbh)) Type = 3;
				if (pb.GetType() == typeof(PrgBlocks.AuslEreig)) Type = 4;
				if (pb.GetType() == typeof(PrgBlocks.Ausgang)) Type = 5;
				if (pb.GetType() == typeof(PrgBlocks.BereicheNetzwerk)) Type = 6;
				if (pb.GetType() == typeof(PrgBlocks.BereicheRS485)) Type = 7;
				if (pb.GetType() == typeof(PrgBlocks.Sondertaste)) Type = 8;
				if (pb.GetType() == typeof(PrgBlocks.NetzwerkPara)) Type = 9;
				if (pb.GetType() == typeof(PrgBlocks.Modultext)) Type = 10;
				if (pb.GetType() == typeof(PrgBlocks.Tontabelle)) Type = 11;

				// Each case copies blockArray into tempList in order and places pb within the run
				// of its own type; the resulting array replaces the old one.
				ArrayList tempList = new ArrayList();
			
			switch (Type)		// wenn man ein neues Netzwerk erstellt, wird der Block unten im Array ganz am Anfang unter [NetwPara] angehängt
			{
				case 1:		// falls es ein Melder ist, wird er nach der Segment- und der Adressnummer einsortiert
				{
					PrgBlocks.Melder newMelder = (PrgBlocks.Melder)pb;
					foreach (PrgBlocks.PrgBlock block in blockArray)
					{
						if (block.GetType() == typeof(PrgBlocks.Melder))
						{
							c++;
							PrgBlocks.Melder m = (PrgBlocks.Melder)block;
							// The else branches bind to the nearest if: a smaller Segment, or an
							// equal Segment with a smaller Adresse, keeps the block in front;
							// otherwise pb is inserted before it. For example, with Melders at
							// (1,5) and (2,3), adding (2,1) gives (1,5), (2,1), (2,3). An equal
							// Segment and Adresse puts pb before the existing block, and both are
							// kept.
							if (m.Segment < newMelder.Segment) tempList.Add(block);
							else
								if (m.Segment == newMelder.Segment)
								if (m.Adresse < newMelder.Adresse) tempList.Add(block);
								else
									if (!inserted) {  tempList.Add(pb); tempList.Add(block); inserted = true; }
								else
									tempList.Add(block);
							else
								if (!inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
							else
								tempList.Add(block);
						}
						else
						{
							// After the Melders, pb goes before the first block of another type;
							// with no Melder seen yet, it goes before the first Gruppe or
							// NetzwerkPara.
							if ( (c != 0) || block.GetType() == typeof(PrgBlocks.Gruppe) || block.GetType() == typeof(PrgBlocks.NetzwerkPara) )
								if (!inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; continue; }

							tempList.Add(block);
						}
						// tempList.Count reaches blockArray.Length only at the last block while pb
						// is unplaced, so this appends pb when the Melders end the array and all
						// of them sort below it.
						if ((tempList.Count == blockArray.Length) && (c!=0) && (!inserted)) tempList.Add(pb);
					}
					// With no detector, Gruppe or NetzwerkPara block yet, pb is appended at the end.
					if (c == 0 && !inserted) tempList.Add(pb);
					break;
				}
				case 2:		// falls es eine Gruppe ist, wird sie nach der Nummer einsortiert
				{
					PrgBlocks.Gruppe newGruppe = (PrgBlocks.Gruppe)pb;
					foreach (PrgBlocks.PrgBlock block in blockArray)
					{
						if (block.GetType() == typeof(PrgBlocks.Gruppe))
						{
							c++;
							PrgBlocks.Gruppe g = (PrgBlocks.Gruppe)block;
							// An equal Nummer keeps the existing Gruppe and marks inserted, so the
							// new one is dropped. For example, with Gruppen 1 and 3, adding 2
							// gives 1, 2, 3, while adding 3 leaves 1, 3.
							if (g.Nummer < newGruppe.Nummer) tempList.Add(block);
							else if (g.Nummer == newGruppe.Nummer) { tempList.Add(block); inserted = true; }
							else if (!inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
							else tempList.Add(block);
						}
						else if (c != 0 && !inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
						else tempList.Add(block);

						if ((tempList.Count == blockArray.Length) && (c!=0) && (!inserted)) tempList.Add(pb);
					}
					// With no Gruppe in the array, pb is appended at the end.
					if (c == 0) tempList.Add(pb);
					break;
				}
				case 3:		// falls es eine Alarmabhängigkeit ist, wird sie nach der Nummer einsortiert
				{
					PrgBlocks.AlarmAbh newAlarmAbh = (PrgBlocks.AlarmAbh)pb;
					foreach (PrgBlocks.PrgBlock block in blockArray)
					{
						if (block.GetType() == typeof(PrgBlocks.AlarmAbh))
						{
							c++;
							PrgBlocks.AlarmAbh a = (PrgBlocks.AlarmAbh)block;
							// An equal Nummer counts as not smaller, so pb goes before the
							// existing block and both are kept.
							if (a.Nummer < newAlarmAbh.Nummer) tempList.Add(block);
							else if (!inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
							else tempList.Add(block);
						}
						else if (c != 0 && !inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
						else tempList.Add(block);
						if ((tempList.Count == blockArray.Length) && (c!=0) && (!inserted)) tempList.Add(pb);
					}
					if (c == 0) tempList.Add(pb);
					break;
				}
				case 4:		// falls es ein ausl. Ereignis ist, wird es nach der Nummer einsortiert
				{
					PrgBlocks.AuslEreig newAuslEreig = (PrgBlocks.AuslEreig)pb;
					foreach (PrgBlocks.PrgBlock block in blockArray)
					{
						if (block.GetType() == typeof(PrgBlocks.AuslEreig))
						{
							c++;
							PrgBlocks.AuslEreig a = (PrgBlocks.AuslEreig)block;
							// Using <= places pb after every existing block with the same Nummer.
							// For example, Nummern 2, 2, 5 plus a new 2 give 2, 2, new 2, 5.
							if (a.Nummer <= newAuslEreig.Nummer) tempList.Add(block);
							else if (!inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
							else tempList.Add(block);
						}
						else if (c != 0 && !inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
						else tempList.Add(block);
						if ((tempList.Count == blockArray.Length) && (c!=0) && (!inserted)) tempList.Add(pb);
					}
					if (c == 0) tempList.Add(pb);
					break;
				}
				case 5:		// falls es ein Ausgang ist, wird er nach der Nummer einsortiert (vorher muss geprüft werden, ob es ein OC-Ausgang ist)
				{
					PrgBlocks.Ausgang newAusgang = (PrgBlocks.Ausgang)pb;
					foreach (PrgBlocks.PrgBlock block in blockArray)
					{
						if (block.GetType() == typeof(PrgBlocks.Ausgang) )
						{
							c++;
							PrgBlocks.Ausgang a = (PrgBlocks.Ausgang)block;
							// Only OC outputs are compared by Nummer; the first Ausgang of another
							// EATypCode takes pb before it if pb is still unplaced, so pb never
							// lands after a non-OC output.
							if (a.EATypCode == PrgBlocks.AuslEreig.EATypCode.OC_Ausgang)
								if (a.Nummer < newAusgang.Nummer) tempList.Add(block);
								else if (!inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
								else tempList.Add(block);
							else
								if (c != 0 && !inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
								else tempList.Add(block);
						}
						else tempList.Add(block);
						// Blocks of other types are copied with no placement test, so a pb still
						// unplaced after the last Ausgang is added only here, once the whole array
						// is copied, which puts it at the very end.
						if ((tempList.Count == blockArray.Length) && (c!=0) && (!inserted)) tempList.Add(pb);
					}
					if (c == 0) tempList.Add(pb);
					break;
				}
				case 6:		// wenn es ein Netzwerkbereich ist 
				{
					PrgBlocks.BereicheNetzwerk newBereicheNetzwerk = (PrgBlocks.BereicheNetzwerk)pb;
					foreach (PrgBlocks.PrgBlock block in blockArray)
					{
						if (block.GetType() == typeof(PrgBlocks.BereicheNetzwerk))
						{
							c++;
							PrgBlocks.BereicheNetzwerk a = (PrgBlocks.BereicheNetzwerk)block;
							// Same scheme as AlarmAbh: pb goes before the first block with an
							// equal or larger Nummer, or after the last block of its type.
							if (a.Nummer < newBereicheNetzwerk.Nummer) tempList.Add(block);
							else if (!inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
							else tempList.Add(block);
						}
						else if (c != 0 && !inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
						else tempList.Add(block);
						if ((tempList.Count == blockArray.Length) && (c!=0) && (!inserted)) tempList.Add(pb);
					}
					if (c == 0) tempList.Add(pb);
					break;
				}
				case 7:		// wenn es ein RS485-Block ist
				{
					PrgBlocks.BereicheRS485 newBereicheRS485 = (PrgBlocks.BereicheRS485)pb;
					foreach (PrgBlocks.PrgBlock block in blockArray)
					{
						if (block.GetType() == typeof(PrgBlocks.BereicheRS485))
						{
							c++;
							PrgBlocks.BereicheRS485 a = (PrgBlocks.BereicheRS485)block;
							// Same scheme as AlarmAbh, keyed on the Nummer of BereicheRS485
							// blocks.
							if (a.Nummer < newBereicheRS485.Nummer) tempList.Add(block);
							else if (!inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
							else tempList.Add(block);
						}
						else if (c != 0 && !inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
						else tempList.Add(block);
						if ((tempList.Count == blockArray.Length) && (c!=0) && (!inserted)) tempList.Add(pb);
					}
					if (c == 0) tempList.Add(pb);
					break;
				}
				case 8:	// wenn es eine Sondertaste ist, dann wird ? Tasten ab der 9. Taste geschränkt
				{
					PrgBlocks.Sondertaste newSondertaste = (PrgBlocks.Sondertaste)pb;
					// The foreach body is only this if/else, so the check after it runs once,
					// after the loop.
					foreach (PrgBlocks.PrgBlock block in blockArray)
						if (block.GetType() == typeof(PrgBlocks.Sondertaste))
					{
						c++;
						PrgBlocks.Sondertaste a = (PrgBlocks.Sondertaste)block;
						// A key with the same Nr is replaced by pb and the old block dropped. For
						// example, keys 1, 4, 9 plus a new 4 give 1, new 4, 9, while a new 5 gives
						// 1, 4, 5, 9.
						if (a.Nr <= newSondertaste.Nr)
							if (a.Nr == newSondertaste.Nr) { sondertasteFlag = true; tempList.Add(pb); }
							else 
								tempList.Add(block);
						else if (!sondertasteFlag && !inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
						else tempList.Add(block);
					}
					else tempList.Add(block);

					// The count equals blockArray.Length only when pb has neither replaced a key
					// nor been inserted, so pb goes last; this also covers an array with no
					// Sondertaste.
					if ((tempList.Count == blockArray.Length) && (!sondertasteFlag) && (!inserted)) tempList.Add(pb);
					break;
				}
				case 9:
				{
                    // Appended after all blocks without sorting; ToString still writes the blocks
                    // grouped by type.
                    foreach (PrgBlocks.PrgBlock block in blockArray)
                        tempList.Add(block);
					tempList.Add(pb);
					break;
				}
				case 10:	// wenn es ein Modultext-Block ist
				{
					PrgBlocks.Modultext newModultext = (PrgBlocks.Modultext)pb;
					foreach (PrgBlocks.PrgBlock block in blockArray)
					{
						if (block.GetType() == typeof(PrgBlocks.Modultext))
						{
							c++;
							PrgBlocks.Modultext a = (PrgBlocks.Modultext)block;
							if (a.Nummer < newModultext.Nummer) tempList.Add(block);
							else if (!inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
							else tempList.Add(block);
						}
						else if (c != 0 && !inserted) { tempList.Add(pb); tempList.Add(block); inserted = true; }
						else tempList.Add(block);
						if ((tempList.Count == blockArray.Length) && ( c!=0 ) && (!inserted)) tempList.Add(pb);
					}
					if (c == 0) tempList.Add(pb);
					break;
				}
				case 11:	// wenn es eine Tontabelle ist
				{
					// As for NetzwerkPara, pb is appended after all blocks.
					foreach (PrgBlocks.PrgBlock block in blockArray)
            			tempList.Add(block);
					tempList.Add(pb);
					break;
				}
				default:	// für alle anderen Fehlerfälle einfach nur anhängen
				{
	            	foreach (PrgBlocks.PrgBlock block in blockArray)
		                tempList.Add(block);
					break;
				}
			}
			blockArray = (PrgBlocks.PrgBlock[])tempList.ToArray(typeof(PrgBlocks.PrgBlock));
		}
	}

		/// <summary>
		/// Removes by ID, so every block with pb's ID goes, not only the instance passed in.
		/// </summary>
		public void RemoveBlock(PrgBlocks.PrgBlock pb)
		{
			if (pb != null) RemoveBlock(pb.ID);
		}

		public void RemoveBlock(int blockID)
		{
			// An ID that is not present leaves the contents unchanged, but the field still gets a
			// new array.
			ArrayList tempList = new ArrayList();
			foreach (PrgBlocks.PrgBlock block in blockArray)
				if (block.ID != blockID) tempList.Add(block);
			blockArray = (PrgBlocks.PrgBlock[])tempList.ToArray(typeof(PrgBlocks.PrgBlock));
		}

		/// <summary>
		/// Keeps array order and matches the exact runtime type, so subclasses of t are not
		/// returned; ToString relies on this to write each type as one run.
		/// </summary>
		public PrgBlocks.PrgBlock[] FilterBy(Type t)
		{
			ArrayList tempList = new ArrayList();
			foreach (PrgBlocks.PrgBlock block in blockArray)
				if (block.GetType() == t) tempList.Add(block);
			return (PrgBlocks.PrgBlock[])tempList.ToArray(typeof(PrgBlocks.PrgBlock));
		}

		public PrgBlocks.PrgBlock[] FilterBy(Type t, string Filter)
		{
			string FilterProperty = "";
			string FilterValue = "";
			// Filter has the form "Property=value": "Segment = 2" gives property "Segment" and
			// value "2". Without "=", or with "=" first, no filter applies and every block of type
			// t is returned.
			int index = Filter.IndexOf("=");
			if (index >= 0)
			{
				FilterProperty = Filter.Substring(0,index).Trim();
				// Only leading spaces are removed from the value and it is lowercased, so case is
				// ignored, but "Segment=2 " with a trailing space matches no block whose value is
				// "2".
				FilterValue = Filter.Substring(index+1).TrimStart().ToLower();
			}
			ArrayList tempList = new ArrayList();
			foreach (PrgBlocks.PrgBlock block in blockArray)
				if (block.GetType() == t) 
				{
					bool pass = true;

					if (FilterProperty != string.Empty)
					{
						try
						{
							// GetProperty looks up a public property of t by its exact,
							// case-sensitive name.
							PropertyInfo pi = t.GetProperty(FilterProperty);
							// An unknown property gives a null PropertyInfo, and a null value also
							// throws. Either way the message is shown and the block is left out.
							pass = pi.GetValue(block, null).ToString().ToLower() == FilterValue;
						}
						catch(Exception ex)
						{
							pass = false;
							// The lookup is repeated for each block, so a bad property name shows
							// its message once per block of type t.
							System.Windows.Forms.MessageBox.Show(ex.Message);
						}
					}
					if (pass) tempList.Add(block);
				}
			return (PrgBlocks.PrgBlock[])tempList.ToArray(typeof(PrgBlocks.PrgBlock));
		}

		public bool HasFile
		{
			get {return projectFile != null;}
		}

		public string ProjectFile
		{
			get {return projectFile;}
			set {projectFile = value;}
		}

		public bool HasChanges
		{
			// Reading this property can open a message box and, on Yes, the block comparison
			// window; it returns true whenever the texts differ, whichever button is pressed.
			get 
			{
				// ToString also recomputes each Melder's Parameter[7], so this read can update
				// blocks.
				string current = this.ToString();
				if ( current != original )
				{
					// A file read by FromFile ends with CRLF and the bracketed version written by
					// ToFile, which ToString does not produce; appending the same trailer lets
					// that text compare equal, e.g. "...[ENDE]" + CRLF + "[S040A11.00]". After
					// ToFile, original holds the text without the trailer, so it already matched
					// at the first comparison.
					if (current != "")
					{
						current = current + PrgBlocks.PrgBlock.CRLF+"["+soft_vers+"]";
					}
					if (current != original)
					{
						DialogResult result;
						result = MessageBox.Show(Sprache.tx[440],	//Datei wurde geändert. Änderungen vergleichen?
						Sprache.tx[182],			//F2-Eobench/F1- Eobench		
						MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation);
						
						if (result == DialogResult.Yes) 
						{
							BlockVergleich BlVergl = new BlockVergleich();
							// Receives the stored text first and the current text second.
							BlVergl.bloecke_vergleichen(original, current);
						}
						return true;
					}
					else return false;
				}
				else return false;
			}
		}

		public bool FromFile(string fileName)
		{
			// A cancelled or failed open keeps the current project, its title, file and panel type.
			string altOriginal = original, altTitel = titel, altDatei = projectFile, altTyp = new PrgBlocks.BMZ().BMZtyp;
			try
			{
				DialogResult result = DialogResult.OK;
				if (File.Exists(fileName))
				{
					StreamReader sr= File.OpenText(fileName);
					// The whole file, including the version trailer, becomes original; Titel and
					// ProjectFile are set before parsing.
					original = sr.ReadToEnd();
					sr.Close();
					Titel = Path.GetFileNameWithoutExtension(fileName);
					ProjectFile = fileName;

					//Softwarevers. aus Projektdatei auslessen und SW-Var. setzen

					PrgBlocks.BMZ tmpBmz = new PrgBlocks.BMZ();	//temporärer Block, um SW-Vers. in Softwarevar. zu übernehmen
				
					// The bracketed tag is searched for before the bare one, and panel types are
					// tried in a fixed order, so the first match decides BMZtyp. If no "]" follows
					// the match, IndexOf gives -1, Substring throws, and the open fails.
					int StartIndex = original.IndexOf("[S031A",0,original.Length);
					int StopIndex = 0;
					if ( StartIndex != -1)
					{
						tmpBmz.BMZtyp = "F2";
						StopIndex = original.IndexOf( "]" , StartIndex, (original.Length - StartIndex));
						// For text containing "[S031A00.44]", StartIndex is at "[" and StopIndex
						// at "]", so Substring(StartIndex + 1, StopIndex - StartIndex - 1) yields
						// "S031A00.44" without brackets.
						soft_vers = original.Substring(StartIndex + 1, StopIndex - StartIndex - 1);
					}
					else
					{
						StartIndex = original.IndexOf("S031A",0,original.Length);
						if ( StartIndex != -1)
						{
							tmpBmz.BMZtyp = "F2";
							StopIndex = original.IndexOf( "]" , StartIndex, (original.Length - StartIndex));
							// With no leading "[", the match itself starts the version, so the
							// Substring begins at StartIndex and stops before the "]".
							soft_vers = original.Substring(StartIndex, StopIndex - StartIndex);
						}
						else
						{
							StartIndex = original.IndexOf("[S040A",0,original.Length);
							if ( StartIndex != -1)
							{
								tmpBmz.BMZtyp = "F1";
								StopIndex = original.IndexOf( "]" , StartIndex, (original.Length - StartIndex));
								soft_vers = original.Substring(StartIndex + 1, StopIndex - StartIndex - 1);
							}
							else
							{
								StartIndex = original.IndexOf("S040A",0,original.Length);
								if ( StartIndex != -1)
								{
									tmpBmz.BMZtyp = "F1";
									StopIndex = original.IndexOf( "]" , StartIndex, (original.Length - StartIndex));
									soft_vers = original.Substring(StartIndex, StopIndex - StartIndex);
								}
								else
								{
									StartIndex = original.IndexOf("[S155A",0,original.Length);
									if ( StartIndex != -1)
									{
										tmpBmz.BMZtyp = "LED";
										StopIndex = original.IndexOf( "]" , StartIndex, (original.Length - StartIndex));
										soft_vers = original.Substring(StartIndex + 1, StopIndex - StartIndex - 1);
									}
									else
									{
										StartIndex = original.IndexOf("S155A",0,original.Length);
										if ( StartIndex != -1)
										{
											tmpBmz.BMZtyp = "LED";
											StopIndex = original.IndexOf( "]" , StartIndex, (original.Length - StartIndex));
											soft_vers = original.Substring(StartIndex, StopIndex - StartIndex);
										}
										else //falsches Projekt, keine SW-Vers. vorhanden => von Hand Gerät selektieren
										{
											// No known version tag was found, so the user picks
											// the device type by hand; the project takes that
											// type's version. Cancelling that dialog skips Parse.
											Menu.UnbekanntesGeraet unbekGer = new Menu.UnbekanntesGeraet();
											result = unbekGer.ShowDialog();
											// BMZtyp takes the dialog's choice even on Cancel; the
											// restore at the end puts the previous type back.
											tmpBmz.BMZtyp = unbekGer.GERAET;
											if (result == DialogResult.OK)
												soft_vers = unbekGer.GERAET == "F1" ? "S040A11.00" : unbekGer.GERAET == "F2" ? "S031A00.44" : "S155A00.10";
										}
									}

								}
							}
						}
					}
					// Runs on every branch; after a cancelled dialog, soft_vers still holds the
					// old version, so that is what is written.
					tmpBmz.SW = soft_vers;		//temp. Element in normales BMZ-Element gespeichert

				}
				// Called before Parse on every path that reaches this line, including a cancelled
				// device dialog.
				Sprache.Init_Sprache();
				// A Parse result, true or false, is returned directly, so the restore below runs
				// only after an exception or a cancelled device-type dialog.
				if (result == DialogResult.OK)
					return this.Parse();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			original = altOriginal;
			titel = altTitel;
			projectFile = altDatei;
			// The type is restored through a new BMZ, in the same way tmpBmz set it above.
			new PrgBlocks.BMZ().BMZtyp = altTyp;
			return false;
		}
		public bool ToFile()
		{
			if (projectFile == null) return false;
			try
			{
				string s;
				// In project mode the blocks are serialised afresh; in diagnosis mode the text
				// read from the file or device is written back unchanged.
				if (modus == 0 )		// Projektierungsmodus
					s = this.ToString();
				else
					s = original;
				StreamWriter sw = File.CreateText(projectFile);
				sw.Write(s);
				sw.Write(PrgBlocks.PrgBlock.CRLF + "[" + soft_vers + "]");		//Projektdatei soll auch Softwarevers. beinhalten
				sw.Flush();
				sw.Close();
				// original takes the text without the version trailer, which HasChanges compares
				// with ToString directly.
				original = s;
				// A projectFile ending in Anlage.prj gives the title "Anlage".
				Titel = Path.GetFileNameWithoutExtension(projectFile);
				return true;
			}
			catch
			{
				// Any error, including a missing directory or a locked file, gives false without a
				// message.
				return false;
			}
		}
        public bool FromDevice(Rs232.Rs232 serPort)
		{
			comPort = serPort;
			ComPara comPara = new ComPara(comPort);
            BMZ tmpBmz = new BMZ();	//temporärer Block, um SW-Vers. in Softwarevar. zu übernehmen

            try
            {
			    // A ComName of "keine" leads to FehlerBMZ and false, without opening the progress
			    // form.
			    if (comPara.ComName != "keine")
			    {
					// The progress form performs the receive; its Result, Buffer and SW carry the
					// outcome back.
					ProgressForm pform = new ProgressForm(ProgressForm.SE_Modus.Receive, "",modus, comPort);
					pform.ShowDialog();
			
					if (pform.Result == DialogResult.OK)
					{
						string buff = pform.Buffer;

						// An empty buffer leaves original and soft_vers as they were, so Parse
						// below works on the previous text.
						if (buff != string.Empty)
						{
							original = buff;
							pform.Buffer = "";
							soft_vers = pform.SW;

							tmpBmz.SW = soft_vers;		//temp. Element in normales BMZ-Element gespeichert
							Sprache.Init_Sprache();
						}

						// Titel is set on every OK receive, even with an empty buffer; ProjectFile
						// is left as it was.
						Titel = Sprache.tx[89];
						return this.Parse();
					}
					else
						return false;
			    }
			    else
			    {
				    comPara.FehlerBMZ();
				    return false;
			    }
            }
            catch (Exception ex)
            {
                // The whole exception text, with its stack trace, is shown and the call gives
                // false.
                MessageBox.Show(ex.ToString());
                return false;
            }
		}

		// Neue Funktion zum Empfangen der Daten per USB
		public bool FromDevice(string _USB_CompleteDeviceName)
		{
            try
			{
					ProgressForm pform = new ProgressForm(ProgressForm.SE_Modus.Receive, "", modus, _USB_CompleteDeviceName);
					try
					{
						// A failure inside ShowDialog is shown, and the code then still goes on to
						// read pform.Result.
						pform.ShowDialog();
					}
					catch (Exception ex)
					{
                        MessageBox.Show(ex.ToString());
                    }
			
					if (pform.Result == DialogResult.OK)
					{
						string buff = pform.Buffer;
						TELLERIO.SELVEVIK.SolF1.PrgBlocks.BMZ tmpBmz = new TELLERIO.SELVEVIK.SolF1.PrgBlocks.BMZ();	//temporärer Block, um SW-Vers. in Softwarevar. zu übernehmen

                        if (buff != string.Empty)
						{
							original = buff;
							soft_vers = pform.SW;
							tmpBmz.SW = soft_vers;		//temp. Element in normales BMZ-Element gespeichert

							pform.Buffer = "";
						}

						// As in the serial overload, Titel is set and the current original is
						// parsed even when the buffer was empty.
						Titel = Sprache.tx[89];
						return this.Parse();
					}
					else
						return false;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
                return false;
            }
        }

        public bool ToDevice(Rs232.Rs232 serPort)
		{
			// Serialised before the port check; this also recomputes each Melder's Parameter[7].
			string buff = this.ToString();

			comPort = serPort;
			ComPara comPara = new ComPara(comPort);
            try
            {
			    if (comPara.ComName != "keine")
			    {
				    // IndexOf must be above 0, so the text "[ENDE]" alone (an empty block array)
				    // is not sent, and neither is the empty text of a null array.
				    if (buff.Length > 0 && buff.IndexOf("[ENDE]") > 0)
				    {
					    // Sending always passes mode 0 to the progress form, whatever modus holds.
					    ProgressForm pform = new ProgressForm(ProgressForm.SE_Modus.Send, buff, 0, serPort);
					    pform.ShowDialog();
					    if (pform.Result == DialogResult.OK) return true;
					    // Yes means the device reported a newer software version: it is stored in
					    // soft_vers, and the call still returns false.
					    if (pform.Result == DialogResult.Yes) //neue SW-Vers. vorhanden
					    {
							soft_vers = pform.SW;
						    return false;
					    }
					    return false;
				    }
				    else
					    return false;
			    }
			    else
			    {
				    comPara.FehlerBMZ();
				    return false;
			    }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
		}
		// Neue Funktion zum Senden der Daten per USB
		public bool ToDevice(string _USB_CompleteDeviceName)
		{
			string buff = this.ToString();

            // Same checks and results as the serial overload, but with no port test and no
            // exception handling here, so exceptions from the progress form reach the caller.
            if (buff.Length > 0 && buff.IndexOf("[ENDE]") > 0)
            {
                ProgressForm pform = new ProgressForm(ProgressForm.SE_Modus.Send, buff, 0,_USB_CompleteDeviceName);
                pform.ShowDialog();
                if (pform.Result == DialogResult.OK) return true;
                if (pform.Result == DialogResult.Yes) //neue SW-Vers. vorhanden
                {
                    soft_vers = pform.SW;
                    return false;
                }
                return false;
            }
            else
                return false;
		}

		public bool CreateDefault(int typ)
		{
			bool erfolg = false;
			try
			{
				// File, text and blocks are cleared first, so a failure leaves an untitled empty
				// project rather than the previous one.
				Titel = Sprache.tx[90];
				projectFile = null;
				original = "";
				blockArray = null;

				BMZ tmpBmz = new BMZ();
				// typ 1, 2 and 3 select the F1, F2 and LED defaults; any other typ leaves
				// blockArray null and the method returns false.
				if (modus == 0)			//Projektierungsmodus
				{
					if (typ == 1)	//F1 
					{
						soft_vers = "S040A11.00";
						tmpBmz.SW = soft_vers;
						// GetConfig returns what the handler for that configuration section
						// builds; a result that is not a PrgBlock array makes the cast throw,
						// which is caught below.
						blockArray = (PrgBlocks.PrgBlock[])System.Configuration.ConfigurationSettings.GetConfig ("StandardprojektF1");
						
					}
					else if (typ == 2)	//F2
					{
						soft_vers = "S031A00.44";
						tmpBmz.SW = soft_vers;
						blockArray = (PrgBlocks.PrgBlock[])System.Configuration.ConfigurationSettings.GetConfig ("StandardprojektF2");
					}
					else if (typ == 3)	//LED-Tableau
					{
						soft_vers = "S155A00.10";
						tmpBmz.SW = soft_vers;
						blockArray = (PrgBlocks.PrgBlock[])System.Configuration.ConfigurationSettings.GetConfig ("StandardprojektLED");
					}
				}
				else													//Diagnosemodus
				{
					// Diagnosis mode loads its own sections and leaves soft_vers unchanged.
					if (typ == 1) blockArray = (PrgBlocks.PrgBlock[])System.Configuration.ConfigurationSettings.GetConfig ("StandarddiagnoseF1");
					else if (typ == 2) blockArray = (PrgBlocks.PrgBlock[])System.Configuration.ConfigurationSettings.GetConfig ("StandarddiagnoseF2");
					else if (typ == 3) blockArray = (PrgBlocks.PrgBlock[])System.Configuration.ConfigurationSettings.GetConfig ("StandarddiagnoseLED");
				}
		
				erfolg = (blockArray != null) && (blockArray.Length > 0);

				if (erfolg)
				{
					if (modus == 0)			// Projektierungsmodus
					{
						PrgBlocks.PrgBlock[] Melder = this.FilterBy(typeof(PrgBlocks.Melder));
						foreach (PrgBlocks.PrgBlock melder in Melder)
						{
							PrgBlocks.Melder m = (PrgBlocks.Melder)melder;
							// Set for every Melder, whatever the panel type or OEM.
							m.Parameter[0] = 0x033;

							// Any BMZtyp other than "F1" takes the F2 branch, and an OEM other
							// than those tested leaves TypCode as configured.
							if (tmpBmz.BMZtyp == "F1")
							{
								if (tmpBmz.OEM == "SELVEVIK")
								{
									m.TypCode = PrgBlocks.Meldertyp.ALK_E_F1;		// 137 ist der Default für F1 / SELVEVIK
									tmpBmz.MelderHersteller = "Hochiki";
								}
								else if ((tmpBmz.OEM == "Schraner") || (tmpBmz.OEM == "Apollo"))
								{
									m.TypCode = PrgBlocks.Meldertyp.XP95_O_F1;		// 5 ist der Default für F1 / Schraner
									tmpBmz.MelderHersteller = "Apollo";								
								}
							}
							else	// F2
							{
								if (tmpBmz.OEM == "SELVEVIK")
								{
									m.TypCode = PrgBlocks.Meldertyp.ALK_E_F2;		// 27 ist der Default für F2 / SELVEVIK
									tmpBmz.MelderHersteller = "Hochiki";							
								}
								else if ((tmpBmz.OEM == "Schraner") || (tmpBmz.OEM == "Apollo"))
								{
									m.TypCode = PrgBlocks.Meldertyp.XP95_O_F2;		// 93 ist der Default für F2 / Schraner
									tmpBmz.MelderHersteller= "Apollo";														
								}
							}
						}
					}	//ende if Projektierungsmodus
					
					// In project mode the default blocks are written to text and parsed again.
					// original then equals ToString, so a fresh default project reports no
					// changes. ToString holds no diagnosis blocks, so those stay as read.
					if (modus == 0)
					{
						original = this.ToString();
						PrgBlocks.Parser p = new PrgBlocks.Parser();
						blockArray = p.Parse(original, modus);
					}
				}
			}
			catch(Exception ex)
			{
				// An exception before the success check gives false; one thrown later, in the
				// Melder loop or the re-parse, still returns the success already computed.
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}

			return erfolg;
		}

		public bool Parse()
		{
			bool erfolg = false;

			try
			{
				PrgBlocks.Parser p = new PrgBlocks.Parser();
				// If Parser.Parse throws, this assignment does not happen, and blockArray keeps
				// its previous blocks.
				this.blockArray = p.Parse(original, modus);
				
				// A null or empty result counts as failure, but it is still stored in blockArray.
				erfolg = (blockArray != null) && (blockArray.Length > 0);
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}

			return erfolg;
		}

		public override string ToString()
		{
			string result = "";

			if (blockArray != null)
			{
				// These lists are taken first because the Melder blocks are updated below before
				// being written.
				PrgBlocks.PrgBlock[] melder =  this.FilterBy(typeof(PrgBlocks.Melder));
				PrgBlocks.PrgBlock[] auslereigArray =  this.FilterBy(typeof(PrgBlocks.AuslEreig));
			
				foreach (PrgBlocks.PrgBlock blk in melder)
				{
					PrgBlocks.Melder m = (PrgBlocks.Melder)blk;
					if (m.ModulArt == PrgBlocks.Meldertyp.ModulTyp.Eingang || m.ModulArt == PrgBlocks.Meldertyp.ModulTyp.EA)
					{		
						// Parameter[7] is rebuilt from zero for input and combined I/O modules
						// only, so stale bits from removed AuslEreig blocks do not survive.
						m.Parameter[7]= 0;
												
						foreach (PrgBlocks.PrgBlock blk1 in auslereigArray)
						{
							
							PrgBlocks.AuslEreig aerg = (PrgBlocks.AuslEreig)blk1;
							if (aerg.Adresse == m.Adresse && aerg.Segment == m.Segment)
							{
								if ( (aerg.EATypcode == PrgBlocks.AuslEreig.EATypCode.Eingangsmodul) && (aerg.EANummer!=0) )	
								{
									// EANummer n sets bit n-1 for an input-module AuslEreig at the
									// same Segment and Adresse; inputs 1 and 3 give 1 | 4 = 5, and
									// EANummer 0 adds nothing.
									m.Parameter[7]= m.Parameter[7] | (1 << (aerg.EANummer-1));
								}
							}
						}
					}
				}

				PrgBlocks.BMZ tmpBmz = new PrgBlocks.BMZ();

				// Any type other than "LED" writes the BMZ blocks as the header; "LED" writes the
				// LED_Tableau blocks instead.
				if (tmpBmz.BMZtyp != "LED")
					result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.BMZ)));
				else
					result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.LED_Tableau)));
				// Types are written in this fixed order, each as one run in array order; block
				// types not listed here are left out of the text.
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.UART)));
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.Verzg)));
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.Parameter)));
				result += BlockArrayToString(melder);
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.Gruppe)));
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.AlarmAbh)));
				result += BlockArrayToString(auslereigArray);
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.Ausgang)));
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.Eingang)));
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.Zeitprogramm)));
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.Feiertag)));
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.Sondertaste)));
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.NetzwerkPara)));
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.BereicheNetzwerk)));
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.BereicheRS485)));
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.Modultext)));
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.LED)));
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.RingPara)));
				result += BlockArrayToString(this.FilterBy(typeof(PrgBlocks.Tontabelle)));
				
				// The end marker is added even for an empty array, giving just "[ENDE]", which
				// ToDevice checks for.
				result += "[ENDE]";
			}
			return result;
		}

		private string BlockArrayToString(PrgBlocks.PrgBlock[] blk)
		{
			string result = "";
			// Each block is formatted with soft_vers and the pieces are joined with no separator,
			// so any line breaks come from the blocks themselves.
			foreach (PrgBlocks.PrgBlock block in blk)
				result += block.ToString(soft_vers);
			
			return result;
		}
	}
}
