/*
 * Extracts numeric channel ids from a zone text fragment. Every "id=" marker, matched
 * case-insensitively under the invariant culture, is followed by a number that is read up to the
 * next space.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    internal static class EventMessageProcessHelper
    {
        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;

        internal static List<long> ParseZoneTextForChannelIds(string text)
        {
            List<long> IdList = new List<long>();

            if (text.ToLower(m_Ci).Contains("id="))
            {
                string[] localSplit = text.ToLower(m_Ci).Split(new string[] { "id=" }, StringSplitOptions.None);

                foreach (string item in localSplit.Skip(1))
                {
                    long num = -1;
                    // A token that does not parse as a long, such as the one in "id=x", is skipped
                    // rather than added as -1.
                    if (long.TryParse(item.Split(new string[] { " " }, StringSplitOptions.None)[0], out num))
                    {
                        IdList.Add(num);
                    }
                }
            }

            return IdList;
        }
    }
}
