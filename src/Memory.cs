using System;
using System.Windows.Controls;

namespace IxnoTro.WindowsPhone
{
    public static class Memory
    {
        /// <summary>
        /// Clears the page's layout root and asks the runtime to finish pending finalization.
        /// </summary>
        public static void ClearPageFromMemory(Page page, Grid layoutRoot)
        {
            // > N.B. Using GC.Collect() is BAD

            layoutRoot.Children.Clear();

            GC.SuppressFinalize(page);

            // Call wait for pending finalizers to request finalization of the page
            GC.WaitForPendingFinalizers();
        }
    }
}
