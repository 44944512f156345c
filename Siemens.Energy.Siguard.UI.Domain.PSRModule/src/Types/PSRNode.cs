/*
 * Top level of the PSR tree model, holding a list of JobNodes. Unlike the other node types, its
 * name can be changed after construction and it carries no id.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.PSRModule.Types
{
  public class PSRNode
  {
    #region member fields
    private string _psrName;
    private string _pathName;
    private PSREventType _psrEventType;
    /// <summary>
    /// Stays null until assigned, because the constructor creates no list.
    /// </summary>
    List<JobNode> _jobNodes;
    #endregion
    #region properties
    public string PSRName
    {
      get { return _psrName; }
      set { _psrName = value; }
    }
    public string PathName
    {
      get { return _pathName; }
      set { _pathName = value; }
    }
    public PSREventType PSREventType
    {
      get { return _psrEventType; }
      set { _psrEventType = value; }
    }
    public List<JobNode> JobNodes
    {
      get { return _jobNodes; }
      set { _jobNodes = value; }
    }
    #endregion
    
    #region constructors
    public PSRNode(string psrName)
    {
      _psrName = psrName;
      // The event type starts as Unknown until a caller sets it.
      _psrEventType = PSREventType.Unknown;
    }
    #endregion
  }
}
