/*
 * Tests that the profile catalog is read into module infos in catalog order, and that
 * DependentModuleLoaderService loads each section after the sections it depends on. Enumerate
 * writes a SolutionProfile to a temporary file, points a ProfileCatalogModuleInfoStore at it and
 * enumerates through an enumerator created in a WorkItem. RecordingModule, found in this test
 * assembly, notes when its Load runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.Services;
using Xunit;

// Loaded from this test assembly by the catalog tests.
public class RecordingModule : ModuleInit
{
    /// <summary>
    /// The list is static, shared across tests, so it is cleared before each check.
    /// </summary>
    public static readonly List<string> Loaded = new List<string>();

    public override void Load()
    {
        Loaded.Add("tests");
    }
}

public class ModuleCatalogTests
{
    private static IModuleInfo[] Enumerate(string sections)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "<SolutionProfile xmlns=\"http://schemas.microsoft.com/pag/cab-profile/2.0\">" + sections + "</SolutionProfile>");
        WorkItem root = new WorkItem();
        root.Services.Add<IModuleInfoStore>(new ProfileCatalogModuleInfoStore { CatalogFilePath = file });
        return root.Services.AddNew<XmlStreamDependentModuleEnumerator, XmlStreamDependentModuleEnumerator>().EnumerateModules();
    }

    private static string Section(string name, string dependency, string assemblyFile)
    {
        // With a null dependency the Dependencies element is left out entirely.
        return "<Section Name=\"" + name + "\">" + (dependency == null ? "" : "<Dependencies><Dependency Name=\"" + dependency + "\"/></Dependencies>")
            + "<Modules><ModuleInfo AssemblyFile=\"" + assemblyFile + "\"/></Modules></Section>";
    }

    [Fact]
    public void ModulesLoadAfterTheSectionsTheyDependOn()
    {
        string tests = Path.GetFileName(Assembly.GetExecutingAssembly().Location);
        IModuleInfo[] modules = Enumerate(Section("Apps", "Services", "NotBuilt.dll") + Section("Services", null, tests));
        // Enumeration keeps catalog order; the reordering by dependency happens only in the
        // loader.
        Assert.Equal(new[] { "NotBuilt.dll", tests }, Array.ConvertAll(modules, m => m.AssemblyFile));

        // Apps comes first in the catalog, but Services must load (and run its ModuleInit) before it.
        RecordingModule.Loaded.Clear();
        // The load fails on the absent NotBuilt.dll, but only after RecordingModule.Load has run.
        Assert.Throws<FileNotFoundException>(() => new DependentModuleLoaderService().Load(new WorkItem(), modules));
        Assert.Equal(new[] { "tests" }, RecordingModule.Loaded);
    }

    [Fact]
    public void MissingOrCircularDependenciesStopTheLoadAndABadCatalogIsRejected()
    {
        // Apps depends on a section that the catalog lacks.
        Assert.Throws<InvalidOperationException>(() => new DependentModuleLoaderService().Load(new WorkItem(), Enumerate(Section("Apps", "Services", "A.dll"))));
        // A and B depend on each other.
        Assert.Throws<InvalidOperationException>(() => new DependentModuleLoaderService().Load(new WorkItem(), Enumerate(Section("A", "B", "A.dll") + Section("B", "A", "B.dll"))));
        // A Module element with a File attribute, instead of ModuleInfo with AssemblyFile, is
        // rejected during enumeration, before any load.
        Assert.Throws<InvalidOperationException>(() => Enumerate("<Section Name=\"Apps\"><Modules><Module File=\"A.dll\"/></Modules></Section>"));
    }
}
