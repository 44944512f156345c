using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.Engineer.Common.Helper;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Module
{
    // The fields of the partial classes Module and ModuleController.
    public partial class Module
    {
        private WorkItem _rootWorkItem;
    }

    public partial class ModuleController
    {
        private UIExtensionHelper _helper;
    }
}

// Namespaces the module's files import; no type of theirs is used.
namespace Siemens.Energy.Siguard.Engineer.Common.Domain.Extension { }
namespace Siemens.Energy.Siguard.Engineer.Common.Extension { }
namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Event { }
namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Module.Resource { }
namespace Siemens.Siguard.Engine.Interface.Service.GeneralCalculation { }
namespace Siemens.Siguard.Engine.Interface.Core { }
