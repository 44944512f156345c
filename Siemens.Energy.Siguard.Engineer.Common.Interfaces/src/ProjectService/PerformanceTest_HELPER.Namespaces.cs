// Namespaces PerformanceTest_HELPER.cs imports; no type of theirs is used.
namespace Siemens.Energy.Siguard.Engineer.Device { }
namespace Siemens.Energy.Siguard.Engineer.NewUserControls { }
namespace Siemens.Energy.Siguard.Engineer.Communication { }
namespace Siemens.Energy.Siguard.Engineer.Configurator { }
