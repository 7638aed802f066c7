using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using IxnoTro.WindowsPhone.LinqToVisualTree;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Xunit;

namespace IxnoTro.WindowsPhone.Tests
{
    /// <summary>
    /// Page, control and theme jobs, run on the stand-in for the phone's runtime.
    /// </summary>
    public class ScreenTests
    {
        private static void UseLightTheme()
        {
            // These two resources are all the theme helpers are expected to read, so setting both
            // switches every check below to the light theme.
            Application.Current.Resources["PhoneDarkThemeVisibility"] = Visibility.Collapsed;
            Application.Current.Resources["PhoneBackgroundColor"] = Colors.White;
        }

        public ScreenTests()
        {
            // xUnit runs this constructor before every test, so each test gets a fresh
            // Application.Current with the dark defaults and no light theme left from another
            // test.
            new Application();
        }

        [Fact]
        public void ApplicationBarButtonAtTheIndexIsSwitched()
        {
            var page = new PhoneApplicationPage { ApplicationBar = new ApplicationBar() };
            var first = new ApplicationBarIconButton();
            var second = new ApplicationBarIconButton();
            page.ApplicationBar.Buttons.Add(first);
            page.ApplicationBar.Buttons.Add(second);

            // Index 1 is the second button.
            Controls.SetApplicationBarButtonEnabled(page, 1, false);
            // Index 5 is past the two buttons and must be ignored without throwing.
            Controls.SetApplicationBarButtonEnabled(page, 5, false);

            Assert.True(first.IsEnabled);
            Assert.False(second.IsEnabled);
        }

        [Fact]
        public void ApplicationBarIsOpaqueOnlyWithItsMenuOpen()
        {
            var bar = new ApplicationBar();
            // The handler takes the bar itself as sender: it is fully opaque while the menu is
            // open and 0.2 while closed.
            Controls.ApplicationBar_StateChanged(bar, new ApplicationBarStateChangedEventArgs(true));
            Assert.Equal(1.0, bar.Opacity);
            Controls.ApplicationBar_StateChanged(bar, new ApplicationBarStateChangedEventArgs(false));
            Assert.Equal(0.2, bar.Opacity);
        }

        [Fact]
        public void ChildrenOfATypeAreFoundDepthFirst()
        {
            var first = new TextBox();
            var nested = new TextBox();
            var last = new TextBox();
            var inner = new Grid();
            inner.Children.Add(nested);
            inner.Children.Add(new CheckBox());
            var root = new Grid();
            root.Children.Add(first);
            root.Children.Add(inner);
            root.Children.Add(new UserControl { Content = last });

            // The search is depth first and in child order, going into a nested grid and into a
            // user control's Content, and the CheckBox is left out. That gives first, nested,
            // last.
            Assert.Equal(new[] { first, nested, last }, Controls.GetChildren<TextBox>(root));
        }

        [Fact]
        public void ControlRectComesFromCanvasPositionAndSize()
        {
            var element = new Grid { Width = 30, Height = 40 };
            Canvas.SetLeft(element, 10);
            Canvas.SetTop(element, 20);

            // X and Y come from Canvas.Left and Canvas.Top, and Width and Height from the
            // element's own size.
            var rect = Controls.GetControlRect(element);

            Assert.Equal(new[] { 10.0, 20.0, 30.0, 40.0 }, new[] { rect.X, rect.Y, rect.Width, rect.Height });
        }

        [Fact]
        public void GridHasRowsAndColumnsOfTheComputedSize()
        {
            // A width of 300 over 4 columns gives 75, and each of the 3 rows gets the same 75, so
            // the cells are square.
            var grid = DynamicControls.BuildGrid(3, 4, 300);

            Assert.Equal(3, grid.RowDefinitions.Count);
            Assert.Equal(4, grid.ColumnDefinitions.Count);
            Assert.All(grid.RowDefinitions, row => Assert.Equal(75, row.Height.Value));
            Assert.All(grid.ColumnDefinitions, column => Assert.Equal(75, column.Width.Value));
        }

