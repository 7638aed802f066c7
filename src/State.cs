namespace IxnoTro.WindowsPhone
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Static helpers that save control values into a state dictionary and put them back, keyed by
    /// the control's Name plus a suffix. Controls need distinct, non-empty names or their entries
    /// overwrite each other.
    /// </summary>
    public class State
    {
        /// <summary>
        /// Work queued for the next Rendering event. Null means no handler is attached, and it is
        /// set back to null once the queue runs.
        /// </summary>
        private static List<Action> workItems;

        public static void PreserveState(IDictionary<string, object> state, TextBox textBox)
        {
            // The TextBox and PasswordBox overloads both use the "_Text" suffix, so a TextBox and
            // a PasswordBox with the same name share one entry.
            state[textBox.Name + "_Text"] = textBox.Text;
            state[textBox.Name + "_SelectionStart"] = textBox.SelectionStart;
            state[textBox.Name + "_SelectionLength"] = textBox.SelectionLength;
        }

        /// <summary>
        /// Load control state from PhoneApplicationService.Current.State. Values must have been saved
        /// with PreserveState.
        /// </summary>
        public static void RestoreState(IDictionary<string, object> state, TextBox textBox, string defaultValue)
        {
            textBox.Text = TryGetValue(state, textBox.Name + "_Text", defaultValue);
            // The text is restored first so the fallback caret position is the end of the restored
            // text. For example, "abc" with no saved selection puts the caret at 3.
            textBox.SelectionStart = TryGetValue(state, textBox.Name + "_SelectionStart", textBox.Text.Length);
            textBox.SelectionLength = TryGetValue(state, textBox.Name + "_SelectionLength", 0);
        }

        /// <summary>
        /// Save PasswordBox state to PhoneApplicationService.Current.State. This includes the contents of the
        /// control. Value can be restored with RestoreState.
        /// </summary>
        public static void PreserveState(IDictionary<string, object> state, PasswordBox passwordBox)
        {
            // The password itself is written into the state dictionary as plain text.
            state[passwordBox.Name + "_Text"] = passwordBox.Password;
        }

        /// <summary>
        /// Load control state from PhoneApplicationService.Current.State. Values must have been saved
        /// with PreserveState.
        /// </summary>
        public static void RestoreState(IDictionary<string, object> state, PasswordBox passwordBox, string defaultValue)
        {
            passwordBox.Password = TryGetValue(state, passwordBox.Name + "_Text", defaultValue);
        }

        /// <summary>
        /// Save CheckBox state to PhoneApplicationService.Current.State. This includes the whether the control is
        /// checked or unchecked. Value can be restored with RestoreState.
        /// </summary>
        public static void PreserveState(IDictionary<string, object> state, CheckBox checkBox)
        {
            // IsChecked is a nullable bool, so a null (indeterminate) value is stored as null and
            // TryGetValue will return the default on restore.
            state[checkBox.Name + "_IsChecked"] = checkBox.IsChecked;
        }

        /// <summary>
        /// Load control state from PhoneApplicationService.Current.State. Values must have been saved
        /// with PreserveState.
        /// </summary>
        public static void RestoreState(IDictionary<string, object> state, CheckBox checkBox, bool defaultValue)
        {
            checkBox.IsChecked = TryGetValue(state, checkBox.Name + "_IsChecked", defaultValue);
        }

        /// <summary>
        /// Save Slider state to PhoneApplicationService.Current.State. This includes the contents of the control.
        /// Value can be restored with RestoreState.
        /// </summary>
        /// <param name="state">State dictionary to save control values to, typically PhoneApplicationService.State</param>
        /// <param name="slider">Slider to save</param>
        public static void PreserveState(IDictionary<string, object> state, Slider slider)
        {
            state[slider.Name + "_Value"] = slider.Value;
        }

        /// <summary>
        /// Load control state from PhoneApplicationService.Current.State. Values must have been saved
        /// with PreserveState.
        /// </summary>
        /// <param name="state">Instance name/value pairs dictionary, typically PhoneApplicationService.State</param>
        /// <param name="slider">Slider to be loaded</param>
        /// <param name="defaultValue">Value used if state for the specified control is not available</param>
        public static void RestoreState(IDictionary<string, object> state, Slider slider, double defaultValue)
        {
            slider.Value = TryGetValue(state, slider.Name + "_Value", defaultValue);
        }

        /// <summary>
        /// Save RadioButton state to PhoneApplicationService.Current.State. This includes the whether the control is
        /// checked or unchecked. Value can be restored with RestoreState.
        /// </summary>
        /// <param name="state">State dictionary to save control values to, typically PhoneApplicationService.State</param>
        /// <param name="radioButton">RadioButton to save</param>
        public static void PreserveState(IDictionary<string, object> state, RadioButton radioButton)
        {
            state[radioButton.Name + "_IsChecked"] = radioButton.IsChecked;
        }

        /// <summary>
        /// Load control state from PhoneApplicationService.Current.State. Values must have been saved
        /// with PreserveState.
        /// </summary>
        /// <param name="state">Instance name/value pairs dictionary, typically PhoneApplicationService.State</param>
        /// <param name="radioButton">RadioButton to be loaded</param>
        /// <param name="defaultValue">Value used if state for the specified control is not available</param>
        public static void RestoreState(IDictionary<string, object> state, RadioButton radioButton, bool defaultValue)
        {
            radioButton.IsChecked = TryGetValue(state, radioButton.Name + "_IsChecked", defaultValue);
        }

        /// <summary>
        /// Save ScrollViewer state to PhoneApplicationService.Current.State. This includes the scrolled offset
        /// of the control. Value can be restored with RestoreState.
        /// </summary>
        /// <param name="state">State dictionary to save control values to, typically PhoneApplicationService.State</param>
        /// <param name="scrollViewer">ScrollViewer to save</param>
        public static void PreserveState(IDictionary<string, object> state, ScrollViewer scrollViewer)
        {
            state[scrollViewer.Name + "_HorizontalOffset"] = scrollViewer.HorizontalOffset;
            state[scrollViewer.Name + "_VerticalOffset"] = scrollViewer.VerticalOffset;
        }

        /// <summary>
        /// Load control state from PhoneApplicationService.Current.State. Values must have been saved
        /// with PreserveState.
        /// </summary>
        /// <param name="state">Instance name/value pairs dictionary, typically PhoneApplicationService.State</param>
        /// <param name="scrollViewer">ScrollViewer to be loaded</param>
        public static void RestoreState(IDictionary<string, object> state, ScrollViewer scrollViewer)
        {
            double horizontalOffset = TryGetValue(state, scrollViewer.Name + "_HorizontalOffset", 0.0);
            // An offset of zero is the starting position, so nothing is scheduled for it.
            // Scrolling is deferred because it has no effect until the control has been laid out.
            if (horizontalOffset > 0.0)
            {
                ScheduleOnNextRender(() => scrollViewer.ScrollToHorizontalOffset(horizontalOffset));
            }

            double verticalOffset = TryGetValue(state, scrollViewer.Name + "_VerticalOffset", 0.0);
            if (verticalOffset > 0.0)
            {
                ScheduleOnNextRender(() => scrollViewer.ScrollToVerticalOffset(verticalOffset));
            }
        }

        /// <summary>
        /// Save the name of the focused control to PhoneApplicationService.Current.State.
        /// Value can be restored with RestoreFocusState.
        /// </summary>
        /// <param name="state">State dictionary to save control values to, typically PhoneApplicationService.State</param>
        /// <param name="parent">Any parent element of the control to preserve focus, invariably a page</param>
        public static void PreserveFocusState(IDictionary<string, object> state, FrameworkElement parent)
        {
            // Check if it is a valid control
            Control focusedControl = FocusManager.GetFocusedElement() as Control;
            if (focusedControl == null)
            {
                // The key is set to null rather than removed, which clears any focus name left
                // over from an earlier save.
                state["FocusedElementName"] = null;
                return;
            }

            // Make sure its actually under the current page. i.e. not a page overlay
            Control focusedChild = parent.FindName(focusedControl.Name) as Control;
            if (focusedChild == null)
            {
                state["FocusedElementName"] = null;
                return;
            }

            // Save the element name
            state["FocusedElementName"] = focusedControl.Name;
        }

        /// <summary>
        /// Set focus to element which was focused when state was saved by PreserveFocusState.
        /// </summary>
        /// <param name="state">State dictionary to save control values to, typically PhoneApplicationService.State</param>
        /// <param name="parent">Any parent element of the control to preserve focus, invariably a page</param>
        public static void RestoreFocusState(IDictionary<string, object> state, FrameworkElement parent)
        {
            // A stored null falls back to the default of null, so both a missing key and a cleared
            // key mean "no focus to restore".
            string controlName = TryGetValue(state, "FocusedElementName", (string)null);
            if (!string.IsNullOrEmpty(controlName))
            {
                Control focusedControl = parent.FindName(controlName) as Control;
                if (focusedControl != null)
                {
                    ScheduleOnNextRender(() => focusedControl.Focus());
                }
            }
        }

        /// <summary>
        /// Convenience version of IDictionary.TryGetValue which returns the value for the key,
        /// or the default value if the key is not present.
        /// </summary>
        /// <typeparam name="T">Type of value to get</typeparam>
        /// <param name="name">Key to be retrieved</param>
        /// <param name="defaultValue">Value to be returned if key is not present</param>
        /// <returns>Value for given key if present, otherwise defaultValue</returns>
        public static T TryGetValue<T>(IDictionary<string, object> state, string name, T defaultValue)
        {
            // A stored null is treated the same as a missing key. The cast is unchecked, so a
            // stored value of another type throws InvalidCastException. For example, a boxed int
            // read as double will fail.
            if ((state.ContainsKey(name)) && (state[name] != null))
            {
                return (T)state[name];
            }

            return defaultValue;
        }

        /// <summary>
        /// Schedule work to be done on the next render cycle. Useful for forcing control state
        /// from Page.Load, which occurs before the control tree is ready.
        /// </summary>
        public static void ScheduleOnNextRender(Action action)
        {
            // The Rendering handler is attached only when the queue is created, so it is
            // subscribed at most once, however many actions are queued.
            if (workItems == null)
            {
                workItems = new List<Action>();
                CompositionTarget.Rendering += DoWorkOnRender;
            }

            workItems.Add(action);
        }

        private static void DoWorkOnRender(object sender, EventArgs args)
        {
            // The handler is detached and the queue swapped out before any action runs. An action
            // that schedules more work therefore starts a new queue for the following frame
            // instead of changing the list being enumerated.
            CompositionTarget.Rendering -= DoWorkOnRender;

            List<Action> currentWork = workItems;
            workItems = null;

            foreach (Action doWork in currentWork)
            {
                try
                {
                    doWork();
                }
                catch (Exception)
                {
                    // A failing action does not stop the others from running. Exceptions are
                    // swallowed, and only break into an attached debugger.
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        System.Diagnostics.Debugger.Break();
                    }
                }
            }
        }
    }
}
