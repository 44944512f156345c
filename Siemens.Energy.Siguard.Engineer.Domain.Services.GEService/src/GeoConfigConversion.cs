/*
 * Reads an XML configuration file, takes its "version" attribute as major and minor numbers, and
 * compares them with the executing assembly's major and minor version. StartConversion drives the
 * sequence. ParseConfig loads the file into m_LinqDoc with retries. GetConfVersionInfo and
 * GetCurrentVersionInfo then fill the four version fields, and only a mismatch reaches
 * ConversionSteps, which selects on the "major.minor" string. The filename must be supplied
 * through the string constructor before StartConversion runs.
 */
using System;
using System.Xml.Linq;
using System.Threading;
using System.Globalization;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	public class GeoConfigConversion
	{
		public GeoConfigConversion() { }
		public GeoConfigConversion(string filename)
		{
			m_GeoConfigFilename = filename;
		}

		/// <summary>
		/// Returns false in every case, so the outcome of the version check is not reported to the
		/// caller.
		/// </summary>
		public bool StartConversion()
		{
			ParseConfig();

			GetConfVersionInfo();
			GetCurrentVersionInfo();

			if (!IsMatching())
			{
				ConversionSteps();
			}
			return false;
		}

		private void GetConfVersionInfo()
		{
			// If the file could not be loaded, m_LinqDoc is still null and the attribute counts as missing.
			XAttribute versionAttr = m_LinqDoc != null ? m_LinqDoc.Attribute("version") : null;
			// Defaults to 2.0 when the attribute is absent or the document failed to load. A
			// present attribute overwrites only the parts it contains: "3" gives 3.0 and "3.1.4"
			// gives 3.1.
			m_ConfVersionMajor = 2;
			m_ConfVersionMinor = 0;
			if (versionAttr != null)
			{
				String[] versionInfo = versionAttr.Value.Split('.');
				if (versionInfo != null)
				{
					if (versionInfo.Length > 0)
						m_ConfVersionMajor = Int32.Parse(versionInfo[0], m_CI);
					if (versionInfo.Length > 1)
						m_ConfVersionMinor = Int32.Parse(versionInfo[1], m_CI);
				}
			}
		}

		private void GetCurrentVersionInfo()
		{
			// Uses the assembly that contains this class, so the comparison is against this
			// library's version and not the host application's.
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			Version asmblyVersion = assembly.GetName().Version;
			m_CurrentVersionMajor = asmblyVersion.Major;
			m_CurrentVersionMinor = asmblyVersion.Minor;
		}

		private bool IsMatching()
		{
			return m_CurrentVersionMajor == m_ConfVersionMajor &&
				m_CurrentVersionMinor == m_ConfVersionMinor;
		}

		private void ConversionSteps()
		{
			switch (ConfigVersion)
			{
				case VersionV200:
					break;
			}
		}

		private void ParseConfig()
		{
			// Up to five load attempts are made, one second apart, while loading raises an
			// IOException. Any other exception from XElement.Load propagates at once.
			int failEcounter = 0;
			Boolean success = false;
			do
			{
				try
				{
					// Set before the load so that a successful Load ends the loop. The catch
					// resets it to keep retrying.
					success = true;
					m_LinqDoc = XElement.Load(m_GeoConfigFilename);
				}
				catch (System.IO.IOException)
				{
					failEcounter += 1;
					success = false;
					Thread.Sleep(Convert.ToInt32(1000));
				}
			}
			while (!success && failEcounter < 5);
			// After five failures m_LinqDoc keeps its previous value, which is null on first use,
			// and version parsing is skipped here.
			if (!success)
			{
				return;
			}

			GetConfVersionInfo();
		}

		private string ConfigVersion
		{
			get
			{
				// Formats without padding: major 2 and minor 0 give "2.0".
				return m_ConfVersionMajor + "." + m_ConfVersionMinor;
			}
		}

		private const string VersionV200 = "2.00";

		private int m_ConfVersionMajor;
		private int m_ConfVersionMinor;

		private int m_CurrentVersionMajor;
		private int m_CurrentVersionMinor;

		private string m_GeoConfigFilename;
		private XElement m_LinqDoc;
		private static CultureInfo m_CI = CultureInfo.InvariantCulture;
	}
}
