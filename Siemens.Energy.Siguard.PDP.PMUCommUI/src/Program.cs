/*
 * Entry point: runs MainForm on an STA thread, as Windows Forms requires, until the form closes.
 */
using System;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.PDP.PMU_Comm_UI_cs
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
