/*
 * Event handlers and lookup tables for the MelderEdit control. Text boxes 1 to 16 pass their text
 * and their position to text_add_del on key release, and boxes 7 to 16 also do so on text change.
 * Entering a box checks a matching radio button. Several builders each make a fresh string-only
 * DataTable of setting codes and their meanings, bind it to dataGrid1 or dataGrid2, and change
 * that grid's position, size or caption as they go. The last method turns a stored tone byte from
 * the project's Tontabelle blocks into display text.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using TELLERIO.SELVEVIK.SolF1.PrgBlocks;
using System.Data;

namespace TELLERIO.SELVEVIK.SolF1.Controls.Blocks
{
	/// <summary>
	/// Melder edit object
	/// </summary>
	public partial class MelderEdit : BlockEdit
	{
		/// <summary>
		/// Boxes 7 to 16 forward on every text change, including changes made from code. The box
		/// number is the second argument, so it must match the box whose text is passed.
		/// </summary>
		private  void textBox7_TextChanged(object sender, System.EventArgs e)
		{
			// The KeyUp handler further down makes the same call for this box, so typing a key
			// reaches text_add_del from both handlers.
			text_add_del(textBox7.Text,7);
		}
		private  void textBox8_TextChanged(object sender, System.EventArgs e)
		{
			text_add_del(textBox8.Text,8);
		}
		private  void textBox9_TextChanged(object sender, System.EventArgs e)
		{
			text_add_del(textBox9.Text,9);
		}
		private  void textBox10_TextChanged(object sender, System.EventArgs e)
		{
			text_add_del(textBox10.Text,10);
		}
		private  void textBox11_TextChanged(object sender, System.EventArgs e)
		{
			text_add_del(textBox11.Text,11);
		}
		private  void textBox12_TextChanged(object sender, System.EventArgs e)
		{
			text_add_del(textBox12.Text,12);
		}
		private  void textBox13_TextChanged(object sender, System.EventArgs e)
		{
			text_add_del(textBox13.Text,13);
		}
		private  void textBox14_TextChanged(object sender, System.EventArgs e)
		{
			text_add_del(textBox14.Text,14);
		}
		private  void textBox15_TextChanged(object sender, System.EventArgs e)
		{
			text_add_del(textBox15.Text,15);
		}
		private  void textBox16_TextChanged(object sender, System.EventArgs e)
		{
			text_add_del(textBox16.Text,16);
		}
		/// <summary>
		/// Entering a box checks the radio button for its slot. Boxes 1 to 8 map to rbin1 to rbin8,
		/// and boxes 9 to 16 map to rbout1 to rbout8.
		/// </summary>
		private void textBox1_Enter(object sender, System.EventArgs e)
		{
			rbin1.Checked = true;
		}
		private void textBox2_Enter(object sender, System.EventArgs e)
		{
			rbin2.Checked = true;
		}
		private void textBox3_Enter(object sender, System.EventArgs e)
		{
			rbin3.Checked = true;
		}
		private void textBox4_Enter(object sender, System.EventArgs e)
		{
			rbin4.Checked = true;
		}
		private void textBox5_Enter(object sender, System.EventArgs e)
		{
			rbin5.Checked = true;
		}
		private void textBox6_Enter(object sender, System.EventArgs e)
		{
			rbin6.Checked = true;
		}
		private void textBox7_Enter(object sender, System.EventArgs e)
		{
			rbin7.Checked = true;
		}
		private void textBox8_Enter(object sender, System.EventArgs e)
		{
			rbin8.Checked = true;
		}
		private void textBox9_Enter(object sender, System.EventArgs e)
		{
			// Numbering restarts here: box 9 is the first of the second group, so it checks
			// rbout1, not a ninth rbin button.
			rbout1.Checked = true;
		}
		private void textBox10_Enter(object sender, System.EventArgs e)
		{
			rbout2.Checked = true;
		}
		private void textBox11_Enter(object sender, System.EventArgs e)
		{
			rbout3.Checked = true;
		}
		private void textBox12_Enter(object sender, System.EventArgs e)
		{
			rbout4.Checked = true;
		}
		private void textBox13_Enter(object sender, System.EventArgs e)
		{
			rbout5.Checked = true;
		}
		private void textBox14_Enter(object sender, System.EventArgs e)
		{
			rbout6.Checked = true;
		}
		private void textBox15_Enter(object sender, System.EventArgs e)
		{
			rbout7.Checked = true;
		}
		private void textBox16_Enter(object sender, System.EventArgs e)
		{
			rbout8.Checked = true;
		}
		/// <summary>
		/// Each KeyUp handler passes the current text and the box number (1 to 16) to text_add_del,
		/// then gives focus back to the same box.
		/// </summary>
		private void textBox1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox1.Text,1);	
			// Focus is set again after the call so the user stays in this box whatever
			// text_add_del did meanwhile.
			textBox1.Focus();
		}
		private void textBox2_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox2.Text,2);
			textBox2.Focus();
		}
		private void textBox3_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox3.Text,3);
			textBox3.Focus();
		}
		private void textBox4_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox4.Text,4);
			textBox4.Focus();
		}
		private void textBox5_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox5.Text,5);
			textBox5.Focus();
		}
		private void textBox6_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox6.Text,6);
			textBox6.Focus();
		}
		private void textBox7_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox7.Text,7);
			textBox7.Focus();
		}
		private void textBox8_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox8.Text,8);
			textBox8.Focus();
		}
		private void textBox9_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox9.Text,9);
			textBox9.Focus();
		}
		private void textBox10_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox10.Text,10);
			textBox10.Focus();
		}
		private void textBox11_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox11.Text,11);
			textBox11.Focus();
		}
		private void textBox12_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox12.Text,12);
			textBox12.Focus();
		}
		private void textBox13_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox13.Text,13);
			textBox13.Focus();
		}
		private void textBox14_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox14.Text,14);
			textBox14.Focus();
		}
		private void textBox15_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox15.Text,15);
			textBox15.Focus();
		}
		private void textBox16_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			text_add_del(textBox16.Text,16);
			textBox16.Focus();
		}

		/// <summary>
		/// Each table builder makes a new DataTable and binds it to the grid, replacing the
		/// previous source. The first column, Wert, holds the setting code, and the other columns
		/// hold its meaning, all as strings.
		/// </summary>
		private void empf_Hochiki_optisch()
		{
			// variable declaration
			DataTable objDataTable = new DataTable();
			// Every column is typed string, so codes and values are shown as entered and no number
			// formatting or parsing takes place.
			objDataTable.Columns.Add(new DataColumn("Wert", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("Empfindlichkeit", typeof(string)));

			// populating data
			objDataTable.Rows.Add(new string[]{"1","   2 %/m"});
			// Codes run from 1 to 6 in steps of half a percent per metre. Code 1 is 2 %/m, and
			// code 6 is 2 + 5 × 0.5 = 4.5 %/m.
			objDataTable.Rows.Add(new string[]{"2","   2,5 %/m"});
			objDataTable.Rows.Add(new string[]{"3","   3 %/m   EN54"});
			objDataTable.Rows.Add(new string[]{"4","   3,5 %/m"});
			objDataTable.Rows.Add(new string[]{"5","   4 %/m"});
			objDataTable.Rows.Add(new string[]{"6","   4,5 %/m"});

			// The caption comes from Sprache.tx at index 385, the same index all the sensitivity
			// tables use.
			dataGrid1.CaptionText = Sprache.tx[385];
			// Assigning DataSource rebinds dataGrid1 to this new table. Width and Top are not set
			// here, so they keep whatever an earlier builder left.
			dataGrid1.DataSource = objDataTable; 
			
		}
		/// <summary>
		/// Eight codes with one temperature each. Some rows carry a class label after the degrees.
		/// </summary>
		private void empf_Hochiki_thermo()
		{
			// variable declaration
			DataTable objDataTable = new DataTable();
			objDataTable.Columns.Add(new DataColumn("Wert", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("Empfindlichkeit", typeof(string)));

			// populating data
			objDataTable.Rows.Add(new string[]{"1","   50°"});
			objDataTable.Rows.Add(new string[]{"2","   55°"});
			objDataTable.Rows.Add(new string[]{"3","   60° - A1S"});
			objDataTable.Rows.Add(new string[]{"4","   66°"});
			objDataTable.Rows.Add(new string[]{"5","   72°"});
			objDataTable.Rows.Add(new string[]{"6","   78° - BS"});
			objDataTable.Rows.Add(new string[]{"7","   83°"});
			objDataTable.Rows.Add(new string[]{"8","   88° - CS"});
			dataGrid1.CaptionText = Sprache.tx[385];
			dataGrid1.DataSource = objDataTable; 
			
		}
		/// <summary>
		/// Three columns: code, fixed maximum temperature, and a maximum-plus-rate setting. Codes 7
		/// and 8 have no rate value and show "-".
		/// </summary>
		private void empf_Hochiki_multi_thermo()
		{
			// variable declaration
			DataTable objDataTable = new DataTable();
			objDataTable.Columns.Add(new DataColumn("Wert", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("Maximal", typeof(string)));
			// MaxDiff pairs a temperature class with a rise rate in kelvin per minute.
			objDataTable.Columns.Add(new DataColumn("MaxDiff", typeof(string)));

			// populating data
			objDataTable.Rows.Add(new string[]{"1","   50°"," 60°-A1R + 14K/min"});
			// Worked example: code 2 gives a fixed maximum of 55° or a 60° limit combined with a
			// 25 K/min rise.
			objDataTable.Rows.Add(new string[]{"2","   55°"," 60°-A1  + 25K/min"});
			objDataTable.Rows.Add(new string[]{"3","   60° - A1S"," 78°-BR  + 14K/min"});
			objDataTable.Rows.Add(new string[]{"4","   66°"," 78°-B   + 25K/min"});
			objDataTable.Rows.Add(new string[]{"5","   72°"," 88°-CR + 16K/min"});
			objDataTable.Rows.Add(new string[]{"6","   78° - BS"," 88°-C  + 25K/min"});
			objDataTable.Rows.Add(new string[]{"7","   83°","-"});
			objDataTable.Rows.Add(new string[]{"8","   88° - CS","-"});
			// Widened to 350 for the third column. The width is not reset afterwards.
			dataGrid1.Width = 350;
			dataGrid1.CaptionText = Sprache.tx[385];
			dataGrid1.DataSource = objDataTable; 
			
		}
		/// <summary>
		/// Seven codes in steps of 0.04, from 0.20 at code 1 to 0.20 + 6 × 0.04 = 0.44 at code 7.
		/// </summary>
		private void empf_Hochiki_ion()
		{
			// variable declaration
			DataTable objDataTable = new DataTable();
			objDataTable.Columns.Add(new DataColumn("Wert", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("Empfindlichkeit", typeof(string)));

			// populating data
			objDataTable.Rows.Add(new string[]{"1","   0,20"});
			objDataTable.Rows.Add(new string[]{"2","   0,24"});
			objDataTable.Rows.Add(new string[]{"3","   0,28   EN54"});
			objDataTable.Rows.Add(new string[]{"4","   0,32"});
			objDataTable.Rows.Add(new string[]{"5","   0,36"});
			objDataTable.Rows.Add(new string[]{"6","   0,40"});
			objDataTable.Rows.Add(new string[]{"7","   0,44"});
			dataGrid1.CaptionText = Sprache.tx[385];
			dataGrid1.DataSource = objDataTable; 
			
		}
		/// <summary>
		/// Four columns: code, then the optical, heat and combined heat-plus-optical setting for
		/// that code. Codes 7 and 8 have no optical value.
		/// </summary>
		private void empf_Hochiki_multi_OT()
		{
			// variable declaration
			DataTable objDataTable = new DataTable();
			objDataTable.Columns.Add(new DataColumn("Wert", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("Optisch", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("Wärme", typeof(string)));
			// Every column name contains the text that the rows use, so the header and row sets
			// must stay in the same order.
			objDataTable.Columns.Add(new DataColumn("Wärme+optisch", typeof(string)));

			// populating data
			objDataTable.Rows.Add(new string[]{ "1","  2 %/m", "  50°",  " 60° + 2 %/m"});
			objDataTable.Rows.Add(new string[]{"2","  2,5 %/m","  55°",  " 78° + 2 %/m"});
			objDataTable.Rows.Add(new string[]{"3","  3 %/m EN54","  60° - A1S",  " 60° + 3 %/m"});
			objDataTable.Rows.Add(new string[]{"4","  3,5 %/m",   "  66°",   " 78° + 3 %/m"});
			objDataTable.Rows.Add(new string[]{"5","  4 %/m",          "  72°",  " 60° + 4 %/m"});
			objDataTable.Rows.Add(new string[]{"6","  4,5 %/m",          "  78° - BS",     " 78° + 4 %/m"});
			objDataTable.Rows.Add(new string[]{"7","   _ ",             "  83°",  " 88° + 2,5 %/m"});
			objDataTable.Rows.Add(new string[]{"8","   - ",             "  88° - CS",  " 88° + 3,5 %/m"});
			// The four-column table is 430 wide. As with the other widths, it stays in effect
			// afterwards.
			dataGrid1.Width = 430;
			dataGrid1.CaptionText = Sprache.tx[385];
			dataGrid1.DataSource = objDataTable; 
		}

		/// <summary>
		/// Sixteen codes from 0 to 15. The current is 2 mA × (code + 1); for example, code 7 gives
		/// 2 × 8 = 16 mA and code 15 gives 32 mA.
		/// </summary>
		private void strom_Hochiki_POM()
		{
			// variable declaration
			DataTable objDataTable = new DataTable();
			objDataTable.Columns.Add(new DataColumn("Wert", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("stromPOM", typeof(string)));

			// populating data
			objDataTable.Rows.Add(new string[]{"0","2 mA"});
			// Codes here start at 0, unlike the sensitivity tables, which start at 1.
			objDataTable.Rows.Add(new string[]{"1","4 mA"});
			objDataTable.Rows.Add(new string[]{"2","6 mA"});
			objDataTable.Rows.Add(new string[]{"3","8 mA"});
			objDataTable.Rows.Add(new string[]{"4","10 mA"});
			objDataTable.Rows.Add(new string[]{"5","12 mA"});
			objDataTable.Rows.Add(new string[]{"6","14 mA"});
			objDataTable.Rows.Add(new string[]{"7","16 mA"});
			objDataTable.Rows.Add(new string[]{"8","18 mA"});
			objDataTable.Rows.Add(new string[]{"9","20 mA"});
			objDataTable.Rows.Add(new string[]{"10","22 mA"});
			objDataTable.Rows.Add(new string[]{"11","24 mA"});
			objDataTable.Rows.Add(new string[]{"12","26 mA"});
			objDataTable.Rows.Add(new string[]{"13","28 mA"});
			objDataTable.Rows.Add(new string[]{"14","30 mA"});
			objDataTable.Rows.Add(new string[]{"15","32 mA"});
			// Top and Height change to fit sixteen rows, and the caption uses Sprache.tx at index
			// 462 instead of 385. These values stay set for later tables.
			dataGrid1.Top = 8;
			dataGrid1.Height = 330;
			dataGrid1.CaptionText = Sprache.tx[462];
			dataGrid1.DataSource = objDataTable; 
		}

		/// <summary>
		/// Code column plus three tone columns, one per sounder model in the column names. Code 0
		/// uses the Sprache.tx text at index 289 in all three columns.
		/// </summary>
		private void ton_Hochiki_sounder()
		{
			// variable declaration
			DataTable objDataTable = new DataTable();
			objDataTable.Columns.Add(new DataColumn("Wert", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("tonCHQBS", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("tonCHQWS", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("tonYBOBS", typeof(string)));

			// populating data
			objDataTable.Rows.Add(new string[]{"0",Sprache.tx[289],Sprache.tx[289],Sprache.tx[289]});
			// Each cell is a free-text tone description. The second tone column is the same for
			// codes 1 to 7.
			objDataTable.Rows.Add(new string[]{"1","925Hz/628Hz (2Hz)","990Hz/650Hz (2Hz)","925Hz/628Hz  mit 2Hz"});
			objDataTable.Rows.Add(new string[]{"2","925Hz Dauerton","990Hz/650Hz (2Hz)","1200Hz-500Hz 1 Sek. (DIN-Ton)"});
			objDataTable.Rows.Add(new string[]{"3","628Hz Dauerton","990Hz/650Hz (2Hz)","500Hz-1200Hz 3 Sek. (Whoop)"});
			objDataTable.Rows.Add(new string[]{"4","554Hz 100ms/440Hz 400ms","990Hz/650Hz (2Hz)","554Hz 100ms/440Hz 400ms (French)"});
			objDataTable.Rows.Add(new string[]{"5","660Hz 150ms an 150ms aus","990Hz/650Hz (2Hz)","ISO8201 : 970Hz :500ms"});
			objDataTable.Rows.Add(new string[]{"6","925Hz 150ms an 600ms aus","990Hz/650Hz (2Hz)","ISO8201 : 2850Hz :500ms"});
			objDataTable.Rows.Add(new string[]{"7","670Hz 250ms/845Hz 375ms","990Hz/650Hz (2Hz)","800Hz-970Hz : 1000ms (1Hz) (Sweep)"});
			// Moves the grid up and widens it to 430. Neither value is restored when another table
			// is bound later.
			dataGrid1.Top = 8;
			dataGrid1.Width = 430;
			dataGrid1.CaptionText = Sprache.tx[386];
			dataGrid1.DataSource = objDataTable; 
		}
		/// <summary>
		/// Loudness table for dataGrid2: code, sound level in dB and current in mA. It replaces any
		/// earlier dataGrid2 table.
		/// </summary>
		private void laut_Apollo_sounder()
		{
			// Sets dataGrid2 to 430 wide even though this table has only three columns, so it
			// matches the seven-column table that also binds here.
			dataGrid2.Width = 430;
			// variable declaration
			DataTable objDataTable = new DataTable();
			// The header of the lautCHQBS column is cleared here and set to a label by the other
			// loudness table. Each builder must set it because the value carries over between
			// calls.
			lautCHQBS.HeaderText="";
			objDataTable.Columns.Add(new DataColumn("wert1", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("lautCHQBS", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("strom1", typeof(string)));

			// populating data
			objDataTable.Rows.Add(new string[]{" ","[dB]","[mA]"});
			// The first data row holds the units as text, not data. The code 0 row shows the
			// Sprache.tx text at index 289 with 0 mA.
			objDataTable.Rows.Add(new string[]{"0",Sprache.tx[289],"0"});
			objDataTable.Rows.Add(new string[]{"1","60","1,0"});
			objDataTable.Rows.Add(new string[]{"2","70","1,3"});
			objDataTable.Rows.Add(new string[]{"3","74","1,6"});
			objDataTable.Rows.Add(new string[]{"4","78","2,1"});
			objDataTable.Rows.Add(new string[]{"5","82","2,8"});
			objDataTable.Rows.Add(new string[]{"6","86","4,0"});
			objDataTable.Rows.Add(new string[]{"7","90","5,5"});
			dataGrid2.DataSource = objDataTable; 
		}
		/// <summary>
		/// Seven-column loudness table for dataGrid2: code, then three dB and mA pairs for three
		/// sounder variants. It has codes 0 to 10 plus a units row.
		/// </summary>
		private void laut_Hochiki_sounder()
		{
			dataGrid2.Width = 430;
			// variable declaration
			DataTable objDataTable = new DataTable();
			// Gives lautCHQBS a visible header here, while the three-column table clears it.
			lautCHQBS.HeaderText="CHQ-BS/YBO-BS";
			objDataTable.Columns.Add(new DataColumn("wert1", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("lautCHQBS", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("strom1", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("lautCHQWS", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("strom2", typeof(string)));
			objDataTable.Columns.Add(new DataColumn("lautCHQWS2", typeof(string)));
			// The first row after the columns repeats the dB and mA units as a data row, so code 0
			// is the second row. The middle pair stays at 100 dB and 7.3 mA for every code from 1
			// to 10.
			objDataTable.Columns.Add(new DataColumn("strom3", typeof(string)));
			// populating data
			objDataTable.Rows.Add(new string[]{" ","[dB]","[mA]","[dB]","[mA]","[dB]","[mA]"});
			objDataTable.Rows.Add(new string[]{"0",Sprache.tx[289],"0",Sprache.tx[289],"0",Sprache.tx[289],"0"});
			objDataTable.Rows.Add(new string[]{"1","70","0,8","100","7,3","90","2"});
			objDataTable.Rows.Add(new string[]{"2","78","1,5","100","7,3","90","2"});
			objDataTable.Rows.Add(new string[]{"3","80","2","100","7,3","90","2"});
			objDataTable.Rows.Add(new string[]{"4","85","3","100","7,3","90","2"});
			objDataTable.Rows.Add(new string[]{"5","88","4,5","100","7,3","90","2"});
			objDataTable.Rows.Add(new string[]{"6","90","6,5","100","7,3","90","2"});
			objDataTable.Rows.Add(new string[]{"7","93","8","100","7,3","95","3"});
			objDataTable.Rows.Add(new string[]{"8","94","10","100","7,3","98","4,5"});
			objDataTable.Rows.Add(new string[]{"9","95","11","100","7,3","100","6,5"});
			objDataTable.Rows.Add(new string[]{"10","98","16","100","7,3","102","8"});
			dataGrid2.DataSource = objDataTable; 
		}
		/// <summary>
		/// Returns the tone description for slot nr taken from the project's Tontabelle blocks. If
		/// the project has none, the result is the empty string.
		/// </summary>
		private string Konfig_Setting_Apollo(int nr)  //   Textrückgabe der Tonparameter ApolloTon
		{
			// Starts at 0 so it has a value when the loop does not run.
			int ton_tabelle_nr = 0;
			int ton1_2_nr;
			int mit_endlos;
			string text="";
			// Only blocks of type Tontabelle are returned, so the cast inside the loop matches
			// them. With several blocks, the text from the last one overwrites the others.
			PrgBlock[] blocks = project.FilterBy(typeof(TELLERIO.SELVEVIK.SolF1.PrgBlocks.Tontabelle));
			
			// No loop exit: every block is read and text is overwritten each time.
			foreach (PrgBlock prgBlock in blocks)
			{
				Tontabelle ton_objekt = (Tontabelle) prgBlock;
				// nr must be a valid index into Anst_H. The stored byte packs a tone number and a
				// flag.
				ton_tabelle_nr = ton_objekt.Anst_H[nr];
				// The low four bits give the tone number (0 to 15). For example, a stored value of
				// 131 gives 131 & 15 = 3.
				ton1_2_nr= ton_tabelle_nr & 15;
				// Bit 7 becomes 0 or 1: (131 & 128) / 128 = 1. Bits 4 to 6 are not read.
				mit_endlos = (ton_tabelle_nr & 128) / 128;
				// A tone number of 0 or above what the tone table allows falls back to tone 1, so a
				// stale setting still yields a description.
				if(ton1_2_nr < 1 || ton1_2_nr > ton_objekt.ton12_A_max)ton1_2_nr = 1;
				// The flag chooses the mapping array. With flag 0 the code reads
				// ton_A_tabelle_ton1_org, otherwise ton_A_tabelle_ton2_org, at the 0-based index
				// ton1_2_nr - 1. The result indexes ton_A_tabelle. So 131 looks up
				// ton_A_tabelle[ton_A_tabelle_ton2_org[2]].
				if(mit_endlos == 0)
					text = ton_objekt.ton_A_tabelle[ton_objekt.ton_A_tabelle_ton1_org[ ton1_2_nr - 1]];
				else	                                                         
					text = ton_objekt.ton_A_tabelle[ton_objekt.ton_A_tabelle_ton2_org[ton1_2_nr - 1]];
			}
			// Empty if no Tontabelle block exists; otherwise the text from the last block read.
			return text;
		}
	}
}
