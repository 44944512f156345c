/*
 * A view implements this contract to show PSR settings: the PSR, its jobs, input grid, thresholds,
 * events, modes and outputs.
 */
using System.Windows.Forms;

using Siemens.Energy.Siguard.Engineer.Common.Library;

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    public interface IApplicationDetails4PSRs
    {
        void EggPtr();
        void ResetEggPtr();
        void ShowInit(TreeTypes tt);
        void ShowName_4_ALL_PSR(string name);
        void ShowAttr4PSR(string Name, bool isActive, bool isUsingISD, string psrID);
        /// <summary>
        /// Passes a job's SDS and PSM sample counts, repetition rate, nominal magnitude, output
        /// name and archive flag in one call.
        /// </summary>
        void ShowAttr4Job(string Name, bool isUsingISD, bool isActive,
                            string jobID, PDP_CONFIG.tPSRJobMode jobMode,
                            int SDSnoSamples, int PSMnoSamples, int repRate,
                            float nominal4Magnitude, string NameOfOutput, bool Archive);
        /// <summary>
        /// Inputs are placed by row r and column c. Each carries its job mode, a reference ID and a
        /// single-phase flag.
        /// </summary>
        void ShowInputinRowColumn(int r, int c, string Input, string Voltage, 
                        string VoltageOrCurrent, 
                            PDP_CONFIG.tPSRJobMode Mode, string refID, bool only_1_phase_flag);
        void ShowThreshold(string what, float value, bool isActive);
        void ShowEvent(PDP_CONFIG.tPSEventType eventType, bool isActive);
        /// <summary>
        /// Modes and outputs are placed by row r. Modes give a frequency range from minf to maxf.
        /// </summary>
        void ShowMode(int r, float minf, float maxf, string id, string name);
        void ShowOutput(int r, string type, string name, bool archive, string id, string modename);
        void ShowJobs(bool jobs, bool TopPage);
    }
}
