using System;
using System.IO;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1

{
    public partial class Sprache
    {
        /// <summary>
        /// The stored "sprache" value must be a DWORD, because the result is unboxed directly as
        /// int. Without a stored value the code is 0 (German).
        /// </summary>
        public static int sprach_code()
        {
            Microsoft.Win32.RegistryKey key = Application.CommonAppDataRegistry;
            Object sp = key.GetValue("sprache", 0);
            key.Close();
            return ((int)sp);
        }

        /// <summary>
        /// Fills tx and inftx from Sprache.txt beside the program. A line "[n]" starts the texts
        /// of sprach_code() n; its lines read "tx 95=Ausgang" or "inftx 0=...", everything after
        /// the "=" being the text. Other lines are ignored.
        /// </summary>
        public static void Init_Sprache()
        {
            string abschnitt = "[" + sprach_code() + "]";
            bool gewaehlt = false;
            foreach (string zeile in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sprache.txt")))
            {
                if (zeile.StartsWith("["))
                    gewaehlt = (zeile.Trim() == abschnitt);
                else if (gewaehlt)
                {
                    string[] teil = zeile.Split(new char[] { ' ', '=' }, 3);
                    if (teil[0] == "tx") tx[int.Parse(teil[1])] = teil[2];
                    else if (teil[0] == "inftx") inftx[int.Parse(teil[1])] = teil[2];
                }
            }
        }

        #region Textblock
        /// <summary>
        /// Interface texts are shared by all callers, indexed 0 to 699.
        /// </summary>
        public static string[] tx = new string[700];
        #endregion
        #region Informationen/Auslegung
        /// <summary>
        /// Information texts hold indices 0 to 49.
        /// </summary>
        public static string[] inftx = new string[50];

        #endregion
    }
}
