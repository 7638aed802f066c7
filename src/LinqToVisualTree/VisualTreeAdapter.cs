/*
 * Exposes the visual tree through ILinqTree by wrapping one element and reading its direct
 * children and its parent from VisualTreeHelper on each call.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace IxnoTro.WindowsPhone.LinqToVisualTree
{
    public class VisualTreeAdapter : ILinqTree<DependencyObject>
    {
        private DependencyObject _item;

        public VisualTreeAdapter(DependencyObject item)
        {
            _item = item;
        }

        #region ILinqTree<DependencyObject> Members

        public IEnumerable<DependencyObject> Children()
        {
            // Yields direct children only, in index order, and reads the count once when
            // enumeration starts.
            for (int childrenCount = VisualTreeHelper.GetChildrenCount(_item), i = 0; i < childrenCount; i++)
            {
                yield return VisualTreeHelper.GetChild(_item, i);
            }
        }

        public DependencyObject Parent
        {
            get { return VisualTreeHelper.GetParent(_item); }
        }

        #endregion
    }
}