        [Fact]
        public void HtmlPageTakesTheThemesColours()
        {
            var browser = new WebBrowser();
            Formatting.LoadHTMLFormattedText("<p>Hi</p>", browser, true);

            // In the dark theme the font colour string already ends in a semicolon, so the style
            // holds ";;". The browser's own background is set to a black brush, and script is
            // enabled when the last argument is true.
            Assert.Contains("color:#fff;; background-color:#000;\"><p>Hi</p></div>", browser.SaveToString());
            Assert.True(browser.IsScriptEnabled);
            Assert.Equal(Colors.Black, ((SolidColorBrush)browser.Background).Color);

            UseLightTheme();
            Formatting.LoadHTMLFormattedText("<p>Hi</p>", browser, false);
            // In the light theme the page's background-color is left empty, not white.
            Assert.Contains("color:#000; background-color:\"><p>Hi</p>", browser.SaveToString());
        }

        [Fact]
        public void CleanHtmlPageIsBlackOnWhite()
        {
            var browser = new WebBrowser();
            // The clean variant is always black text on white, whatever the theme, while the
            // browser control's Background is still black.
            Formatting.LoadHTMLFormattedTextClean("<p>Hi</p>", browser);

            Assert.Contains("color:#000; background-color:#fff\"><p>Hi</p></div>", browser.SaveToString());
            Assert.True(browser.IsScriptEnabled);
            Assert.Equal(Colors.Black, ((SolidColorBrush)browser.Background).Color);
        }

        [Fact]
        public void VisualTreeAdapterGivesChildrenAndParent()
        {
            var child = new TextBox();
            var root = new Grid();
            root.Children.Add(child);
            root.Children.Add(new CheckBox());

            // The adapter's Children lists the grid's children in order, and Parent is the grid
            // the child was added to.
            Assert.Equal(root.Children, new VisualTreeAdapter(root).Children());
            Assert.Same(root, new VisualTreeAdapter(child).Parent);
        }

        [Fact]
        public void NumericMaskKeepsTheNumberWithTheCaretAtTheEnd()
        {
            var textBox = new TextBox { Text = "(555) 123-4567" };
            // Every non-digit is removed and the caret goes to the end: 10 digits, caret at 10.
            Masking.MaskNumericInput(textBox, false);
            Assert.Equal("5551234567", textBox.Text);
            Assert.Equal(10, textBox.SelectionStart);
            // With true the decimal point is kept and only the comma goes; with false the point
            // goes too.
            Assert.Equal("1234.5", Masking.RemoveSpecialCharactersFromString("1,234.5", true));
            Assert.Equal("12345", Masking.RemoveSpecialCharactersFromString("1,234.5", false));
        }

        [Theory]
        [InlineData("1-2-3", 5, 3)]
        [InlineData("12-34", 2, 2)]
        [InlineData("1-2-3-4", 6, 4)]
        public void NumericMaskPlacesTheCaret(string text, int caret, int maskedCaret)
        {
            var textBox = new TextBox { Text = text };
            // The caret is moved as non-digits are removed. "1-2-3" with the caret at the end
            // gives 3, and "12-34" with the caret after "12" gives 2. In "1-2-3-4" the caret sits
            // after the third dash, before the 4, and becomes 4 in "1234".
            Masking.MaskNumericInput(textBox, caret, false);
            Assert.Equal(maskedCaret, textBox.SelectionStart);
        }

        [Fact]
        public void ClearingAPageEmptiesItsLayoutRoot()
        {
            var layoutRoot = new Grid();
            layoutRoot.Children.Add(new TextBox());
            var page = new Page { Content = layoutRoot };

            // Both the page and its layout root are passed in, and afterwards the layout root has
            // no children.
            Memory.ClearPageFromMemory(page, layoutRoot);

            Assert.Empty(layoutRoot.Children);
        }

