/*
 * Gives element tag names as string constants in two groups. The first covers the geo server
 * configuration: layers, item types, styles and their states, icons, item and view references,
 * camera placement values, items, views, geometry and regions. The second covers engineering data
 * such as icons, help and tooltip text, channel references and PMU devices. Code matches on the
 * values, not on the field names.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Constants
{
    public class GeoConfigTagCatalog
    {

        //
        // GeoServer Config
        //
        public const string GoogleEarthLayer = "GoogleEarthLayer";
        public const string GeoConfiguration = "GeoConfiguration";
        public const string GeoWebServer = "GeoWebServer";
        public const string GeoItemTypes = "GeoItemTypes";
        public const string GeoItemType = "GeoItemType";

        public const string Style = "Style";
        public const string StyleSets = "StyleSets";
        public const string StateStyle = "StateStyle";
        public const string State = "State";
	    
        public const string IconStyle = "IconStyle";
        /// <summary>
        /// scale and href are lowercase, as in KML. Lookups must use this exact casing.
        /// </summary>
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
        /// <summary>
        /// snippet and Snippet differ only in case, so a case-sensitive lookup treats them as two
        /// separate tags.
        /// </summary>
        public const string snippet = "snippet";	  

        public const string GeoItem = "GeoItem";
        public const string GeoItems = "GeoItems";
        public const string Snippet = "Snippet";
	   
        public const string GeoViews = "GeoViews";
        public const string GeoView = "GeoView";

        public const string GeometryType = "GeometryType";
        public const string Geometry = "Geometry";

        public const string Region = "Region";


        //
        // Engineerdata
        //
        public const string EngineerData = "Engineer";
        /// <summary>
        /// Image holds the same text as Icon, "Icon", so both constants match the same tag.
        /// </summary>
        public const string Image = "Icon";
        public const string HelpString = "HelpText";
        public const string ToolTip = "ToolTipText";
        /// <summary>
        /// MeasurementReferences and Measurement match the tags ChannelReferences and Channel.
        /// </summary>
        public const string MeasurementReferences = "ChannelReferences";
        public const string Measurement = "Channel";
        public const string PmuDevice = "PmuDevice";

        public const string EngineerConfiguration = "EngineerConfiguration";
        public const string SiguardUIConfiguration = "SiguardUIConfiguration";

        /// <summary>
        /// The private constructor stops instances from being created. The class only holds
        /// constants.
        /// </summary>
        private GeoConfigTagCatalog()
        {
        }
    }
}
