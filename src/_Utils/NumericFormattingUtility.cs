/*
 * Turns typed number text into grouped whole-number text. It strips commas and spaces and expands
 * each dot to "000", so "12." gives "12,000". Blank or unparseable input gives an empty string.
 */
using System;

namespace Classic._Utils
{
    public static class NumericFormattingUtility
    {
        public static string FormatNumericInput(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return string.Empty;
            }

            if (decimal.TryParse(input?.Replace(",", "").Replace(" ", "").Replace(".", "000"), out decimal value))
            {
                return value.ToString("#,##0");
            }

            return string.Empty;
        }
    }
}
