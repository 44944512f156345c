/*
 * Reads four on/off switches from the process command line and caches each answer. Each property
 * scans Environment.GetCommandLineArgs only on its first read. It lowercases every argument with
 * the invariant culture and tests it against a fixed prefix, then stores true or false in its own
 * nullable field. Later reads return the stored value without scanning again, and the properties
 * share only the culture field, so they can be read in any order.
 */
using System;
using System.Globalization;

namespace Siemens.Energy.Siguard.Engineer.Common.Library
{
    public static class CommandLineHelper
    {
        static public bool IsDebugMode
        {
            get
            {
                bool bDM = false;
                // Null means not scanned yet; once a property is read, its field holds a definite
                // value, so a false result is cached as well and not recomputed.
                if (m_IsDebugMode == null)
                {
                    foreach (string psStr in Environment.GetCommandLineArgs())
                    {
                        // This is a prefix test, so "-DebugMode" and "-debugmode=1" both count;
                        // argument 0, the program path, is scanned too.
                        if (psStr.ToLower(m_CI).StartsWith("-debugmode"))
                        {
                            bDM = true;
                            break;
                        }
                    }
                    m_IsDebugMode = bDM;
                }
                else
                {
                    bDM = (bool)m_IsDebugMode;
                }
                return bDM;
            }
        }
        static public bool IsGeWindowMode
        {
            get
            {
                bool bDM = false;
                if (m_IsGeWindowMode == null)
                {
                    foreach (string psStr in Environment.GetCommandLineArgs())
                    {
                        if (psStr.ToLower(m_CI).StartsWith("-gewindowmode"))
                        {
                            bDM = true;
                            break;
                        }
                    }
                    m_IsGeWindowMode = bDM;
                }
                else
                {
                    bDM = (bool)m_IsGeWindowMode;
                }
                return bDM;
            }
        }
        static public bool IsTraceMode
        {
            get
            {
                bool bDM = false;
                if (m_IsTraceMode == null)
                {
                    foreach (string psStr in Environment.GetCommandLineArgs())
                    {
                        if (psStr.ToLower(m_CI).StartsWith("-tracemode"))
                        {
                            bDM = true;
                            break;
                        }
                    }
                    m_IsTraceMode = bDM;
                }
                else
                {
                    bDM = (bool)m_IsTraceMode;
                }
                return bDM;
            }
        }
        static public bool IsSiemensMode
        {
            get
            {
                bool bDM = false;
                if (m_IsSiemensMode == null)
                {
                    foreach (string psStr in Environment.GetCommandLineArgs())
                    {
                        // The prefix includes the text after the colon, so a different mode value
                        // leaves this property false.
                        if (psStr.ToLower(m_CI).StartsWith("-mode:siemens"))
                        {
                            bDM = true;
                            break;
                        }
                    }
                    m_IsSiemensMode = bDM;
                }
                else
                {
                    bDM = (bool)m_IsSiemensMode;
                }
                return bDM;
            }
        }
        /// <summary>
        /// Nullable so that "not read yet" can be told apart from a cached false; these fields are
        /// written only inside the getters while still null, so they are never reset.
        /// </summary>
        private static bool? m_IsDebugMode = null;
        private static bool? m_IsTraceMode = null;
        private static bool? m_IsGeWindowMode = null;
        private static bool? m_IsSiemensMode = null;
        /// <summary>
        /// With the invariant culture, lowercasing does not depend on the user's locale, so the
        /// prefix tests give the same result under any UI culture.
        /// </summary>
        static CultureInfo m_CI = System.Globalization.CultureInfo.InvariantCulture;     
    }
} // end namespace Siemens.Energy.Siguard.Engineer.Common.Library
