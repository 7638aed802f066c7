/*
 * Wraps an HTML fragment in a full page for a WebBrowser, and adds two small text helpers for
 * title font size and tag removal. Both loaders paint the control with the phone's background
 * colour and put the fragment in a pageWrapper div. The page script reports that div's height
 * through window.external.Notify once the page loads, so the host can size the control from its
 * ScriptNotify handler. The themed loader takes its colours from Themes, while the clean one is
 * always black on white.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Microsoft.Phone.Controls;
using System.Text.RegularExpressions;

namespace IxnoTro.WindowsPhone
{
    public static class Formatting
    {
        /// <summary>
        /// Loads an HTML formatted text.
        /// </summary>
        /// <param name="html">The HTML.</param>
        /// <param name="webBrowserControl">The web browser control.</param>
        public static void LoadHTMLFormattedText(string html, WebBrowser webBrowserControl, bool setBackgroundColor)
        {
            // When setBackgroundColor is false, backgroundColor stays empty and both
            // background-color style values in the page are left blank.
            string fontColor = Themes.FetchFontColor();
            string backgroundColor = string.Empty;
            if (setBackgroundColor)
                backgroundColor = Themes.FetchBackgroundColor();

            // Sets the control's own background from the theme, separately from the colours
            // written into the page.
            Formatting.SetBackground(webBrowserControl);

            string scriptTag = "<meta name=\"viewport\" content=\"width=320,user-scalable=no\" /><script>function getDocHeight() { return document.getElementById('pageWrapper').offsetHeight;}function SendDataToPhoneApp() {window.external.Notify('' + getDocHeight());}</script>";
            // Placeholders are {0} the viewport and script, {1} the caller's fragment inserted as
            // is, {2} the text colour, and {3} the background, used for both the body and the
            // wrapper.
            string modifiedHTML = string.Format("<html><head>{0}</head><body style=\"margin:0px;padding:0px;background-color:{3};\" onLoad=\"SendDataToPhoneApp()\"><div id=\"pageWrapper\" style=\"width:100%; color:{2}; background-color:{3}\">{1}</div></body></html>", scriptTag, html, fontColor, backgroundColor);
            // Scripts must be enabled, or the onLoad handler never runs and no height is reported.
            webBrowserControl.IsScriptEnabled = true;
            webBrowserControl.NavigateToString(modifiedHTML);
        }

        /// <summary>
        /// Loads an HTML formatted text clean.
        /// </summary>
        /// <param name="html">The HTML.</param>
        /// <param name="webBrowserControl">The web browser control.</param>
        public static void LoadHTMLFormattedTextClean(string html, WebBrowser webBrowserControl)
        {
            // These fixed colours ignore the theme, though SetBackground below still paints the
            // control with the theme colour.
            string fontColor = "#000";
            string backgroundColor = "#fff";
            Formatting.SetBackground(webBrowserControl);

            string scriptTag = "<meta name=\"viewport\" content=\"width=320,user-scalable=no\" /><script>function getDocHeight() { return document.getElementById('pageWrapper').offsetHeight;}function SendDataToPhoneApp() {window.external.Notify('' + getDocHeight());}</script>";
            string modifiedHTML = string.Format("<html><head>{0}</head><body style=\"margin:0px;padding:0px;background-color:{3};\" onLoad=\"SendDataToPhoneApp()\"><div id=\"pageWrapper\" style=\"width:100%; color:{2}; background-color:{3}\">{1}</div></body></html>", scriptTag, html, fontColor, backgroundColor);
            webBrowserControl.IsScriptEnabled = true;
            webBrowserControl.NavigateToString(modifiedHTML);
        }

        /// <summary>
        /// Sets the background.
        /// </summary>
        /// <param name="webBrowserControl">The web browser control.</param>
        private static void SetBackground(WebBrowser webBrowserControl)
        {
            // Reads the theme's PhoneBackgroundColor resource, which must exist and be a Color or
            // the cast throws.
            var color = (Color)Application.Current.Resources["PhoneBackgroundColor"];
            webBrowserControl.Background = new SolidColorBrush(color);
        }

        /// <summary>
        /// Resizes the font for title header.
        /// </summary>
        /// <param name="textFromControl">The text from control.</param>
        /// <returns></returns>
        public static double ResizeFontForTitleHeader(string textFromControl)
        {
            var fontSize = 0.0d;
            try
            {
                // Sizes by character count: up to 10 gives 60, 11 to 15 gives 50, 16 to 25 gives
                // 40, and longer gives 32, so a 16-character title gets 40. A null string throws
                // inside the try, and the method returns 0.
                if (textFromControl.Length <= 10)
                {
                    fontSize = 60.0d;
                }
                else if (textFromControl.Length > 10 && textFromControl.Length <= 15)
                {
                    fontSize = 50.0d;
                }
                else if (textFromControl.Length > 15 && textFromControl.Length <= 25)
                {
                    fontSize = 40.0d;
                }
                else
                {
                    fontSize = 32.0d;
                }
            }
            catch (Exception)
            {
            }
            return (fontSize);
        }

        /// <summary>
        /// Strips the links from string.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        public static string StripLinksFromString(string text)
        {
            // Removes every tag, not only links. The lazy match stops at the first '>', and (.|\n)
            // lets a tag span lines, so "<b>Hi</b>" becomes "Hi".
            return Regex.Replace(text, "<(.|\\n)*?>", string.Empty);
        }
    }
}
