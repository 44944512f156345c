namespace C37Simulator
{
    using System;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// Only the first argument is used: the simulator file (see CSVData), e.g. dropped onto the exe.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new C37Sim(args));
        }
    }
}
