// A plain stand-in for the Windows Phone SDK: System.Windows. Properties hold what is set;
// nothing is drawn.
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows
{
    public class DependencyProperty
    {
        internal DependencyProperty(object defaultValue)
        {
            DefaultValue = defaultValue;
        }

        internal object DefaultValue { get; }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            return values.TryGetValue(dp, out var value) ? value : dp.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            values[dp] = value;
        }
    }

    public class UIElement : DependencyObject
    {
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; } = string.Empty;

        public double Width { get; set; } = double.NaN;

        public double Height { get; set; } = double.NaN;

        public DependencyObject Parent { get; internal set; }

        /// <summary>
        /// The element itself or one below it in the visual tree with that name, else null.
        /// </summary>
        public object FindName(string name)
        {
            // Walks the visual tree depth first, matching on Name; Silverlight's FindName looks
            // the name up in the XAML namescope instead, so it does not find elements that were
            // created in code and never registered.
            if (Name == name) return this;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(this); i++)
            {
                var found = (VisualTreeHelper.GetChild(this, i) as FrameworkElement)?.FindName(name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    /// <summary>
    /// The running app. A new one holds the phone's default dark theme resources.
    /// </summary>
    public class Application
    {
        public Application()
        {
            Resources["PhoneDarkThemeVisibility"] = Visibility.Visible;
            Resources["PhoneBackgroundColor"] = Color.FromArgb(0xFF, 0x00, 0x00, 0x00);
            Current = this;
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();
    }

    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }

    public struct Rect
    {
        public Rect(Point point1, Point point2)
        {
            X = point2.X < point1.X ? point2.X : point1.X;
            Y = point2.Y < point1.Y ? point2.Y : point1.Y;
            Width = Math.Abs(point2.X - point1.X);
            Height = Math.Abs(point2.Y - point1.Y);
        }

        public double X { get; }

        public double Y { get; }

        public double Width { get; }

        public double Height { get; }
    }

    public struct GridLength
    {
        public GridLength(double pixels)
        {
            Value = pixels;
        }

        public double Value { get; }
    }
}
