/*
 * Locates the compiled HTML help file next to the executable and opens a topic in it. HelpFileName
 * picks a name from the current UI language, and AnyHelpFileName falls back to the English name
 * when that file is missing, or gives null. ShowHelp passes the found path and a topic id string,
 * such as one of the id properties here, to the WinForms Help class.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Globalization;

namespace Siemens.Energy.Siguard.Engineer.Common.Library
{
    public static class EngineerHelp
    {
        // DE  String entspricht dem JobType
        public static string HelpChapter{
            get { return "1080"; }
        }
        public static string IDH_PMU {
            get { return "1081"; }
        }

        public static string IDH_CALCULATION
        {
            get { return "1082"; }
        }

        public static string IDH_GRAPHICS
        {
            get { return "1083"; }
        }

        public static string IDH_APPLICATION
        {
            get { return "1084"; }
        }

        public static string IDH_COMMUNICATION
        {
            get { return "1085"; }
        }

        //------------------------------------------------

        public static string HelpFileName
        {
            // language() yields only "de" or "en", so a French UI gets the same file name as an
            // English one.
            get { return "Siguard_" + language() + ".chm"; }
        }

        public static string DefaultHelpFileName
        {
            get { return "Siguard_en.chm"; }
        }

        public static string AnyHelpFileName
        {
            get 
            { 
                // Looks in the executable's folder, not in the current directory; the path is
                // rebuilt and checked on every read, so a file added later is found without a
                // restart.
                string fileHelpName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), HelpFileName);

                // try if help file exists
                if (!File.Exists(fileHelpName))
                {
                    // no try with english as default
                    fileHelpName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), DefaultHelpFileName);

                    // no default fle not exists exit
                    if (!File.Exists(fileHelpName)) return null;

                    else return fileHelpName;
                }
                else
                {
                    return fileHelpName;
                }
            }
        }

        /// <summary>
        /// Returns false and shows nothing when neither file exists; ID is passed as a topic id,
        /// not as a topic file name, and no parent window is given.
        /// </summary>
        public static bool ShowHelp(string ID)
        {
            string fileHelpName = EngineerHelp.AnyHelpFileName;

            // try if help file exists
            if (fileHelpName == null) return false;

            Help.ShowHelp(null, fileHelpName, HelpNavigator.TopicId, ID);
            return true;
        }

        private static string language()
        {
            // Any culture whose two-letter code is neither en nor de, including the invariant
            // culture's "iv", maps to en.
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en":
                    return "en";
                case "de":
                    return "de";
                default:
                    return "en";
            }
        }

        
    }
}
