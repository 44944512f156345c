namespace Siemens.Energy.Siguard.UI.Domain.PSRModule.Constants
{
  /// <summary>
  /// Defines the mode names which are used in the treeview
  /// </summary>
  class ModeNames
  {
    // values according to SSI
    public const string Frequency = "Frequency";
    public const string Magnitude = "Magnitude";
    /// <summary>
    /// These texts are shown in the tree and have to match the mode names supplied with the data,
    /// so they must not be translated or reworded.
    /// </summary>
    public const string DampingRatio = "Damping ratio";
    public const string DegreeOfExposure = "Criticality";
    public const string UnknownMode = "<unknown>";
    public const string ActivePower = "Active power";
    public const string PhaseAngle = "Phase angle difference";
  }
}
