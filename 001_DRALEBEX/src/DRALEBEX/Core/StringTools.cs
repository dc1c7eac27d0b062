using System.Globalization;

namespace DRALEBEX
{
    public static class StringTools
    {
        /// <summary>
        /// string.Format with the invariant culture, so paths and version texts come out the same
        /// on every device.
        /// </summary>
        public static string Format(string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }
    }
}
