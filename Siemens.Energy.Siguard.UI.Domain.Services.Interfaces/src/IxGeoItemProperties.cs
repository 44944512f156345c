/*
 * Editable, cloneable property set of one geographic item. It holds identity and type strings,
 * names and texts, and selection, decoration and startup-visibility flags. It also holds a
 * coordinate list with a maximum count, measurement and PmuIds lists, style names, level of
 * detail, camera view, geometry properties and images.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IxGeoItemProperties :System.ICloneable
    {
        String Id {
            get;set;
        }

        String TypeId {
            get;set;
        }

        String TypeName {
            get;set;
        }

        String Name {
            get;set;
        }

        String DisplayedName {
            get;set;
        }

        String Description {
            get;set;
        }

        String Snippet {
            get;set;
        }

        bool IsSelectable {
            get;set;
        }

        bool IsDecoration {
            get;set;
        }

        bool IsHiddenOnStart {
            get;set;
        }
        /// <summary>
        /// GPS is get-only here; on this interface coordinates change through SetCoordinates,
        /// AddCoordinate and RemoveCoordinate, which use a positional index.
        /// </summary>
        IEnumerable<String> GPS {
            get;
        }

        void SetCoordinates(IEnumerable<IxGpsData> coordinates);
        void AddCoordinate (int index, String GpsData);
        void AddCoordinate (int index, IxGpsData GpsData);
        void RemoveCoordinate (int index);
        int MaxCoordinates {
            get;set;
        }
        /// <summary>
        /// Add and RemoveMeasurement act on single ids, while MeasurementIds reads or replaces the
        /// whole list.
        /// </summary>
        void AddMeasurement (Int64 ChannelId);
        void RemoveMeasurement (Int64 ChannelId);
        List<Int64> MeasurementIds {
            get;set;
        }
        List<Int64> PmuIds {
            get;set;
        }
        IEnumerable<String> StyleNames {
            get;
        }
        IxLevelOfDetail LevelOfDetails {
            get;
        }
        IxGeoCameraData CameraInfo {
            get;set;
        }

        IDictionary<String,String> GeometryProperties {
            get;set;
        }
        ImageList Images {
            get;set;
        }
    }
}
