/*
 * Declares a dialog contract exposing a project name and a close call, plus a button-action enum.
 */
namespace Siemens.Energy.Siguard.Engineer.ProjectModule
{
    public interface INewProjectDialog
    {
        string ProjectName { get; }

        void Close();
    }

    public enum eButtonActions { NewProject, WorkingOnProject, Startup };
}
