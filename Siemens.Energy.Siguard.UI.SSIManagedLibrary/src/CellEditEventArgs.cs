/*
 * Event data carrying one boolean State, which the constructor sets and the setter can change
 * afterwards.
 */
using System;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
  public class CellEditEventArgs : EventArgs
  {
    #region public properties
    private bool _state;
    public bool State
    {
      get {return _state;}
      set { _state = value; }
    }
    #endregion

    public CellEditEventArgs(bool state)
    {
      _state = state;
    }
  }
}
