/*
 * Helpers for numeric text boxes. A dot is expanded to "000" as a thousands shortcut, and numbers
 * are regrouped with the current culture's separators.
 */
using System.Windows.Forms;

namespace Classic._Utils
{
    public static class TextBoxUtils
    {
        public static void ConvertDotToNumber(TextBox textBox)
        {
            if (string.IsNullOrEmpty(textBox.Text) || string.IsNullOrWhiteSpace(textBox.Text))
            {
                return;
            }

            string newContent = textBox.Text.Replace(".", "000");
            textBox.Text = newContent;
            // SendKeys goes to the focused control, so the caret lands at the end only when that
            // control is this box.
            SendKeys.Send("{End}");
        }

        public static string ConvertDotToNumber(string textBox)
        {
            string newContent = textBox.Replace(".", "000");
            SendKeys.Send("{End}");
            return newContent;
        }

        public static void FormatNumberWithCommas(TextBox textBox)
        {
            if (string.IsNullOrEmpty(textBox.Text) || string.IsNullOrWhiteSpace(textBox.Text))
            {
                return;
            }

            if (decimal.TryParse(textBox.Text.Replace(",", ""), out var number))
            {
                textBox.Text = number.ToString("N0");
            }
        }

      

        public static string FormatNumberWithCommas(string textBox)
        {
            if (decimal.TryParse(textBox.Replace(",", ""), out var number))
            {
                textBox = number.ToString("N0");
            }

            // Input that does not parse, such as "abc", comes back unchanged; "1234" becomes
            // "1,234" under a culture that groups with commas.
            return textBox.ToString();
        }
    }
}
