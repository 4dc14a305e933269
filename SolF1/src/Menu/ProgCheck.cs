/*
 * Checks a loaded Project for plausibility problems and reports each one in an OK/Cancel message
 * box while a progress bar advances. prog_check picks the set of checks from the BMZtyp of a new
 * BMZ instance: F1 and F2 run the parameter, detector, group, output, input, special-key and delay
 * checks, while LED runs the output, input, LED-adapter and LED checks. Each check filters the
 * project's blocks by type with FilterBy and often matches them against the AuslEreig blocks. Each
 * check returns whether it found any problem and adds to pbInfo, so prog_check must set Value and
 * Maximum before the first check runs.
 */
using System;
using System.Windows.Forms;
using System.Data;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;

namespace TELLERIO.SELVEVIK.SolF1.Menu
{
	public partial class ProgCheck : System.Windows.Forms.Form
	{
		public ProgCheck()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// The texts come from the Sprache.tx table and must be set after InitializeComponent,
			// because bnCancel exists only once that call has created it.
			bnCancel.Text = Sprache.tx[40];
			Text          = Sprache.tx[513];
		}

		/// <summary>
		/// Die verwendeten Ressourcen werden bereinigt.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // components is null unless the designer created it, so it is disposed only when
            // present and only on an explicit Dispose.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
		}


        /// <summary>
        /// Returns true if any detector block breaks a rule; every problem shows a message whose
        /// caption names the segment and address. Choosing Cancel in any of these messages leaves
        /// the loop over all detectors, not just the current one.
        /// </summary>
        public bool melder_check(Project p)
        {            
            string text = "";
            // The AuslEreig blocks are fetched once here and searched again for each detector in
            // the trigger check further down.
            PrgBlock[] melBlocks  = p.FilterBy(typeof (Melder));
            PrgBlock[] einzBlocks = p.FilterBy(typeof (AuslEreig));
            // BMZtyp selects which type-code table applies, F1 or F2; for any other value, every
            // type-code based rule below is skipped.
            BMZ bmz = new BMZ();
            bool Error = false;
            
            foreach (PrgBlock x in melBlocks) 
			{
				Melder mel = (Melder)x;
                // text identifies the current detector and is reused as the caption suffix of
                // every message for this block.
                text = Sprache.tx[167] + " " + mel.Segment.ToString() + "  " + Sprache.tx[60] + mel.Adresse.ToString();
			
                // A detector with group 0 or number 0 counts as unassigned.
                if (mel.Gruppe == 0 || mel.Nummer == 0)
                {
                    Error = true;
                    if (MessageBox.Show(Sprache.tx[514], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                        break;
                }

				// Texterinnerung
				if (mel.TypCode != 0xfe)
				{
					// Unless TypCode is 0xfe, Parameter[2] may be at most 10 and Parameter[3] at
					// most 100; for example, a Parameter[2] of 11 is reported.
					if (mel.Parameter[2] > 10)
					{
						Error = true;
						if (MessageBox.Show(Sprache.tx[220] + " > 10", Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
							break;
					}
					if (mel.Parameter[3] > 100)
					{
						Error = true;
						if (MessageBox.Show(Sprache.tx[221] + " > 100", Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
							break;
					}
                }
                 
                // einzFound is reused by two separate searches, the 2-address partner search and
                // the trigger search, so it is reset before each one.
                bool einzFound = false;
                if ((bmz.BMZtyp == "F1" && (mel.TypCode == 0x5E || mel.TypCode == 0x5B || mel.TypCode == 0x1D || mel.TypCode == 0x5A
                    || mel.TypCode == 0x5C))
                    || (bmz.BMZtyp == "F2" && (mel.TypCode == 0x0A || mel.TypCode == 0x15 || mel.TypCode == 0x1D || mel.TypCode == 0x14
                    || mel.TypCode == 0x16)))
                {
                    // Melder, breakglass, Gong414

                    // SW-Version also Teletextschnittstelle vorhanden?
                    int swVersion = 6;
                    // The version is the two characters at offset 5 of p.SW, and the default of 6
                    // applies when SW is shorter than 10 characters. If those two characters are
                    // not digits, int.Parse throws, and prog_check's catch then ends all remaining
                    // checks.
                    if (p.SW.Length >= 10) // V 4.2P-09.200
                        swVersion = int.Parse(p.SW.Substring(5, 2));
                    // With a new enough version only Parameter[5] must be non-zero; older versions
                    // also require a set bit in Parameter[4] under mask 0x77.
                    if ((bmz.BMZtyp == "F1" && swVersion >= 10) || (bmz.BMZtyp == "F2" && swVersion >= 1))
                    {
                        if (mel.Parameter[5] == 0)
                        {
                            Error = true;
                            if (MessageBox.Show( Sprache.tx[515], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                                break;
                        }
                    }
                    else
                    {
                        // The mask 0x77 tests bits 0 to 2 and 4 to 6. For example, 0x88 & 0x77 is
                        // 0, so that value is reported, while 0x01 passes.
                        if ((mel.Parameter[4] & 0x77) == 0 || mel.Parameter[5] == 0)
                        {
                            Error = true;
                            if (MessageBox.Show(Sprache.tx[515], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                                break;
                        }
                    }
                    
                    // 2-Adreß-Melder
                     if (mel.Adresse >= 128)
                    {
                        // For a detector at address 128 or above, the partner must be on the same
                        // segment at address minus 127; for example, address 130 on segment 2
                        // needs a partner at address 3 on segment 2.
                        foreach (PrgBlock y in melBlocks)
                        {
                            Melder mel2 = (Melder)y;
                            if (mel2.Segment  == mel.Segment && 
                                mel2.Adresse == mel.Adresse - 127)
                            {
                                if ((bmz.BMZtyp == "F1" && 
                                    (mel2.TypCode == 0xd8      // 3 Tasten und Siren"
                                    || mel2.TypCode == 0xf0     // "Bedientableau fernanzeige"
                                    || mel2.TypCode == 0xa8     // "Bedientableau Redundanzbat."
                                    || mel2.TypCode == 0x88     // "Schaltelement Open/Clase"
                                    || mel2.TypCode == 0x89     // "Schaltelement Merker  "
                                    || mel2.TypCode == 0x98     // "Schaltelement Soak Up "
                                    || mel2.TypCode == 0x42     // Rauchmelder OBI-18
                                    || mel2.TypCode == 0x41))   // Wärmemelder OBI-18
                                    ||
                                    (bmz.BMZtyp == "F2" &&
                                    (mel2.TypCode == 0x12     // 3 Tasten und Siren"
                                    || mel2.TypCode == 0x13     // "Bedientableau fernanzeige"
                                    || mel2.TypCode == 0x11     // "Bedientableau Redundanzbat."
                                    || mel2.TypCode == 0x0F     // "Schaltelement Open/Clase"
                                    || mel2.TypCode == 0x1B     // "Schaltelement Merker  "
                                    || mel2.TypCode == 0x10     // "Schaltelement Soak Up "
                                    || mel2.TypCode == 0x09     // Rauchmelder OBI-18
                                    || mel2.TypCode == 0x08))   // Wärmemelder OBI-18
                                   )
                                {
                                    einzFound = true;
                                    // This break only ends the partner search; the outer loop over
                                    // the detectors continues.
                                    break;
                                }
                            }
                        }
                        if (!einzFound)
                        {
                            Error = true;
                            if (MessageBox.Show(Sprache.tx[516], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                                break;
                        }
                    }
                }

                // Reset so that a partner found above does not count as a trigger event found
                // here.
                einzFound = false;
                if ((bmz.BMZtyp == "F1" && (mel.TypCode == 0x5E || mel.TypCode == 0x5B || mel.TypCode == 0x1D || mel.TypCode == 0x5A
                    || mel.TypCode == 0x5C || mel.TypCode == 0x42 || mel.TypCode == 0x41 || mel.TypCode == 0x7E))
                    ||
                    (bmz.BMZtyp == "F2" && (mel.TypCode == 0x0A || mel.TypCode == 0x15 || mel.TypCode == 0x1D || mel.TypCode == 0x14
                    || mel.TypCode == 0x16 || mel.TypCode == 0x08 || mel.TypCode == 0x09 || mel.TypCode == 0x19))
                   )
                {
            	    // Parameter[1] == 0 means this detector must be covered by an AuslEreig block
            	    // with the same segment and address and an EATyp of 4 or 5.
            	    if (mel.Parameter[1] == 0)
            	    {
            		    foreach (PrgBlock y in einzBlocks)
            		    {
						    AuslEreig einz = (AuslEreig)y;
						    if (einz.Segment == mel.Segment && einz.Adresse == mel.Adresse)
						    {
							    if (einz.EATyp == 4 || einz.EATyp == 5)
    							    einzFound = true;
						    }
        				}
						if (!einzFound)
						{
							Error = true;
							if (MessageBox.Show(Sprache.tx[517], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information)  == DialogResult.Cancel)
								break;
						}
               // After this trigger check, the detector skips the sensitivity-nibble check below,
               // whether or not a matching event was found.
               continue;
            	    }
                }

                    // SwiB8, Relais, Loop, Abbrandscharfmelder ohne Empfindlichkeitswert
                    if ((bmz.BMZtyp == "F1" && (mel.TypCode == 0x88 || mel.TypCode == 0x98 || mel.TypCode == 0xA8
                        || mel.TypCode == 0xd8 || mel.TypCode == 0xf0 || mel.TypCode == 0x89 || mel.TypCode == 0x03
                        || mel.TypCode == 0x05 || mel.TypCode == 0x06 || mel.TypCode == 0x0d || mel.TypCode == 0x0e
                        || mel.TypCode == 0x1d || mel.TypCode == 0x45 || mel.TypCode == 0x46 || mel.TypCode == 0x4E
                        || mel.TypCode == 0x25 || mel.TypCode == 0x63 || mel.TypCode == 0x65 || mel.TypCode == 0x66
                        || mel.TypCode == 0x83 || mel.TypCode == 0x85 || mel.TypCode == 0x86 || mel.TypCode == 0x8B
                        || mel.TypCode == 0x9D || mel.TypCode == 0xFB))
                        ||
                        (bmz.BMZtyp == "F2" && (mel.TypCode == 0x0F || mel.TypCode == 0x10 || mel.TypCode == 0x11
                        || mel.TypCode == 0x12 || mel.TypCode == 0x13 || mel.TypCode == 0x1B || mel.TypCode == 0x5B
                        || mel.TypCode == 0x5D || mel.TypCode == 0x5E || mel.TypCode == 0x60 || mel.TypCode == 0x61
                        || mel.TypCode == 0x63 || mel.TypCode == 0x6D || mel.TypCode == 0x6E || mel.TypCode == 0x6F
                        || mel.TypCode == 0x6C || mel.TypCode == 0x54 || mel.TypCode == 0x56 || mel.TypCode == 0x57
                        || mel.TypCode == 0x65 || mel.TypCode == 0x66 || mel.TypCode == 0x67 || mel.TypCode == 0x68
                        || mel.TypCode == 0x6A || mel.TypCode == 0x62))
                       )
                    {
                        // Both nibbles of Parameter[0] must be non-zero. For example, 0x30 fails
                        // because its low nibble is 0, while 0x31 passes.
                        if ((mel.Parameter[0] & 0x0F) == 0 || (mel.Parameter[0] & 0xF0) == 0)
                        {
                            Error = true;
                            if (MessageBox.Show(Sprache.tx[385], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                                break;
                        }
                    }
            }
            // Adds every detector, even when a Cancel ended the loop early.
            pbInfo.Value += melBlocks.Length;
            return Error;
        }


        /// <summary>
        /// Only runs when the project holds exactly one Parameter block; with none or several,
        /// nothing is checked but the progress still advances by one.
        /// </summary>
        public bool parameter_check(Project p)
        {
            string text = "";
            bool Error = false;
            PrgBlock[] parBlock = p.FilterBy(typeof (Parameter));
            if (parBlock.Length == 1)
            {
                Parameter par = (Parameter)parBlock[0];
                // Brandstatusrückst auf größer als 30 minuten
                foreach(ParamTyp partyp in par.Typen)
                    if (partyp.Nummer == 4 && partyp.Value > 30)
                    {
                        // Every entry with Nummer 4 and a Value above 30 is reported, so duplicate
                        // entries each produce a message.
                        text = Sprache.tx[102] + " " + partyp.Nummer.ToString();
                        Error = true;
                        if (MessageBox.Show(Sprache.tx[283] + " > 30", Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                            break;
                    }
            }
            pbInfo.Value += 1;
            return Error;
        }


        /// <summary>
        /// Returns true if any group mixes the two detector classes, holds too many detectors, or
        /// holds none. Groups are matched to detectors only by comparing Melder.Gruppe with
        /// Gruppe.Nummer.
        /// </summary>
        public bool gruppen_check(Project p)
        {
            string text = "";
            bool Error = false;
            PrgBlock[] gruppenBlocks = p.FilterBy(typeof (Gruppe));
            PrgBlock[] melBlocks = p.FilterBy (typeof (Melder));
            BMZ bmz = new BMZ();
            bool melFound = false;
            bool locFound = false;
            foreach (PrgBlock x in gruppenBlocks)
            {
                Gruppe gr = (Gruppe)x;
                text = Sprache.tx[63] + " " + gr.Nummer.ToString();
                // The count and both class flags are reset for each group, because they describe
                // only the group being checked.
                int cntMel = 0;
                melFound = false;
                locFound = false;
                foreach (PrgBlock y in melBlocks)
                {
                    Melder mel2 = (Melder)y;
                    if (mel2.Gruppe == gr.Nummer)
                    {
                        cntMel++;
                        // The listed type codes form the first class and set melFound; every other
                        // code sets locFound, so an unknown code counts as the second class.
                        if ((bmz.BMZtyp == "F1" && (mel2.TypCode == 0 || mel2.TypCode == 8 || mel2.TypCode == 0x1F || mel2.TypCode == 0x67 || mel2.TypCode == 0x9F))
                            || (bmz.BMZtyp == "F2" && (mel2.TypCode == 2 || mel2.TypCode == 0x17 || mel2.TypCode == 0x64 || mel2.TypCode == 0x58 || mel2.TypCode == 0x6B)))
                            melFound = true;
                        else
                            locFound = true;
                    }
                }
                // Mixing is checked first, so in the size check below only one of the two flags
                // can be true.
                if (melFound && locFound)
                {
                    Error = true;
                    if (MessageBox.Show(Sprache.tx[518], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                        break;
                }
                else if (melFound && cntMel > 10 || locFound && cntMel > 32)
                {
                    Error = true;
                    if (MessageBox.Show(Sprache.tx[519], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                        break;
                }
                else if (cntMel == 0) // EMPTY GROUP ...
                {
                    Error = true;
                    if (MessageBox.Show(Sprache.tx[520], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                        break;
                }
            }
            pbInfo.Value += gruppenBlocks.Length;
            return Error;
        }


        /// <summary>
        /// Returns true if an output with a non-zero Ausloesefunktion has a matching AuslEreig
        /// block. A match needs equal EANummer and equal type code, plus an EATyp of 1, 2 or 3.
        /// </summary>
        public bool ausgang_check(Project p)
        {
            string text = "";
            bool Error = false;
            bool ausFound = false;
            int bits;
            int i;
            int mask;
            PrgBlock[] ausgangBlocks  = p.FilterBy (typeof (Ausgang));
            PrgBlock[] einzBlocks = p.FilterBy (typeof (AuslEreig));
            foreach (PrgBlock x in ausgangBlocks)
            {
                Ausgang au = (Ausgang)x;
                // s stays empty for any Typ other than the three listed, and the caption then
                // shows only the number.
                string s = "";
                if (au.Typ == "Ausgang")        s = Sprache.tx[95];
                else if (au.Typ == "Relais")    s = Sprache.tx[168];
                else if (au.Typ == "Steuerlinie") s = Sprache.tx[169];
                text = s  + " " + au.Nummer.ToString();
                ausFound = false;
                if (au.Ausloesefunktion != 0x00)
                {
                    foreach (PrgBlock y in einzBlocks)
                    {
                        AuslEreig einz = (AuslEreig)y;
                        if (einz.EANummer == au.Nummer && einz.EATypcode == au.EATypCode)
                        {
                            if (einz.EATyp == 1 || einz.EATyp == 3 || einz.EATyp == 2)
                                ausFound = true;
                        }
                    }

                    // Counts the set bits in the low 8 bits of Ausloesefunktion; for example, 0x05
                    // has two bits set.
                    bits = 0;
                    mask = 0x01;
                    for (i =  0; i < 8; i++)
                    {
                        if ((au.Ausloesefunktion & mask) != 0x00)
                            bits++;
                        mask = mask<<1;
                    }
                    // When more than one bit is set, the block's Ausloesefunktion is cleared in
                    // the project itself, so this check changes project data. This happens after
                    // the search, so the current message decision is unaffected.
                    if (bits > 1)
                        au.Ausloesefunktion = 0x00;
                }
                if (ausFound)
                {
                    Error = true;
                    if (MessageBox.Show(Sprache.tx[521], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                        break;
                }
            }

            pbInfo.Value += ausgangBlocks.Length;
            return Error;
        }


        /// <summary>
        /// Returns true if an input with a non-zero Schaltfunktion has an AuslEreig block with the
        /// same EANummer and an EATyp of 6 or 7. Unlike the output check, the type code is not
        /// compared.
        /// </summary>
        public bool eingang_check(Project p)
        {
            string text = "";
            bool Error = false;
            bool einFound = false;
            PrgBlock[] eingangBlocks = p.FilterBy (typeof (Eingang));
            PrgBlock[] einzBlocks = p.FilterBy (typeof (AuslEreig));
            foreach (PrgBlock x in eingangBlocks)
            {
                Eingang ein = (Eingang)x;
                text = Sprache.tx[109] + " " + ein.Nummer.ToString();
                einFound = false;
                if (ein.Schaltfunktion != 0x00)
                {
                    foreach (PrgBlock y in einzBlocks)
                    {
                        AuslEreig einz = (AuslEreig)y;
                        if (einz.EANummer == ein.Nummer)
                        {
                            if (einz.EATyp == 6 || einz.EATyp == 7)
                                einFound = true;
                        }
                    }
                }
                if (einFound)
                {
                    Error = true;
                    if (MessageBox.Show(Sprache.tx[522], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                        break;
                }
            }
            pbInfo.Value += eingangBlocks.Length;
            return Error;
        }

        /// <summary>
        /// Follows the same pattern as eingang_check for special keys: it matches Nr against
        /// EANummer, only EATyp 8 counts, and it shows the same message text.
        /// </summary>
        public bool sondertaste_check(Project p)
        {
            string text = "";
            bool Error = false;
            bool einFound = false;
            PrgBlock[] stasteBlocks = p.FilterBy (typeof (Sondertaste));
            PrgBlock[] einzBlocks = p.FilterBy (typeof (AuslEreig));
            foreach (PrgBlock x in stasteBlocks)
            {
                Sondertaste taste = (Sondertaste)x;
                text = Sprache.tx[324] + " " + taste.Nr.ToString();
                einFound = false;
                if (taste.Schaltfunktion != 0x00)
                {
                    foreach (PrgBlock y in einzBlocks)
                    {
                        AuslEreig einz = (AuslEreig)y;
                        if (einz.EANummer == taste.Nr)
                        {
                            if (einz.EATyp == 8)
                                einFound = true;
                        }
                    }
                }
                if (einFound)
                {
                    Error = true;
                    if (MessageBox.Show(Sprache.tx[522], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                        break;
                }
            }
            pbInfo.Value += stasteBlocks.Length;
            return Error;
        }


        /// <summary>
        /// A delay block is reported when exactly one of Erkundungszeit and Reaktionszeit is zero.
        /// For example, 5 and 0 are reported, while 0 and 0 or 5 and 3 pass.
        /// </summary>
        public bool verz_check(Project p)
        {
            string text = "";
            bool Error = false;
            PrgBlock[] verzgBlocks = p.FilterBy (typeof (Verzg));
            PrgBlock[] zeitBlocks = p.FilterBy (typeof (Zeitprogramm));
            foreach (PrgBlock x in verzgBlocks)
            {
                Verzg verz = (Verzg)x;
                // No block number is added, so every message caption here is the same.
                text = Sprache.tx[69];
                if ((verz.Erkundungszeit != 0 && verz.Reaktionszeit == 0) || 
                    (verz.Erkundungszeit == 0 && verz.Reaktionszeit != 0))
                {
                    Error = true;
                    if (MessageBox.Show(Sprache.tx[524], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                        break;
                }
            }
            // The time-program blocks are not checked but are counted, so the bar still covers
            // them.
            pbInfo.Value += verzgBlocks.Length + zeitBlocks.Length;
            return Error;
        }

        /// <summary>
        /// Needs exactly one Parameter block. i holds the previous entry's Value, in Typen order,
        /// and starts at 1 so the first entry is never reported. An entry with Nummer 4 or higher
        /// and a non-zero Value is reported when the previous entry's Value was 0.
        /// </summary>
        public bool ledAdapter_check(Project p)
        {
            string text = "";
            bool Error = false;
            int i = 1;
            int count = 0;
            int led = 0;
            PrgBlock[] parBlock = p.FilterBy(typeof(Parameter));
            if (parBlock.Length == 1)
            {
                Parameter par = (Parameter)parBlock[0];
                foreach (ParamTyp partyp in par.Typen)
                {
                    if (partyp.Nummer >= 4 && partyp.Value != 0)
                    {
                        count++;
                        if (i == 0)
                        {
                            // Example: if the entries with Nummer 4, 5 and 6 have Values 1, 0 and
                            // 3, then at Nummer 6 the variable i is 0, so LED 6 - 4 = 2 is
                            // reported.
                            led = partyp.Nummer - 4;
                            text = Sprache.tx[508] + " " + led.ToString();
                            Error = true;
                            if (MessageBox.Show(Sprache.tx[537], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                                break;
                        }
                    }
                    // i is updated for every entry, including those with Nummer below 4 and those
                    // with a zero Value.
                    i = partyp.Value;
                }
            }
            pbInfo.Value += 1;

            // If no entry counted, no LED is configured, and the message names LED 1; Cancel and
            // OK both end with the same return value.
            if (count == 0)
            {
                text = Sprache.tx[508] + " " + "1";
                Error = true;
                if (MessageBox.Show(Sprache.tx[537], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                    return Error;
            }
            return Error;
        }

        /// <summary>
        /// For each entry with Nummer 5 or higher and a non-zero Value, the LED number is Nummer
        /// minus 4 (for example, 5 gives LED 1). That LED needs an AuslEreig block whose Adresse
        /// equals the LED number and whose EATyp is 9 or 10.
        /// </summary>
        public bool led_check(Project p)
        {
            string text = "";
            int led;
            bool Error = false;
            PrgBlock[] auslBlocks = p.FilterBy(typeof(AuslEreig));
            PrgBlock[] parBlock = p.FilterBy(typeof(Parameter));
            if (parBlock.Length == 1)
            {
                Parameter par = (Parameter)parBlock[0];
                foreach (ParamTyp partyp in par.Typen)
                    if (partyp.Nummer >= 5 && partyp.Value != 0)
                    {
                        led = partyp.Nummer - 4;
                        bool auslFound = false;
                        foreach (PrgBlock y in auslBlocks)
                        {
                            AuslEreig ausl = (AuslEreig)y;
                            if (ausl.Adresse == led)
                            {
                                if (ausl.EATyp == 9 || ausl.EATyp == 10)
                                    auslFound = true;
                            }
                        }
                        if (!auslFound)
                        {
                            Error = true;
                            text = Sprache.tx[508] + " " + led.ToString();
                            if (MessageBox.Show(Sprache.tx[517], Sprache.tx[491] + " " + text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                                break;
                        }
                    }
            }
            // As the last check of the LED path, it fills the bar completely instead of adding its
            // own count.
            pbInfo.Value = pbInfo.Maximum;
            return Error;
        }

 
        /// <summary>
        /// Runs the plausibility checks that apply to the panel type, each of which shows a message
        /// per problem and adds its block count to the progress bar. anz counts the checks that
        /// reported at least one problem, plus one for an exception that ends the checks, and the
        /// "no errors" message appears only when it stays zero. Cancelling a message only ends the
        /// loop of the current check, and the remaining checks still run. The dialog closes at the
        /// end in every case.
        /// </summary>
        public void prog_check(Project p)
        {
            bool res = false;
            int anz = 0;
            BMZ bmz = new BMZ();
            try
            {
                // max Anzahl + 'rest'
                pbInfo.Value = 0;
                // The bar spans all blocks of the project, and each check adds the counts of the
                // blocks it walks.
                pbInfo.Maximum = p.BlockListe.Length;
                if (bmz.BMZtyp == "F1" || bmz.BMZtyp == "F2")
                {
                    PrgBlock[] ledBlocks = p.FilterBy(typeof(LED));
                    // The LED blocks are not checked in this path, so their count is preset as
                    // already done.
                    pbInfo.Value = ledBlocks.Length;
                    res = parameter_check(p); if (res) anz++;
                    res = melder_check(p); if (res) anz++;
                    res = gruppen_check(p); if (res) anz++;
                    res = ausgang_check(p); if (res) anz++;
                    res = eingang_check(p); if (res) anz++;
                    res = sondertaste_check(p); if (res) anz++;
                    res = verz_check(p); if (res) anz++;
                }
                else if (bmz.BMZtyp == "LED")
                {
                    // The LED path starts from zero because none of its blocks are preset.
                    pbInfo.Value = 0;
                    res = ausgang_check(p); if (res) anz++;
                    res = eingang_check(p); if (res) anz++;
                    res = ledAdapter_check(p); if (res) anz++;
                    res = led_check(p); if (res) anz++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // An exception counts as a problem, so the no-errors message is suppressed.
                anz++;
            }
            if (anz == 0)
                MessageBox.Show(Sprache.tx[523]);
            Close();
        }

        private void bnCancel_Click(object sender, System.EventArgs e)
        {
            // The checks keep no state in the form, so closing needs no cleanup beyond the form's
            // own.
            Close();
        }

    }



}
