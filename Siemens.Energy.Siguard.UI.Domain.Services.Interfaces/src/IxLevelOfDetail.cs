/*
 * Builds a region XmlElement with the given XmlDocument.
 */
using System.Xml;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces{
    public interface IxLevelOfDetail {

        XmlElement CreateRegion (XmlDocument document);
    }
}
