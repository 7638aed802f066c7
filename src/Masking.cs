#region Usings

using System;
using System.Windows.Controls;

#endregion

namespace IxnoTro.WindowsPhone
{
    public static class Masking
    {
        /// <summary>
        /// Masks the numeric input.
        /// </summary>
        /// <param name="textBoxControl">The text box control.</param>
        public static void MaskNumericInput(TextBox textBoxControl, bool allowDecimals)
        {
            textBoxControl.Text = RemoveSpecialCharactersFromString(textBoxControl.Text, allowDecimals);
            textBoxControl.SelectionStart = textBoxControl.Text.Length;
        }

        /// <summary>
        /// Masks the numeric input.
        /// </summary>
        /// <param name="textBoxControl">The text box control.</param>
        /// <param name="textboxControlSelectionStart">The textbox control selection start.</param>
        /// <param name="allowDecimals">if set to <c>true</c> [allow decimals].</param>
        public static void MaskNumericInput(TextBox textBoxControl, int textboxControlSelectionStart, bool allowDecimals)
        {
            // Passing a caret at the end of the text is turned into the -1 sentinel, so the caret
            // stays at the end after characters are removed.
            if (textboxControlSelectionStart == textBoxControl.Text.Length)
            {
                textboxControlSelectionStart = -1;
            }

            textBoxControl.Text = RemoveSpecialCharactersFromString(textBoxControl.Text, allowDecimals);

            // The caret is clamped when removed characters make the text shorter than the saved
            // position.
            if (textboxControlSelectionStart == -1 || textboxControlSelectionStart > textBoxControl.Text.Length)
            {
                textBoxControl.SelectionStart = textBoxControl.Text.Length;
            }
            else
            {
                textBoxControl.SelectionStart = textboxControlSelectionStart;
            }
        }

        /// <summary>
        /// Removes the special characters from string.
        /// </summary>
        /// <param name="sourceString">The source string.</param>
        /// <returns></returns>
        public static string RemoveSpecialCharactersFromString(string sourceString, bool allowDecimals)
        {
            string destinationString = sourceString;

            // The "." entry must stay last. When allowDecimals is set, the count is reduced by one
            // so the last entry is skipped and decimal points are kept.
            string[] specialCharacters = new String[] { "*", "#", ",", "(", ")", "x", "-", "+", " ", "@", "_", "." };

            int characterCount = specialCharacters.Length;
            if (allowDecimals)
            {
                characterCount--;
            }

            for (int i = 0; i < characterCount; i++)
            {
                // Replace is ordinal and case-sensitive, so a lowercase "x" is removed but an
                // uppercase "X" is kept.
                destinationString = destinationString.Replace(specialCharacters[i], "");
            }
            return destinationString;
        }

        /// <summary>
        /// Makes the links.
        /// </summary>
        /// <param name="txt">The TXT.</param>
        /// <returns></returns>
        public static string MakeLinks(string txt)
        {
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(
                @"http(s)?://([\w+?\.\w+])+([a-zA-Z0-9\~\!\@\#\$\%\^\&amp;\*\(\)_\-\=\+\\\/\?\.\:\;\'\,]*)?",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Each match is wrapped once, where it stands, so a repeated URL gives one link each time.
            // An apostrophe in the URL is encoded so that it cannot close the quoted href.
            return r.Replace(txt, match => "<a href='" + match.Value.Replace("'", "&#39;") + "'>" + match.Value + "</a>");
        }
    }
}
