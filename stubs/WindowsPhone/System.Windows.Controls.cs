// A plain stand-in for the Windows Phone SDK: System.Windows.Controls, its Primitives and
// System.Windows.Input. Properties hold what is set; nothing is drawn.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows.Controls
{
    /// <summary>
    /// Always succeeds here, even for a control that is in no visual tree; the Silverlight
    /// Control.Focus returns false when the control cannot take focus.
    /// </summary>
    public class Control : FrameworkElement
    {
        public Brush Background { get; set; }

        public bool Focus()
        {
            FocusManager.FocusedElement = this;
            return true;
        }
    }

    public class UserControl : Control
    {
        private UIElement content;

        public UIElement Content
        {
            get { return content; }
            set
            {
                content = value;
                if (value is FrameworkElement element) element.Parent = this;
            }
        }
    }

    public class Page : UserControl
    {
    }

    /// <summary>
    /// The children of a panel; adding one makes the panel its parent.
    /// </summary>
    public class UIElementCollection : Collection<UIElement>
    {
        private readonly FrameworkElement owner;

        internal UIElementCollection(FrameworkElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            if (item is FrameworkElement element) element.Parent = owner;
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                if (item is FrameworkElement element) element.Parent = null;
            }
            base.ClearItems();
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }
    }

    public class Grid : Panel
    {
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();

        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
    }

    public class RowDefinition
    {
        public GridLength Height { get; set; }
    }

    public class ColumnDefinition
    {
        public GridLength Width { get; set; }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty(0.0);

        public static readonly DependencyProperty TopProperty = new DependencyProperty(0.0);

        public static void SetLeft(UIElement element, double length)
        {
            element.SetValue(LeftProperty, length);
        }

        public static void SetTop(UIElement element, double length)
        {
            element.SetValue(TopProperty, length);
        }
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = string.Empty;

        public int SelectionStart { get; set; }

        public int SelectionLength { get; set; }
    }

    public class PasswordBox : Control
    {
        public string Password { get; set; } = string.Empty;
    }

    public class CheckBox : ToggleButton
    {
    }

    public class RadioButton : ToggleButton
    {
    }

    public class Slider : RangeBase
    {
    }

    public class ScrollViewer : Control
    {
        public double HorizontalOffset { get; private set; }

        public double VerticalOffset { get; private set; }

        /// <summary>
        /// The offset is taken at once and unclamped; the Silverlight ScrollViewer clamps it to the
        /// scrollable extent and applies it only after layout.
        /// </summary>
        public void ScrollToHorizontalOffset(double offset)
        {
            HorizontalOffset = offset;
        }

        public void ScrollToVerticalOffset(double offset)
        {
            VerticalOffset = offset;
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ToggleButton : Control
    {
        public bool? IsChecked { get; set; } = false;
    }

    public class RangeBase : Control
    {
        public double Value { get; set; }
    }
}

namespace System.Windows.Input
{
    public static class FocusManager
    {
        internal static object FocusedElement;

        public static object GetFocusedElement()
        {
            return FocusedElement;
        }
    }
}
