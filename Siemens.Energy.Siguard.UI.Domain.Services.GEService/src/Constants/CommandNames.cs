/*
 * Holds the string names of commands as public constants, grouped in nested classes by purpose:
 * editing items and folders, clipboard actions, properties, geo and KML files, and moving the map
 * to items. Callers refer to a command as, for example, CommandNames.GeoEdit.Copy, so each name is
 * defined in one place.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Constants
{
    public class CommandNames
    {
        /// <summary>
        /// The private constructor stops instances from being created. The class, and each nested
        /// class with its own private constructor, only holds constants.
        /// </summary>
        private CommandNames()
        {
        }

        public class GeoEdit
        {
            public const string CreateItem = "CreateItem";
            public const string CreateFolder = "CreateFolder";

            public const string Duplicate = "Duplicate";
            public const string Copy = "Copy";
            public const string Paste = "Paste";
            public const string Cut = "Cut";

            public const string Delete = "Delete";
            public const string Move = "Move";

            public const string SelectItemProperties = "SelectItemProperties";
            public const string UpdateProperties = "UpdateProperties";

            public const string ImportGeoFile = "ImportGeoFile";
            public const string ExportGeoFile = "ExportGeoFile";

            public const string OpenKmlFile = "OpenKmlFile";
            public const string CloseKmlFile = "CloseKmlFile";
            public const string ImportKmlNodes = "ImportKmlNodes";
            public const string ImportKmlProperty = "ImportKmlProperty";
            public const string ImportKmlProperties = "ImportKmlProperties";

            private GeoEdit()
            { 
            }
        }

        public class GeoNavigate
        {
            public const string FocusItemsOnMap = "FocusItemOnMap";
            private GeoNavigate()
            { 
            }
        }


    }
}
