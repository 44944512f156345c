using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants;

namespace Siemens.Energy.Siguard.Engineer.PrintModule.Constants
{
    /// <summary>
    /// Defines names of commands in repository
    /// </summary>
    public class CommandNames : Infrastructure.Interface.Constants.CommandNames
    {
        
    }
}
