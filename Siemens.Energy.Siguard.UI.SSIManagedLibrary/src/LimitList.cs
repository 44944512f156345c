/*
 * Wraps a list of LimitData that the constructor creates empty. Limits returns that same list, so
 * callers add or remove limits through it directly.
 */
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public class LimitList : ILimits
    {
        #region Variables
        private List<LimitData> __Data;
        #endregion

        // -----------------------------------------------------
        #region "Properties"

        public List<LimitData> Limits
        {
            get { return __Data; }
        }

        #endregion

        public LimitList()
        {
            __Data = new List<LimitData>();
        }
    }
}
