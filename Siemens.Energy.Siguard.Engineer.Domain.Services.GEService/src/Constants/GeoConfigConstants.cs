/*
 * Holds string constants grouped into classes by role: a version text, element names, attribute
 * names, state values, placeholder tokens and geometry property names for a geographic
 * configuration. Every member is a public const string, so callers read it through the class name
 * and the value is compiled into each caller; changing a value means rebuilding the code that uses
 * it. Each class has only a private parameterless constructor and no instance members, so it acts
 * as a named group of values rather than an object.
 */
namespace Siemens.Energy.Siguard.Engineer.Domain.Services.Constants
{
    public class GeoConfigConstants
    {
        /// <summary>
        /// The version is kept as text, which keeps the trailing zero of "2.10" that a numeric type
        /// would drop.
        /// </summary>
        public const string CurrentConfVersion = "2.10";

        /// <summary>
        /// The private constructor stops code outside the class from creating instances, so the
        /// class only holds its constants.
        /// </summary>
        private GeoConfigConstants()
        {

        }
    }


    /// <summary>
    /// Element names for the configuration. Casing is part of each value: snippet and Snippet are
    /// separate entries with different text, and scale, href and the view fields are lower case.
    /// </summary>
    public class GeoConfigTagCatalog

    {

        public const string GoogleEarthLayer = "GoogleEarthLayer";
        public const string GeoConfiguration = "GeoConfiguration";
        public const string ApplicationConfigurations = "ApplicationConfigurations";
        public const string IsdApplication = "IsdApplication";
        public const string IslandSideLengthInMeter = "IslandSideLengthInMeter";
        public const string PsrApplication = "PsrApplication";
        public const string PsrCircleRadiusInMeter = "PsrCircleRadiusInMeter"; 
        public const string GeoWebServer = "GeoWebServer";
        public const string GeoItemTypes = "GeoItemTypes";
        public const string GeoItemType = "GeoItemType";
        public const string Style = "Style";
        public const string StyleSets = "StyleSets";
        public const string StateStyle = "StateStyle";
        public const string State = "State";
        public const string IconStyle = "IconStyle";
        public const string scale = "scale";
        public const string Icon = "Icon";
        public const string href = "href";
        public const string Url = "Url";
        public const string GeoItemReference = "GeoItemReference";
        public const string GeoViewReference = "GeoViewReference";
        public const string altitudeMode = "altitudeMode";
        public const string heading = "heading";
        public const string tilt = "tilt";
        public const string range = "range";
        public const string altitude = "altitude";
        public const string latitude = "latitude";
        public const string longitude = "longitude";
        public const string LookAt = "LookAt";
        public const string coordinates = "coordinates";
        public const string description = "description";
        public const string snippet = "snippet";
        public const string GeoItem = "GeoItem";
        public const string GeoItems = "GeoItems"; 
        public const string Snippet = "Snippet";
        public const string GeoViews = "GeoViews";
        public const string GeoView = "GeoView";
        public const string GeometryType = "GeometryType";
        public const string Geometry = "Geometry";
        public const string Region = "Region";
        public const string EngineerData = "Engineer";
        /// <summary>
        /// Image holds the same text as Icon, and EngineerData, HelpString and ToolTip hold text
        /// that differs from their names, so matching depends on the value, not the member name.
        /// </summary>
        public const string Image = "Icon";
        public const string HelpString = "HelpText";
        public const string ToolTip = "ToolTipText";
        public const string ChannelReferences = "ChannelReferences";
        public const string Channel = "Channel";
        public const string PmuDevice = "PmuDevice";
        public const string EngineerConfiguration = "EngineerConfiguration";
        public const string SiguardUIConfiguration = "SiguardUIConfiguration";


        private GeoConfigTagCatalog()
        {

        }
    }

    /// <summary>
    /// Attribute names. Several members are named in lower case but hold capitalised text (pushing
    /// holds "Pushing"), while ImageState holds "imageState"; the value decides what is matched.
    /// </summary>
    public class GeoConfigAttributeCatalog
    {
 
        public const string Port = "Port";
        public const string ServiceName = "ServiceName";
        public const string Binding = "Binding";
        public const string id = "id";
        public const string description = "description";
        public const string name = "name";
        public const string pushing = "Pushing";
        public const string selectable = "Selectable";
        public const string showchildren = "ShowChildren";
        public const string hideonstart = "HideOnStart";
        public const string permanent = "Permanent";
        public const string threaded = "Threaded";
        public const string NetworkLink = "NetworkLink";
        public const string DefaultState = "DefaultState";
        public const string MinInIntervall = "MinInIntervall";
        public const string MaxInIntervall = "MaxInIntervall";
        public const string MaxValue = "MaxValue";
        public const string MinValue = "MinValue";
        /// <summary>
        /// The same text also exists as a constant in the tag catalog; the two are separate
        /// constants, so changing one leaves the other unchanged.
        /// </summary>
        public const string GeoItemType = "GeoItemType";
        public const string GeoItemTypeRef = "GeoItemTypeRef";
        public const string displayedName = "displayedName";
        public const string order = "order";
        public const string GeometryType = "GeometryType";
        public const string ImageState = "imageState";
        public const string IconPath = "IconPath";
        public const string Version = "version";



        private GeoConfigAttributeCatalog()
        {

        }

    }

    public class GeoConfigEnumCatalog

    {
        public const string normal = "normal";
        public const string selected = "selected";
        
        private GeoConfigEnumCatalog()
        {
 
        }
    }
    /// <summary>
    /// Tokens wrapped in percent signs. A text search for them must include both signs, because
    /// "IconPath" without them equals the attribute constant IconPath.
    /// </summary>
    public class GeoConfigReplaceStrings

    {
        public const string IconPath = "%IconPath%";
        public const string InstallPath = "%InstallPath%";
        
        private GeoConfigReplaceStrings()
        {

        }
    }
    /// <summary>
    /// Property names for geometry. Radias uses the same spelling in its name and its value, so any
    /// text matched against it must use that spelling too.
    /// </summary>
    public class GeometryPropertyCatalog

    {
        public const string Picture = "Picture";
        public const string Height = "Height";
        public const string Width = "Width";
        public const string Radias = "Radias";
        public const string Degrees = "Degrees";
        private GeometryPropertyCatalog()
        {

        }
    }
}
