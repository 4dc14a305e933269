/*
 * Holds one NAME=value line split into its parts and gives the value as an int or a byte, with a
 * fixed result when conversion fails. FormatStrings supplies the fixed-width number formats used
 * when writing blocks.
 */
using System;

namespace TELLERIO.SELVEVIK.SolF1.PrgBlocks
{
	public class NameValuePair
	{
		#region Properties
        public int IntValue
        {
            get
            {
                // -1 marks a value Convert.ToInt32 rejects, such as non-numeric text or a number
                // beyond the int range.
                int result = -1;
                try
                {
                    result = Convert.ToInt32(this.Value);
                }
                catch{}
                return result;
            }
        }
        public byte ByteValue
        {
            get
            {
                // Values outside 0..255, such as "300", and non-numeric text both give 0.
                byte result = 0;
                try
                {
                    result = Convert.ToByte(this.Value);
                }
                catch { }
                return result;
            }
        }
		#endregion

		#region Variables
		public string Name="";
		public string Value="";
		#endregion

		//Constructor
		public NameValuePair(){}
	}
	#region Format Strings
	public class FormatStrings
	{
		/// <summary>
		/// Three sections, for positive, negative and zero values. Numbers are zero-padded to the
		/// width and wider numbers are not cut. Negative values print without a minus sign, so -5
		/// with F3 gives "005".
		/// </summary>
		public static string F1="0;0;0";
		public static string F2="00;00;00";
		public static string F3="000;000;000";
		public static string F4="0000;0000;0000";
		public static string F5="00000;00000;00000";
	}
	#endregion
}
