/*
 * Checks that text is a dotted IPv4 address of four decimal parts, each from 0 to 255.
 */
using System.Globalization;

namespace RennoRix.Settings.ComputerValidation
{
    /// <summary>
    /// Kontrola IPv4 adresy v tvare a.b.c.d (každá časť 0 až 255).
    /// </summary>
    public static class IPv4Address
    {
        public static bool IsValid(string u_Address)
        {
            string[] wrk_Parts = (u_Address ?? string.Empty).Split('.');
            if (wrk_Parts.Length != 4)
                return false;

            foreach (string wrk_Part in wrk_Parts)
            {
                // NumberStyles.None rejects signs and spaces, byte rejects 256 and above, and the
                // length check rejects padding such as 0001. An empty part from .. or a null
                // address fails as well.
                if (wrk_Part.Length > 3 || !byte.TryParse(wrk_Part, NumberStyles.None, CultureInfo.InvariantCulture, out _))
                    return false;
            }
            return true;
        }
    }
}
