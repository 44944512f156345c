/*
 * Controls the main map widget. It can place the widget into a WinForms Panel or outside the
 * application. It positions the camera or centres the map on channel ids, a view name, an (x, y)
 * point or an (x1, y1, x2, y2) rectangle. It also zooms, and saves or restores state through an
 * XmlDocument.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IxGeoMainWidgetCtrl
    {

        Panel SetWidgetInPanel(Panel ParentPanel);
        void SetWidgetOutApp();
        void SetCamera(IEnumerable<Int64> ChannelIds);
        void ResetCamera();
        void CenterMap(IEnumerable<Int64> ChannelIds);
        void SetCamera (string ViewName);
        void CenterMap (string ViewName);

		void CenterMap (int x, int y);

		void Hays_Transform (int x, int y,double z);
		
		void SetCamera(int x, int y);
		
		void CenterMap (int x1, int y1, int x2, int y2);
		
		void SetCamera (int x1, int y1, int x2, int y2);
        void ZoomIn (double amount);

        void ZoomOut (double amount);

        IxGeoCameraData GetCamera ();
        
        void Serialize (XmlDocument xmlDoc, Int64 id);
        
        void Deserialize (XmlDocument xmlDoc);

        void Rescue ();

        Boolean Redraw ();
    }
}
