/*
 * Sets and reads the PMU count kept in NoPMUs; the setter accepts any int, negative ones included,
 * without checks.
 */
using System.Globalization;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    public sealed partial class PerformanceTest_HELPER : XSD_HELPER
    {
        public void SetNoPMUs(int no)
        {
            NoPMUs = no;
        }
 
        public int GetNoPMUs()
        {
            return NoPMUs;
        }

        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;
    }
}
