/*
 * Resolves configured directory paths from an ini file named by the first command-line argument.
 * getPath takes argument 1 and strips the "-ini:" marker. For ConfigPath it derives the directory
 * from the ini file's own location; for other keys it reads the file, finds the key's line and
 * pulls out a drive-letter or backslash path. A lookup that fails shows a message box and returns
 * null, so callers must handle null, and every path returned ends in a backslash.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.Engineer.Common.Library
{
    public static class IniFileHandler
    {
        //parameter for KeyPath  value for ConfigPath
        private const string cpval = "ConfigPath";
        private const string ipval = "InstallPath";
        private const string epval = "ExportPath";
        private const string apval = "ArchivePath";

        //value for IkePath
        private const string sikey = "Siemens";
        private const string swkey = "SOFTWARE";
        private const string sgkey = "SIGUARD PDP";

        /// <summary>
        /// Each member's name is searched for as plain text in the ini lines, so renaming a member
        /// changes which line is found; ConfigPath normally comes from the ini file's location
        /// instead.
        /// </summary>
        public enum KeySelector { InstallPath, ConfigPath, ExportPath, PermanentArchivePath, RingArchivePath, ProjectPath };

        public static string getPath(KeySelector ks)
        {
            string path = null;
            string[] args = Environment.GetCommandLineArgs();

            // always use argument 1. As 0 is the programm itself. 
            if (args.Length < 2)
            {
                MessageBox.Show(" Start Parameter missing. Where is your IniFile (-ini:\"IniFile.ini\") ? ");
                return null;
            }

            // Argument 1 is used whatever it holds; without the marker it is taken unchanged as
            // the ini path. Example: -ini:C:\cfg\a.ini becomes C:\cfg\a.ini.
            path = args[1].Replace("-ini:", "");


            if (ks.ToString() == cpval)
            {
                var p = Path.GetDirectoryName(path);
                // A bare file name such as "a.ini" has an empty directory part, so the current
                // working directory is used instead.
                if (string.IsNullOrEmpty(p))
                {
                    p = Directory.GetCurrentDirectory();
                }
                var pp = p + "\\";

                // If this check fails, a message is shown and the lookup goes on into the file
                // below instead of returning.
                if (IsValidFilename(pp))
                {
                    return pp;
                }
                else
                {
                    MessageBox.Show("Name of Directory is not valid " + pp + " for " + ks.ToString());
                }
            }

            // The first alternative is a drive letter, colon and backslash followed by the rest of
            // the line; the second is anything that starts at a backslash, which covers UNC paths.
            // Example: "ExportPath = D:\Out" yields "D:\Out".
            string pattern = @"([a-zA-Z]:[\\](.*)*)|([\\\\](.*)*)";
            RegexOptions options = RegexOptions.Multiline;

            string text;
            try
            {
                text = File.ReadAllText(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(" Cannot read IniFile " + path + " : " + ex.Message);
                return null;
            }
            // Tabs are removed everywhere, inside values too, before the text is split on CRLF.
            text = text.Replace("\t", "");

            string[] inifile = System.Text.RegularExpressions.Regex.Split(text, "\r\n");

            foreach (string line in inifile)
            {
                // This is a case-sensitive substring test, so a key name anywhere in a line
                // counts. The first line that contains the key and yields a valid path wins.
                if (line.IndexOf(ks.ToString()) >= 0)
                {
                    MatchCollection matches = Regex.Matches(line, pattern, options);
                    foreach (Match d in matches)
                    {
                        string pp = d.ToString();

                        if (IsValidFilename(pp))
                        {
                            // Example: "D:\Out" becomes "D:\Out\", while "D:\Out\" is returned as
                            // it is.
                            if (pp.LastIndexOf("\\") != pp.Length - 1)
                            {
                                pp = pp + "\\";
                            }
                            return pp;
                        }
                        else
                        {
                            MessageBox.Show("Name of Directory is not valid " + pp + " for " + ks.ToString());
                        }
                    }
                }
            }
            
            MessageBox.Show(" NOT FOUND " + ks.ToString() );
            return null;
        }

        public static bool IsValidFilename(string testName)
        {
            // Builds a character class from Regex.Escape applied to the string form of the
            // invalid-file-name array, and returns false when the name contains any character of
            // that class.
            Regex containsABadCharacter = new Regex("[" + Regex.Escape(Path.GetInvalidFileNameChars().ToString()) + "]");
            if (containsABadCharacter.IsMatch(testName)) { return false; };
            return true;
        }
    }
}
