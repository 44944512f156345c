/*
 * Declares the PMU configuration service. It keeps a tree of PMU devices as Windows Forms nodes,
 * found by text or by tag. It creates, duplicates and deletes devices, PMUs and measurements
 * addressed by int indices, and checks IDs, names, and IP address and port combinations for
 * uniqueness. Through IValidator it also validates.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.Net;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    public interface IPMUConfigService:IValidator
    {
        TreeNode RootNode { get; }
        TreeNode FindTreeNodeByText(string text);
        TreeNode FindTreeNodeByTag(object tag);
        PMUDev GetNodePMUDev(TreeNode node);
        object GetNodeProperties(TreeNode node);

        void UpdatePMUDevsTreeView();

        void CreateNewPMUDev();
        void DeletePMUDev(int idxPMUDev, bool deleteCascading);
        bool DuplicatePMUDev(int idxPMUDev);

        bool IsPMUDevIDUnique(short pmuDevID);
        bool IsPMUDevNameUnique(string pmuDevName);
        /// <summary>
        /// Ports are ushort (0..65535) and the address is an IPAddress, so text input has to be
        /// parsed before this check.
        /// </summary>
        bool IsIPAddrPortCombinationUnique(string commType, IPAddress ipAddr, ushort port, ushort udpPort);

        bool CreateNewPMU(int idxPMUDev);
        void DeletePMU(int idxPMUDev, int idxPMU, bool deleteCascading);
        bool DuplicatePMU(int idxPMUDev, int idxPMU);

        bool IsPMUIDUnique(short pmuID);
        bool IsPMUNameUnique(string pmuName);

        void CreateNewMeasurement(int idxPMUDev, int idxPMU);
        void DeletePMUMeasurementRefID(int idxPMUDev, int idxPMU, uint refID);
        void DeleteMeasurement(int iMeasurement);
        bool UpdateMeasurementHasLimit(int iMeasurement);
        bool UpdateMeasurementPSSRefId(int iMeasurement);
        bool DeleteMeasurementPSSRefId(int iMeasurement);

        /// <summary>
        /// C# requires the out parameter to be assigned before a normal return, so the caller gets
        /// a name or a refIndex whether or not the check passes.
        /// </summary>
        bool IsMeasurementNameUnique(uint mID, out string name);
        bool IsPMUMeasurementRefIndexUnique(uint mID, out short refIndex);
    }
}
