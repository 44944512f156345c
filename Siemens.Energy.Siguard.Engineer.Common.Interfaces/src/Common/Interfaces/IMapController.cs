/*
 * Declares control of the map view: loading and checking the map plugin, placing it into a window
 * handle passed as an int, zooming to one element, several elements or a camera position, and
 * selecting at a point or within a rectangle.
 */
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    public interface IMapController
    {
        bool LoadGoogleEarth();
        bool GoogleEarthReady();
        bool PutGoogleEarthIntoHandle(int HandlePointer);

        void ZoomIn();
        void ZoomOut();
        void ZoomToElement(int Element);
        void ZoomToElement(IEnumerable<int> Elements);
        void ZoomToCamPos(int Element);
        void Select(int x, int y);
        void Select(int x, int y, int x2, int y2);
    }
}
