namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    // Command facade client object interface defintion
    public interface IxSsiCommandClient
    {
        /// <summary>
        /// Reports PDP connection state changes, and OnCommandSent and OnCommandFinished bracket
        /// each command.
        /// </summary>
        void OnPdpMessage(ePdpState state);
        void OnCommandSent(CommandInfo cinfo);
        void OnCommandFinished(CommandInfo cinfo);
    }
}
