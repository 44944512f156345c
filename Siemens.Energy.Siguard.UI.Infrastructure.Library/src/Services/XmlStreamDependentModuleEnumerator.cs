/*
 * Turns the module list XML from the store into DependentModuleInfo entries. The XML is
 * deserialized with the SolutionProfile schema. Each module of a section then gets the section's
 * name and the names of the sections it depends on. Missing sections, dependencies or modules
 * count as empty, and a null XML gives an empty array. DependentModuleLoaderService reads these
 * names to order the load.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.Services
{
    /// <summary>
    /// A module of the catalog, named after its section and depending on the sections its section
    /// depends on.
    /// </summary>
    public class DependentModuleInfo : ModuleInfo
    {
        public DependentModuleInfo(string assemblyFile, string name, string[] dependencies)
            : base(assemblyFile)
        {
            Name = name;
            Dependencies = dependencies;
        }

        public string Name { get; private set; }

        public string[] Dependencies { get; private set; }
    }

    /// <summary>
    /// Lists the modules of the catalog that the module info store gives, in catalog order.
    /// </summary>
    public class XmlStreamDependentModuleEnumerator : IModuleEnumerator
    {
        /// <summary>
        /// Filled by the container; EnumerateModules dereferences it, so it must be set before the
        /// call.
        /// </summary>
        [ServiceDependency]
        public IModuleInfoStore ModuleInfoStore { get; set; }

        public IModuleInfo[] EnumerateModules()
        {
            List<IModuleInfo> modules = new List<IModuleInfo>();
            string xml = ModuleInfoStore.GetModuleListXml();
            if (xml == null)
            {
                return modules.ToArray();
            }
            SolutionProfile profile = XmlValidationHelper.DeserializeXml<SolutionProfile>(xml, "SolutionProfile.xsd", SolutionProfile.SchemaUri);
            foreach (SectionElement section in profile.Sections ?? new SectionElement[0])
            {
                List<string> dependencies = new List<string>();
                foreach (DependencyElement dependency in section.Dependencies ?? new DependencyElement[0])
                {
                    dependencies.Add(dependency.Name);
                }
                foreach (ModuleInfoElement module in section.Modules ?? new ModuleInfoElement[0])
                {
                    // ToArray gives each module its own copy of the dependency names.
                    modules.Add(new DependentModuleInfo(module.AssemblyFile, section.Name, dependencies.ToArray()));
                }
            }
            return modules.ToArray();
        }
    }
}
