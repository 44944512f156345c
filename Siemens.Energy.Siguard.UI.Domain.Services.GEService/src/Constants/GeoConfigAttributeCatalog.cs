/*
 * Lists attribute key names for geo configuration data as public string constants, so that code
 * reading or writing that data uses one shared name for each key. The values mix case, such as id
 * and order next to Port and Version. A case-sensitive lookup matches only the exact text given
 * here.
 */
using System;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Constants
{
    public class GeoConfigAttributeCatalog
    {
        public const string Port = "Port";
        public const string ServiceName = "ServiceName";
        public const string Binding = "Binding";
        public const string Id = "id";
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
	    /// GeoItemType and GeoItemTypeRef are separate keys, and a lookup by one does not match the
	    /// other.
	    /// </summary>
	    public const string GeoItemType = "GeoItemType";
	    public const string GeoItemTypeRef = "GeoItemTypeRef";

	    public const string displayedName = "displayedName";
        public const string order  = "order";
	
        public const string GeometryType = "GeometryType";
        public const string ImageState = "imageState";

        public const string IconPath = "IconPath";
        public const string Version = "Version";

        /// <summary>
        /// The private constructor stops instances from being created. The class only holds
        /// constants.
        /// </summary>
        private GeoConfigAttributeCatalog()
        { 
        }

	 }
}
