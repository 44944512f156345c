/*
 * Produces KML XmlElements for one object with a document: a full build plus create, update,
 * delete, hide and show.
 */
using System.Xml;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IxKmlGeoObject
    {
        XmlElement build (XmlDocument kmlDoc);

        XmlElement create (XmlDocument kmlDoc);

        XmlElement update (XmlDocument kmlDoc);

        XmlElement delete (XmlDocument kmlDoc);

        XmlElement hide (XmlDocument kmlDoc);

        XmlElement show (XmlDocument kmlDoc);
    }
}
