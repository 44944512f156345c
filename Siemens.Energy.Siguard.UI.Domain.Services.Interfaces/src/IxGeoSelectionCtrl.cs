/*
 * Measurement selection on the map. It hit-tests a point or rectangle for channel ids and reads
 * the current selection. Select, AddSelection and RemoveSelection each accept channel ids, a view
 * name, a point or a rectangle. The parameterless RemoveSelection takes no target at all.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IxGeoSelectionCtrl
    {
        IEnumerable<Int64> MeasurementsOnPoint (int x, int y);

        IEnumerable<Int64> MeasurementsOnRect (int x1, int y1, int x2, int y2);
        
        IEnumerable<Int64> GetSelectedMeasurementIds ();

        void Select (IEnumerable<Int64> ChannelIds);

        void AddSelection (IEnumerable<Int64> ChannelIds);

        void RemoveSelection (IEnumerable<Int64> ChannelIds);

        void Select (string ViewName);

        void AddSelection (string ViewName);

        void RemoveSelection (string ViewName);
		
		void Select(int x, int y);
		
		void AddSelection(int x, int y);
		
		void RemoveSelection(int x, int y);
		
		void Select(int x1, int y1, int x2, int y2);
		
		void AddSelection(int x1, int y1, int x2, int y2);
		
		void RemoveSelection(int x1, int y1, int x2, int y2);
		
		void RemoveSelection ();
    }
}
