namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    /// <summary>
    /// this enum contains valid values for the status of a noseCurve limit
    /// </summary>
    public enum eLimitStatus
    {
        /// <summary>
        /// Limit status of a nose curve; UNCHANGED (0) is the default value of an unset field.
        /// </summary>
        UNCHANGED = 0,
        CHANGED_TO_CONFIG,
        CHANGED_TO_NEW,
        SUSPENDED,
        UPDATED,
        UPDATED_CLASS_C,
        TERMINATED,
        // Whether the edited limit tables differ from the configuration (limit service, curve
        // limit view).
        Dirty,
        Clean,
        INVALID = Dirty,
        VALID = Clean,
        // The power system status view: PUT_REQUEST (limits changed) sets its "limits changed"
        // state, GET_REQUEST and POST_REQUEST leave it as it was; they come after Clean, so they
        // share no value with it.
        GET_REQUEST = Clean + 1,
        POST_REQUEST,
        PUT_REQUEST = Dirty,
        // The chart area: REMOVED (no limit view left open) enables its limit editing again; the
        // power system status view leaves its state as for GET_REQUEST.
        REMOVED = GET_REQUEST
    }
}
