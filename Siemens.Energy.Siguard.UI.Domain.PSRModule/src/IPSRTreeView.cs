using SCSFContrib.CompositeUI.WinForms;

using System.Windows.Forms;

using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Domain.PSRModule.Types;


namespace Siemens.Energy.Siguard.UI.Domain.PSRModule
{
    /// <summary>
    /// Intrface for the presenter to operate on the view
    /// Data objects exchanged between view and presener shall
    /// not incorporate UI elements.
    /// </summary>
    public interface IPSRTreeView
    {
        /// <summary>
        /// Name of the tree view instance.
        /// </summary>
        string TreeViewName { get; }

        /// <summary>
        /// Representation of signal short name
        /// </summary>
        /// <param name="configName">OutputType element of the corresponding PSR_Output in PDP_Config</param>
        /// <returns>Node description used for tree view</returns>
        string OriginalSignalShortName(string configName);

        /// <summary>
        /// Representation of mode name
        /// </summary>
        /// <param name="minFrq">min frequency assigned with the PSR mode</param>
        /// <param name="maxFreq">max frequency assigned with the PSR mode</param>
        /// <returns>Node description used for tree view</returns>
        string ModeName(double minFrq, double maxFreq);

        /// <summary>
        /// show PSR data in tree view node
        /// </summary>
        /// <param name="psrModelData">PSR tree view model data</param>
        void ShowData(PSRModelData psrModelData);

        /// <summary>
        /// Sets an image marker at the nodes that relates to facility graph data.
        /// </summary>
        /// <param name="key">the key of the related tree node given by its reference identifier</param>
        /// <param name="imageIndex">the index of the image marker</param>
        bool SetCriticalityIndicator(string key, int imageIndex);

        /// <summary>
        /// Repaints the tree after a batch of indicator changes.
        /// </summary>
        void RefreshTree();

        /// <summary>
        /// Favorite settings for this tree view instance, loaded from the PSR service by tree view
        /// name when the view becomes ready.
        /// </summary>
        PSRFavTreeView FavoriteSettings { get; set; }
    }
}
