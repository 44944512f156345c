/*
 * Declares a print view with a message list, counters for errors, warnings and infos, start and
 * end of a progress display, and a collapse button.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.Engineer.PrintModule
{
    public interface IPrintView
    {
        void AddMessage(List<string> Message);
        void ClearMessages();
        void SetCount(int Errors, int Warnings, int Infos);
        void ShowPrintInProgress();
        void EndPrintInProgress();
        Button CollapseButton { get; }
    }
}
