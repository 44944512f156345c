using System;
using System.Text;
using System.Windows.Forms;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.ProjectService;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using System.Globalization;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Resources;

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    //############################################################################
   
    public class ApplicationDetails4ISDsPresenter : Presenter<IApplicationDetails4ISDs>
    {
        /// <summary>
        /// Invariant culture keeps IDs and numbers in one form, such as "12" or "0.5", whatever the
        /// user's regional settings, so string compares and parses here match the stored values.
        /// </summary>
        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;        

        //########################################################################       
     
        #region Members
        //Services
       
        private IProjectService _projectService;
        [ServiceDependency]
        public IProjectService ProjectService
        {
            get { return _projectService; }
            set { _projectService = value; }
        }

        private IApplicationService _applicationService;
        [ServiceDependency]
        public IApplicationService ApplicationService
        {
            get { return _applicationService; }
            set { _applicationService = value; }
        }

        #endregion

		//########################################################################
		bool donotlistentotextchange = false;
		
		public override void OnViewReady()
        {
            base.OnViewReady();
        }
		public override void OnCloseView()
        {
            base.CloseView();
        }

		/// <summary>
		/// A unit may be dropped on the frequency field only if its type is the measurement unit
		/// type.
		/// </summary>
		public static bool AllowDragAndDropf(int type)
		{
			return (type == UnitTypes.UnitTypeId[(int)IDB._Consts.e_unit_types.ine_type_measurement]);
		}


		/// <summary>
		/// A unit may be dropped on the rate-of-change field only if its type is the calculation
		/// unit type.
		/// </summary>
		public static bool AllowDragAndDropdfdt(int type)
		{
			return (type == UnitTypes.UnitTypeId[(int)IDB._Consts.e_unit_types.ine_type_calculation]);
		}

		[EventSubscription("ApplicationDetailsTabPageSelected_DoCleanup")]
		public void OnTabPageSelected(object sender, EventArgs<TreeTypes> e)
		{
			this.View.ShowInit(e.Data);
		}
		
		/// <summary>
		/// Fills the view for the unit whose ID, in invariant text, equals id. Passing the ID of
		/// the units node shows the overview instead. Edit handlers are muted until the view is
		/// filled.
		/// </summary>
		public bool UpdateAfterTVSelect(String id)
		{
			donotlistentotextchange = true;
			IConfigData oConfigData = _projectService.ApplicationConfigData;
			int i = 0;
			this.View.ShowInit(id == TreeTypes.ISDs.ToString() ? TreeTypes.ISDs : TreeTypes.ISDS);
			this.View.ShowISDName_4_all(oConfigData.ISDsName);
			foreach (ISD _isd in oConfigData.ISDs)
			{
				// Units past the configured count are ignored, even if the collection holds more.
				if (oConfigData.NoISDs < i)
					break;
				
				if (_isd.ID.ToString(m_Ci) == id)
				{
					int j = 0;
					bool bISDAP = false;
					bool bISDTP = false;
					bool bISDSP = false;
					
					bool bLimitIn = false;
					bool bLimitLW = false;
					bool bLimitUP = false;
					
					double dLimitIn = 0.0;
					double dLimitLW = 0.0;
					double dLimitUP = 0.0;
					
					double dFilterTimeConstant4TP = 0.0;
					double dFilterTimeConstant4AP = 0.0;
					
					String s = "";
					s = _isd.Name;
				
					// The AP job holds two limits, [0] and [1], and the TP job holds one, [0]. The
					// indexes below depend on this layout.
					bISDSP = _isd.IsActive ? true : false;
					foreach (ISD.SJob _sjob in _isd.Job)
					{
						if (_isd.NoJobs < j)
							break;
							
						if (_sjob.Type == ISD.EType.Dynamic)
						{
							bISDTP = _sjob.IsActive ? true : false;
							dLimitLW = _sjob.Limits[0].Value;
							dFilterTimeConstant4TP = _sjob.FilterTimeConstant;
						}
						if (_sjob.Type == ISD.EType.Static)
						{
							bISDAP = _sjob.IsActive ? true : false;
							dLimitIn = _sjob.Limits[0].Value;
							dLimitUP = _sjob.Limits[1].Value;
							dFilterTimeConstant4AP = _sjob.FilterTimeConstant;
						}
						j++;
					}
					// A second pass over the jobs reads only the limit switches. A job that is not
					// AP sets the In switch from its limit [0].
					j = 0;
					foreach (ISD.SJob _sjob in _isd.Job)
					{
						if (_isd.NoJobs < j)
							break;
							
						if (_sjob.Type == ISD.EType.Static)
						{
							bLimitUP = _sjob.Limits[1].IsActive ? true : false;
							bLimitLW = _sjob.Limits[0].IsActive ? true : false;
						}
						else
						{
							bLimitIn = _sjob.Limits[0].IsActive ? true : false;
						}
						j++;
					}
					int k = 0;
					foreach (ISD.SSite _ssite in _isd.Site)
					{
						if (_isd.NoSites < k)
							break;

						uint refidf = 0;
						uint refiddfdt = 0;
						j = 0;
						// For this site, the AP job's input gives the frequency measurement and
						// the other job's input gives the rate-of-change measurement. Only the
						// first input that refers to the site is used in each job.
						foreach (ISD.SJob _sjob in _isd.Job)
						{
							foreach (ISD.SInput _sinput in _sjob.Input)
							{
								if (_ssite.SiteID == _sinput.RefSiteID)
								{
									if (_sjob.Type == ISD.EType.Static)
										refidf = _sinput.RefID;
									else
										refiddfdt = _sinput.RefID;
									break;
								}
							}
							j++;
						}
						String smf = "";
						String smdfdt = "";
						// Counts down once for each name found. When both IDs are matched, for
						// example 2 to 1 to 0, the search stops early. An ID that is never matched
						// leaves its name empty.
						short NoNamesMissing = 2;
						int NoMeasurements2 = -1;
						foreach (Measurement _measurement in oConfigData.Measurements)
						{
							NoMeasurements2++;
							if (NoMeasurements2 > oConfigData.NoMeasurements)
								break;

							if (_measurement.ID == refidf)
							{
								smf = _measurement.Name;
								NoNamesMissing--;
							}
							else
								if (_measurement.ID == refiddfdt)
								{
									smdfdt = _measurement.Name;
									NoNamesMissing--;
								}
							if (NoNamesMissing < 1)
								break;
						}
                        this.View.ShowInformation4thisSiteusingNames(_ssite.SiteID, _ssite.IsActive, smf, smdfdt);
						k++;
					}

			
					// The general values are shown after the sites, once the limits and filter
					// times are known.
					View.ShowGeneralInformation4thisISD(Convert.ToUInt32(id, m_Ci), s, bISDSP, bISDTP, bISDAP, bLimitUP, bLimitLW, bLimitIn, dLimitIn, dLimitUP, dLimitLW, dFilterTimeConstant4AP, dFilterTimeConstant4TP);
					break;
				}
				i++;
				
			}
			donotlistentotextchange = false;
			return true;
		}

		/// <summary>
		/// Applies a checkbox edit to one unit and saves only when a value actually changed. It
		/// returns false while the view is being filled, or when the unit count is exceeded before
		/// the ID is found.
		/// </summary>
		public bool UpdateAfterCBChanged(String id, ISDsTypeOfInfo etype,  bool ischecked)
		{
			if (donotlistentotextchange)
				return false;

			donotlistentotextchange = true;

			IConfigData oConfigData = _projectService.ApplicationConfigData;
			int i = 0;
			bool bchanged = false;
			foreach (ISD _isd in oConfigData.ISDs)
			{
				if (oConfigData.NoISDs < i)
				{
					donotlistentotextchange = false;
					return false;
				}

				if (_isd.ID.ToString(m_Ci) == id)
				{
					switch (etype)
					{
						case ISDsTypeOfInfo.CB_ISDSP:
							{
								if (_isd.IsActive == ischecked)
									break;
								
								bchanged = true;
								_isd.IsActive = ischecked;
							}
							break;

						// Switching the upper limit also switches the whole AP job. When the upper
						// limit ends up off, the AP limit [0] is switched off as well.
						case ISDsTypeOfInfo.CB_UP:
							{
								bool bAPwasactive = false;
								foreach (ISD.SJob _sjob in _isd.Job)
								{
									if (_sjob.Type == ISD.EType.Static)
									{
										if (_sjob.Limits[1].IsActive != ischecked)
										{
											_sjob.Limits[1].IsActive = ischecked;
											bchanged = true;
										}
										bAPwasactive = _sjob.Limits[1].IsActive ? true : false;
										break;
									}
								}
								if (bchanged == false)
									break;
								int j = 0;
								foreach (ISD.SJob _sjob in _isd.Job)
								{
									if (_sjob.Type == ISD.EType.Static)
									{
										_isd.Job[j].IsActive = ischecked;
										break;
									}
									j++;
								}
								
								j = 0;
								foreach (ISD.SJob _sjob in _isd.Job)
								{
									if (_sjob.Type == ISD.EType.Static)
									{
										if (bAPwasactive)
										{
											break;
										}											
										else
											_sjob.Limits[0].IsActive = false;
										break;
									}
								}
							}
							break;

						// Switching the TP limit also sets the TP job's active flag to the same
						// value.
						case ISDsTypeOfInfo.CB_TP:
							{
								foreach (ISD.SJob _sjob in _isd.Job)
								{
									if (_sjob.Type == ISD.EType.Dynamic)
									{
										if (_sjob.Limits[0].IsActive == ischecked)
											break;

										_sjob.Limits[0].IsActive = ischecked;
										bchanged = true;
										break;
									}
								}
								if (bchanged == false)
									break;

								int j = 0;
								foreach (ISD.SJob _sjob in _isd.Job)
								{
									if (_sjob.Type == ISD.EType.Dynamic)
									{
										_isd.Job[j].IsActive = ischecked;
										break;
									}
									j++;
								}
							}
							break;

						case ISDsTypeOfInfo.CB_AP:
							{
								foreach (ISD.SJob _sjob in _isd.Job)
								{
									if (_sjob.Type == ISD.EType.Static)
									{
										if (_sjob.Limits[0].IsActive == ischecked)
											break;

										_sjob.Limits[0].IsActive = ischecked;
										bchanged = true;
										break;
									}

								}
							}
							break;

						// j is the index of the job found, used to write through the collection.
						// The flag is written to Job[j] even when it already matches.
						case ISDsTypeOfInfo.CB_ISDEP:
							{
								int j = -1;
								foreach (ISD.SJob _sjob in _isd.Job)
								{
									j++;
									if (_sjob.Type == ISD.EType.Dynamic)
									{
										if (_sjob.IsActive == ischecked)
											break;

										bchanged = true;
										break;
									}
								}
								_isd.Job[j].IsActive = ischecked;
							}
							break;

						case ISDsTypeOfInfo.CB_ISDEF:
							{

								int j = -1;
								foreach (ISD.SJob _sjob in _isd.Job)
								{
									j++;
									if (_sjob.Type == ISD.EType.Static)
									{
										if (_sjob.IsActive == ischecked)
											break;

										bchanged = true;
										break;
									}
								}

								_isd.Job[j].IsActive = ischecked;
							}
							break;

						default:
							break;
					}
					break;
				}
				i++;
			}

			donotlistentotextchange = false;
			if (bchanged)
			{
				View.EggPtr();
				oConfigData.SaveChanges(eProjectUpdateType.eIDBlocally);
			}
			return true;
		}

		/// <summary>
		/// Applies a text edit. The collection name is saved at once, with no unit lookup. For
		/// other fields, a value is saved only when the text differs from the stored value in
		/// invariant form and parses.
		/// </summary>
		public bool UpdateAfterTextChanged(String id, ISDsTypeOfInfo etype,  String svalue)
		{
			if (donotlistentotextchange)
				return false;

			IConfigData oConfigData =  _projectService.ApplicationConfigData;
			int i = 0;
			int j = 0;
			Double dNewValue = 0.0;
			if (etype == ISDsTypeOfInfo.TB_ISDname)
			{
				oConfigData.ISDsName			= svalue;
				oConfigData.SaveChanges(eProjectUpdateType.eIDBlocally);
				return true;
			}	
			foreach (ISD _isd in oConfigData.ISDs)
			{
				if (oConfigData.NoISDs < i)
					return false;

				if (_isd.ID.ToString(m_Ci) == id)
				{
					switch (etype)
					{
						case ISDsTypeOfInfo.TB_ISDdisplaynameSD:
							{
								if (_isd.Name == svalue)
									break;
								
								_isd.Name			= svalue;
								View.EggPtr();
								oConfigData.SaveChanges(eProjectUpdateType.eIDBlocally);
							}
							break;

						case ISDsTypeOfInfo.TB_UpValue:
							{
								foreach (ISD.SJob _sjob in _isd.Job)
								{
									if (_sjob.Type == ISD.EType.Static)
									{
										// AllowDecimalPoint with invariant culture accepts "1.5",
										// but rejects "1,5", "-1" and exponents. Only a parsed value
										// is written into the limit.
										if ((_sjob.Limits[1].Value.ToString(m_Ci) != svalue) && (Double.TryParse(svalue, NumberStyles.AllowDecimalPoint, m_Ci, out dNewValue)))
										{
											_sjob.Limits[1].Value = dNewValue;
											View.EggPtr();
											oConfigData.SaveChanges(eProjectUpdateType.eIDBlocally);
										}
									}
								}
							}
							break;

						case ISDsTypeOfInfo.TB_InValue:
							{
								foreach (ISD.SJob _sjob in _isd.Job)
								{
									if (_sjob.Type == ISD.EType.Static)
									{
										if ((_sjob.Limits[0].Value.ToString(m_Ci) != svalue) && (Double.TryParse(svalue, NumberStyles.AllowDecimalPoint, m_Ci, out dNewValue)))
										{
											_sjob.Limits[0].Value = dNewValue;
											View.EggPtr();
											oConfigData.SaveChanges(eProjectUpdateType.eIDBlocally);
										}
									}
								}
							}
							break;

						case ISDsTypeOfInfo.TB_LImage:
							{
								foreach (ISD.SJob _sjob in _isd.Job)
								{
									if (_sjob.Type == ISD.EType.Dynamic)
									{
										if ((_sjob.Limits[0].Value.ToString(m_Ci) != svalue) && (Double.TryParse(svalue, NumberStyles.AllowDecimalPoint, m_Ci, out dNewValue)))
										{
											_sjob.Limits[0].Value = dNewValue;
											View.EggPtr();
											oConfigData.SaveChanges(eProjectUpdateType.eIDBlocally);
										}
									}
								}
							}
							break;

						case ISDsTypeOfInfo.TB_TPIValue:
							{
								j = 0;
								foreach (ISD.SJob _sjob in _isd.Job)
								{
									if (_sjob.Type == ISD.EType.Dynamic)
									{
										Double dOldValue = _sjob.FilterTimeConstant;
										// The filter time is written through Job[j], using the
										// index counted alongside the loop.
										if ((dOldValue.ToString(m_Ci) != svalue) && (Double.TryParse(svalue, NumberStyles.AllowDecimalPoint, m_Ci, out dNewValue)))
										{
											_isd.Job[j].FilterTimeConstant = dNewValue;
											View.EggPtr();
											oConfigData.SaveChanges(eProjectUpdateType.eIDBlocally);
										}
									}
									j++;
								}
							}
							break;

						case ISDsTypeOfInfo.TB_APIValue:
							{
								j = 0;
								foreach (ISD.SJob _sjob in _isd.Job)
								{
									if (_sjob.Type == ISD.EType.Static)
									{
										Double dOldValue = _sjob.FilterTimeConstant;
										if ((dOldValue.ToString(m_Ci) != svalue) && (Double.TryParse(svalue, NumberStyles.AllowDecimalPoint, m_Ci, out dNewValue)))
										{
											_isd.Job[j].FilterTimeConstant = dNewValue;
											View.EggPtr();
											oConfigData.SaveChanges(eProjectUpdateType.eIDBlocally);
										}
									}
									j++;
								}
							}
							break;

						default:
							break;
					}
					break;
				}
				i++;
			}
			return true;
		}

		/// <summary>
		/// Only the site activity checkbox, CB_SITEAP, is handled. The first site whose ID matches
		/// is changed and saved.
		/// </summary>
		public bool UpdateAfterCBChanged(String id, ISDsTypeOfInfo etype, UInt32 SiteID, bool ischecked)
		{
			if (donotlistentotextchange)
				return false;

			IConfigData oConfigData =  _projectService.ApplicationConfigData;
			int i = -1;
			foreach (ISD _isd in oConfigData.ISDs)
			{
				i++;
				if (oConfigData.NoISDs < i)
					return false;

				if (_isd.ID.ToString(m_Ci) == id && ISDsTypeOfInfo.CB_SITEAP == etype)
				{
					int j = 0;
					foreach (ISD.SSite site in _isd.Site)
					{
						if (_isd.NoSites < j)
						{
							ErrorInfoHandler.Show(" Site not found: " + SiteID.ToString(m_Ci), " UpdateAfterCBChecked");
						}
						if (site.SiteID != SiteID)
						{
							j++;
							continue;
						}

						_isd.Site[j].IsActive = ischecked;
						View.EggPtr();
                        oConfigData.SaveChanges(eProjectUpdateType.eIDBlocally);

						break;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Site IDs come from the configuration, so they stay unique within the unit given by
		/// id4isd.
		/// </summary>
		public Int16 GenerateID4Site(String id4isd)
		{
			IConfigData	oConfigData = _projectService.ApplicationConfigData;
			return		oConfigData.GenerateID4Site(id4isd);
		}

		/// <summary>
		/// A name is valid for the frequency field only if it belongs to a measurement of the
		/// measurement unit type. Measurements past the configured count are not checked.
		/// </summary>
		public bool IsValidf(String measurementname)
		{
			IConfigData oConfigData =  _projectService.ApplicationConfigData;
			int i = -1;
			foreach (Measurement _measurement in oConfigData.Measurements)
			{
				i++;
				if (i > oConfigData.NoMeasurements)
					break;
				
				if ((_measurement.Name == measurementname) && (_measurement.RefUnitTypeId == UnitTypes.UnitTypeId[(int)IDB._Consts.e_unit_types.ine_type_measurement]))
					return true;
			}
			return false;
		}
		/// <summary>
		/// A name is valid for the rate-of-change field only if it belongs to a measurement of the
		/// calculation unit type.
		/// </summary>
		public bool IsValiddfdt(String measurementname)
		{
      IConfigData oConfigData = _projectService.ApplicationConfigData;
			int i = -1;
			foreach (Measurement _measurement in oConfigData.Measurements)
			{
				i++;
				if (i > oConfigData.NoMeasurements)
					break;
				
				if ((_measurement.Name == measurementname) && (_measurement.RefUnitTypeId == UnitTypes.UnitTypeId[(int)IDB._Consts.e_unit_types.ine_type_calculation]))
					return true;
			}
			return false;
		}

		public bool NameIsDuplicate(String name, String id)
		{
			IConfigData oConfigData = _projectService.ApplicationConfigData;
            return oConfigData.ISDNameIsDuplicate(name, id);
		}

    /// <summary>
    /// Measurements are searched before calculations, so when a measurement and a calculation share
    /// an ID, the measurement's name is returned. Returns null when neither has the ID.
    /// </summary>
    public String GetNameOfMeasurement(Int64 measurementid)
    {
      IConfigData oConfigData = _projectService.ApplicationConfigData;
			int i = -1;
			foreach (Measurement _measurement in oConfigData.Measurements)
			{
				i++;
				if (i > oConfigData.NoMeasurements)
					break;

				if (_measurement.ID != (UInt64)measurementid)
					continue;

				return _measurement.Name;
			}
			i = -1;
			foreach (Calculation _calculation in oConfigData.Calculations)
			{
				i++;
				if (_calculation.ID != (UInt64)measurementid)
					continue;
				
				if (i > oConfigData.NoCalculations)
					break;

				return _calculation.Name;
			}

			return null;
		}

		/// <summary>
		/// Changes the measurement that a site uses. TB_siteSDT skips TP jobs, so it edits the AP
		/// job's input. TB_siteSD skips AP jobs, so it edits the TP job's input. Only the first
		/// input that refers to SiteID is changed, and bSite ends every loop once that input is
		/// reached.
		/// </summary>
		public bool UpdateAfterTextChanged(String id, ISDsTypeOfInfo etype, UInt32 SiteID, long fdfdt)
		{
			if (donotlistentotextchange)
				return false;

			IConfigData oConfigData = _projectService.ApplicationConfigData;
			int i = 0;
			bool bmodified = false;
			bool bSite = false;
			foreach (ISD _isd in oConfigData.ISDs)
			{
				if (oConfigData.NoISDs < i)
					return false;

				if (_isd.ID.ToString(m_Ci) == id)
				{
					int j = 0;
					foreach (ISD.SSite _site in _isd.Site)
					{
						if (_isd.NoSites < j)
						{
							ErrorInfoHandler.Show(" SiteID + " + SiteID.ToString(m_Ci) + " not found. ", "Presenter");
						}

						if (_site.SiteID != SiteID)
						{
							j++;
							continue;
						}
						int k = 0;

						foreach (ISD.SJob _sjob in _isd.Job)
						{
							if (_isd.NoJobs < k)
								return false;

							if ((_sjob.Type == ISD.EType.Dynamic && etype == ISDsTypeOfInfo.TB_siteSDT) ||
								(_sjob.Type == ISD.EType.Static && etype == ISDsTypeOfInfo.TB_siteSD))
							{
								k++;
								continue;
							}
							int l = 0;
							foreach (ISD.SInput _sinput in _sjob.Input)
							{
								if (_sjob.NoInputs < l)
								{
									ErrorInfoHandler.Show(" Input not found 4 " + SiteID.ToString(m_Ci), " UpdateAfterTextChanged ");
								}
								if (SiteID != _sinput.RefSiteID)
								{
									if (bSite)
									{
										break;
									}
									l++;
									continue;
								}
								bSite = true;

								if (etype == ISDsTypeOfInfo.TB_siteSDT && _sjob.Type == ISD.EType.Static)
								{
									if (_isd.Job[k].Input[l].RefID == (ulong)fdfdt)
										break;

									bmodified = true;
									// The ID is stored as 32 bits, so the caller's long must fit
									// in UInt32.
									_isd.Job[k].Input[l].RefID = (UInt32)fdfdt;
									break;
								}
								if (etype == ISDsTypeOfInfo.TB_siteSD && _sjob.Type == ISD.EType.Dynamic)
								{
									bSite = true;
										if (_isd.Job[k].Input[l].RefID == (ulong)fdfdt)
											break;
										else
										{			
											bmodified = true;
											_isd.Job[k].Input[l].RefID = (UInt32)fdfdt;
											break;
										}									
								}
								break;
							}
							if (bSite)
								break;

							k++;
							
						}
						if (bSite)
							break;
					}
				}
				if (bSite)
					break;
				
				i++;
			}

			if (bmodified)
			{
				View.EggPtr();
                oConfigData.SaveChanges(eProjectUpdateType.eIDBlocally);
			}
 
			return true;
		}

		/// <summary>
		/// Deletion and saving are left to the configuration. Nothing is saved when it reports
		/// failure.
		/// </summary>
		public bool DeleteSite(String isdid, String siteid)
		{
			if (donotlistentotextchange)
				return false;

			IConfigData oConfigData = _projectService.ApplicationConfigData;
			if (oConfigData.DeleteSite(isdid, siteid))
			{
				View.EggPtr();
				oConfigData.SaveChanges(eProjectUpdateType.eIDBlocally);
				return true;
			}
			else
				return false;
		}

    public bool DeleteISD(string id)
    {
      IConfigData config = _projectService.ApplicationConfigData; int i = 0;
      foreach (ISD d in config.ISDs)
      {
        if (config.NoISDs < i) 
          return false;

        if (d.ID.ToString(m_Ci) == id && config.DeleteISD(Convert.ToInt32(id, m_Ci)))
        { 
          View.EggPtr(); 
          config.SaveChanges(eProjectUpdateType.eIDBlocally); 
        }
        i++;
      }
      return true;
    }

    /// <summary>
    /// id is not used. The configuration creates the new unit itself.
    /// </summary>
    public bool NewISD(String id)
    {
      IConfigData oConfigData = _projectService.ApplicationConfigData;
      if (oConfigData.NewISD())
      {
        View.EggPtr();
        oConfigData.SaveChanges(eProjectUpdateType.eIDBlocally);
        return true;
      }
      else
        return false;
    }

    /// <summary>
    /// Developer tool: writes the helper data named by the type to a temp file named from that type
    /// and opens it in Notepad. If the file was saved while Notepad was open, its text is
    /// base64-encoded and rewritten as source lines for pasting into the helpers.
    /// </summary>
    public bool Test(Type type)
    {
      IConfigData oConfigData = _projectService.ApplicationConfigData;
      XmlWriter	w		= null;
      XmlWriterSettings wSettings = new XmlWriterSettings();

      // The ".tmp" ending of the temp name is replaced, so the file shown keeps the type name and
      // ends in ".xml".
      String s = Path.GetTempFileName().Replace(".tmp", type.Name + " .xml");

      switch (type.Name)
      {
          case "PDP_CONFIGFunction":
              ITemplateFunctionsHelper temp_func_helper = oConfigData.template_functions_helper;
              ((XSD_HELPER)temp_func_helper).serialize(w,oConfigData, s); break;

          case "PDP_CONFIGEvents":
              ITemplateEventsHelper temp_ev_helper= oConfigData.template_events_helper;
              ((XSD_HELPER)temp_ev_helper).serialize(w, oConfigData, s); break;

          case "PDP_CONFIGCommon":
              IApplicationCommonHelper commv53_helper = oConfigData.common_helper;
              if (commv53_helper == null) {
                  MessageBox.Show(" This funciton is only available if you have got a project loaded. ", " Cannot perform this test in this context."); return false;
              }
              ((XSD_HELPER)commv53_helper).serialize(w, oConfigData, s); break;

          case "PDP_CONFIGApplicationsPSRs":
              IPPSH_HELPER psr_helper = oConfigData.psr_helper;
              if (psr_helper == null) {
                  MessageBox.Show(" This funciton is only available if you have got a project loaded. ", " Cannot perform this test in this context."); return false;
              }
              psr_helper.InitTemplates4New(oConfigData, s); break;

          case "PDP_CONFIGICCPServers":
              IICCPServersHelper svr_helper = oConfigData.iccp_helper;
              if (svr_helper == null)
              {
                  MessageBox.Show(" This funciton is only available if you have got a project loaded. ", " Cannot perform this test in this context."); return false;
              }
              svr_helper.InitTemplates4New(oConfigData, s); break;

          case "PDP_CONFIGUnitType":
              ITemplateUnittypesHelper temp_unittype_helper = oConfigData.template_unittypes_helper;
              ((XSD_HELPER)temp_unittype_helper).serialize(w, oConfigData, s); break;

          case "PDP_CONFIG":
              MessageBox.Show("  reading " + ProjectService.GetTemplateXmlFileName(), 
                " 1st Test: reading the template file. ");

              oConfigData.template_functions_helper = new TEMPLATE_FUNCTIONS_HELPER();
              oConfigData.template_functions_helper.InitTemplateInformation(oConfigData, ProjectService.GetTemplateXmlFileName());
              oConfigData.template_unittypes_helper = new TEMPLATE_UNITTYPES_HELPER();
              oConfigData.template_unittypes_helper.InitTemplateInformation(oConfigData, ProjectService.GetTemplateXmlFileName());
              oConfigData.commonV21_helper = new COMMON_HELPER();
              oConfigData.commonV21_helper.InitTemplateInformation(oConfigData, ProjectService.GetTemplateXmlFileName());
              
              oConfigData.template_events_helper = new TEMPLATE_EVENTS_HELPER();
              oConfigData.template_events_helper.InitTemplateInformation(oConfigData, ProjectService.GetTemplateXmlFileName());

              String strmessage = " We have got " + oConfigData.template_functions.Length + " Functions, " + oConfigData.template_unittypes.Length + " Unittypes and  " + oConfigData.template_events.IncidentKeys.Length + " Incident keys";
              MessageBox.Show(strmessage,
							 " Result of reading the template file ");
              break;

          case "PDP_CONFIGPMUDevice":
              PerformanceTest_HELPER t = new PerformanceTest_HELPER();
#if PERFORMANCE_TEST
              s = t.Build_XML_from_Base64();
#else
              // Build_XML_from_Base64 would decode the test's hidden (Base64) template: it stays out.
              return false;
#endif
              t.SetNoPMUs(100);
              s = t.Generate_PerformanceTest(s, t.GetNoPMUs());
              break;

          default:
              return false;
      }

      // Types whose output goes into the template or config file return here without opening the
      // editor. Only the base64 cases continue.
      switch (type.Name)
      {
          case "PDP_CONFIGApplicationsPSRs":
              MessageBox.Show(" Put the base64-coded information you will see into 'psr_helper.InitTemplates4New'"); break;


          case "PDP_CONFIGICCPServers":
              MessageBox.Show(" Put the base64-coded information you will see into 'iccp_helper.InitTemplates4New'"); break;

          case "PDP_CONFIGFunction":
              MessageBox.Show(" Put the information about Functions/Events/Unittypes into the Template-File: " + ProjectService.GetTemplateXmlFileName()); return false;

          case "PDP_CONFIGEvents":
              MessageBox.Show(" Put the information about Functions/Events/Unittypes into the Template-File: " + ProjectService.GetTemplateXmlFileName()); return false;

          case "PDP_CONFIGCommon":
              MessageBox.Show(" The information about common must be placed into the PDP_Config.xml"); return false;

          case "PDP_CONFIGUnitType":
              MessageBox.Show(" Put the information about Functions/Events/Unittypes into the Template-File: " + ProjectService.GetTemplateXmlFileName()); return false;

          case "PDP_CONFIGPMUDevice":
              MessageBox.Show(" Put the base64-coded information you will see into 'PerformanceTest_Helper.Build_XML_from_Base64'"); break;

          default:
              return false;
      }

      ProcessStartInfo psiSort =
        new ProcessStartInfo("notepad.exe", s);
      psiSort.WindowStyle = ProcessWindowStyle.Maximized;
      Process pSort = Process.Start(psiSort);

      // A save is detected by comparing last-write times taken before and after Notepad closes.
      // Closing without saving skips the encoding.
      DateTime dateFileLastModification = File.GetLastWriteTime(s);
      pSort.WaitForExit();
      DateTime dateFileLastModificationAfter = File.GetLastWriteTime(s);
      if (dateFileLastModificationAfter > dateFileLastModification)
      {
          String sTemp = null;
          String sMessage4User = File.ReadAllText(s);
          sTemp = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(sMessage4User));

          StringBuilder SB = new StringBuilder("");
          int i = 0; 
					// Cuts the base64 text into pieces of 192 characters, one Append line each.
					// For example, 400 characters give lines of 192, 192 and 16.
					while ( i < sTemp.Length)
          {SB.Append("MyStringBuilder.Append(\"" + sTemp.Substring(i, System.Math.Min(192, sTemp.Length - i))+"\");\n");
              i = i + 192;
          }

          File.WriteAllText(s, SB.ToString());

          ProcessStartInfo psiShow =
              new ProcessStartInfo(ProjectService.GetConfigDirectoryName() + "\\fiedit.exe", "\"" + s + "\"");
          psiShow.WindowStyle = ProcessWindowStyle.Maximized;
          Process pShow = Process.Start(psiShow);
          pShow.WaitForExit();
      }
      // The temp file is deleted in every case that reaches this point, whether or not it was
      // edited.
      File.Delete(s);

      return true;
    }

    /// <summary>
    /// Copies the unit whose ID matches and saves when the copy succeeds. It returns true even when
    /// no unit has that ID.
    /// </summary>
    public bool DuplicateISD(string id)
    {
      View.EggPtr();
      IConfigData oConfigData = _projectService.ApplicationConfigData;
      int i = 0;
      foreach (ISD _isd in oConfigData.ISDs)
      {
        if (oConfigData.NoISDs < i)
        {
          return false;
        }
        if (_isd.ID.ToString(m_Ci) == id)
        {
          if (oConfigData.DuplicateISD(Convert.ToInt32(id, m_Ci)))
          {
            View.EggPtr();
            oConfigData.SaveChanges(eProjectUpdateType.eIDBlocally);
          }
          return true;
        }
        i++;
      }
      return true;
    }
    
  }// Class
}
