using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services
{
    /// <summary>
    /// A module's part of a favorite: it writes its views' data into the favorite and recreates
    /// them from it, keyed by the id the dock workspace gave each view.
    /// </summary>
    public interface IxFavSerializer
    {
        string FavId { get; }

        void Serialize(XmlDocument xmlDoc);

        Dictionary<long, Control> Deserialize(XmlDocument xmlDoc);
    }
}
