using System;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public enum eKmlNodeType
    {
        /// <summary>
        /// NotUsed comes last, so the real node kinds keep their values 0 to 2.
        /// </summary>
        Folder = 0,
        Object,
        Property,
        NotUsed,
        // The names the KML tree of opened files uses: kml, Folder and NetworkLink are files,
        // Placemarks objects, their elements properties.
        file = Folder,
        placeholder = Object,
        attribute = Property,
        other = NotUsed
    }
}
