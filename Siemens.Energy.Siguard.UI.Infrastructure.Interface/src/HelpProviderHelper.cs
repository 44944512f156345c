using System;
using System.IO;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Interface
{
    /// <summary>
    /// Where the views' help providers find the help file.
    /// </summary>
    public static class HelpProviderHelper
    {
        /// <summary>
        /// The help file beside the program.
        /// </summary>
        public static string HelpNamespace
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Siguard_en.chm"); }
        }
    }
}
