using System;
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.Domain.PSRModule.Types
{
  /// <summary>
  /// Defines a class to store the measurement data
  /// which will be used as a tag object for one node
  /// 
  /// NOTE: Having a class to represent tree nodes is glorious overkill, but it can become usefull
  /// to have a constructor when creating due to the extendibility of the class...
  /// </summary>
  public class MeasurementTagData
  {
    #region member fields
    /// <summary>
    /// Holds one measurement's id and names; all three may stay at their defaults when the
    /// parameterless constructor is used.
    /// </summary>
    private Int64 _measId;
    private string _measName;
    private string _shortName;
    #endregion
  
    #region properties
    public Int64 MeasurementId
    {
      get { return _measId; }
      set { _measId = value; }
    }
    public string MeasurementName
    {
      get { return _measName; }
      set { _measName = value; }
    }
    public string ShortName
    {
      get { return _shortName; }
      set { _shortName = value; }
    }
    #endregion
    #region constructors
    public MeasurementTagData()
    {
    }
    public MeasurementTagData(Int64 measId, string measName, string shortName)
    {
      _measId = measId; 
      _measName = measName;
      _shortName = shortName;
    }
    #endregion
  }
  /// <summary>
  /// Defines a class to store one or more measurement tag data
  /// </summary>
  public class TreeNodeTagData
  {
    #region member fields
    /// <summary>
    /// Measurements is never null after the parameterless or single-item constructors, but the list
    /// constructor stores whatever reference it gets, including null.
    /// </summary>
    List<MeasurementTagData> _measurements;
    #endregion
    #region properties
    public List<MeasurementTagData> Measurements
    {
      get { return _measurements; }
      set { _measurements = value; }
    }
    #endregion
    #region constructors
    public TreeNodeTagData()
    {
      _measurements = new List<MeasurementTagData>();
    }
    /// <summary>
    /// Simple constructor with a single MeasurementTagData object
    /// </summary>
    /// <param name="measurement"></param>
    public TreeNodeTagData(MeasurementTagData measurement)
    {
      _measurements = new List<MeasurementTagData>();
      // A null argument is added as a null entry rather than rejected.
      _measurements.Add(measurement);
    }
    public TreeNodeTagData(List<MeasurementTagData> measurements)
    {
      // The caller's list is stored as is, so later changes to it are visible through this object.
      _measurements = measurements;
    }
    #endregion
  }
}
