/*
 * Item properties for a view, adding href and network link strings, pushing and threaded flags,
 * and a read-only child-list flag.
 */
using System;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IxGeoViewProperties : IxGeoItemProperties,System.ICloneable
    {
        string Href {
            get;set;
        }
    
        string NetworkLink {
            get;set;
        }
    
        bool Pushing {
            get;set;
        }
    
        bool Threaded {
            get;set;
        }
        bool ShowChildrenList {
            get;
        }
    }
}
