// A plain stand-in for the Windows Phone SDK: Microsoft.Phone.Controls. Nothing is drawn.
using System.Windows.Controls;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : Page
    {
        public IApplicationBar ApplicationBar { get; set; }
    }

    public class WebBrowser : Control
    {
        private string document;

        public bool IsScriptEnabled { get; set; }

        public void NavigateToString(string html)
        {
            document = html;
        }

        /// <summary>
        /// The document last navigated to.
        /// </summary>
        public string SaveToString()
        {
            return document;
        }
    }
}
