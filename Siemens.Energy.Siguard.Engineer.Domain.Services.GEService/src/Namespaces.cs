// Namespaces the graphics files import; no type of theirs is used.
namespace Engineer.Infrastructure.Interface { }
namespace Engineer.Library { }
namespace Siemens.Energy.Siguard.Engineer.Common.Constants { }
namespace Siemens.Energy.Siguard.Engineer.Common.GlobalData { }
namespace Siemens.Energy.Siguard.Engineer.Common.Helper.CommonLibrary { }
namespace Siemens.Energy.Siguard.Engineer.Common.Helpers { }
namespace Siemens.Energy.Siguard.Engineer.Common.Resources { }
