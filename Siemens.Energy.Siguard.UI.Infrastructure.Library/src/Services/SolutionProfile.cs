/*
 * Maps the module catalog XML onto classes for XmlSerializer: the root holds sections, each with a
 * name, the names of sections it depends on, and module entries that give assembly files. All four
 * types share one schema namespace.
 */
using System.Xml.Serialization;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.Services
{
    /// <summary>
    /// The module catalog (ProfileCatalog.xml): sections of modules; a section's modules load after
    /// those of the sections it depends on. Validated against SolutionProfile.xsd.
    /// </summary>
    [XmlRoot("SolutionProfile", Namespace = SolutionProfile.SchemaUri)]
    [XmlType(Namespace = SolutionProfile.SchemaUri)]
    public class SolutionProfile
    {
        public const string SchemaUri = "http://schemas.microsoft.com/pag/cab-profile/2.0";

        /// <summary>
        /// Repeated Section elements sit directly under the root, with no wrapping element.
        /// </summary>
        [XmlElement("Section")]
        public SectionElement[] Sections;
    }

    [XmlType(Namespace = SolutionProfile.SchemaUri)]
    public class SectionElement
    {
        [XmlAttribute]
        public string Name;

        /// <summary>
        /// A Dependencies element wraps Dependency items, and each one names another section by
        /// that section's Name attribute.
        /// </summary>
        [XmlArray("Dependencies")]
        [XmlArrayItem("Dependency")]
        public DependencyElement[] Dependencies;

        [XmlArray("Modules")]
        [XmlArrayItem("ModuleInfo")]
        public ModuleInfoElement[] Modules;
    }

    [XmlType(Namespace = SolutionProfile.SchemaUri)]
    public class DependencyElement
    {
        [XmlAttribute]
        public string Name;
    }

    [XmlType(Namespace = SolutionProfile.SchemaUri)]
    public class ModuleInfoElement
    {
        [XmlAttribute]
        public string AssemblyFile;
    }
}
