/*
 * Represents one type entry under a ModeNode. Its name is fixed by the constructor, while the
 * reference id, measurement name and path are set later.
 */
using System;

namespace Siemens.Energy.Siguard.UI.Domain.PSRModule.Types
{
  public class ModeType
  {
    #region member fields
    private string _modeTypeName;
    private Int64 _modeTypeRefId;
    private string _measurementName;
    private string _pathName;
    #endregion

    #region properties
    public string ModeTypeName
    {
      get { return _modeTypeName; }
    }
    public Int64 ModeTypeRefId
    {
      get { return _modeTypeRefId; }
      set { _modeTypeRefId = value; }
    }
    public string MeasurementName
    {
      get { return _measurementName; }
      set { _measurementName = value; }
    }
    public string PathName
    {
      get { return _pathName; }
      set { _pathName = value; }
    }

    #endregion
    #region constructors
    /// <summary>
    /// Only the name is set here; the id stays 0 and the other strings stay null until assigned.
    /// </summary>
    public ModeType(string modeTypeName)
    {          
      _modeTypeName = modeTypeName;      
    }    

    #endregion
  }
}
