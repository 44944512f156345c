using System;
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    /// <summary>
    /// Class to handle the context menues (see menu ids)
    /// </summary>
    public class ContextMenuHandler
    {
        /// <summary>
        /// Holds the ids currently handed out; every entry lies between _startId and _endId and
        /// appears only once.
        /// </summary>
        private List<short> _menuIds = new List<short>();
        /// <summary>
        /// Ids run from 2001 to 3700 inclusive, so at most 1700 can be out at once.
        /// </summary>
        private const short _startId = 2001;
        private const short _endId = 3700;

        public ContextMenuHandler()
        {
        }

        /// <summary>
        /// Gets the menu id.
        /// </summary>
        /// <returns></returns>
        public short GetMenuId()
        {
            // The list lock makes the search and the Add one step, so two callers never receive
            // the same id.
            lock (_menuIds)
            {
                // find the first one not used and return it
                for (short menuId = _startId; menuId <= _endId; menuId++)
                {
                    bool found = false;

                    // Linear scan per candidate; freed ids are reused lowest first.
                    foreach (short usedMenuId in _menuIds)
                    {
                        if (menuId == usedMenuId)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found == false)
                    {
                        _menuIds.Add(menuId);
                        // Returns 0 once all 1700 ids are taken, so callers must treat 0 as no id
                        // available.
                        return menuId;
                    }
                }
                //no free id found any more
                return 0;
            }
        }

        /// <summary>
        /// Removes the id from the list.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public bool RemoveMenuId(short id)
        {
            lock (_menuIds)
            {
                // Unknown or already freed ids return false and leave the list unchanged.
                if (_menuIds.Contains(id))
                {
                    _menuIds.Remove(id);
                    return true;
                }
                return false;
            }
        }
    }
}
