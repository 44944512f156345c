/*
 * Passes smart parts to the window workspace of the ShellForm given at construction, so callers
 * can open views without holding the shell form themselves.
 */
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Services;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Shell.Services
{
    /// <summary>
    /// Shows smart parts in the shell's window workspace.
    /// </summary>
    public class ShellService : IShellService
    {
        private readonly ShellForm _shell;

        public ShellService(ShellForm shell)
        {
            _shell = shell;
        }

        public void ShowInWindowWorkspace(object smartPart)
        {
            _shell.Windowworkspace.Show(smartPart);
        }
    }
}
