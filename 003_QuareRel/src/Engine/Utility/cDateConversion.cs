/*
 * Parses a day-first date-time string with invariant culture, returning success as a Boolean and
 * the value through the out parameter, and logs any failure instead of throwing.
 */
using QuareRel.Engine.Settings;
using System;
using System.Globalization;

namespace QuareRel.Engine.Utility
{
    public static class cDateConversion
    {
        public static Boolean StringToDate(string dateString, out DateTime dtDateTime)
        {
            // Stays MinValue whenever parsing fails.
            dtDateTime = DateTime.MinValue;
            System.Globalization.CultureInfo provider = null;
            string format = "dd/MM/yyyy HH:mm:ss";

            try
            {
                provider = System.Globalization.CultureInfo.InvariantCulture;
                // The text must match the format exactly; a mismatch or a null string throws and
                // is caught below.
                dtDateTime = DateTime.ParseExact(dateString, format, provider);
                return true;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("StringToDate", ex);
                return false;
            }
        }
    }
}
