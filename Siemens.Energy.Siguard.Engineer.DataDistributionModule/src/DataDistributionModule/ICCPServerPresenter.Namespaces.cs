// Namespace ICCPServerPresenter.cs imports; no type of it is used.
namespace Siemens.Energy.Siguard.Engineer.Common.CommandsAndEvents { }
