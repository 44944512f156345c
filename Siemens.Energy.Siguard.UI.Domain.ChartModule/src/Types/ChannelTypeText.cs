using System.Linq;
using System.Reflection;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    /// <summary>
    /// The text of a channel type in the type column of the lists. eChannelDataType gives some
    /// values further (alias) names, and ToString may return one of those, so the first declared
    /// name is taken.
    /// </summary>
    public static class ChannelTypeText
    {
        public static string Of(eChannelDataType type)
        {
            return typeof(eChannelDataType).GetFields(BindingFlags.Public | BindingFlags.Static)
                .First(field => type.Equals(field.GetValue(null))).Name;
        }
    }
}
