using System;
using System.Collections.Generic;
using System.Security.Authentication;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.WPF;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library
{
    /// <summary>
    /// Extends the base class with all features which are needed for a SIGUARD PDP smart client application.
    /// </summary>
    public abstract class SmartClientApplication<TWorkItem, TShell> : Siemens.Energy.Siguard.UI.Infrastructure.Library.CABExtension.SplashWPFFormShellApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        /// <summary>
        /// Adds the services.
        /// </summary>
        protected override void AddServices()
        {
            // The base runs first so the default services exist before they are removed and
            // replaced below.
            base.AddServices();

            // Profile Module Info Store
            RootWorkItem.Services.AddNew<ProfileCatalogModuleInfoStore, IModuleInfoStore>();

            // Workspace Locator
            RootWorkItem.Services.AddNew<WorkspaceLocatorService, IWorkspaceLocatorService>();

            // Custom Services for dependent modules/assemblies
            RootWorkItem.Services.Remove<IModuleEnumerator>();
            // The collection holds one service per interface, so the default enumerator and loader
            // are removed before the dependent-module replacements are added.
            RootWorkItem.Services.Remove<IModuleLoaderService>();
            RootWorkItem.Services.AddNew<XmlStreamDependentModuleEnumerator, IModuleEnumerator>();
            RootWorkItem.Services.AddNew<DependentModuleLoaderService, IModuleLoaderService>();

            // Action Catalog
            RootWorkItem.Services.AddOnDemand<ActionCatalogService, IActionCatalogService>();

            // Entity Translation
            RootWorkItem.Services.AddOnDemand<EntityTranslatorService, IEntityTranslatorService>();

            //Active View Monitoring
            RootWorkItem.Services.AddNew<ActiveViewMonitorService, IActiveViewMonitorService>();
        }
    
    }
}
