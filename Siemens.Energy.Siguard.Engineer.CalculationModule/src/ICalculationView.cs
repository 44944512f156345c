using System.Windows.Forms;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.CalculationModule
{
    /// <summary>
    /// What the calculation tab must show: the tree of the calculated objects.
    /// </summary>
    public interface ICalculationView
    {
        void ShowCalculations(TreeNode rootNode, uint selectedCalcID);
        void ActualizeCalculation(Calculation calculation, int imageIndex);
        void SelectCalculation(uint calcID);
        uint SelectedCalcID();
    }
}
