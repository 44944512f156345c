namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Commands of the shell that every module may use; modules derive their own names from here.
    /// </summary>
    public class CommandNames
    {
        public const string Undo = "Undo";
        public const string Redo = "Redo";
        public const string Help = "Help";
        public const string About = "About";
        public const string ShellExit = "ShellExit";
        public const string Validation_StartValidation = "Validation_StartValidation";
    }
}
