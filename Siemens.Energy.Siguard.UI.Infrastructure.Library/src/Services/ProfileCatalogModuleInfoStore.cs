using System;
using System.IO;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.Services
{
    /// <summary>
    /// Gives the module catalog as xml.
    /// </summary>
    public interface IModuleInfoStore
    {
        string GetModuleListXml();
    }

    /// <summary>
    /// Reads the module catalog from ProfileCatalog.xml beside the program.
    /// </summary>
    public class ProfileCatalogModuleInfoStore : IModuleInfoStore
    {
        private string _catalogFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProfileCatalog.xml");

        public string CatalogFilePath
        {
            get { return _catalogFilePath; }
            set { _catalogFilePath = value; }
        }

        /// <summary>
        /// The catalog's text, or null when there is no catalog.
        /// </summary>
        public string GetModuleListXml()
        {
            return File.Exists(_catalogFilePath) ? File.ReadAllText(_catalogFilePath) : null;
        }
    }
}
