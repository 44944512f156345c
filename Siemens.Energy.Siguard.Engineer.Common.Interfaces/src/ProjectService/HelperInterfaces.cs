using Siemens.Energy.Siguard.Engineer.Common.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    // The section helpers as the application module's developer test sees them.
    public interface ITemplateFunctionsHelper { }
    public interface ITemplateEventsHelper { }
    public interface ITemplateUnittypesHelper { }
    public interface IApplicationCommonHelper { }
    public interface IPPSH_HELPER { void InitTemplates4New(IConfigData iconfigdata, string fn); }
    public interface IICCPServersHelper { void InitTemplates4New(IConfigData iconfigdata, string fn); }
}
