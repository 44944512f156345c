// Stand-in for the formatters of the Siemens.Energy.Printing library, written from the Engineer's print module (Engineer.PrintModule
// PrintDocument.cs): FormatterFactory with its Formatters by name and SelectFormatter, IFormatter and IFormatterToDevice.
// The one formatter, "Paper printer", treats a folder as its device: it writes each printed document there as an
// HTML file. The folder is the environment variable PAPER_PRINTER_FOLDER, else "Print" beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Siemens.Energy.Printing
{
    public interface IFormatter
    {
        string Name { get; }
    }

    public interface IFormatterToDevice : IFormatter
    {
        void Print(IDocument document, bool showDialog);
    }

    public class FormatterFactory
    {
        public Dictionary<string, IFormatter> Formatters { get; } = new Dictionary<string, IFormatter>();

        public FormatterFactory()
        {
            IFormatter paper = new PaperPrinter();
            Formatters.Add(paper.Name, paper);
        }

        public IFormatter SelectFormatter(string name)
        {
            return Formatters[name];
        }
    }

    class PaperPrinter : IFormatterToDevice
    {
        public string Name { get { return "Paper printer"; } }

        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("PAPER_PRINTER_FOLDER");
                return String.IsNullOrEmpty(folder) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Print") : folder;
            }
        }

        // The folder takes the document without asking, so there is no printer dialog to show.
        public void Print(IDocument document, bool showDialog)
        {
            Document doc = (Document)document;
            string name = doc.Name;
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".html"),
                doc.ToHtml(), Encoding.UTF8);
        }
    }
}
