/*
 * Map content control: show, hide or mark items by string id, toggle named layers, and dim the
 * background by an amount.
 */
using System;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IxGeoContentCtrl
    {
        void ShowItem (String ItemId);

        void HideItem (String ItemId);

	    void MarkItem (String ItemId);
	    
	    void ShowGoogleEarthLayer (string LayerName);
	    void HideGoogleEarthLayer (string Layername);
	    
        void DimBackground (double amount);
    }
}
