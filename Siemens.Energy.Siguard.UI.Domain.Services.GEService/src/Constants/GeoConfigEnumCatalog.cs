namespace Siemens.Energy.Siguard.UI.Domain.Services.Constants
{
    /// <summary>
    /// Style state names; exact string comparison applies.
    /// </summary>
    public class GeoConfigEnumCatalog
    {

        //
        // Only for Error Checking while checing the Styles referenced into Geometries 
        // 
        public const string normal = "normal";
        public const string selected = "selected";

        private GeoConfigEnumCatalog()
        { 
        }
    }
}
