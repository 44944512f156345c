/*
 * Adds the names of the geo main workspace and of its view, tree and property panels to a base set
 * of workspace names.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Constants
{
    /// <summary>
    /// Because this class derives from the base, the base-class constants can also be reached
    /// through this class name.
    /// </summary>
    public class WorkspaceNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.WorkspaceNames
    {
        public const string GeoMainWorkspace = "GeoMainWorkspace";

        public const string smartPart_GeoView = "smartPart_GeoView";
        public const string smartPart_GeoItemTree = "smartPart_GeoItemTree";
        public const string smartPart_GeoItemTypeTree = "smartPart_GeoItemTypeTree";
        public const string smartPart_GeoItemProperties = "smartPart_GeoItemProperties";
        public const string smartPart_GeoItemTypeProperties = "smartPart_GeoItemTypeProperties";
        private WorkspaceNames()
        {

        }
    }
}
