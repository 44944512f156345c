/*
 * Plain record for one command: its handle, name, client, Started and Returned values, and error
 * code.
 */
namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    #region CommandInfo class
    public class CommandInfo
    {
        public long handle;
        public string name;
        public IxSsiCommandClient client;
        public long Started;
        public long Returned;
        public long ErrorCode;
    }
    #endregion
    
}
