/*
 * Disposable description of one item type: id, geometry type, names and help texts, images and
 * style names, plus editable level of detail and geometry properties. IxGeoItemModel.CreateNode
 * accepts it together with GPS data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IxGeoItemTypeProperties : IDisposable
    {
        String Id
        {
            get;
        }

        String GeometryType {
            get;
        }

        String Name {
            get;
        }

        String Snippet {
            get;
        }
        
        String Description {
            get;
        }

        String ToolTip {
            get;
        }

        String HelpString {
            get;
        }

        ImageList Images {
            get;
        }
        IxLevelOfDetail LevelOfDetail {
            get;set;
        }

        Dictionary<String,String> GeometryProperties {
            get;set;
        }
            
        IEnumerable<String> StyleNames {
            get;
        }
    }
}
