/*
 * Presents and edits one calculation in a details view: it reads calculations, measurements and
 * functions from an injected calculation service, finds them by ID, name or description with
 * linear scans, and pushes the results to the view. Event-broker subscriptions drive the main
 * transitions: a new calculation, a project load, duplicate mode, and filling the view from the
 * selected calculation. m_FunctionID holds the function currently shown. When another formula is
 * picked, AdjustViewOnSelectedFormula compares the new function with that previous one to decide
 * whether the existing operands are kept or the input fields are reset. Every method dereferences
 * m_CalculationService, so the presenter is usable only after the container has injected it.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;

namespace Siemens.Energy.Siguard.Engineer.CalculationModule
{
	/// <summary>
	/// Connects the ICalculationDetails view to the calculation service; its only state of its own
	/// is the shown function ID, the previous calculation's function ID and the duplicate flag.
	/// </summary>
	public class CalculationDetailsPresenter:Presenter<ICalculationDetails>
	{
		/// <summary>
		/// Used to format IDs in messages and the "[n]" names in CheckOnInvalidName, so the text
		/// does not depend on the user's regional settings.
		/// </summary>
		CultureInfo m_CI = CultureInfo.InvariantCulture;
		/// <summary>
		/// Set to true by the duplicate event; nothing in this class sets it back to false.
		/// </summary>
		public bool bDuplicateCalculatedMeasurement { get { return m_bDuplicateCalculatedMeasurement; } set { m_bDuplicateCalculatedMeasurement = value; } }
		
		/// <summary>
		/// 0 means no function is shown. It is cleared by the new-calculation event and set when
		/// parameters are shown or a formula is chosen, where its old value serves as the previous
		/// function.
		/// </summary>
		private short                                      m_FunctionID;
		private ICalculationService				m_CalculationService = null;
		private bool                                       m_bDuplicateCalculatedMeasurement = false;
		/// <summary>
		/// Captures the calculation's RefFunctionID on entry to AdjustViewOnSelectedFormula, before
		/// any input reset changes that calculation.
		/// </summary>
		private short                                      m_LastCalculationFunctionID;

		/// <summary>
		/// Injected by the CAB container when the presenter is built; the property has no getter,
		/// and all access goes through the field.
		/// </summary>
		[ServiceDependency]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
		public ICalculationService CalculationService
		{
			set { this.m_CalculationService = value; }
		}

		public override void OnViewReady()
		{
			base.OnViewReady();
		}

		public override void OnCloseView()
		{
			CloseView();
		}

		/// <summary>
		/// Linear scan bounded by GetMeasurementsCounts() rather than the array length; returns the
		/// element held in the service array itself, or null when no ID matches.
		/// </summary>
		public Measurement GetMeasurementByID(uint	iMeasurementID)
		{
			for( int ii=0; ii<m_CalculationService.GetMeasurementsCounts(); ii++)
				if(m_CalculationService.AllMeasurements[ii].ID==iMeasurementID)
					return m_CalculationService.AllMeasurements[ii];

			return null;
		}

		/// <summary>
		/// Same scan over calculations; callers in this class pass the result through
		/// HCloner.DeepCopy before using it.
		/// </summary>
		public Calculation GetCalculationByID(uint	iCalculationID)
		{
			for( int ii=0; ii<m_CalculationService.GetCalculationCounts(); ii++)
				if(m_CalculationService.AllCalculations[ii].ID==iCalculationID)
					return m_CalculationService.AllCalculations[ii];
			
			return null;
		}
		
		/// <summary>
		/// Stores the result of HCloner.DeepCopy in the slot with the same ID rather than the
		/// caller's object; when no ID matches, nothing is stored.
		/// </summary>
		public void UpdateCalculationInCalculationArray(Calculation MyCalculation)
		{
			for( int ii=0; ii<m_CalculationService.GetCalculationCounts(); ii++)
				if(m_CalculationService.AllCalculations[ii].ID==MyCalculation.ID)
				{
					m_CalculationService.AllCalculations[ii] = HCloner.DeepCopy( MyCalculation );
					return;
				}
		}

		/// <summary>
		/// Resetting to 0 makes the next formula selection take the "case 0" branch, so no previous
		/// operands are carried over.
		/// </summary>
		[EventSubscription("NewCalculationIsCreated")]
		public void OnNewCalculationIsCreated(object sender, EventArgs e)
		{
			m_FunctionID = 0;
		}

		[EventSubscription("DuplicateCalculatedMeasurementInCalculationDetails")]
		public void DuplicateCalculatedMeasurementInCalculationDetails(object sender, EventArgs e)
		{
			// The flag is set before the view switches to its duplicate state.
			bDuplicateCalculatedMeasurement = true;
			View.SetCalculatedObjectOnDuplicateState();
		}

		[EventSubscription("SetCalculationDetailsToDefaultState")]
		public void SetCalculationDetailsToDefaultState(object sender, EventArgs e)
		{
			View.SetToStandardState();
		}

		/// <summary>
		/// Only an empty project changes the view: the saved calculation is cleared and the
		/// controls return to standard state; otherwise this handler does nothing.
		/// </summary>
		[EventSubscription("ProjectEventDataReady")]
		public void OnUpdateProjectData(object sender, EventArgs e)
		{
			if (this.m_CalculationService.GetCalculationCounts() == 0)
			{
				View.SaveActualCalculation(null);
				View.SetToStandardState();
			}
		}
		
		/// <summary>
		/// Fills the view from the selected calculation. It works on HCloner.DeepCopy of that
		/// calculation, so slots created below are written into the object handed to
		/// SaveActualCalculation. The static parts are shown first; operand rows follow only when a
		/// function is referenced, and control enabling always comes last.
		/// </summary>
		[EventSubscription("SetCalcParametersInCalculationDetails")]
		public void OnSetCalcParametersInCalculationDetails(object sender, EventArgs e)
		{
			string sDevInput = "";
			string sUnitType = "";
			string sTransducerCaps = "";
			Int16 shUnitType = 0;
			Measurement objMeasurement = null;
			Calculation objCalculation = null;
			CultureInfo ci = CultureInfo.InvariantCulture;
			UnitTypes TransformUnits = new UnitTypes();
			Func objFunc = m_CalculationService.GetFunctionOfSelectedCalculation();
			Calculation MyCalculation = HCloner.DeepCopy( m_CalculationService.GetSelectedCalculation() );

			View.SetControlsOnUnvisible();
			View.SetTreeViewTitleIsChanged();
			View.SaveActualCalculation(MyCalculation);
			View.FillCBFunctionNames(m_CalculationService.AllFunctions, m_CalculationService.GetFunctionCounts());
			// The factor uses the invariant culture, so 1.5 is shown as "1.5" in every locale.
			View.ShowCalcnameAndCalcfactor(MyCalculation.Name, MyCalculation.Factor.ToString( ci ), MyCalculation.ID );
			View.ShowFormulaDetails(objFunc);
			View.SetArchiveState(MyCalculation);
			
			// A RefFunctionID of 0 means no function is assigned; then no input rows are filled.
			if(MyCalculation.RefFunctionID != 0)	
			{
				// objFunc is used here on the assumption that a calculation with a function gives
				// a non-null function from the service.
				m_FunctionID = objFunc.FunctionID;
				// NoRefIDs is the index of the last operand, so NoRefIDs 2 gives three inputs, 0
				// to 2; -1 means none.
				View.SetInputTextboxesBackgroundColor(MyCalculation.NoRefIDs+1);
				for(int ii=0; ii<MyCalculation.NoRefIDs+1; ii++)
				{
					objMeasurement = null;
					objCalculation = null;
					// Null slots are replaced with Operand(0) so the reads of RefID and ConstValue
					// below have an object to work on.
					if(MyCalculation.Operands[ii] == null)
						MyCalculation.Operands[ii] = new Operand(0);
					// Used here only to tell a known ID from "IDNOTDEFINED"; the unit-type out
					// value is not used by this method.
					sTransducerCaps = this.GetUnitTypeByDeviceIDAsString(MyCalculation.Operands[ii].RefID, out shUnitType );
					// A nonzero ID known as a measurement or calculation is shown by the name of
					// the referenced object; any other operand is shown as a constant or as empty.
					if(sTransducerCaps != "IDNOTDEFINED" && MyCalculation.Operands[ii] != 0)
					{
						// Measurements are searched first, so an ID found only among calculations
						// reaches the else branch.
						objMeasurement = GetMeasurementByID(MyCalculation.Operands[ii].RefID );
						if(objMeasurement != null)
						{
							sDevInput = objMeasurement.Name;
							objMeasurement.Type.ToString();
							sUnitType = TransformUnits.GetUnit(objMeasurement.RefUnitTypeId).ToString();
							// An empty unit text means RefUnitTypeId is not a known unit; the user
							// is told and the text becomes "Error".
							if(sUnitType == "")
							{
								View.ProofCalcDetailsCursor();
								ErrorInfoHandler.Show("The RefUnitTypeID of the measurement "+sDevInput+" is not valid !", "Unit type doesn't exist" );
								sUnitType = "Error";
							}
						}
						else
						{
							objCalculation = HCloner.DeepCopy( GetCalculationByID(MyCalculation.Operands[ii]) );
							if(objCalculation != null)
							{
								sDevInput = objCalculation.Name;
								objCalculation.Type.ToString();
								sUnitType = TransformUnits.GetUnit(objCalculation.RefUnitTypeId).ToString();
								if(sUnitType == "")
								{
									View.ProofCalcDetailsCursor();
									ErrorInfoHandler.Show("The RefUnitTypeID of the calculation "+sDevInput+" is not valid !", "Unit type doesn't exist" );
									sUnitType = "Error";
								}
							}
							else
							{
								View.ProofCalcDetailsCursor();
								ErrorInfoHandler.Show(MyCalculation.Operands[ii].RefID.ToString( m_CI ), "It doesn't exist any Maesurement or Calculation with this ID!");
								// Leaves the loop, so the later operand rows stay unfilled; the
								// enabling calls after the loop still run.
								break;
							}
						}
						View.SetEntriesInControls(ii, sDevInput, MyCalculation.Operands[ii], m_CalculationService.GetFunctionOfSelectedCalculation(), MyCalculation);
					}
					else 
					{
						// A NaN ConstValue marks an operand with neither a reference nor a
						// constant, and it is shown as empty text.
						if(!Double.IsNaN(MyCalculation.Operands[ii].ConstValue))
							sDevInput = MyCalculation.Operands[ii].ToString(CultureInfo.InvariantCulture);
						else
						{
							sDevInput = "";
							sUnitType = "";
						}
						
						View.SetEntriesInControls(ii, sDevInput, MyCalculation.Operands[ii], m_CalculationService.GetFunctionOfSelectedCalculation(), MyCalculation);
					}
				}
			}

			// Reached on every path: with no function, after all rows, or after an early break.
			View.EnableArchiveCheckbox();
			View.EnableRequiredControls();
		}

		/// <summary>
		/// The first loop finds the first calculation with this name; the second returns true only
		/// if another calculation with a different ID has the same name. Example: "A" with ID 3 and
		/// "A" with ID 7 gives a first match of 3, then 7 differs, so true. A name used once gives
		/// false.
		/// </summary>
		public bool  CheckOnExistsCalculationName(string sCalcName)
		{
			Calculation objCalculation = null;
			
			for( int ii=0; ii<m_CalculationService.GetCalculationCounts(); ii++)
				if(m_CalculationService.AllCalculations[ii].Name == sCalcName)
				{
					objCalculation = HCloner.DeepCopy( m_CalculationService.AllCalculations[ii] );
					break;
				}

			for( int ii=0; ii<m_CalculationService.GetCalculationCounts(); ii++)
				if(m_CalculationService.AllCalculations[ii].Name == sCalcName && m_CalculationService.AllCalculations[ii].ID != objCalculation.ID)
					return true;	

			return false;
		}

		public bool  CheckOnInvalidName(Calculation currentCalculation)
		{
			int ii = 0;						
						
			// The emptiness test comes first so that Name[0] is never read on an empty string.
			if (currentCalculation.Name != "" && currentCalculation.Name[0] == '[')
			{							
				//check whether caluclation name is a default caluclation name like "[n]"
				for( ii = 0; ii < m_CalculationService.MaxCalculations; ii++)
					if(currentCalculation.Name == "[" + ii.ToString( m_CI ) + "]")
						return true;											
			}

			return false;
		}

		/// <summary>
		/// Returns 0 for a usable name, 1 for a default-style "[n]" name and 2 for a name held by
		/// another calculation. The "[n]" check wins, and skipping equal IDs lets a calculation
		/// keep its own name.
		/// </summary>
		public int CheckOnValidName(Calculation currentCalculation)
		{
			int ii = 0;
			
            //check whether Calculation names are valid
			if(CheckOnInvalidName(currentCalculation))
                return 1;

			//check whether Calculation names are already in use
			for(ii = 0; ii < m_CalculationService.GetCalculationCounts(); ii++)
				if(m_CalculationService.AllCalculations[ii].Name == currentCalculation.Name && m_CalculationService.AllCalculations[ii].ID != currentCalculation.ID)
					return 2;

			return 0;
		}

		public void DoUpdateItemInCalculationsTreeView(Calculation currentCalculation)
		{
			this.m_CalculationService.UpdateItemInCalculationsTreeView(currentCalculation);
		}

		public uint GetMySavedMeasurementID()
		{
			return this.m_CalculationService.GetSavedMeasurementID();
		}

		/// <summary>
		/// Looks up the ID among measurements first, then calculations, and returns the unit text
		/// with its ID in the out parameter. ID 0 returns "" and 0 without searching; an unknown
		/// nonzero ID returns "IDNOTDEFINED" and 0. The Int64 parameter accepts both the uint IDs
		/// and the RefID passed by callers.
		/// </summary>
		public string GetUnitTypeByDeviceIDAsString(Int64 lDeviceID, out Int16 shUnitTypeId)
		{
			Calculation[]  AllCalculations = m_CalculationService.AllCalculations;
			Measurement[]  AllMeasurements = m_CalculationService.AllMeasurements;
			UnitTypes TransformUnits = new UnitTypes();
			string sUnitType = "";
			bool bFound = false;
			int ii = 0;
			// The out parameter is assigned before any branch, as C# requires on every return
			// path.
			shUnitTypeId = 0;

			if(lDeviceID != 0)
			{
				for( ii=0; ii<m_CalculationService.GetMeasurementsCounts(); ii++)
				{
					if(AllMeasurements[ii].ID == lDeviceID)
					{
						shUnitTypeId = AllMeasurements[ii].RefUnitTypeId;
						sUnitType = TransformUnits.GetUnit(AllMeasurements[ii].RefUnitTypeId).ToString();
						bFound = true;
						break;
					}
				}

				if(!bFound)
				{
					for( ii=0; ii<m_CalculationService.GetCalculationCounts(); ii++)
                    {
                        if (AllCalculations[ii].ID == lDeviceID)
                        {
                            shUnitTypeId = AllCalculations[ii].RefUnitTypeId;
                            sUnitType = TransformUnits.GetUnit(AllCalculations[ii].RefUnitTypeId).ToString();
                            bFound = true;
                            break;
                        }
                    }
				}
				
				if(!bFound)
				{
					shUnitTypeId = 0;
					return "IDNOTDEFINED";
				}

				return sUnitType;
			}
			else
				return sUnitType;
		}
		
		/// <summary>
		/// With no function, clears the current slots, sets NoRefIDs to -1 and returns without
		/// touching the view. Otherwise it optionally clears the operands and resets the unit type,
		/// fills slots up to the function's input count, chooses a compatible unit type, and pushes
		/// empty rows to the view before saving the calculation.
		/// </summary>
		private void ShowEmptyInputFields(Func MyFunc, Calculation MyCalculation, bool eraseInputIDs)
		{
			string sDevInput = "";

			if(MyFunc == null)
			{
				for(int ii=0; ii<MyCalculation.NoRefIDs+1; ii++)
				{
                    MyCalculation.Operands[ii] = null;
					MyCalculation.Operands[ii] = new Operand(0);
				}
				MyCalculation.NoRefIDs = -1;
				return;
			}

			// Erasing is requested by TakePreviousCalculation when the calculation is switching to
			// a function other than its own RefFunctionID.
			if(eraseInputIDs)
			{
				MyCalculation.RefUnitTypeId = MyFunc.RefUnitTypeID;
                for (int ii = 0; ii < MyCalculation.NoRefIDs + 1; ii++)
                {
                    MyCalculation.Operands[ii] = null;
					MyCalculation.Operands[ii] = new Operand(0);
                }
			}

			// When the new function has more inputs than before, the extra slots are created here;
			// Operands must hold at least InputCount elements.
			for(int ii=0; ii<MyFunc.InputCount; ii++)
			{
				if(MyCalculation.Operands[ii] == null)
					MyCalculation.Operands[ii] = new Operand(0);
			}

			// For example, InputCount 3 gives NoRefIDs 2, matching the "count minus one"
			// convention used by the other loops.
			MyCalculation.NoRefIDs = (Int16)(MyFunc.InputCount-1);
			for(int ii=0; ii<MyFunc.InputCount; ii++)
			{
				MyFunc.OutType.ToString();
				sDevInput = MyFunc.InType[ii].ToString();
				switch(sDevInput)
				{
					case "CPhasor":
						sDevInput = "A";
						break;
					case "VPhasor":
						sDevInput = "V";
						break;
					default:
						break;
                }
				
				// Assigned inside the loop, so with InputCount 0 neither RefFunctionID nor the
				// unit type changes.
				MyCalculation.RefFunctionID = MyFunc.FunctionID;
                // The current unit type is kept when it fits the output: a phasor keeps V or A,
                // and an analog output keeps any value from Deg to Ohm inclusive by enum number.
                // Anything else falls back to the function's RefUnitTypeID. Example: a calculation
                // in A switched to a phasor function stays in A.
                switch (MyFunc.OutType)
                {
                    case Func.EInOutType.Phasor:
                        if (MyCalculation.RefUnitTypeId != (Int16)Measurement.EUnitTypeId.V && MyCalculation.RefUnitTypeId != (Int16)Measurement.EUnitTypeId.A)
                            MyCalculation.RefUnitTypeId = MyFunc.RefUnitTypeID;
                        break;
                    case Func.EInOutType.Analog:
                        if (MyCalculation.RefUnitTypeId < (Int16)Measurement.EUnitTypeId.Deg || MyCalculation.RefUnitTypeId > (Int16)Measurement.EUnitTypeId.Ohm)
                            MyCalculation.RefUnitTypeId = MyFunc.RefUnitTypeID;
                        break;
                    default:
                        MyCalculation.RefUnitTypeId = MyFunc.RefUnitTypeID;
                        break;
                }
				// Runs after RefFunctionID and the unit type are set, so the service derives the
				// input unit types from the new function.
				m_CalculationService.SetCalculationInputUnitTypesWithSelectedFunction( MyCalculation );
				View.SetEntriesInControls(ii, "", 0, MyFunc, MyCalculation );
			}
			// The calculation is saved to the view only after all rows are set, so the view
			// receives the final NoRefIDs and operands.
			View.SaveActualCalculation( MyCalculation );
			View.SetInputTextboxesBackgroundColor(MyFunc.InputCount);
		}

		/// <summary>
		/// Redisplays the calculation's existing operands with the same lookup rules as the
		/// parameter handler, casting each operand to a UInt32 ID. A null calculation leaves the
		/// view unchanged, and the calculation is not saved to the view here.
		/// </summary>
		private void ShowFullInputFields(Calculation MyCalculation)
		{
			UnitTypes TransformUnits = new UnitTypes();
			Measurement objMeasurement = null;
			Calculation objCalculation = null;
			Func[] aFuncs = m_CalculationService.AllFunctions;
			string sUnitType = "";
			string objName = "";
			string sTransducerCaps = "";
			Int16 shUnitType = 0;
			
			if(MyCalculation != null)
			{
				for(int ii=0; ii<MyCalculation.NoRefIDs+1; ii++)
				{
					objMeasurement = null;
					objCalculation = null;
					if(MyCalculation.Operands[ii] == null)
						MyCalculation.Operands[ii] = new Operand(0);
					sTransducerCaps = this.GetUnitTypeByDeviceIDAsString((UInt32)MyCalculation.Operands[ii], out shUnitType );
					if(sTransducerCaps != "IDNOTDEFINED" && ((UInt32)MyCalculation.Operands[ii]) != 0)
					{
						objMeasurement = GetMeasurementByID((UInt32)(MyCalculation.Operands[ii]) );
						if(objMeasurement != null)
						{
							objName = objMeasurement.Name;
							objMeasurement.Type.ToString();
							sUnitType = TransformUnits.GetUnit(objMeasurement.RefUnitTypeId).ToString();
							
							if(sUnitType == "")
							{
								View.ProofCalcDetailsCursor();
								ErrorInfoHandler.Show("The RefUnitTypeID of the measurement "+objName+" is not valid !", "Unit type doesn't exist" );
								sUnitType = "Error";
							}
						}
						else
						{
							objCalculation = HCloner.DeepCopy( GetCalculationByID((UInt32)MyCalculation.Operands[ii]) );
							if(objCalculation != null)
							{
								objName = objCalculation.Name;
								objCalculation.Type.ToString();
								sUnitType = TransformUnits.GetUnit(objCalculation.RefUnitTypeId).ToString();

								if(sUnitType == "")
								{
									View.ProofCalcDetailsCursor();
									ErrorInfoHandler.Show("The RefUnitTypeID of the calculation "+objName+" is not valid !", "Unit type doesn't exist" );
									sUnitType = "Error";
								}
							}
							else
							{
								View.ProofCalcDetailsCursor();
								ErrorInfoHandler.Show(MyCalculation.Operands[ii].ToString(), "It doesn't exist any Maesurement or Calculation with this ID!");
								// Leaves the loop with later rows unfilled; the text-box colouring
								// below still runs.
								break;
							}
						}
						View.SetEntriesInControls(ii, objName, MyCalculation.Operands[ii], m_CalculationService.GetFunctionOfSelectedCalculation(), MyCalculation);
                    }
					else 
					{
						if(!Double.IsNaN(MyCalculation.Operands[ii].ConstValue))
						{
							View.SetEntriesInControls(ii, MyCalculation.Operands[ii].ToString(CultureInfo.InvariantCulture), MyCalculation.Operands[ii], m_CalculationService.GetFunctionOfSelectedCalculation(), MyCalculation);
						}
						else
							View.SetEntriesInControls(ii, "", 0, m_CalculationService.GetFunctionOfSelectedCalculation(), MyCalculation);
					}
				}
				View.SetInputTextboxesBackgroundColor(MyCalculation.NoRefIDs+1);
			}
		}

		/// <summary>
		/// prevFuncIDs is the group that contains the previously shown function. A new function in
		/// that group keeps the operands and returns true. Otherwise the fields are reset and false
		/// is returned; the operands are erased only when the calculation's RefFunctionID differs
		/// from the new function.
		/// </summary>
		private bool TakePreviousCalculation( List<int> prevFuncIDs, Calculation currentCalculation, Func currentFunc)
		{
		    if(!prevFuncIDs.Contains(currentFunc.FunctionID))
			{
				if(currentCalculation.RefFunctionID != currentFunc.FunctionID)
					ShowEmptyInputFields( currentFunc, currentCalculation, true );
				else
					ShowEmptyInputFields( currentFunc, currentCalculation, false );
			}
			else if(prevFuncIDs.Contains(currentFunc.FunctionID))
			{
				ShowFullInputFields(currentCalculation);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reacts to a formula picked by its description. " Undefined", with its leading space,
		/// clears the function when one was shown. Otherwise the matching function becomes current,
		/// and the old and new functions' groups decide between keeping and resetting the inputs. A
		/// change is then reported when the description differs from the calculation's function. A
		/// description that matches nothing, or " Undefined" with no previous function, leaves
		/// everything unchanged.
		/// </summary>
		public void AdjustViewOnSelectedFormula(string formulaDescription, Calculation currentCalculation)
		{
			Func[] aFuncs = m_CalculationService.AllFunctions;
			// Taken before m_FunctionID is overwritten, so it still names the previously shown
			// function.
			int iLastFuncID = m_FunctionID;

			// Save function ID of the last checked calculation
			m_LastCalculationFunctionID = currentCalculation.RefFunctionID;

			// Is last checked Calculation from treeview undefined?
			string lastFuncDescription = "";
			Boolean bIsPrevCalculation = false;

			if(formulaDescription==" Undefined" && iLastFuncID!=0)
			{
				m_FunctionID = 0;
				m_CalculationService.SetCalculationInputUnitTypesWithSelectedFunction( currentCalculation );
				View.SetInputControlsOnUnvisible();
				// The change is reported to the view only when the calculation itself had a
				// function.
				if(m_LastCalculationFunctionID!=0)
				{
					View.SetValueOfCalcFunctionIsChanged(true, null, false);
					return;
				}
			}
			else
			{
				for(int ii=0; ii<m_CalculationService.GetFunctionCounts(); ii++)
				{
					if(aFuncs[ii].Description == formulaDescription)
					{
						m_FunctionID = aFuncs[ii].FunctionID;
						View.SetInputControlsOnUnvisible();
					
						// Functions in the same listed group share operands. Example: previous 9
						// and new 11 are both in 8–11, so the inputs are kept and
						// bIsPrevCalculation is true; previous 9 and new 12 reset them. Previous 0
						// shows no inputs and reports false. An unlisted ID such as 4 forms a
						// group by itself, so only reselecting that same function keeps the
						// operands.
						switch (iLastFuncID)
						{
							case 12:
							case 13:
							case 14:
								List<int> newFuncIDsGroup1 = new List<int>();
								newFuncIDsGroup1.Add(12);
								newFuncIDsGroup1.Add(13);
								newFuncIDsGroup1.Add(14);
								bIsPrevCalculation = TakePreviousCalculation(newFuncIDsGroup1, currentCalculation, aFuncs[ii]);
							break;
							case 8:
							case 9:
							case 10:
							case 11:
								List<int> newFuncIDsGroup2 = new List<int>();
								newFuncIDsGroup2.Add(8);
								newFuncIDsGroup2.Add(9);
								newFuncIDsGroup2.Add(10);
								newFuncIDsGroup2.Add(11);
								bIsPrevCalculation = TakePreviousCalculation(newFuncIDsGroup2, currentCalculation, aFuncs[ii]);
							break;
							case 18:
							case 19:
							case 20:
							case 21:
								List<int> newFuncIDsGroup3 = new List<int>();
								newFuncIDsGroup3.Add(18);
								newFuncIDsGroup3.Add(19);
								newFuncIDsGroup3.Add(20);
								newFuncIDsGroup3.Add(21);
								bIsPrevCalculation = TakePreviousCalculation(newFuncIDsGroup3, currentCalculation, aFuncs[ii]);
							break;
							case 1:
							case 2:
							case 3:
							case 7:
								List<int> newFuncIDsGroup4 = new List<int>();
								newFuncIDsGroup4.Add(1);
								newFuncIDsGroup4.Add(2);
								newFuncIDsGroup4.Add(3);
								newFuncIDsGroup4.Add(7);
								bIsPrevCalculation = TakePreviousCalculation(newFuncIDsGroup4, currentCalculation, aFuncs[ii]);
							break;
							case 15:
							case 16:
							case 17:
								List<int> newFuncIDsGroup5 = new List<int>();
								newFuncIDsGroup5.Add(15);
								newFuncIDsGroup5.Add(16);
								newFuncIDsGroup5.Add(17);
								bIsPrevCalculation = TakePreviousCalculation(newFuncIDsGroup5, currentCalculation, aFuncs[ii]);
							break;
							case 5:
							case 6:
								List<int> newFuncIDsGroup6 = new List<int>();
								newFuncIDsGroup6.Add(5);
								newFuncIDsGroup6.Add(6);
								bIsPrevCalculation = TakePreviousCalculation(newFuncIDsGroup6, currentCalculation, aFuncs[ii]);
							break;
							case 23:
							case 24:
							case 25:
							case 26:
								List<int> newFuncIDsGroup7 = new List<int>();
								newFuncIDsGroup7.Add(23);
								newFuncIDsGroup7.Add(24);
								newFuncIDsGroup7.Add(25);
								newFuncIDsGroup7.Add(26);
								bIsPrevCalculation = TakePreviousCalculation(newFuncIDsGroup7, currentCalculation, aFuncs[ii]);
							break;
							case 27:
							case 28:
							case 29:
								List<int> newFuncIDsGroup8 = new List<int>();
								newFuncIDsGroup8.Add(27);
								newFuncIDsGroup8.Add(28);
								newFuncIDsGroup8.Add(29);
								bIsPrevCalculation = TakePreviousCalculation(newFuncIDsGroup8, currentCalculation, aFuncs[ii]);
							break;
							case 30:
							case 31:
							case 33:
								List<int> newFuncIDsGroup9 = new List<int>();
								newFuncIDsGroup9.Add(30);
								newFuncIDsGroup9.Add(31);
								newFuncIDsGroup9.Add(33);
								bIsPrevCalculation = TakePreviousCalculation(newFuncIDsGroup9, currentCalculation, aFuncs[ii]);
							break;
							case 0 :
								break;
							default :
								List<int> newFuncIDsDefault = new List<int>();
								newFuncIDsDefault.Add(iLastFuncID);
								bIsPrevCalculation = TakePreviousCalculation(newFuncIDsDefault, currentCalculation, aFuncs[ii]);
							break;
						} 

						//check if the function changed on treeview, for checked Calculation. 
						//This could be happened because of the selection of an other
						//function or selection of another calculation in the treeview
						for (int jj= 0; jj<m_CalculationService.GetFunctionCounts(); jj++)
						{
							if(aFuncs[jj].FunctionID == m_LastCalculationFunctionID)
							{
								lastFuncDescription = aFuncs[jj].Description;
								break;
							}
						}
						// lastFuncDescription stays "" when the calculation's function is not
						// found, for example RefFunctionID 0, so any real description counts as a
						// change.
						if(lastFuncDescription != formulaDescription)
							View.SetValueOfCalcFunctionIsChanged(true, aFuncs[ii], bIsPrevCalculation);
						
						View.ShowFormulaName(aFuncs[ii]);
						return;
					}
				}
			}
		}
		
		public void UpdateCalculationInTreeview(Calculation currentCalculation)
		{
			m_CalculationService.UpdateItemInCalculationsTreeView(currentCalculation);
		}
		
		/// <summary>
		/// The type is set to NONE first, then taken from the output type of the referenced
		/// function when that function is found. The service update comes before the redisplay, so
		/// the rows show the calculation as stored.
		/// </summary>
		public void UpdateActualCalculation(Calculation currentCalculation, eProjectUpdateType kindOfUpdate)
		{
			currentCalculation.Type = Calculation.CTypes.NONE;

			if(currentCalculation.RefFunctionID != 0)
			{
				for(int ii=0; ii<m_CalculationService.GetFunctionCounts(); ii++)
				{
					if(m_CalculationService.AllFunctions[ii].FunctionID == currentCalculation.RefFunctionID)
					{
						Func objTempFunc = m_CalculationService.AllFunctions[ii];

						currentCalculation.Type = ConvertEInOutTypeToCTypes( objTempFunc.OutType);
						break;
					}
				}
			}

			m_CalculationService.UpdateActualCalculation(currentCalculation, kindOfUpdate);
			ShowFullInputFields(currentCalculation);
		}

		/// <summary>
		/// Maps function output types to calculation types: all phasor kinds become PHASOR; Analog,
		/// MV and HealthyPhasor become MV; Digital becomes BOOL; anything else becomes NONE.
		/// </summary>
		public Calculation.CTypes ConvertEInOutTypeToCTypes( Func.EInOutType inOutType)
		{
			switch (inOutType)
			{
				case Func.EInOutType.Phasor:
				case Func.EInOutType.CPhasor:
				case Func.EInOutType.VPhasor:
					return Calculation.CTypes.PHASOR;

				case Func.EInOutType.Analog:
				case Func.EInOutType.MV:
				case Func.EInOutType.HealthyPhasor:
					return Calculation.CTypes.MV;

				case Func.EInOutType.Digital:
					return Calculation.CTypes.BOOL;

				default:					
					return Calculation.CTypes.NONE;
			}
		}

		public Calculation GetActualCalculation()
		{
			return m_CalculationService.GetSelectedCalculation();
		}

		/// <summary>
		/// Returns the first function with exactly this description, or null.
		/// </summary>
		public Func GetFuncFromDescription(string sFuncDescription)
		{
			Func objFunc = null;
			Func[]  aFuncs = m_CalculationService.AllFunctions;
			
			for(int ii=0; ii<m_CalculationService.GetFunctionCounts(); ii++)
				if(aFuncs[ii].Description == sFuncDescription)
				{
					objFunc = aFuncs[ii];
					break;
				}
			return objFunc;
		}
		
		public void DoUpdateCalculationsTreeView()
		{
			m_CalculationService.UpdateCalculationsTreeView(0);
		}
		
		public bool IsSelectedNodeRoot()
		{
			return m_CalculationService.SelectedNodeIsRoot;
		}

		public bool  GetTreeviewTitelChanged()
		{
			return m_CalculationService.TreeviewTitelChanged;
		}

		public void SetTreeviewTitelChanged( bool bValue )
		{
			m_CalculationService.TreeviewTitelChanged = bValue;
		}

		public string GetNewCalculationName(UInt32 CalcID)
		{
			return m_CalculationService.GetANewCalcName(CalcID);
		}

		public void OnSelectItemInTreeView(Calculation MyCalculation)
		{
			m_CalculationService.OnSelectItemInTreeView(MyCalculation);
		}

		[EventSubscription("CheckOnCalculationUpdate")]
		public void OnCheckOnCalculationUpdate(object sender, EventArgs e)
		{
			View.UpdateCalculationArray(); 
		}

		public bool OnGetCalculationInputUnitType(Calculation MyCalc, out Int16[] iTypes)
		{
			return m_CalculationService.GetCalculationInputUnitType(MyCalc, out iTypes);
		}

		public void OnSetCalculationInputUnitType (Calculation MyCalc)
		{
			m_CalculationService.SetCalculationInputUnitType(MyCalc);
		}

		/// <summary>
		/// Gives the display label for input Index of the function: "V" for VPhasor, "A" for
		/// CPhasor, and "Analog" for Analog, HealthyPhasor and MV. An unknown function or an
		/// unmapped type gives "". Index must lie within InType.
		/// </summary>
		public string GetFuncParameterAsString(int RefFunctionID, int Index)
		{
			int ii = 0;
			string FuncType = "";

			for (ii = 0; ii < m_CalculationService.GetFunctionCounts(); ii++)
			{
				if (m_CalculationService.AllFunctions[ii].FunctionID == RefFunctionID)
				{
					switch (m_CalculationService.AllFunctions[ii].InType[Index])
					{
						case Func.EInOutType.Phasor:
							FuncType = "Phasor";
							break;
						case Func.EInOutType.Analog:
							FuncType = "Analog";
							break;
						case Func.EInOutType.VPhasor:
							FuncType = "V";
							break;
						case Func.EInOutType.CPhasor:
							FuncType = "A";
							break;
						case Func.EInOutType.HealthyPhasor:
							FuncType = "Analog";
							break;
						case Func.EInOutType.MV:
							FuncType = "Analog";
							break;
						case Func.EInOutType.Digital:
							FuncType = "Digital";
							break;
						default:
							break;
					} 
					break;
				}
			}
			return FuncType;
		}

        /// <summary>
        /// When no function has this ID, the enum's default value, numeric 0, is returned.
        /// </summary>
        public Func.EInOutType GetFuncParameterType(int refFunctionID, int indexInput)
        {
            for (int ii = 0; ii < m_CalculationService.GetFunctionCounts(); ii++)
                if (m_CalculationService.AllFunctions[ii].FunctionID == refFunctionID)
                    return m_CalculationService.AllFunctions[ii].InType[indexInput];
            return default(Func.EInOutType);
        }

		/// <summary>
		/// An input is read-only unless its type is HealthyPhasor or MV; an unknown function ID
		/// also gives true.
		/// </summary>
		public bool IsFuncParameterReadOnly(Int16 refFunctionID, int inTypeIndex)
		{
			bool FuncTypeReadOnly = true;
			
			for (int ii = 0; ii < m_CalculationService.GetFunctionCounts(); ii++)
			{
				if (m_CalculationService.AllFunctions[ii].FunctionID == refFunctionID)
				{
					switch (m_CalculationService.AllFunctions[ii].InType[inTypeIndex])
					{
						case Func.EInOutType.HealthyPhasor:
							FuncTypeReadOnly = false;
							break;
						case Func.EInOutType.MV:
							FuncTypeReadOnly = false;
							break;
						default:
							break;
					} 
				}
			}
			return FuncTypeReadOnly;
		}

		public void OnSetCalculationInputUnitTypesToDefinedUnittype (Calculation MyCalc, Int16 shUnittype)
		{
			m_CalculationService.SetCalculationInputUnitTypesToDefinedUnittype(MyCalc, shUnittype);
		}

    }
}
