// A plain stand-in for the Windows Phone SDK: Microsoft.Phone.Shell. The start-screen tile is the
// phone's: Update writes one line to standard output with what the phone would show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Phone.Shell
{
    public interface IApplicationBar
    {
        IList Buttons { get; }

        double Opacity { get; set; }
    }

    public class ApplicationBar : IApplicationBar
    {
        public IList Buttons { get; } = new List<object>();

        public double Opacity { get; set; } = 1.0;
    }

    public class ApplicationBarIconButton
    {
        public bool IsEnabled { get; set; } = true;

        public Uri IconUri { get; set; }
    }

    public class ApplicationBarStateChangedEventArgs : EventArgs
    {
        public ApplicationBarStateChangedEventArgs(bool isMenuVisible)
        {
            IsMenuVisible = isMenuVisible;
        }

        public bool IsMenuVisible { get; }
    }

    public class ShellTileData
    {
        public string Title { get; set; }
    }

    public class StandardTileData : ShellTileData
    {
        public Uri BackgroundImage { get; set; }

        public int? Count { get; set; }

        public string BackTitle { get; set; }

        public Uri BackBackgroundImage { get; set; }

        public string BackContent { get; set; }
    }

    public class ShellTile
    {
        /// <summary>
        /// The app's tiles on the start screen, its primary tile first.
        /// </summary>
        public static IEnumerable<ShellTile> ActiveTiles { get; } = new[] { new ShellTile() };

        public void Update(ShellTileData data)
        {
            PhoneScreen.Show("ShellTile", data);
        }
    }

    /// <summary>
    /// Writes what the phone would show: one line with the fields that were set.
    /// </summary>
    internal static class PhoneScreen
    {
        internal static void Show(string what, object item)
        {
            var fields = item.GetType().GetProperties()
                .Select(property => new { property.Name, Value = property.GetValue(item) })
                .Where(field => field.Value != null)
                .Select(field => field.Name + "=" + field.Value);
            Console.WriteLine(what + ": " + string.Join("; ", fields));
        }
    }
}
