/*
 * Receives an item id with a KML XmlDocument on item update.
 */
using System;
using System.Xml;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IxGeoItemUpdateSink
    {
        void onGeoItemUpdate (String Id, XmlDocument kmlDoc);
    }
}
