using System.Collections.Generic;


namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// Interface to access formulas.
    /// </summary>
    public interface IxFormula
    {
        /// <summary>
        /// Returns name of formula
        /// </summary>
        /// <returns></returns>
        string Name();

        /// <summary>
        /// Returns the channel id of the source channel.
        /// </summary>
        long ChannelId();

        /// <summary>
        /// Returns the function id of the source formula.
        /// </summary>
        int FunctionId();

        /// <summary>
        /// Method returns an enumerable containing id's of param source channel id for id based send to clients.
        /// </summary>
        /// <returns>Empty list of param ids</returns>
        IEnumerable<long> ParameterChannelIds();


        /// <summary>
        /// Calculates formula results on basis of the given parameter.
        /// </summary>
        /// <param name="timestamps">this vector is deprecated (NOT SET), timestamps selected on basis of parameter</param>
        /// <param name="arguments">An IxChannelDataContainer usd to look up channel ids to calculate a forumla</param>
        /// <returns>timestamp enabled vector of channel values</returns>
        IDictionary<long, IxChannelData> Invoke(
            IEnumerable<long> timestamps,
            IxChannelDataContainer arguments
            );

        /// <summary>
        /// Method returns an enumerable containing triples of type, name, value.
        /// </summary>
        /// <returns>Empty list of parameters</returns>
        IEnumerable<ParamData> Parameter();

        /// <summary>
        /// Implements the getter of the available data type of the generted on demand channel
        /// </summary>
        eChannelDataType ChannelDataType();
    } // public interface IxFormula
} // namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
