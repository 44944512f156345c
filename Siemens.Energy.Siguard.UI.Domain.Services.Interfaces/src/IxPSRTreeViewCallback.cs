/*
 * Callback that a tree view passes to IPSRService: name and favourites, incoming event containers,
 * context changes and locator moves.
 */
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IxPSRTreeViewCallback
	{
		string TreeViewName {get;}
		PSRFavTreeView TreeViewFavorites { get; }
		bool ReceiveEventData(IxEventDataContainer container);
		void ContextChanged(bool online);
		void LocatorChanged(long currentLocator);
	}
}
