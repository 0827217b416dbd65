namespace FenleVo
{
    /// <summary>
    /// Registration state. This is a licence check and stays in force: the key scheme is not
    /// part of this source, so no code is accepted and the program runs as the unregistered edition.
    /// </summary>
    public class FormReg
    {
        /// <summary>
        /// True when a valid registration code was found.
        /// </summary>
        public static bool K3 = false;

        /// <summary>
        /// Name the program is registered to.
        /// </summary>
        public static string RegName = "";

        /// <summary>
        /// Checks a registration code; refuses every code.
        /// </summary>
        public static bool ValidateRegCode(string RegCode)
        {
            return false;
        }
    }
}
