// Stand-in for the CAB module loading (Microsoft.Practices.CompositeUI.ModuleInit and
// Microsoft.Practices.CompositeUI.Services), written from the project's callers. The default enumerator reads the
// <ModuleInfo AssemblyFile="..."/> entries of ProfileCatalog.xml beside the program, in file order. The default
// loader loads each assembly once, registers its [Service(typeof(I))] classes in the WorkItem, then builds its
// ModuleInit classes there and calls Load on them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Microsoft.Practices.CompositeUI
{
    public class ModuleInit
    {
        public virtual void Load()
        {
        }
    }
}

namespace Microsoft.Practices.CompositeUI.Services
{
    public interface IModuleInfo
    {
        string AssemblyFile { get; }
    }

    public interface IModuleEnumerator
    {
        IModuleInfo[] EnumerateModules();
    }

    public interface IModuleLoaderService
    {
        void Load(WorkItem workItem, params IModuleInfo[] modules);
    }

    public class ModuleInfo : IModuleInfo
    {
        public ModuleInfo(string assemblyFile)
        {
            AssemblyFile = assemblyFile;
        }

        public string AssemblyFile { get; private set; }
    }

    public class FileCatalogModuleEnumerator : IModuleEnumerator
    {
        // No catalog, no modules.
        public IModuleInfo[] EnumerateModules()
        {
            string catalogFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProfileCatalog.xml");
            List<IModuleInfo> modules = new List<IModuleInfo>();
            if (File.Exists(catalogFilePath))
            {
                XmlDocument catalog = new XmlDocument();
                catalog.Load(catalogFilePath);
                foreach (XmlElement module in catalog.SelectNodes("//*[local-name()='ModuleInfo']"))
                {
                    modules.Add(new ModuleInfo(module.GetAttribute("AssemblyFile")));
                }
            }
            return modules.ToArray();
        }
    }

    public class ModuleLoaderService : IModuleLoaderService
    {
        private readonly HashSet<Assembly> _loaded = new HashSet<Assembly>();

        public virtual void Load(WorkItem workItem, params IModuleInfo[] modules)
        {
            foreach (IModuleInfo module in modules)
            {
                Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module.AssemblyFile));
                if (!_loaded.Add(assembly))
                {
                    continue;
                }
                List<Type> services = new List<Type>();
                foreach (Type type in assembly.GetTypes())
                {
                    foreach (ServiceAttribute service in type.GetCustomAttributes(typeof(ServiceAttribute), false))
                    {
                        workItem.Services.AddOnDemand(type, service.RegisterAs);
                        services.Add(service.RegisterAs);
                    }
                }
                // Built after all are registered, so they may depend on each other in any order.
                foreach (Type service in services)
                {
                    workItem.Services.Get(service, true);
                }
                List<ModuleInit> inits = new List<ModuleInit>();
                foreach (Type type in assembly.GetTypes())
                {
                    if (typeof(ModuleInit).IsAssignableFrom(type) && !type.IsAbstract)
                    {
                        inits.Add((ModuleInit)workItem.Items.AddNew(type, null));
                    }
                }
                inits.ForEach(init => init.Load());
            }
        }
    }
}
