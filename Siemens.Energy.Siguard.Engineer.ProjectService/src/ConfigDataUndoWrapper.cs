/*
 * Keeps an undo and redo history for project configuration data and for the graphical model's XML
 * state, while acting as the configuration object itself. The IConfigData members read or write
 * one working object, and SaveChanges records either a snapshot of it in History or, for
 * ECSPECIFICATION, the graphic service's XML in GeoHistory, then notifies the project service.
 * History, GeoHistory and the per-position update types share one integer position counter, and
 * recording a new generation first discards every entry above the current position. Undo and Redo
 * move the counter one step and restore the kind of state stored at the position they reach, with
 * Undo also realigning the other kind. Geo generations are only recorded or restored once
 * GraphicService has been set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using System.Xml;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    /// <summary>
    /// Callers edit the wrapper: writes through its members change the working object, and nothing
    /// enters a history until AddNewGeneration or SaveChanges runs. Position 0 is the starting
    /// point, and each config or geo generation recorded later takes the next position number.
    /// </summary>
    public class ConfigDataUndoWrapper : IConfigData, ICloneable
    {
        /// <summary>
        /// Used only by SaveChanges to report each recorded change. The constructor stores it
        /// without any check.
        /// </summary>
        private IProjectService pService;
        /// <summary>
        /// Null until GraphicService is set. Each geo operation checks it: without it nothing is
        /// recorded, and setGeoGeneration leaves the model untouched.
        /// </summary>
        private IGEService gService;
        /// <summary>
        /// The working object behind every delegating member and the lock target of Undo, Redo and
        /// AddNewGeneration(). It is assigned only from HCloner.TurboCopy results or a new
        /// ConfigData, never directly from a History value.
        /// </summary>
        private IConfigData _CurrentConfigData;
        /// <summary>
        /// Single counter for History, GeoHistory and UpdateType. CanUndo and CanRedo probe the
        /// keys one below and one above it.
        /// </summary>
        private int _CurrentPosition;
        /// <summary>
        /// The cap is checked with &gt; before each add, so a history reaches 501 entries. At 500
        /// entries the check fails and the add makes 501. At 501 the smallest key is removed first,
        /// and the add brings the count back to 501.
        /// </summary>
        private Int32 _MaxCount = 500;
        /// <summary>
        /// Config snapshots keyed by position. The keys need not be contiguous, because geo
        /// generations take the positions in between.
        /// </summary>
        private Dictionary<Int32, IConfigData> History = new Dictionary<Int32, IConfigData>();
        /// <summary>
        /// XML taken from gService.GeModel.GetGeneration, keyed by position in the same numbering
        /// as History.
        /// </summary>
        private Dictionary<Int32, XmlDocument> GeoHistory = new Dictionary<Int32, XmlDocument>();

        #region implemented IConfigData methods
        /// <summary>
        /// Each IConfigData member here and further down forwards to the working object current at
        /// the time of the call. After Undo or Redo has replaced that object, results a caller kept
        /// from earlier calls come from the earlier object.
        /// </summary>
        public Boolean IsValidCurrent(String measurementname) { return _CurrentConfigData.IsValidCurrent(measurementname); }
        public Boolean IsValidVoltage(String measurementname) { return _CurrentConfigData.IsValidVoltage(measurementname); }
        public Boolean Check_AR_Consistency() { return _CurrentConfigData.Check_AR_Consistency(); }
        public PDP_CONFIG.tElementType GettElementType4Text(String text) { return _CurrentConfigData.GettElementType4Text(text); }
        public String GetElementType4Text(String text) { return _CurrentConfigData.GetElementType4Text(text); }
        public PDP_CONFIG.tIncidenceKey GettIncidenceKey4Text(String text) { return _CurrentConfigData.GettIncidenceKey4Text(text); }
        public String GetIncidenceKey4Text(String text) { return _CurrentConfigData.GetIncidenceKey4Text(text); }
        public Int64 GetIdOfMeasurement(String name) { return _CurrentConfigData.GetIdOfMeasurement(name); }
        public String GetNameOfMeasurement(Int64 measurementId) { return _CurrentConfigData.GetNameOfMeasurement(measurementId); }

        #endregion
        /// <summary>
        /// Position 0 holds FirstConfigData itself and the current data is a copy of it, as in
        /// AddNewGeneration(IConfigData), so edits through the wrapper leave this entry unchanged.
        /// </summary>
        public ConfigDataUndoWrapper(IConfigData FirstConfigData, IProjectService prService)
        {
            pService = prService;
            _CurrentConfigData = HCloner.TurboCopy(FirstConfigData);
            _CurrentPosition = 0;
            // UpdateType gets no entry here, so CurrentUpdateType reports INVALID for position 0.
            History.Add(_CurrentPosition, FirstConfigData);
        }

        /// <summary>
        /// Can be set at any time, but it must be set before AddFirstGeoGeneration and
        /// AddNewGeoGeneration can record anything, because both skip their work while it is null.
        /// </summary>
        public IGEService GraphicService { get { return gService; } set { gService = value; } }

        /// <summary>
        /// Resets positions and both histories and leaves empty current data, which readers of
        /// ProjectEmpty and the validators see until AddNewGeneration(IConfigData) sets the next.
        /// </summary>
        public void Clear()
        {
            _CurrentConfigData = new ConfigData();
            _CurrentPosition = 0;
            // With both dictionaries empty, CanUndo and CanRedo return false and Undo and Redo do
            // nothing until a generation is added.
            History.Clear();
            GeoHistory.Clear();
        }

        /// <summary>
        /// Both dictionaries are checked because a step back may land on either kind. Example:
        /// History {0,2}, GeoHistory {1}, position 2. Key 1 is only in GeoHistory, and the result
        /// is still true.
        /// </summary>
        public Boolean CanUndo()
        {
            if (History.ContainsKey(_CurrentPosition - 1))
                return true;
            if (GeoHistory.ContainsKey(_CurrentPosition - 1))
                return true;
            return false;
        }

        /// <summary>
        /// Entries above the position exist only after an Undo, because recording a new generation
        /// first removes all higher keys.
        /// </summary>
        public Boolean CanRedo()
        {
            if (History.ContainsKey(_CurrentPosition + 1))
                return true;
            if (GeoHistory.ContainsKey(_CurrentPosition + 1))
                return true;
            return false;
        }

        /// <summary>
        /// One call advances one step, onto a config or a geo generation; the other kind stays as
        /// it is, which is its state at the new position.
        /// </summary>
        public Boolean Redo()
        {
            Boolean undo = false;
            lock (_CurrentConfigData)
            {
                // Config takes precedence. If the next position is in both dictionaries, which
                // AddFirstGeoGeneration can cause, only the config snapshot is applied.
                if (History.ContainsKey(_CurrentPosition + 1))
                {
                    ++_CurrentPosition;
                    // A copy is installed as the working object, so the stored entry itself is
                    // never the object that later edits go to.
                    _CurrentConfigData = HCloner.TurboCopy(History[_CurrentPosition]);
                    undo = true;
                } // if
                else if (GeoHistory.ContainsKey(_CurrentPosition + 1))
                {
                    ++_CurrentPosition;
                    XmlDocument xmlDoc = GeoHistory[_CurrentPosition];
                    setGeoGeneration(xmlDoc);
                    undo = true;
                } // if (GeoHistory.ContainsKey(_CurrentPosition + 1))
            } // lock (_CurrentConfigData)
            // False when neither dictionary holds the next position. In that case the position and
            // the state are unchanged.
            return undo;
        }

        /// <summary>
        /// Compares the working object with the config snapshot one position back and names the
        /// item the last step added under tree node tt. It returns null when that position holds no
        /// config snapshot (for example after a geo step), when nothing new is found, or for tree
        /// types not listed. VSCs, ISDs and C37118 only signal a grown count, with an empty string.
        /// </summary>
        public String Check_4_New_Item(Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes tt)
        {
            lock (_CurrentConfigData)
            {
                if (History.ContainsKey(_CurrentPosition - 1))
                {
                    IConfigData previous = History[_CurrentPosition - 1];
                    Boolean found = false;
                    switch (tt)
                    {
                        case Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.PSRJobs:
                            {
                                // Only PSRs with the same name whose job count grew are searched.
                                // The first job name missing from the previous PSR is returned.
                                // The break after the inner job scan stops the search of previous
                                // PSRs once the matching one has been handled. Without PSRs now or
                                // before, no job of a known PSR can be new.
                                if (_CurrentConfigData.psrs == null || previous.psrs == null)
                                    return null;
                                foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR _psr in _CurrentConfigData.psrs.PSR)
                                {
                                    foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR psr in previous.psrs.PSR)
                                    {
                                        if ((psr.name == _psr.name) && (psr.Jobs.Count() < _psr.Jobs.Count()))
                                        {
                                            foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJob job in _psr.Jobs)
                                            {
                                                found = false;
                                                foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJob jb in psr.Jobs)
                                                {
                                                    if (jb.name == job.name)
                                                    {
                                                        found = true;
                                                        break;
                                                    }
                                                }
                                                if (!found) return job.name;
                                            }
                                            break;
                                        } // if( psr.name == _psr.name )
                                    } // foreach( PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR psr in previous.psrs.PSR )
                                } // foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR _psr in _CurrentConfigData.psrs.PSR)
                            } break;
                        case Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.PSRs:
                            {
                                // With no current PSR container there is nothing to report.
                                if (_CurrentConfigData.psrs == null)
                                    return null;
                                // If the previous state had no PSR container, the first current
                                // PSR counts as the new one.
                                if (previous.psrs == null)
                                    return _CurrentConfigData.psrs.PSR[0].name;
                                // Names are compared only when the PSR count grew. The first
                                // current PSR whose name is missing before is returned. Example:
                                // before {A,B}, now {A,C,B}, result "C".
                                if (previous.psrs.PSR.Count() < _CurrentConfigData.psrs.PSR.Count())
                                {
                                    foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR _psr in _CurrentConfigData.psrs.PSR)
                                    {
                                        found = false;
                                        foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR psr in previous.psrs.PSR)
                                        {
                                            if (psr.name == _psr.name)
                                            {
                                                found = true;
                                                break;
                                            }
                                        }
                                        if (!found)
                                            return _psr.name;
                                    } // foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR _psr in _CurrentConfigData.psrs.PSR)
                                }
                            } break;
                        case Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.VSCs:
                            {
                                // Only the nose-curve counts are compared, so a grown count yields
                                // an empty string rather than a name.
                                if (previous.NoNoseCurves < _CurrentConfigData.NoNoseCurves)
                                    return "";
                            }
                            break;
                        case Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.ISDs:
                            {
                                // As for VSCs, but with the ISD count.
                                if (previous.NoISDs < _CurrentConfigData.NoISDs)
                                    return "";
                            }
                            break;
                        case Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.C37118:
                            {
                                // As for VSCs, but with the PDC server count.
                                if (previous.NoPDCServers < _CurrentConfigData.NoPDCServers)
                                    return "";
                            }
                            break;
                        case Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.C37118_PMU:
                            {
                                // Returns the current PDC whose name matches a previous PDC and
                                // whose PMU server count grew. Example: X had 2 PMU servers and
                                // now has 3, result "X". Both scans stop at the first null slot,
                                // so PDCs after a null entry are not compared.
                                foreach (PDCServer pdc in _CurrentConfigData.PDCServers)
                                {
                                    if (pdc == null) break;
                                    foreach (PDCServer _pdc in previous.PDCServers)
                                    {
                                        if (_pdc == null) break;
                                        if ((_pdc.name == pdc.name) && (_pdc.NoPMUServers < pdc.NoPMUServers))
                                        {
                                            return pdc.name;
                                        }
                                    }
                                }
                            } break;
                        case Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.ICCP:
                            {
                                // Without current ICCP servers nothing can be new.
                                if (_CurrentConfigData.iccp == null)
                                    return null;
                                if (_CurrentConfigData.iccp.ICCPServer == null)
                                    return null;
                                // If the previous state had no ICCP container or server array, the
                                // first current server counts as new. Otherwise the names are
                                // compared as for PSRs, and only when the server count grew.
                                if (previous.iccp == null)
                                    return _CurrentConfigData.iccp.ICCPServer[0].name;
                                if (previous.iccp.ICCPServer == null)
                                    return _CurrentConfigData.iccp.ICCPServer[0].name;
                                if(previous.iccp.ICCPServer.Count() < _CurrentConfigData.iccp.ICCPServer.Count())
                                {
                                    foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServer _iccp in _CurrentConfigData.iccp.ICCPServer)
                                    {
                                        found = false;
                                        foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServer iccp in previous.iccp.ICCPServer)
                                        {
                                            if (iccp.name == _iccp.name)
                                            {
                                                found = true;
                                                break;
                                            }
                                        }
                                        if (!found)
                                            return _iccp.name;
                                    } // foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServer _iccp in _CurrentConfigData.iccp.ICCPServer)
                                } // if (previous.iccp.ICCPServer.Count() < _CurrentConfigData.iccp.ICCPServer.Count())
                            } break; // case Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.ICCP
                        default:
                            return null;
                    } // switch (tt)
                    // Reached when a listed case found nothing new.
                    return null;
                } // if (History.ContainsKey(_CurrentPosition - 1))
            } // lock (_CurrentConfigData)
            // Reached when the previous position holds no config snapshot.
            return null;
        }

        /// <summary>
        /// A step back restores both kinds to their latest generation at or below the position it
        /// lands on, so the step undone is a config or a geo step alike.
        /// </summary>
        public Boolean Undo()
        {
            Boolean undo = false;
            lock (_CurrentConfigData)
            {
                // A config step back takes precedence whenever position-1 is in History.
                if (History.ContainsKey(_CurrentPosition - 1))
                {
                    --_CurrentPosition;
                    _CurrentConfigData = HCloner.TurboCopy(History[_CurrentPosition]);
                    undo = true;
                    // GeoHistory wird angepasst
                    Int32 geo = latestAt(GeoHistory, _CurrentPosition);
                    // -1 means there is no geo generation at or below the new position, and the
                    // graphical model is left as it is.
                    if (geo >= 0)
                    {
                        // lade die entsprechende Generation
                        XmlDocument xmlDoc = GeoHistory[geo];
                        setGeoGeneration(xmlDoc);
                    } // if (geo >= 0)
                } // if (History.ContainsKey(_CurrentPosition - 1))
                else if (GeoHistory.ContainsKey(_CurrentPosition - 1))
                {
                    --_CurrentPosition;
                    // lade die entsprechende Generation
                    XmlDocument xmlDoc = GeoHistory[_CurrentPosition];
                    setGeoGeneration(xmlDoc);
                    undo = true;
                    // Example: History {0,2}, GeoHistory {1}, position 2. The position moves to 1,
                    // the geo state comes from key 1, and the config comes from key 0, the latest
                    // at or below 1.
                    Int32 config = latestAt(History, _CurrentPosition);
                    if (config >= 0)
                        _CurrentConfigData = HCloner.TurboCopy(History[config]);
                }// else if (GeoHistory.ContainsKey(_CurrentPosition - 1))
            } // lock (_CurrentConfigData)
            // False when neither dictionary holds the previous position. Nothing changes in that
            // case.
            return undo;
        }

        /// <summary>
        /// Restarts the config history. The position returns to 0, History holds only the argument,
        /// and the working object is a copy of it. GeoHistory is not cleared here. The method
        /// returns true in every case.
        /// </summary>
        public Boolean AddNewGeneration(IConfigData firstGeneration)
        {
            Boolean result = true;
            _CurrentConfigData = HCloner.TurboCopy(firstGeneration);
            // The position must be reset before CurrentUpdateType is assigned, because the setter
            // keys on _CurrentPosition. Position 0 is marked INVALID here.
            _CurrentPosition = 0;
            CurrentUpdateType = eProjectUpdateType.INVALID;
            History.Clear();
            History.Add(_CurrentPosition, firstGeneration);
            return result;
        }

        /// <summary>
        /// Fügt dem Generations-Stack des Graphischen IE-Services eine erste Generation hinzu.
        /// </summary>
        public Boolean AddFirstGeoGeneration()
        {
            Boolean result = true;
            // Without a graphic service nothing is recorded, but true is still returned.
            if (gService != null)
            {
                GeoHistory.Clear();
                XmlDocument xmlDoc = gService.GeModel.GetGeneration();
                // Stored at the current position without advancing it, so this key can coincide
                // with the config snapshot there, for example position 0 after the constructor.
                GeoHistory.Add(_CurrentPosition, xmlDoc);
            }//if (gService != null)
            return result;
        }

        /// <summary>
        /// Fügt dem Generations-Stack des Graphischen IE-Services eine neue Generation hinzu.
        /// </summary>
        public Boolean AddNewGeoGeneration()
        {
            // Stays false when there is no graphic service or the model returns null. In both
            // cases the position and the histories are unchanged.
            Boolean result = false;
            if (gService != null)
            {
                XmlDocument xmlDoc = gService.GeModel.GetGeneration();
                if (xmlDoc == null)
                {
                    result = false;
                }//if (xmlDoc == null)
                else
                {
                    // Discards the redo entries of both kinds, and their update types, before the
                    // new generation takes position+1.
                    removeGenerationHigherThan(_CurrentPosition);

                    //Neue Generation wird an den FIFO angehangen
                    if (GeoHistory.Count > _MaxCount)
                    {
                        // The smallest key is the oldest geo generation. Only GeoHistory is
                        // trimmed here.
                        Int32 key = GeoHistory.Keys.Min();
                        GeoHistory.Remove(key);
                    }//if (GeoHistory.Count > _MaxCount)

                    // The position is advanced before CurrentUpdateType is assigned, so the tag
                    // lands on the new generation's position.
                    ++_CurrentPosition;
                    GeoHistory.Add(_CurrentPosition, xmlDoc);
                    CurrentUpdateType = eProjectUpdateType.ECSPECIFICATION;
                    result = true;

                }//else if (xmlDoc == null)

            }//if (gService != null)
            return result;
        }

        /// <summary>
        /// Snapshots the working object as a new config generation at position+1. It returns false
        /// only when there was no working object.
        /// </summary>
        public Boolean AddNewGeneration()
        {
            Boolean result = false;
            // With no working object, an empty ConfigData is created and no generation is
            // recorded.
            if (_CurrentConfigData == null)
            {
                _CurrentConfigData = new ConfigData();
                result = false;
            }
            else
            {
                lock (_CurrentConfigData)
                {

                    // Any redo entries above the current position of both kinds are dropped, so
                    // the new snapshot starts a fresh branch.
                    removeGenerationHigherThan(_CurrentPosition);

                    if (History.Count > _MaxCount)
                    {
                        // The smallest key is the oldest config snapshot. Only History is trimmed
                        // here.
                        Int32 key = History.Keys.Min();
                        History.Remove(key);
                    }
                    // History keeps tc, and the working object becomes a further copy of it, so
                    // the wrapper's later edits go to an object other than the stored one.
                    // Example: at position 3, tc is stored under 4 and the position becomes 4.
                    IConfigData tc = HCloner.TurboCopy(_CurrentConfigData);
                    _CurrentConfigData = HCloner.TurboCopy(tc);
                    ++_CurrentPosition;
                    History.Add(_CurrentPosition, tc);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Tag of the generation at the current position. It reports INVALID when the position has
        /// none, such as position 0 after the constructor.
        /// </summary>
        public eProjectUpdateType CurrentUpdateType
        {
            get
            {
                if (UpdateType.ContainsKey(_CurrentPosition))
                    return UpdateType[_CurrentPosition];
                else
                    return eProjectUpdateType.INVALID;
            }
            set
            {
                // Adds or overwrites the entry at the current position. Entries above it are
                // removed together with the histories by removeGenerationHigherThan.
                if (UpdateType.ContainsKey(_CurrentPosition))
                    UpdateType[_CurrentPosition] = value;
                else
                    UpdateType.Add(_CurrentPosition, value);
            }
        }

        /// <summary>
        /// Clones only the working object. The histories, the position and the services are not
        /// part of the result.
        /// </summary>
        public object Clone()
        {
            return _CurrentConfigData.Clone();
        }

        /// <summary>
        /// Records a config generation tagged INVALID and reports INVALID to the project service.
        /// </summary>
        public void SaveChanges()
        {
            SaveChanges(eProjectUpdateType.INVALID);
        }

        /// <summary>
        /// ECSPECIFICATION records the graphic model's XML, and every other module records a config
        /// snapshot. The project service is called after the generation and its tag are in place,
        /// so CurrentUpdateType already reports module during that call.
        /// </summary>
        public void SaveChanges(eProjectUpdateType module)
        {
            if (module == eProjectUpdateType.ECSPECIFICATION)
            {
                // If this returns false, the position is unchanged, and the following assignment
                // tags the existing position instead.
                AddNewGeoGeneration();
                CurrentUpdateType = eProjectUpdateType.ECSPECIFICATION;
                //Aufruf der ProjectDataUpdate-Methode des ProjectService
                pService.ProjectDataUpdate(module);
            }//if (module == eProjectUpdateType.ECSPECIFICATION)
            else
            {
                // If there was no working object, no generation is recorded and the tag below goes
                // to the unchanged position.
                AddNewGeneration();
                CurrentUpdateType = module;
                //Aufruf der ProjectDataUpdate-Methode des ProjectService
                pService.ProjectDataUpdate(module);
            }
        }

        /// <summary>
        /// Position-to-type map written through CurrentUpdateType and trimmed by
        /// removeGenerationHigherThan together with both histories.
        /// </summary>
        private Dictionary<int, eProjectUpdateType> UpdateType = new Dictionary<int, eProjectUpdateType>();

        /// <summary>
        /// Queries and edits from here on act on the working object only. Edits become part of the
        /// history once AddNewGeneration or SaveChanges snapshots them.
        /// </summary>
        public Boolean IsIdUsed(System.UInt32 id) { return _CurrentConfigData.IsIdUsed(id); }
        public Boolean GetAllIndices(UInt32 RefID, ref System.Int16 iPMUDev, ref System.Int16 iPMU, ref System.Int16 iRef)
        { return _CurrentConfigData.GetAllIndices(RefID, ref iPMUDev, ref iPMU, ref iRef); }
        public short GetPMURefIndex(uint refID, short iPMUDev, short iPMU) { return _CurrentConfigData.GetPMURefIndex(refID, iPMUDev, iPMU); }
        public void UpdateMeasurementCrossReferences() { _CurrentConfigData.UpdateMeasurementCrossReferences(); }
        public void ConfigTestGenerator(uint NoNewID) {_CurrentConfigData.ConfigTestGenerator(NoNewID); }
        /// <summary>
        /// Read-only, so the wrapper offers no way to replace this object.
        /// </summary>
        public SystemConfig CommonV20Deprecated 
        { 
            get { return _CurrentConfigData.CommonV20Deprecated; } 
        }

        public bool DeleteCalculation(uint uiCalcID, long refid) { return _CurrentConfigData.DeleteCalculation(uiCalcID , refid); }

        public bool AddNewCalculation(Calculation MyCalculation) { return _CurrentConfigData.AddNewCalculation(MyCalculation); }

        /// <summary>
        /// The iconfigdata argument is passed on as given, and the call itself runs on the working
        /// object.
        /// </summary>
        public bool UpdateICCPServerEventObject_4_2ndPage(IConfigData iconfigdata, string father, string object_name, bool global, string current_selection_in_lefthand_tree, bool delete_me) { return _CurrentConfigData.UpdateICCPServerEventObject_4_2ndPage(iconfigdata, father, object_name, global, current_selection_in_lefthand_tree, delete_me); }

        public bool UpdateSIGUARDEvent_4_2ndPage(IConfigData iconfigdata, string father, bool invert, string current_selection_in_lefthand_tree, PDP_CONFIG.tIncidenceKey ekey, PDP_CONFIG.tElementType etype, string refName, bool delete_me) { return _CurrentConfigData.UpdateSIGUARDEvent_4_2ndPage(iconfigdata, father, invert, current_selection_in_lefthand_tree, ekey, etype, refName, delete_me); }

        public bool	Check4ValidICCPName(string name) { return _CurrentConfigData.Check4ValidICCPName(name); }

        public bool UpdateICCPServerEventObject_4_2ndPage_after_DROP(IConfigData iconfigdata, string FullPath, string current_selection_in_lefthand_tree, string into_objectname) { return _CurrentConfigData.UpdateICCPServerEventObject_4_2ndPage_after_DROP(iconfigdata, FullPath, current_selection_in_lefthand_tree, into_objectname); }

        public bool UpdateICCPServerObject(IConfigData iconfigdata, ICCP_1stPage_FLAGS flags, long id, string idServer) { return _CurrentConfigData.UpdateICCPServerObject(iconfigdata, flags, id, idServer); }

        public bool DeleteOPCMeasurement(long refID) { return _CurrentConfigData.DeleteOPCMeasurement(refID); }	

		public bool UpdateOPCMeasurement(long refID, bool invert) { return _CurrentConfigData.UpdateOPCMeasurement(refID, invert); }

		public bool UpdateOPCServerData(string name, string port) { return _CurrentConfigData.UpdateOPCServerData(name, port); }

		public bool ICCPIsInitialized() { return _CurrentConfigData.ICCPIsInitialized(); }

		public bool OPCIsInitialized() { return _CurrentConfigData.OPCIsInitialized(); }        

        public bool DeleteOPCMeasurement(long refID, bool invert) { return _CurrentConfigData.DeleteOPCMeasurement(refID); }

        public bool UpdateICCPServerObject(IConfigData iconfigdata, long id, string name, float offset, float slope, bool invert, bool global, ICCP_1stPage_FLAGS flags, string id_center) { return _CurrentConfigData.UpdateICCPServerObject(iconfigdata, id, name, offset, slope, invert, global, flags, id_center); }

        /// <summary>
        /// Creation, deletion and duplication change only the working object. Check_4_New_Item can
        /// report such additions once a snapshot has been recorded after them.
        /// </summary>
        public bool DeletePDCServer(int id) { return _CurrentConfigData.DeletePDCServer(id); }

        public bool DeleteICCPServer() { return _CurrentConfigData.DeleteICCPServer(); }

        public bool DeleteICCPServerObject(IConfigData iconfigdata, string id_center, string id_object, ICCP_1stPage_FLAGS flags) { return _CurrentConfigData.DeleteICCPServerObject(iconfigdata, id_center, id_object, flags); }

        public bool DeleteICCPServerEventObject_4_1st_Page(IConfigData iconfigdata, string id_center, string id_object, ICCP_1stPage_FLAGS flags) { return _CurrentConfigData.DeleteICCPServerEventObject_4_1st_Page(iconfigdata, id_center, id_object, flags); }
		
        public bool SortChannels(PMUServer pmuserver) { return _CurrentConfigData.SortChannels(pmuserver); }

        public bool DeletePMUServer(int pmuServerId, int internalPDCServerId) { return _CurrentConfigData.DeletePMUServer(pmuServerId, internalPDCServerId); }

        public bool DeleteMC(int internalPDCServerID, int pmuServerID, int refID4Channel) { return _CurrentConfigData.DeleteMC(internalPDCServerID, pmuServerID, refID4Channel); }

        public bool upMC(int internalPDCServerID, int pmuServerID, int refID4Channel) { return _CurrentConfigData.upMC(internalPDCServerID, pmuServerID, refID4Channel); }

        public bool downMC(int internalPDCServerID, int pmuServerID, int refID4Channel) { return _CurrentConfigData.downMC(internalPDCServerID, pmuServerID, refID4Channel); }

        public bool NewPDCServer() { return _CurrentConfigData.NewPDCServer(); }

        public bool NewPMUServer(int pdc) { return _CurrentConfigData.NewPMUServer(pdc); }

        public int NewMC(int pdc, int pmu) { return _CurrentConfigData.NewMC(pdc, pmu); }

        public bool DuplicatePDCServer(int id) { return _CurrentConfigData.DuplicatePDCServer(id); }

        public bool DuplicatePMUServer(int pdc, int pmu) { return _CurrentConfigData.DuplicatePMUServer(pdc, pmu); }

        public bool DeleteISD(int isd) { return _CurrentConfigData.DeleteISD(isd); }

        public bool DeleteNoseCurve(int nc) { return _CurrentConfigData.DeleteNoseCurve(nc); }

        public bool DuplicateISD(int isd) { return _CurrentConfigData.DuplicateISD(isd); }

        public bool DuplicateNoseCurve(int nc) { return _CurrentConfigData.DuplicateNoseCurve(nc); }

        public bool NewNoseCurve() { return _CurrentConfigData.NewNoseCurve(); }

        public bool NewISD() { return _CurrentConfigData.NewISD(); }

        public bool DeepCopyTest() { return _CurrentConfigData.DeepCopyTest(); }

        public bool DeleteSite(string isd_id, string site_id) { return _CurrentConfigData.DeleteSite(isd_id, site_id); }

        /// <summary>
        /// Duplicate-name and duplicate-ID checks read the working object, so after Undo or Redo
        /// they test against the restored state.
        /// </summary>
        public bool NCNameIsDuplicate(string name, string id) { return _CurrentConfigData.NCNameIsDuplicate(name, id); }	

        public bool PSRNameIsDuplicate(string name, string id) { return _CurrentConfigData.PSRNameIsDuplicate(name, id); }

        public bool JobNameIsDuplicate(string name, string id, string psrid) { return _CurrentConfigData.JobNameIsDuplicate(name, id, psrid); }

        public bool ISDNameIsDuplicate(string name, string id) { return _CurrentConfigData.ISDNameIsDuplicate(name, id); }

        public bool PDCServerNameIsDuplicate(string name, string internalpdcServerId) { return _CurrentConfigData.PDCServerNameIsDuplicate(name, internalpdcServerId); }

        public bool PDCInternalNameIsDuplicate(string name, string internalpdcServerId) { return _CurrentConfigData.PDCInternalNameIsDuplicate(name, internalpdcServerId); }

        public bool PDCServerIDIsDuplicate(string id, string internalpdcServerId) { return _CurrentConfigData.PDCServerIDIsDuplicate(id, internalpdcServerId); }

		public bool Remote_identical_2_LocalAddress(string internalid) { return _CurrentConfigData.Remote_identical_2_LocalAddress(internalid); }

        public bool PMUStationNameIsDuplicate(string stationname, string internalpdcServerId, string pmuinarray) { return _CurrentConfigData.PMUStationNameIsDuplicate(stationname, internalpdcServerId, pmuinarray); }

        public bool PMUServerIDIsDuplicate(string internalpdcServerId, string pmuServerId, string pmuinarray) { return _CurrentConfigData.PMUServerIDIsDuplicate(internalpdcServerId, pmuServerId, pmuinarray); }

        /// <summary>
        /// Read-only getters like this one return parts of whichever working object is current at
        /// the time of the call.
        /// </summary>
        public PowerSystemState PSS
        {
            get
            {
                return _CurrentConfigData.PSS;
            }
        }
        public UnitTypes UT
        {
            get
            {
                return _CurrentConfigData.UT;
            }
        }
        public Events Evnts
        {
            get
            {
                return _CurrentConfigData.Evnts;
            }
        }
        public Func[] Functions
        {
            get
            {
                return _CurrentConfigData.Functions;
            }
        }
        public Measurement[] Measurements
        {
            get
            {
                return _CurrentConfigData.Measurements;
            }
        }
        /// <summary>
        /// Setters like this one write into the working object. The value is in no history until
        /// the next snapshot.
        /// </summary>
        public string Version
        {
            get
            {
                return _CurrentConfigData.Version;
            }
            set
            {
                _CurrentConfigData.Version = value;
            }
        }
        public int NoMeasurements
        {
            get
            {
                return _CurrentConfigData.NoMeasurements;
            }
            set
            {
                _CurrentConfigData.NoMeasurements = value;
            }
        }
        public int NoFunctions
        {
            get
            {
                return _CurrentConfigData.NoFunctions;
            }
            set
            {
                _CurrentConfigData.NoFunctions = value;
            }
        }
        public PDCServer[] PDCServers
        {
            get
            {
                return _CurrentConfigData.PDCServers;
            }
        }
        public PDP_CONFIG.PDP_CONFIGStatisticObjects statistics
        {
            get
            {
                return _CurrentConfigData.statistics;
            }
            set
            {
                _CurrentConfigData.statistics = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGOPCDAServers opc
        {
            get
            {
                return _CurrentConfigData.opc;
            }
            set
            {
                _CurrentConfigData.opc = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGCalculatedObjects calcobjects
        {
            get
            {
                return _CurrentConfigData.calcobjects;
            }
            set
            {
                _CurrentConfigData.calcobjects = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGICCPServers template_iccp
        {
            get
            {
                return _CurrentConfigData.template_iccp;
            }
            set
            {
                _CurrentConfigData.template_iccp = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGApplications template_applications
        {
            get
            {
                return _CurrentConfigData.template_applications;
            }
            set
            {
                _CurrentConfigData.template_applications = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGCommon commonV20_2_V21_conversion_from_template
        {
            get
            {
                return _CurrentConfigData.commonV20_2_V21_conversion_from_template;
            }
            set
            {
                _CurrentConfigData.commonV20_2_V21_conversion_from_template = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGCommon commonV21
        {
            get
            {
                return _CurrentConfigData.commonV21;
            }
            set
            {
                _CurrentConfigData.commonV21 = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGEvents template_events
        {
            get
            {
                return _CurrentConfigData.template_events;
            }
            set
            {
                _CurrentConfigData.template_events = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGUnitType[] template_unittypes
        {
            get
            {
                return _CurrentConfigData.template_unittypes;
            }
            set
            {
                _CurrentConfigData.template_unittypes = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGFunction[] template_functions
        {
            get
            {
                return _CurrentConfigData.template_functions;
            }
            set
            {
                _CurrentConfigData.template_functions = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGApplicationsPSRs psrs
        {
            get
            {
                return _CurrentConfigData.psrs;
            }
            set
            {
                _CurrentConfigData.psrs = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGICCPServers iccp
        {
            get
            {
                return _CurrentConfigData.iccp;
            }
            set
            {
                _CurrentConfigData.iccp = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGPMUDevice[] PMUDevices
        {
            get
            {
                return _CurrentConfigData.PMUDevices;
            }
            set
            {
                _CurrentConfigData.PMUDevices = value;
            }
        }
        /// <summary>
        /// The helper properties follow the same pattern: getters and setters go to the working
        /// object current at the time of the call.
        /// </summary>
        public Siemens.Energy.Siguard.Engineer.ProjectService.PSR_HELPER psr_helper
        {
            get
            {
                return _CurrentConfigData.psr_helper;
            }
            set
            {
                _CurrentConfigData.psr_helper = value;
            }
        }
        public Siemens.Energy.Siguard.Engineer.ProjectService.COMMON_HELPER commonV21_helper
        {
            get
            {
                return _CurrentConfigData.commonV21_helper;
            }
            set
            {
                _CurrentConfigData.commonV21_helper = value;
            }
        }
        public Siemens.Energy.Siguard.Engineer.ProjectService.COMMON_HELPER common_helper
        {
            get
            {
                return _CurrentConfigData.common_helper;
            }
            set
            {
                _CurrentConfigData.common_helper = value;
            }
        }
        public Siemens.Energy.Siguard.Engineer.ProjectService.TEMPLATE_EVENTS_HELPER template_events_helper
        {
            get
            {
                return _CurrentConfigData.template_events_helper;
            }
            set
            {
                _CurrentConfigData.template_events_helper = value;
            }
        }
        public Siemens.Energy.Siguard.Engineer.ProjectService.TEMPLATE_FUNCTIONS_HELPER template_functions_helper
        {
            get
            {
                return _CurrentConfigData.template_functions_helper;
            }
            set
            {
                _CurrentConfigData.template_functions_helper = value;
            }
        }
        public Siemens.Energy.Siguard.Engineer.ProjectService.TEMPLATE_UNITTYPES_HELPER template_unittypes_helper
        {
            get
            {
                return _CurrentConfigData.template_unittypes_helper;
            }
            set
            {
                _CurrentConfigData.template_unittypes_helper = value;
            }
        }
        public Siemens.Energy.Siguard.Engineer.ProjectService.ICCP_HELPER iccp_helper
        {
            get
            {
                return _CurrentConfigData.iccp_helper;
            }
            set
            {
                _CurrentConfigData.iccp_helper = value;
            }
        }
        public Siemens.Energy.Siguard.Engineer.ProjectService.STATISTICS_HELPER statistics_helper
        {
            get
            {
                return _CurrentConfigData.statistics_helper;
            }
            set
            {
                _CurrentConfigData.statistics_helper = value;
            }
        }
        public Siemens.Energy.Siguard.Engineer.ProjectService.OPC_HELPER opc_helper
        {
            get
            {
                return _CurrentConfigData.opc_helper;
            }
            set
            {
                _CurrentConfigData.opc_helper = value;
            }
        }
        public int NoPDCServers
        {
            get
            {
                return _CurrentConfigData.NoPDCServers;
            }
            set
            {
                _CurrentConfigData.NoPDCServers = value;
            }
        }
        public int IDConfigData
        {
            get
            {
                return _CurrentConfigData.IDConfigData;
            }
            set
            {
                _CurrentConfigData.IDConfigData = value;
            }
        }
        public NoseCurve[] NCs
        {
            get
            {
                return _CurrentConfigData.NCs;
            }
        }
        public int NoUnitTypes
        {
            get
            {
                return _CurrentConfigData.NoUnitTypes;
            }
            set
            {
                _CurrentConfigData.NoUnitTypes = value;
            }
        }
        public int NoNoseCurves
        {
            get
            {
                return _CurrentConfigData.NoNoseCurves;
            }
            set
            {
                _CurrentConfigData.NoNoseCurves = value;
            }
        }
        public Calculation[] Calculations 
        {
            get 
            {
                return _CurrentConfigData.Calculations;
            }
        }
        public int NoCalculations 
        {
            get 
            {
                return _CurrentConfigData.NoCalculations;
            }
            set
            {
                _CurrentConfigData.NoCalculations = value;
            }
        }
        public ApplicationResult[] ApplicationResults 
        {
            get 
            {
                return _CurrentConfigData.ApplicationResults;
            }
            set
            {
                _CurrentConfigData.ApplicationResults = value;
            }
        }
        public int NoApplicationResults 
        {
            get 
            {
                return _CurrentConfigData.NoApplicationResults;
            }
            set
            {
                _CurrentConfigData.NoApplicationResults = value;
            }
        }
        public PMUDev[] PMUDevs 
        {
            get 
            {
                return _CurrentConfigData.PMUDevs;
            }
        }
        public int NoPMUDevs 
        {
            get 
            {
                return _CurrentConfigData.NoPMUDevs;
            }
            set
            {
                _CurrentConfigData.NoPMUDevs = value;
            }
        }
        public ISD[] ISDs 
        {
            get 
            {
                return _CurrentConfigData.ISDs;
            }
        }
        public int NoISDs 
        {
            get 
            {
                return _CurrentConfigData.NoISDs;
            }
            set
            {
                _CurrentConfigData.NoISDs = value;
            }
        }
        public string PDCServers_name
        {
            get 
            {
                return _CurrentConfigData.PDCServers_name;
            }
            set
            {
                _CurrentConfigData.PDCServers_name = value;
            }
        }
        public int internalPDCServerID 
        {
            get 
            {
                return _CurrentConfigData.internalPDCServerID;
            }
            set
            {
                _CurrentConfigData.internalPDCServerID = value;
            }
        }
        public string ISDsName 
        {
            get 
            {
                return _CurrentConfigData.ISDsName;
            }
            set
            {
                _CurrentConfigData.ISDsName = value;
            }
        }
        public int ISDsID 
        {
            get 
            {
                return _CurrentConfigData.ISDsID;
            }
            set
            {
                _CurrentConfigData.ISDsID = value;
            }
        }
        /// <summary>
        /// A changed project name, like any other setter value, is undone only if a snapshot was
        /// recorded before the change.
        /// </summary>
        public string ProjectName {
        get 
        {
            return _CurrentConfigData.ProjectName;
        }
        set
        {
            _CurrentConfigData.ProjectName = value;
        }
        }
        public string PSRsName {
            get 
            {
                return _CurrentConfigData.PSRsName;
            }
            set
            {
                _CurrentConfigData.PSRsName = value;
            }
        }
        public UInt32 PSRsID {
            get 
            {
                return _CurrentConfigData.PSRsID;
            }
            set
            {
                _CurrentConfigData.PSRsID = value;
            }
        }
        public int NoPSRs {
            get 
            {
                return _CurrentConfigData.NoPSRs;
            }
            set
            {
                _CurrentConfigData.NoPSRs = value;
            }
        }
        public uint PSRsMaxTime {
            get 
            {
                return _CurrentConfigData.PSRsMaxTime;
            }
            set
            {
                _CurrentConfigData.PSRsMaxTime = value;
            }
        }
        public uint PSRsMinTime {
            get 
            {
                return _CurrentConfigData.PSRsMinTime;
            }
            set
            {
                _CurrentConfigData.PSRsMinTime = value;
            }
        }
        /// <summary>
        /// ID generation runs on the working object current at the time of the call, so the IDs it
        /// produces depend on the state Undo or Redo last restored.
        /// </summary>
        public short GenerateID4Site() 
        { 
            return _CurrentConfigData.GenerateID4Site();
        }
        public short GenerateID4Site(string id_4_isd)
        {
            return _CurrentConfigData.GenerateID4Site(id_4_isd);
        }
        public short GenerateID4PMUDev()
        {
            return _CurrentConfigData.GenerateID4PMUDev();
        }
        public short GenerateID4PMU()
        {
            return _CurrentConfigData.GenerateID4PMU();
        }

        /// <summary>
        /// Pushes a stored XML generation into the graphical model. Without a graphic service
        /// nothing happens, yet Undo and Redo still move the position.
        /// </summary>
        private void setGeoGeneration(XmlDocument xmlDoc)
        {
            if (gService != null)
            {
                gService.GeModel.SetGeneration(xmlDoc);

            }//if (gService != null)
        }

        /// <summary>
        /// Key of the latest generation at or below position, or -1 when there is none.
        /// </summary>
        private static Int32 latestAt<T>(Dictionary<Int32, T> history, Int32 position)
        {
            // Walks down from position until a key exists. Example: keys {0,3}, position 2 gives
            // 2, 1, then 0. Keys {3}, position 2 walks past 0 and returns -1.
            while ((position >= 0) && !history.ContainsKey(position))
                --position;
            return position;
        }

        /// <summary>
        /// Called by both add methods with the current position, so the redo tail of History,
        /// GeoHistory and UpdateType is discarded before a new generation is added. Example:
        /// position 2 with keys {0,1,2,3,4} removes keys 3 and 4.
        /// </summary>
        private void removeGenerationHigherThan(Int32 Generation)
        {
            // Keys are collected first and removed afterwards, because removing from a Dictionary
            // while enumerating it throws InvalidOperationException.
            List<Int32> toBeDeleted = new List<Int32>();
            foreach (KeyValuePair<Int32, IConfigData> kvp in History)
            {
                if (kvp.Key > Generation)
                    toBeDeleted.Add(kvp.Key);
            }
            //Loeschen der ConfigData ab der Generation
            foreach (Int32 ind in toBeDeleted)
            {
                History.Remove(ind);
            }

            toBeDeleted.Clear();
            foreach (KeyValuePair<Int32, XmlDocument> kvp in GeoHistory)
            {
                if (kvp.Key > Generation)
                    toBeDeleted.Add(kvp.Key);
            }
            if (toBeDeleted.Count > 0)
            {
                //Loeschen der Geo-Generationen ab der Generation
                foreach (Int32 ind in toBeDeleted)
                {
                    GeoHistory.Remove(ind);
                }
            }
            toBeDeleted.Clear();

            // UpdateType is trimmed as well, so tags of discarded positions cannot attach to new
            // generations that later reuse those numbers.
            foreach (KeyValuePair<Int32, eProjectUpdateType> kvp in UpdateType)
            {
                if (kvp.Key > Generation)
                    toBeDeleted.Add(kvp.Key);
            }

            foreach (Int32 ind in toBeDeleted)
            {
                UpdateType.Remove(ind);
            }
            toBeDeleted.Clear();
        }


    }
}
