/*
 * Orders the catalog's modules before handing them to the base loader. It first checks that every
 * dependency names the section of some listed module. It then repeatedly takes the first pending
 * module whose dependencies are no longer pending. All modules of one section share its name, so a
 * dependency waits for every module of that section. A module that is not a DependentModuleInfo
 * has no name and no dependencies.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.Services
{
    /// <summary>
    /// Loads the modules so that each one comes after every module it depends on; modules that
    /// depend on nothing still pending keep their catalog order.
    /// </summary>
    public class DependentModuleLoaderService : ModuleLoaderService
    {
        public override void Load(WorkItem workItem, params IModuleInfo[] modules)
        {
            List<IModuleInfo> pending = new List<IModuleInfo>(modules);
            List<IModuleInfo> sorted = new List<IModuleInfo>();
            foreach (IModuleInfo module in pending)
            {
                foreach (string dependency in DependenciesOf(module))
                {
                    if (!pending.Exists(m => NameOf(m) == dependency))
                    {
                        throw new InvalidOperationException("The module " + module.AssemblyFile + " depends on \"" + dependency + "\", which is not in the catalog.");
                    }
                }
            }
            while (pending.Count > 0)
            {
                // Example: pending A (depends on B), B, C loads as B, then A, then C. If no module
                // qualifies, the rest depend on each other; this includes a module depending on
                // its own section.
                IModuleInfo next = pending.Find(m => Array.TrueForAll(DependenciesOf(m), d => !pending.Exists(p => NameOf(p) == d)));
                if (next == null)
                {
                    throw new InvalidOperationException("The modules " + String.Join(", ", pending.ConvertAll(m => m.AssemblyFile).ToArray()) + " depend on each other.");
                }
                pending.Remove(next);
                sorted.Add(next);
            }
            base.Load(workItem, sorted.ToArray());
        }

        private static string NameOf(IModuleInfo module)
        {
            DependentModuleInfo info = module as DependentModuleInfo;
            return info == null ? null : info.Name;
        }

        private static string[] DependenciesOf(IModuleInfo module)
        {
            DependentModuleInfo info = module as DependentModuleInfo;
            return info == null || info.Dependencies == null ? new string[0] : info.Dependencies;
        }
    }
}