        [Fact]
        public void ControlStateIsRestoredIntoFreshControls()
        {
            var state = new Dictionary<string, object>();
            // The state dictionary is keyed by control name, so each control saves its own values
            // under its own name and type.
            State.PreserveState(state, new TextBox { Name = "text", Text = "abc", SelectionStart = 1, SelectionLength = 2 });
            State.PreserveState(state, new PasswordBox { Name = "password", Password = "secret" });
            State.PreserveState(state, new CheckBox { Name = "check", IsChecked = true });
            State.PreserveState(state, new Slider { Name = "slider", Value = 3.5 });
            State.PreserveState(state, new RadioButton { Name = "radio", IsChecked = true });
            var scrolled = new ScrollViewer { Name = "scroll" };
            scrolled.ScrollToHorizontalOffset(10);
            scrolled.ScrollToVerticalOffset(20);
            State.PreserveState(state, scrolled);

            var textBox = new TextBox { Name = "text" };
            var passwordBox = new PasswordBox { Name = "password" };
            var checkBox = new CheckBox { Name = "check" };
            var slider = new Slider { Name = "slider" };
            var radioButton = new RadioButton { Name = "radio" };
            var scrollViewer = new ScrollViewer { Name = "scroll" };
            // The controls are fresh instances that share only the names; the third argument is
            // the default used when nothing was saved.
            State.RestoreState(state, textBox, "default");
            State.RestoreState(state, passwordBox, "default");
            State.RestoreState(state, checkBox, false);
            State.RestoreState(state, slider, 0.0);
            State.RestoreState(state, radioButton, false);
            State.RestoreState(state, scrollViewer);

            Assert.Equal(new object[] { "abc", 1, 2, "secret", true, 3.5, true },
                new object[] { textBox.Text, textBox.SelectionStart, textBox.SelectionLength, passwordBox.Password, checkBox.IsChecked, slider.Value, radioButton.IsChecked });
            // Scroll offsets are not restored at once: the vertical offset is still 0 until the
            // next Rendering event applies both.
            Assert.Equal(0.0, scrollViewer.VerticalOffset);
            CompositionTarget.RaiseRendering();
            Assert.Equal(new[] { 10.0, 20.0 }, new[] { scrollViewer.HorizontalOffset, scrollViewer.VerticalOffset });
        }

        [Fact]
        public void ControlStateFallsBackToDefaults()
        {
            var state = new Dictionary<string, object>();
            var textBox = new TextBox { Name = "text" };
            var checkBox = new CheckBox { Name = "check" };
            State.RestoreState(state, textBox, "abc");
            State.RestoreState(state, checkBox, true);

            // With nothing saved, the defaults are used, and the caret goes to the end of the
            // default text, 3 for "abc".
            Assert.Equal("abc", textBox.Text);
            Assert.Equal(3, textBox.SelectionStart);
            Assert.True(checkBox.IsChecked);
        }

        [Fact]
        public void FocusedControlIsFocusedAgainOnTheNextFrame()
        {
            var state = new Dictionary<string, object>();
            var name = new TextBox { Name = "name" };
            var layoutRoot = new Grid();
            layoutRoot.Children.Add(name);
            var page = new Page { Content = layoutRoot };
            name.Focus();

            State.PreserveFocusState(state, page);
            // Only the focused element's name is saved, under "FocusedElementName".
            Assert.Equal("name", state["FocusedElementName"]);

            new TextBox().Focus();
            // Restoring focus is deferred, so another box keeps focus until the next Rendering
            // event gives it back to the named element.
            State.RestoreFocusState(state, page);
            Assert.NotSame(name, FocusManager.GetFocusedElement());
            CompositionTarget.RaiseRendering();
            Assert.Same(name, FocusManager.GetFocusedElement());

            new TextBox { Name = "elsewhere" }.Focus();
            State.PreserveFocusState(state, page);
            // An element focused outside the page cannot be found by name, so null is saved.
            Assert.Null(state["FocusedElementName"]);
        }

