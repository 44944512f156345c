namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Names of smart parts that views look up across modules.
    /// </summary>
    public class FormNames
    {
        public const string ICCPTree = "ICCPTree";
    }
}
