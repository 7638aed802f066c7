using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace IxnoTro.WindowsPhone
{
	public static class Controls
	{
		/// <summary>
		/// Any failure, such as a missing application bar, a bad index or a button of another type,
		/// is swallowed and the call does nothing.
		/// </summary>
		public static void SetApplicationBarButtonEnabled(PhoneApplicationPage page, int buttonId, bool isEnabled)
		{
			try
			{
				var button = (ApplicationBarIconButton)page.ApplicationBar.Buttons[buttonId];
				button.IsEnabled = isEnabled;
			}
			catch (Exception)
			{
			}
		}

		public static void ApplicationBar_StateChanged(object sender, ApplicationBarStateChangedEventArgs e)
		{
			var ab = sender as ApplicationBar;
			// The bar is opaque while its menu is open and mostly transparent when collapsed.
			if (ab != null) ab.Opacity = e.IsMenuVisible ? 1.0 : 0.2;
		}

		/// <summary>
		/// Retrieves all control of the specified type in the visual tree.
		/// </summary>
		/// <typeparam name="T">The type of the control.</typeparam>
		/// <param name="dependencyObject">The control.</param>
		/// <returns>The controls in the visual tree.</returns>
		public static IEnumerable<T> GetChildren<T>(DependencyObject dependencyObject) where T: DependencyObject
		{
			// Depth-first walk: each matching element is yielded before its descendants, and
			// children are searched whether or not the parent matches.
			var count = VisualTreeHelper.GetChildrenCount(dependencyObject);
			for (var i = 0; i < count; i++)
			{
				var control = VisualTreeHelper.GetChild(dependencyObject, i);
				if (control is T)
				{
					yield return (T)control;
				}
				foreach (var c1 in GetChildren<T>(control))
				{
					yield return c1;
				}
			}
		}

		/// <summary>
		/// Gets the control's position and size.
		/// </summary>
		/// <param name="frameworkElement">The framework element.</param>
		/// <returns>A Rect defining the control's position and size.</returns>
		public static Rect GetControlRect(FrameworkElement frameworkElement)
		{
			// Uses the Canvas.Left/Top attached values and the explicit Width/Height, so an
			// element sized automatically has NaN in its width and height.
			var topLeft = new Point(Convert.ToDouble(frameworkElement.GetValue(Canvas.LeftProperty)), Convert.ToDouble(frameworkElement.GetValue(Canvas.TopProperty)));
			var bottomRight = new Point(Convert.ToDouble(frameworkElement.GetValue(Canvas.LeftProperty)) + frameworkElement.Width, Convert.ToDouble(frameworkElement.GetValue(Canvas.TopProperty)) + frameworkElement.Height);
			return new Rect(topLeft, bottomRight);
		}
	}
}
