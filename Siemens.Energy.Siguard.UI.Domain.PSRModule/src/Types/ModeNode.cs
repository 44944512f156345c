/*
 * Represents one mode under a JobNode and holds a list of ModeType entries. The name and id come
 * from the constructor and are read-only; everything else is assigned after construction.
 */
using System;
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.PSRModule.Types
{
  public class ModeNode
  {
    #region member fields
    private string _modeName;
    private string _pathName;
    private Int64 _modeId;
    /// <summary>
    /// Holds a single channel id, where JobNode keeps a list of them.
    /// </summary>
    private Int64 _doeChannelId;
    private PSREventType _modeEventType;
    /// <summary>
    /// MinFreq and MaxFreq both default to 0 until set, and nothing here checks that the minimum
    /// does not exceed the maximum.
    /// </summary>
    private double _minFreq;
    private double _maxFreq;
    /// <summary>
    /// Stays null until assigned, unlike JobNode's channel list, which starts out empty.
    /// </summary>
    private List<ModeType> _modeTypes;
    #endregion

    #region properties
    public string ModeName
    {
      get { return _modeName; }
    }
    public Int64 ModeId
    {
      get { return _modeId; }
    }
    public Int64 DOEChannelId
    {
      get { return _doeChannelId; }
      set { _doeChannelId = value; }
    }
    public string PathName
    {
      get { return _pathName; }
      set { _pathName = value; }
    }
    public PSREventType ModeEventType
    {
      get { return _modeEventType; }
      set { _modeEventType = value; }
    }
    public double MinFreq
    {
      get { return _minFreq; }
      set { _minFreq = value; }
    }
    public double MaxFreq
    {
      get { return _maxFreq; }
      set { _maxFreq = value; }
    }
    public List<ModeType> ModeTypes
    {
      get { return _modeTypes; }
      set { _modeTypes = value; }
    }
    #endregion properties
    #region constructors
    #region Public
    public ModeNode(string modeName, Int64 modeId)
    {
      _modeName = modeName;
      _modeId = modeId;
      // Starts as Unknown, as JobNode and PSRNode do.
      _modeEventType = PSREventType.Unknown;
    }
    #endregion Public
    #endregion constructors
  }
}
