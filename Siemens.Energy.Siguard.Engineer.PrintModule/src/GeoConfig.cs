/*
 * XML node names for reading geo items through constants instead of literals. XML names are
 * case-sensitive, so "id" and "name" here differ from "ID" and "Name" in ColumnNames.
 */
namespace Siemens.Energy.Siguard.Engineer.PrintModule
{
    /// <summary>
    /// Predefined XML Node names for typesafe access.
    /// </summary>
    public struct GeoConfig
    {
        public const string Items = "GeoItems";
        public const string Description = "description";
        public const string DisplayedName = "displayedName";
        public const string Type = "GeoItemType";
        public const string Channel = "Channel";
        public const string ChannelReferences = "ChannelReferences";
        public const string ID = "id";
        public const string Name = "name";
    }
}
