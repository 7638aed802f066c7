using System;
using System.Reflection;

namespace IxnoTro.WindowsPhone
{
    public static class Information
    {
        #region Constants and Fields

        private static string appName;

        #endregion

        #region Public Properties

        public static string AppName
        {
            get
            {
                if (String.IsNullOrEmpty(appName))
                {
                    // The name comes from the app's entry assembly, whichever assembly first reads
                    // the property.
                    appName = Assembly.GetEntryAssembly().FullName;
                    // Keeps the simple name before the first comma of the full assembly name.
                    appName = appName.Substring(0, appName.IndexOf(","));
                }

                return appName;
            }
        }

        /// <summary>
        /// Gets the cleaned name of the app.
        /// </summary>
        /// <value>The name of the cleaned app.</value>
        public static string CleanedAppName
        {
            get { return Masking.RemoveSpecialCharactersFromString(AppName, false); }
        }

        #endregion
    }
}
