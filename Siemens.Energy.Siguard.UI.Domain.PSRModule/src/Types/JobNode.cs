/*
 * Represents one job in the PSR tree model: a PSRNode holds a list of JobNodes, and each JobNode
 * holds ModeNodes. The name and id are fixed by the constructor and exposed read-only, while the
 * remaining fields can be set. A new job starts with an empty DOE channel id list, a null mode
 * list and the Unknown event type.
 */
using System;
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.PSRModule.Types
{
  public class JobNode
  {
    #region member fields
    private string _jobName;
    private string _pathName;
    private Int64 _jobId;
    private string _originalSignalShortName;
    private Int64 _originalSignalRefId;
    private string _originalSignalMeasurementName;
    private string _originalSignalPathName;
    private PSREventType _jobEventType;
    /// <summary>
    /// Starts as an empty list, so callers can add ids without first checking for null.
    /// </summary>
    private List<Int64> _doeChannelIds;
    /// <summary>
    /// Stays null until it is assigned, so readers must check it before iterating.
    /// </summary>
    private List<ModeNode> _modeNodes;
    #endregion member fields

    #region properties
    public string JobName
    {
      get { return _jobName; }
    }
    public Int64 JobId
    {
      get { return _jobId; }
    }
    public string OriginalSignalShortName
    {
      get { return _originalSignalShortName; }
      set { _originalSignalShortName = value; }
    }
    public Int64 OriginalSignalRefId 
    {
      get { return _originalSignalRefId; }
      set { _originalSignalRefId = value; }
    }
    public string OriginalSignalMeasurementName
    {
      get { return _originalSignalMeasurementName; }
      set { _originalSignalMeasurementName = value; }
    }
    public string OriginalSignalPathName
    {
      get { return _originalSignalPathName; }
      set { _originalSignalPathName = value; }
    }
    public string PathName
    {
      get { return _pathName; }
      set { _pathName = value; }
    }
    public List<Int64> DOEChannelIds
    {
      get { return _doeChannelIds; }
      set { _doeChannelIds = value; }
    }
    public PSREventType JobEventType
    {
      get { return _jobEventType; }
      set { _jobEventType = value; }
    }
    public List<ModeNode> ModeNodes
    {
      get { return _modeNodes; }
      set { _modeNodes = value; }
    }
    #endregion properties
    #region constructors
    #region Public
    public JobNode(string jobName, Int64 jobId)
    {
      _jobName = jobName;
      _jobId = jobId;
      _doeChannelIds = new List<Int64>();
      // The event type stays Unknown until a caller sets JobEventType.
      _jobEventType = PSREventType.Unknown;
    }
    #endregion Public
    #endregion constructors
  }
}
