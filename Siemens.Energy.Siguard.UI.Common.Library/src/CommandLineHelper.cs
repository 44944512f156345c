/*
 * Reports whether the process was started with the "-debugmode", "-tracemode" or "-gewindowmode"
 * switch. Each property scans the command-line arguments on its first read. It caches the result
 * in its own nullable field and returns that cached value on later reads, so the arguments are
 * read at most once per switch.
 */
using System;
using System.Globalization;

namespace Siemens.Energy.Siguard.UI.Common.Library
{
	public static class CommandLineHelper
	{
		/// <summary>
		/// Null means the arguments have not been scanned yet; once set, the value is kept for the
		/// life of the process.
		/// </summary>
		static Boolean? m_IsDebugMode = null;
		static Boolean? m_IsTraceMode = null;
		static Boolean? m_IsGeWindowMode = null;
		static CultureInfo m_Ci = CultureInfo.InvariantCulture;
	
		public static Boolean IsDebugMode
		{
			get
			{
				Boolean isDebugMode = false;

				if (m_IsDebugMode == null)
				{
					String[] clArgs = Environment.GetCommandLineArgs();

					for( int i = 0; i < clArgs.Length; i++)
					{
						// This is a prefix test on the lower-cased argument, so "-DebugMode" and
						// "-debugmode=1" both match. Element 0, the program path, is scanned as
						// well.
						if (clArgs[i].ToLower(m_Ci).StartsWith("-debugmode"))
						{
							isDebugMode = true;
							break;
						}
					}
					m_IsDebugMode = isDebugMode;
				}
				else
				{
					// Cached path: the cast cannot fail here because the null case was handled
					// above.
					isDebugMode = (Boolean)m_IsDebugMode;
				}	
				return isDebugMode;
			}
		}

		public static Boolean IsGeWindowMode
		{
			get
			{
				Boolean isGEWindowMode = false;

				if (m_IsGeWindowMode == null)
				{
					String[] clArgs = Environment.GetCommandLineArgs();

					for (int i = 0; i < clArgs.Length; i++)
					{
						if (clArgs[i].ToLower(m_Ci).StartsWith("-gewindowmode"))
						{
							isGEWindowMode = true;
							break;
						}
					}
					m_IsGeWindowMode = isGEWindowMode;
				}
				else
				{
					isGEWindowMode = (Boolean)m_IsGeWindowMode;
				}	
				return isGEWindowMode;
			}
		}

		public static Boolean IsTraceMode
		{
			get
			{
				Boolean isTraceMode = false;

				if (m_IsTraceMode == null)
				{
					String[] clArgs = Environment.GetCommandLineArgs();

					for (int i = 0; i < clArgs.Length; i++)
					{
						if (clArgs[i].ToLower(m_Ci).StartsWith("-tracemode"))
						{
							isTraceMode = true;
							break;
						}
					}
					m_IsTraceMode = isTraceMode;
				}
				else
				{
					isTraceMode = (Boolean)m_IsTraceMode;
				}
				return isTraceMode;
			}
		}
	}
}
