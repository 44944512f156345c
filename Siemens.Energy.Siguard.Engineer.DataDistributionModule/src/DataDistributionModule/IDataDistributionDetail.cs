/*
 * Declares the view contracts a data-distribution presenter drives. The detail view is reset with
 * ShowInit and then given PDC server rows, PMU rows and per-measurement rows as plain values. The
 * tree view is filled from a Leaf tree tagged with its TreeTypes value.
 */
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    public interface IDataDistributionDetail
    {
        void EggPtr();
        void ResetEggPtr();

        void ShowInit(bool root);
        void ShowName4ALL(string name);

        void ShowInitPDC();
        /// <summary>
        /// Every PDC field, including ports, IDs and repetition rate, is passed as a string, so any
        /// number formatting happens before this call.
        /// </summary>
        void ShowPDC(
            string localip
            , string localport
            , string remoteport
            , string internalname
            , string pdcservername
            , string serverid
            , string remoteipaddress
            , string comtype
            , string reprate
            , string internalPDCServerID
            );

        void ShowInitPMU();
        /// <summary>
        /// The station is given with a uint ID, an int number and a uint nominal frequency value.
        /// </summary>
        void ShowPMU(
            string stationname
            , uint ID
            , int no
            , uint fnom
            );

        /// <summary>
        /// A measurement is identified both by its name strings and by a uint ID, with a running
        /// counter for its position.
        /// </summary>
        void ShowInformation4ThisMeasurementUsingNames(
              string cname
            , string type
            , string substmagn
            , string substangle
            , string MeasurementName,
            int counter,
            uint MeasurementId
            );
    }

    public interface IDataDistributionTreeView
    {
        /// <summary>
        /// The tree type tells the view which kind of tree it received, since one method serves
        /// every kind.
        /// </summary>
        void FillTreeView4LeftHandSide(TreeNode<Leaf> tree, TreeTypes eTypeOfTree);
    }
}
