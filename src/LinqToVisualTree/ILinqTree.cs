using System.Collections.Generic;

namespace IxnoTro.WindowsPhone.LinqToVisualTree
{
    /// <summary>
    /// A tree that can be walked with LINQ: the direct children and the parent of a node.
    /// </summary>
    public interface ILinqTree<T>
    {
        IEnumerable<T> Children();

        T Parent { get; }
    }
}
