/*
 * Contract for the property list view: the presenter pushes string tables for each list and the
 * reference phasor id, and reads or writes the workspace favorites.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    public interface IPropertyListView
    {
        /// <summary>
        /// Each array holds one row per item, with a fixed column layout per list that the
        /// presenter fills in.
        /// </summary>
        void UpdateAllMeasurementList(string[,] arr);

        void UpdateSelectedMeasurementList(string[,] arr);
        void UpdateFormulaList(string[,] arr);
        void UpdateNoseCurveList(string[,] arr);
        void UpdateStatisticList(string[,] arr);

        string WorkspaceName { get; }

        List<LView> FavoriteSettings { get; set; }

        void SetRefPhasorColumn(long id);
    }
}
