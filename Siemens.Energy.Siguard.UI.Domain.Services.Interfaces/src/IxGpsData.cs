/*
 * One coordinate of longitude, latitude and altitude that renders itself as KML text.
 */
using System;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IxGpsData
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

        String ToKmlString();
    }
}