        [Fact]
        public void NextFrameWorkRunsOnceAndSurvivesAFailure()
        {
            var runs = new List<string>();
            State.ScheduleOnNextRender(() => runs.Add("first"));
            State.ScheduleOnNextRender(() => throw new InvalidOperationException());
            State.ScheduleOnNextRender(() => runs.Add("last"));

            // Scheduled work runs in order on the next frame. The throwing action does not stop
            // "last", and the second frame runs nothing again.
            CompositionTarget.RaiseRendering();
            CompositionTarget.RaiseRendering();

            Assert.Equal(new[] { "first", "last" }, runs);
            // A key that holds null counts as missing, and the default 5 is returned.
            Assert.Equal(5, State.TryGetValue(new Dictionary<string, object> { { "n", null } }, "n", 5));
        }

        [Fact]
        public void ThemedIconFollowsTheTheme()
        {
            var button = new ApplicationBarIconButton();
            // The dark-theme icon is chosen while the dark resources are in place, both as the
            // button's IconUri and as the bare URI string.
            Themes.SetThemedIcon("dark.png", "light.png", button);
            Assert.Equal("dark.png", button.IconUri.OriginalString);
            Assert.Equal("dark.png", Themes.GetThemedIconUri("dark.png", "light.png"));

            UseLightTheme();
            Themes.SetThemedIcon("dark.png", "light.png", button);
            Assert.Equal("light.png", button.IconUri.OriginalString);
            Assert.Equal("light.png", Themes.GetThemedIconUri("dark.png", "light.png"));
        }

        [Fact]
        public void ThemeBrushesAreWhiteOrBlack()
        {
            // In the dark theme the contrast brush is white and the same-as-background brush is
            // black; in the light theme they swap.
            Assert.True(Themes.IsDarkTheme());
            Assert.Equal(Colors.White, ((SolidColorBrush)Themes.Contrastbrush()).Color);
            Assert.Equal(Colors.Black, ((SolidColorBrush)Themes.Samebrush()).Color);

            UseLightTheme();
            Assert.False(Themes.IsDarkTheme());
            Assert.Equal(Colors.Black, ((SolidColorBrush)Themes.Contrastbrush()).Color);
            Assert.Equal(Colors.White, ((SolidColorBrush)Themes.Samebrush()).Color);
        }

        [Fact]
        public void ThemeColourStringsFollowTheBackground()
        {
            // The dark strings end in a semicolon and the light ones do not. FetchBackGroundColor
            // gives the background resource in Color's #AARRGGBB form.
            Assert.Equal(new object[] { "#000;", "#fff;", true, "#FF000000" },
                new object[] { Themes.FetchBackgroundColor(), Themes.FetchFontColor(), Themes.IsBackgroundBlack(), Themes.FetchBackGroundColor() });

            UseLightTheme();
            Assert.Equal(new object[] { "#fff", "#000", false, "#FFFFFFFF" },
                new object[] { Themes.FetchBackgroundColor(), Themes.FetchFontColor(), Themes.IsBackgroundBlack(), Themes.FetchBackGroundColor() });
        }

        [Fact]
        public void ColourComesFromHexWithOrWithoutAlpha()
        {
            // Eight hex digits include alpha, and surrounding spaces are trimmed.
            Assert.Equal(Color.FromArgb(0x80, 0x33, 0x66, 0x99), Themes.GetColorFromHexString(" #80336699 "));
            // Six digits give an alpha of FF.
            Assert.Equal(Color.FromArgb(0xFF, 0x33, 0x66, 0x99), Themes.GetColorFromHexString("#336699"));
            // Five digits are rejected with an ArgumentException.
            Assert.Throws<ArgumentException>(() => Themes.GetColorFromHexString("#12345"));
        }
    }
}
