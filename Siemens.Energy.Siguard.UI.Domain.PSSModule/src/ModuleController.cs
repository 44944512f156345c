/*
 * Shows the power system status view in the shell's deck workspace and saves and restores the PSS
 * service's settings as favorites. The PSS and shell services come in through write-only
 * properties set by dependency injection, and none of the methods check them for null. Run adds
 * the view as a smart part, shows it, and then registers this controller with the favorite
 * manager. Serialize writes the settings as one PSSSettings element with invariant-culture
 * attributes, and Deserialize parses each such element back into a fresh settings object that it
 * hands to the service.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;

namespace Siemens.Energy.Siguard.UI.Domain.PSSModule
{
    /// <summary>
    /// Shows the power system status view in the shell's top deck workspace and keeps the PSS
    /// settings (IPSSService.PSSSettings) in the favorites.
    /// </summary>
    public class ModuleController : WorkItemController, IxFavSerializer
    {
        /// <summary>
        /// Invariant culture, so the numbers written by Serialize parse back the same way whatever
        /// the user's locale is.
        /// </summary>
        private readonly CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;
        private IPSSService m_PSSService;
        private IShellService m_ShellService;

        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public IPSSService M_PSSService
        {
            set { m_PSSService = value; }
        }

        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public IShellService M_ShellService
        {
            set { m_ShellService = value; }
        }

        public override void Run()
        {
            PowerSystemStatusView view = WorkItem.SmartParts.AddNew<PowerSystemStatusView>("PowerSystemStatusView");
            WorkItem.RootWorkItem.Workspaces[WorkspaceNames.DeckWorkspace].Show(view);
            // Registers with the favorite manager, which uses FavId to identify this serializer.
            m_ShellService.FavoriteManager.RegisterFavSerializer(this);
        }

        #region IxFavSerializer Members

        public string FavId
        {
            get { return "PSSModule"; }
        }

        public void Serialize(XmlDocument xmlDoc)
        {
            PSSFavData settings = m_PSSService.PSSSettings;
            XmlElement element = xmlDoc.CreateElement("PSSSettings");
            // Boolean ToString gives "True" or "False", and Boolean.Parse in Deserialize reads
            // either one back.
            element.SetAttribute("online", settings.Online.ToString());
            element.SetAttribute("resolution", settings.Resolution.ToString(m_CultureInfo));
            element.SetAttribute("rangeSelection", settings.RangeSelection.ToString(m_CultureInfo));
            element.SetAttribute("deltaLeft", settings.DeltaLeft.ToString(m_CultureInfo));
            element.SetAttribute("deltaMiddle", settings.DeltaMiddle.ToString(m_CultureInfo));
            element.SetAttribute("deltaRight", settings.DeltaRight.ToString(m_CultureInfo));
            // The element is appended to the document's root, so the document must already have a
            // root element.
            xmlDoc.DocumentElement.AppendChild(element);
        }

        /// <summary>
        /// Restores the PSS settings; the view stays where it is, so no smart part is returned.
        /// </summary>
        public Dictionary<Int64, Control> Deserialize(XmlDocument xmlDoc)
        {
            // Each PSSSettings element is applied in turn, so when there are duplicates the last
            // one wins, and with none the service settings stay as they are. A missing attribute
            // reads as an empty string, and the Parse call for it then throws.
            foreach (XmlElement element in xmlDoc.GetElementsByTagName("PSSSettings"))
            {
                PSSFavData settings = new PSSFavData();
                settings.Online = Boolean.Parse(element.GetAttribute("online"));
                settings.Resolution = Int32.Parse(element.GetAttribute("resolution"), m_CultureInfo);
                settings.RangeSelection = Int32.Parse(element.GetAttribute("rangeSelection"), m_CultureInfo);
                settings.DeltaLeft = Int64.Parse(element.GetAttribute("deltaLeft"), m_CultureInfo);
                settings.DeltaMiddle = Int64.Parse(element.GetAttribute("deltaMiddle"), m_CultureInfo);
                settings.DeltaRight = Int64.Parse(element.GetAttribute("deltaRight"), m_CultureInfo);
                // A whole new settings object replaces the old one, so every field comes from this
                // element.
                m_PSSService.PSSSettings = settings;
            }
            return new Dictionary<Int64, Control>();
        }

        #endregion
    }
}
