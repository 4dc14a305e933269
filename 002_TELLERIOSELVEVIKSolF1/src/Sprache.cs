using System;

using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1

{
    public partial class Sprache
    {
        /// <summary>
        /// The stored "sprache" value must be a DWORD, because the result is unboxed directly as
        /// int.
        /// </summary>
        public static int sprach_code()
        {
            Microsoft.Win32.RegistryKey key = Application.CommonAppDataRegistry;
            Object sp = key.GetValue("sprache", "Deutsch");
            return ((int)sp);
        }

        #region Textblock
        /// <summary>
        /// Interface texts are shared by all callers, indexed 0 to 699.
        /// </summary>
        public static Array tx = Array.CreateInstance(typeof(string), 700);
        #endregion
        #region Informationen/Auslegung
        /// <summary>
        /// Information texts hold indices 0 to 49.
        /// </summary>
        public static Array inftx = Array.CreateInstance(typeof(string), 50);

        #endregion
    }
}
