/*
 * Camera viewpoint: longitude, latitude, altitude, heading, tilt, range and an altitude-mode
 * string. CreateLookAt builds an XmlElement with the given XmlDocument.
 */
using System;
using System.Xml;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IxGeoCameraData
    {
        double Lon {
            get;
        }

        double Lat {
            get;
        }

        double Alt {
            get;
        }
        double Head {
            get;
        }
        double Tilt {
            get;
        }
        double Range {
            get;
        }
        string AltMode {
            get;
        }
        XmlElement CreateLookAt (XmlDocument xmlDoc);
    }
}
