using System;
using System.Windows;
using System.Windows.Media;
using Microsoft.Phone.Shell;

namespace IxnoTro.WindowsPhone
{
	/// <summary>
	/// Picks icons, brushes and colour strings from the phone's theme resources, so results follow
	/// the theme in force at the moment of the call.
	/// </summary>
	public static class Themes
	{
		public static void SetThemedIcon(string darkIconLocation, string lightIconLocation, ApplicationBarIconButton applicationBarIconButton)
        {
            // The dark theme is detected through the PhoneDarkThemeVisibility resource, which is
            // Visible only while the dark theme is active.
            if ((Visibility)Application.Current.Resources["PhoneDarkThemeVisibility"] == Visibility.Visible)
                applicationBarIconButton.IconUri = new Uri(darkIconLocation, UriKind.Relative);
            else applicationBarIconButton.IconUri = new Uri(lightIconLocation, UriKind.Relative);
        }

        /// <summary>
        /// Gets the themed icon URI.
        /// </summary>
        /// <param name="darkIconLocation">The dark icon location.</param>
        /// <param name="lightIconLocation">The light icon location.</param>
        /// <returns></returns>
        public static string GetThemedIconUri(string darkIconLocation, string lightIconLocation)
		{
			var tempString = string.Empty;
			// Same test as IsDarkTheme; only the chosen path string is returned, with no Uri
			// built.
			if ((Visibility)Application.Current.Resources["PhoneDarkThemeVisibility"] == Visibility.Visible)
				tempString = darkIconLocation;
			else tempString = lightIconLocation;
			return tempString;
		}

        /// <summary>
        /// Determines whether [is dark theme].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is dark theme]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDarkTheme()
        {
            return Visibility.Visible == (Visibility)Application.Current.Resources["PhoneDarkThemeVisibility"];
        }

        /// <summary>
        /// Returns the opposite color of the current theme.
        /// </summary>
        /// <returns></returns>
        public static Brush Contrastbrush()
        {
            bool isDark = IsDarkTheme();
            Brush _brush;
            if (isDark)
                _brush = new SolidColorBrush(Colors.White);
            else
                _brush = new SolidColorBrush(Colors.Black);
            return _brush;
        }

        /// <summary>
        /// Samebrushes this instance.
        /// </summary>
        /// <returns></returns>
        public static Brush Samebrush()
        {
            bool isDark = IsDarkTheme();
            Brush _brush;
            if (isDark)
                _brush = new SolidColorBrush(Colors.Black);
            else
                _brush = new SolidColorBrush(Colors.White);
            return _brush;
        }

        /// <summary>
        /// Fetches the background color.
        /// </summary>
        /// <returns></returns>
        public static string FetchBackgroundColor()
        {
            // The dark value carries a trailing semicolon and the light one does not; both end up
            // inside a CSS style attribute, where the extra semicolon only ends the declaration.
            if (IsBackgroundBlack())
                return "#000;";
            return "#fff";
        }

        /// <summary>
        /// Fetches the color of the font.
        /// </summary>
        /// <returns></returns>
        public static string FetchFontColor()
        {
            if (IsBackgroundBlack())
                return "#fff;";
            return "#000";
        }

        /// <summary>
        /// Determines whether [is background black].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is background black]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsBackgroundBlack()
        {
            // The background colour's string form is #AARRGGBB, so a black background compares
            // equal to "#FF000000".
            return Themes.FetchBackGroundColor() == "#FF000000";
        }

        /// <summary>
        /// Fetches the color of the back ground.
        /// </summary>
        /// <returns></returns>
        public static string FetchBackGroundColor()
        {
            // This is the ToString of the theme Color resource, so its exact format decides the
            // IsBackgroundBlack comparison.
            return Application.Current.Resources["PhoneBackgroundColor"].ToString();
        }

        /// <summary>
        /// Gets the color from hex string.
        /// </summary>
        /// <param name="hexAsString">The hex as string.</param>
        /// <returns></returns>
        public static System.Windows.Media.Color GetColorFromHexString(string hexAsString)
        {
            // Accepts "#AARRGGBB" or "#RRGGBB" with surrounding spaces; a bad hex digit makes
            // Convert.ToByte throw FormatException.
            hexAsString = hexAsString.Trim().TrimStart(new char[] { '#' });

            if (hexAsString.Length != 8 && hexAsString.Length != 6)
            {
                // can't know what to do with this string
                throw new ArgumentException("Unknown string format!");
            }

            var start = 0;

            var hasAlpha = hexAsString.Length == 8;

            // Six-digit input gets full opacity, so "#336699" gives alpha 255, red 0x33, green
            // 0x66, blue 0x99.
            var a = (byte)255;

            if (hasAlpha)
            {
                a = System.Convert.ToByte(hexAsString.Substring(0, 2), 16);
                start += 2;
            }

            var r = System.Convert.ToByte(hexAsString.Substring(start, 2), 16);
            start += 2;

            var g = System.Convert.ToByte(hexAsString.Substring(start, 2), 16);
            start += 2;

            var b = System.Convert.ToByte(hexAsString.Substring(start, 2), 16);

            return Color.FromArgb(a, r, g, b);
        }
    }
}
