/*
 * Geo tree node kinds: root is 0, view 1, item 2, and invalid 999.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public enum eGeoTreeNodeType
    {
        eRoot = 0,
        eView,
        eItem,
        eInvalid = 999
    }
}
