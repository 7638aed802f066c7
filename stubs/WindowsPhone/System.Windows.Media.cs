// A plain stand-in for the Windows Phone SDK: System.Windows.Media. Nothing is drawn.
using System.Collections.Generic;
using System.Windows.Controls;

namespace System.Windows.Media
{
    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference)
        {
            return Children(reference).Count;
        }

        public static DependencyObject GetChild(DependencyObject reference, int childIndex)
        {
            return Children(reference)[childIndex];
        }

        public static DependencyObject GetParent(DependencyObject reference)
        {
            return (reference as FrameworkElement)?.Parent;
        }

        /// <summary>
        /// A panel's children are its Children, a user control's its Content.
        /// </summary>
        private static IList<UIElement> Children(DependencyObject reference)
        {
            // Controls give no template children here, unlike Silverlight, where a loaded
            // templated control such as a TextBox has its template root as a visual child.
            if (reference is Panel panel) return panel.Children;
            if (reference is UserControl userControl && userControl.Content != null) return new[] { userControl.Content };
            return Array.Empty<UIElement>();
        }
    }

    public static class CompositionTarget
    {
        public static event EventHandler Rendering;

        /// <summary>
        /// Raises Rendering once, as the phone does before each frame is drawn.
        /// </summary>
        public static void RaiseRendering()
        {
            Rendering?.Invoke(null, EventArgs.Empty);
        }
    }

    public struct Color
    {
        public byte A { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        public override string ToString()
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
        }
    }

    public static class Colors
    {
        public static Color Black
        {
            get { return Color.FromArgb(0xFF, 0x00, 0x00, 0x00); }
        }

        public static Color White
        {
            get { return Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF); }
        }
    }

    public class Brush : DependencyObject
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush()
        {
        }

        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}
