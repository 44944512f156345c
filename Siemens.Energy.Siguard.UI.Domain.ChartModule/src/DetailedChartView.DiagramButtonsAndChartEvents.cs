using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CTSCHARTLib_v02_01;
using Siemens.Energy.Siguard.UI.Common.Library;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.AxisDialogView;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Microsoft.Practices.CompositeUI.Utility;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
	/// <summary>
	/// Overview detailed chart window.
	/// 
	/// Great care must be exercised if you change anything in this class.
	/// </summary>
	public partial class DetailedChartView : UserControl, IDetailedChartView
	{
		/// <summary>
		/// ProcessCloseButtonEvent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void closeButton_Click(object sender, EventArgs e)
		{
			//Get the tag to show the diagram number of which close button has been clicked
            var closeButton = (ToolStripItem)sender;

			//Get the diagram number
			var toolStrip = closeButton.Owner;
			// The close button sits in a ToolStrip whose parent's parent is the diagram panel
			// placed in the table layout.
			var openedForm = (Panel) toolStrip.Parent.Parent;
			int row;
			int plusOrMinus = 0;

			//by getting how many closebuttton clicked increment the row number
			row = _detailedChartTableLayoutPanel.GetRow(openedForm);
			// Tag holds the 1-based position of the diagram inside its panel, so the signal row is
			// the panel's row plus Tag-1. For example, a panel at row 3 with Tag 2 gives row 4.
			int button = ((int) closeButton.Tag)-1;
			row = row + button;
			// FindRow reads searchRow, so it must be set before any Find or FindAll call below.
			searchRow = row;

			KeyValuePair<long, SignalTable> found = signalList.Find(FindRow);
			bool other_diag_in_chart = false;
			// _diagCount is indexed by ChartInTable-1 because ChartInTable is 1-based. A count
			// above 1 means other diagrams share this chart.
			if (found.Value != null)
				if ((int)_diagCount[found.Value.ChartInTable-1] > 1)
					other_diag_in_chart = true;

			// Protect the Division chart from deleting the axis diagram.
			if (other_diag_in_chart && ChartPanelType.FormulaLineChart.ToString() == openedForm.Name && 
				  button != ((int)_diagCount[found.Value.ChartInTable-1]-1) )
			{
				// In a formula line chart that shares a chart, only the diagram at the last row
				// index of that chart may be closed. Any other diagram in it only produces a
				// warning.
				sendCloseDiagramWarningMessage();
			}
			else
			{
				// The table is hidden while controls are removed and shifted, so intermediate
				// layouts are not drawn. It is shown again at the end.
				_detailedChartTableLayoutPanel.Visible = false;
				// Remove the changed measurements from Master Signal List
				if (ChartPanelType.Empty.ToString() != openedForm.Name)
				{
					 //when closing the measurement, we need to unsubscribe from state manager
					UnsubscribeMeasurements(row);

					// Unsubscribing and removing the formula name use the row and panel before the
					// lists below are trimmed.
					RemoveFormulaNameFromServer(openedForm);

					DeleteAllCurves(openedForm, row);

					// adjust current chart's measurement signal.
					if (other_diag_in_chart)
					{
						// The measurement count is taken from the chart before the curves and list
						// entries for this row are removed.
						plusOrMinus = calculateMeasCountForRecreate(found.Value.Chart, row);
						HandleDiagrams(found, button, plusOrMinus);
					}

					// The second argument is true only when this was the last diagram in its
					// chart.
					RemoveElementsFromChartList(row, !other_diag_in_chart);
					RemoveElementsFromLimitList(row, true);
					RemoveElementsFromFormulaSignalList(row);
					RemoveElementsFromSignalList(row);
				}

				// Release, shift and re-layout must run in this order. Shifting moves later panels
				// up into the row that has just been released.
				ReleaseTableLayoutControls(row, other_diag_in_chart, button);
				ShiftTableLayoutControls(row, other_diag_in_chart, button);
				HandleTableLayoutPanel(row);

				_detailedChartTableLayoutPanel.Visible = true;

				// The report button stays enabled while at least one chart remains.
				if(_chartCount == 0)
				{
					createReportButton.Enabled = false;
				}
			}
		}

		private void adaptAxisButton_Click(object sender, EventArgs e)
		{
            var adaptAxisButton = (ToolStripItem) sender;
			var toolStrip = adaptAxisButton.Owner;
			var openedForm = (Panel) toolStrip.Parent.Parent;
			//by getting how many curves belong to the rows, get the tag of button.
			int row = _detailedChartTableLayoutPanel.GetRow(openedForm);
			// Tag is 1-based here as well. For example, a panel at row 2 with Tag 1 gives row 2.
			int button = ((int) adaptAxisButton.Tag)-1;
			row = row + button;
			searchRow = row;

			List<KeyValuePair<long, SignalTable>> found = new List<KeyValuePair<long, SignalTable>>(signalList.FindAll(FindRow));

			// Only the first signal's CurveType chooses the axis handler, and any other type
			// leaves the axis unchanged. FindAll must return at least one entry or found[0]
			// throws.
			if (1 == (int)found[0].Value.CurveType || 2 == (int)found[0].Value.CurveType)
			{
				YAxisSettingHandler adaptAxis = new YAxisSettingHandler();
				adaptAxis.SetYAxis(found, found, _curveCount, false, ""); 
			}
			else if (3 == (int)found[0].Value.CurveType)
			{
				YAxisSettingHandler adaptAxis = new YAxisSettingHandler();
				adaptAxis.SetPhasorAxis(found); 
			}
			else if (5 == (int)found[0].Value.CurveType)
			{
				YAxisSettingHandler adaptAxis = new YAxisSettingHandler();
				adaptAxis.SetSwingAxis(found); 
			}
		}

		/// <summary>
		/// SetYaxisButton:
		/// Call function to pass information for YAxis dialog to DetailedChartPresenter
		/// </summary>
		/// <param name="sender">SetYaxisButton object</param>
		/// <param name="e">event argument</param>
		private void setYaxisButton_Click(object sender, EventArgs e)
		{
			// Launch Dialog
            var yAxisButton = (ToolStripItem) sender;
			var toolStrip = yAxisButton.Owner;
			var openedForm = (Panel) toolStrip.Parent.Parent;

			//by getting how many curves belong to the rows, get the tag of button.
			int row = _detailedChartTableLayoutPanel.GetRow(openedForm);
			int button = ((int) yAxisButton.Tag)-1;
			row = row + button;
			searchRow = row;

			List<KeyValuePair<long, SignalTable>> found = new List<KeyValuePair<long, SignalTable>>(signalList.FindAll(FindRow));

			/* Make copy of details so if user cancels, no action has taken place. */
			List<KeyValuePair<long, SignalTable>> DetailListCopy = new List<KeyValuePair<long, SignalTable>>();
			// Scalar fields are copied, so Cancel leaves the originals untouched. Signal and
			// Diagram are still the same objects as in the original entries.
			foreach (KeyValuePair<long, SignalTable> detail in found)
			{
				SignalTable detailCopy = new SignalTable();
				detailCopy.DetailedChartWorkspaceName = detail.Value.DetailedChartWorkspaceName;                
				detailCopy.ChartInTable = detail.Value.ChartInTable;
				detailCopy.DiagramInChart = detail.Value.DiagramInChart;
				detailCopy.CurveInDiagram = detail.Value.CurveInDiagram;
				detailCopy.Row = detail.Value.Row;
				detailCopy.YAxisEnabled = detail.Value.YAxisEnabled;
				detailCopy.YAxisSetting = detail.Value.YAxisSetting;
				detailCopy.Unit = detail.Value.Unit;
				detailCopy.YAxisMin = detail.Value.YAxisMin;
				detailCopy.YAxisMax = detail.Value.YAxisMax;
				detailCopy.Signal = detail.Value.Signal;
				detailCopy.Diagram = detail.Value.Diagram;

				KeyValuePair<long, SignalTable> pairbreak = new KeyValuePair<long, SignalTable>(detail.Key, detailCopy);
				DetailListCopy.Add(pairbreak);
			}

			// The copy is handed to the subscriber, which opens the Y axis dialog.
			if (CallAxisDialogEvent != null)
			{
				CallAxisDialogEvent(this, new DataEventArgs<List<KeyValuePair<long, SignalTable>>>(DetailListCopy));
			}
		}

		/// <summary>
		/// AverageMeasButtonEvent:
		///     This function gets called when the average button has been clicked.
		///     It marks every non-static measurement as averaged or not averaged depending on
		///     the state of the button and notifies about the new average setting.
		/// </summary>
		/// <param name="sender">Average Button</param>
		/// <param name="e">No arguments</param>
		private void showAverageButton_Click(object sender, EventArgs e)
		{
			var showAverageMeasButton = (ToolStripButton) sender;
			// The button's new Checked state is applied to every eligible signal.
			m_AllSignalsAveraged = showAverageMeasButton.Checked;

			showAverageMeasButton.ToolTipText = showAverageMeasButton.Checked ? "Show min/max values" : "Show average values";

			if (m_AllSignalsAveraged)
			{
				foreach (KeyValuePair<long, SignalTable> pair  in signalList)
				{
					// Entries with a negative key are skipped.
					if (-1 < pair.Key)
						if (pair.Value.CurveType == eChannelDataType.Analog || pair.Value.CurveType == eChannelDataType.Digital)
						{
							TSSIGNAL detailSignal = pair.Value.Signal;
							TSDIAGRAM detailDiag = pair.Value.Diagram;
							if (detailSignal != null)
								if (pair.Value.MeasurementClass != eChannelDataClass.UNDEF && pair.Value.IsAveraged == false)
								{
									// The signal name and its average, limit and measure-line menu
									// entries are renamed together, so the menus match the legend.
									pair.Value.Diagram.SetCheckMarkStatusForContextMenuItem(pair.Value.SubMenuAverageId, true); //average
									string sigName = detailSignal.Name + " [Avg]";
									detailSignal.Name = sigName;
									detailDiag.ModifyContextMenuStrings(pair.Value.SubMenuAverageId, sigName); //average
									detailDiag.ModifyContextMenuStrings(pair.Value.SubMenuLimitId, sigName);
									detailDiag.ModifyContextMenuStrings(pair.Value.SubMenuMeasureLineId, sigName);
									pair.Value.IsAveraged = true;
								}
							// The chart is refreshed for every eligible curve, even when its state
							// did not change.
							pair.Value.Chart.Refresh();
						}
				}
			}
			else
			{
				foreach (KeyValuePair<long, SignalTable> pair  in signalList)
				{
					if (-1 < pair.Key)
						if (pair.Value.CurveType == eChannelDataType.Analog || pair.Value.CurveType == eChannelDataType.Digital)
						{
							TSSIGNAL detailSignal = pair.Value.Signal;
							TSDIAGRAM detailDiag = pair.Value.Diagram;
							if (detailSignal != null)
								if (pair.Value.MeasurementClass != eChannelDataClass.UNDEF && pair.Value.IsAveraged == true)
								{
									pair.Value.Diagram.SetCheckMarkStatusForContextMenuItem(pair.Value.SubMenuAverageId, false); //average
									// The last six characters are stripped. This relies on
									// IsAveraged being true only while the name ends in " [Avg]".
									int sigNameLength = detailSignal.Name.Length - " [Avg]".Length;
									string sigName = detailSignal.Name.Substring(0, sigNameLength);
									detailSignal.Name = sigName;
									detailDiag.ModifyContextMenuStrings(pair.Value.SubMenuAverageId, sigName); //average
									detailDiag.ModifyContextMenuStrings(pair.Value.SubMenuLimitId, sigName);
									detailDiag.ModifyContextMenuStrings(pair.Value.SubMenuMeasureLineId, sigName);
									pair.Value.IsAveraged = false;
								}
							pair.Value.Chart.Refresh();
						}
				}
			}

			if (SetAverageEvent != null)
			{
				// The flag true and key -1 report a change that applies to all signals, not to
				// one.
				SetAverageEvent(this, new DataEventArgs<AvgSetData>(new AvgSetData(showAverageMeasButton.Checked, true, -1L)));
			}
		}

		/// <summary>
		/// axCTSChart_LButtonDblClk:
		/// Launches the curve limit editor when a curve of a diagram has been double clicked.
		/// </summary>
		/// <param name="sender">AxCTSChart object</param>
		/// <param name="e">event argument</param>
		private void axCTSChart_LButtonDblClk(object sender, AxCTSCHARTLib_v02_01._DCTSChartEvents_LButtonDblClkEvent e)
		{
			// If the double click occurred on a valid diagram then start the editor mode
			if ((-1 != e.nDiag) && (-1 != e.nSig))
			{
				// The editor opens if the limit button is enabled or any workspace exists.
				// Otherwise only a warning is shown.
				if (editLimitButton.Enabled || 0 < workspaceList.Count)
				{
					AxCTSCHARTLib_v02_01.AxCTSChart _chart = (AxCTSCHARTLib_v02_01.AxCTSChart) sender;
					// The chart's diagram and signal indices are 0-based, with -1 meaning none.
					// The editor expects 1-based short numbers, so index 0 becomes 1.
					var _diagNumber = (short) (e.nDiag + 1);
					var _curveNumber = (short) (e.nSig + 1);

					launchCurveLimitEditor(_chart, _diagNumber, _curveNumber);
				}
				else
					sendLimitEditorWarningMessage();

			}
		}

		/// <summary>
		/// axCTSChart_CursorMoved:
		/// This changes the time value in the tool strip when a cursor moves.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void axCTSChart_CursorMoved(object sender, EventArgs e)
		{
			var currentLocator = new LocatorInformation(0L, 0L, 0L, 0L, 0L);
			AxCTSCHARTLib_v02_01.AxCTSChart detailChart = (AxCTSCHARTLib_v02_01.AxCTSChart) sender;

			// While the cursor is dragged, subscribers are notified only when its position differs
			// from _currentTime.
			if (detailChart.Cursor1XValue != _currentTime)
			{
				currentLocator.MouseUp = false;
				currentLocator.CurrentLocator = SiguardTimeConverter.UtcTickFromUtcDouble(detailChart.Cursor1XValue);

				if (ChartLocatorChanged != null)
				{
					ChartLocatorChanged(this, new DataEventArgs<LocatorInformation>(currentLocator));
				}
			}
		}

		/// <summary>
		/// axCTSChart_CursorMoveUp:
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void axCTSChart_CursorMoveUp(object sender, EventArgs e)
		{
			var currentLocator = new LocatorInformation(0L, 0L, 0L, 0L, 0L);
			AxCTSCHARTLib_v02_01.AxCTSChart detailChart = (AxCTSCHARTLib_v02_01.AxCTSChart) sender;

			// On release the position is always sent, with MouseUp set, even if it is unchanged.
			currentLocator.MouseUp = true;
			currentLocator.CurrentLocator = SiguardTimeConverter.UtcTickFromUtcDouble(detailChart.Cursor1XValue);

			if (ChartLocatorChanged != null)
			{
				ChartLocatorChanged(this, new DataEventArgs<LocatorInformation>(currentLocator));
			}
		}

		/// <summary>
		/// axCTSChart_UserMenuItemSelected:
		/// Process context menu item selected
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void axCTSChart_UserMenuItemSelected(object sender, AxCTSCHARTLib_v02_01._DCTSChartEvents_UserMenuItemSelectedEvent e)
		{
			//get signalname & diagram selected
			searchChart = (AxCTSCHARTLib_v02_01.AxCTSChart) sender;
			// The event's diagram number is 0-based, while the search predicates compare against
			// 1-based numbers.
			searchDiagNumber = e.diagramNumber+1;
			// searchChart, searchDiagNumber and searchMenuId are read by the predicates, so they
			// are set before any search.
			searchMenuId = e.menuID;
			FormulaSignalTable formTable = null;

			KeyValuePair<long, SignalTable> found = new KeyValuePair<long, SignalTable>(0L, null);

			// Find the signal affected by the MenuItem being selected
			found = signalList.Find(FindSignalWithMenuShowCursorId);

			if (found.Value != null)
			{
				SetCheckmarkForSecondCursorInSameChart(found.Value);
				SetSecondTimeCursor(found.Value);
				SetHorizontalLine(searchChart);
			}
			else
			{
				found = signalList.Find(FindSignalWithMenuShowMeasureLineId);

				if (found.Value != null)
				{
					SetHorizontalLine(found.Value);
				}
				else
				{
					found = signalList.Find(FindSignalWithMenuAverageId);

					if (found.Value != null)
					{
						TSSIGNAL detailSignal = found.Value.Signal;
						TSDIAGRAM detailDiag = found.Value.Diagram;

						// A single signal is toggled here, and its suffix follows the same rule as
						// the average button.
						found.Value.IsAveraged = !(found.Value.IsAveraged);
						if (found.Value.IsAveraged)
						{
							string sigName = detailSignal.Name + " [Avg]";
							detailSignal.Name = sigName;
							detailDiag.ModifyContextMenuStrings(found.Value.SubMenuAverageId, sigName);
							detailDiag.ModifyContextMenuStrings(found.Value.SubMenuLimitId, sigName);
							detailDiag.ModifyContextMenuStrings(found.Value.SubMenuMeasureLineId, sigName);
						}
						else
						{
							int sigNameLength = detailSignal.Name.Length - " [Avg]".Length;
							string sigName = detailSignal.Name.Substring(0, sigNameLength);
							detailSignal.Name = sigName;
							detailDiag.ModifyContextMenuStrings(found.Value.SubMenuAverageId, sigName);
							detailDiag.ModifyContextMenuStrings(found.Value.SubMenuLimitId, sigName);
							detailDiag.ModifyContextMenuStrings(found.Value.SubMenuMeasureLineId, sigName);
						}

						if (SetAverageEvent != null)
						{
							// The flag false together with found.Key reports a change for this one
							// signal only.
							SetAverageEvent(this, new DataEventArgs<AvgSetData>(new AvgSetData(found.Value.IsAveraged, false, found.Key)));
						}
					}

					else
					{
						found = signalList.Find(FindSignalWithMenuLimitId);

						if (found.Value != null)
						{
							if (editLimitButton.Enabled || 0 < workspaceList.Count)
							{
								// make sure the curve number given with the signal
								// is the curve number for this diagram.
								launchCurveLimitEditor(searchChart, searchDiagNumber, found.Value.CurveInDiagram);
							}
							else
							{
								sendLimitEditorWarningMessage();
							}
						}
						else
						{
							formTable = formulaSignalList.Find(FindEditFormulaSignalWithMenuId);

							// Launch Formula Wizard
							if (formTable != null)
							{
                                var thePanel = (Panel)searchChart.Parent;

								// A chart being edited by the wizard is renamed to its formula
								// type. Any type other than a phasor chart becomes a formula line
								// chart.
								if (ChartPanelType.LineChart.ToString() == thePanel.Name)
									thePanel.Name = ChartPanelType.FormulaLineChart.ToString();
								else if (ChartPanelType.PhasorChart.ToString() == thePanel.Name)
									thePanel.Name = ChartPanelType.FormulaPhasorChart.ToString();
								else
									thePanel.Name = ChartPanelType.FormulaLineChart.ToString();

								RedrawFormula(formTable);
							}
							else
							{
								// Save Edited Formula
								formTable = formulaSignalList.Find(FindSaveFormulaSignalWithMenuId);
								if (null != formTable)
								{
									if (OnSaveFormulaMeasurementEvent != null)
									{
										// Subscribers receive the edited formula before its old
										// limits are removed and its class changes.
										OnSaveFormulaMeasurementEvent(formTable);
									}

									// remove existing limits
									RemoveCurveLimitView(formTable.Signal.Row, formTable.Signal.CurveInDiagram);
									ChangeClassCintoClassB(formTable);
								}
							}
						}
					}
				}
			}
		}

		private void axCTSChart_LegendStatus(object sender, AxCTSCHARTLib_v02_01._DCTSChartEvents_LegendStatusEvent e)
		{
			AxCTSCHARTLib_v02_01.AxCTSChart activeChart = (AxCTSCHARTLib_v02_01.AxCTSChart) sender;

			foreach (KeyValuePair<long, SignalTable> signal in signalList)
			{
				// The event's diagram ID is 0-based, while DiagramInChart is 1-based. If nothing
				// matches, searchRow keeps its previous value.
				if (activeChart == signal.Value.Chart)
					if (e.shDiagramID == (signal.Value.DiagramInChart-1))
					{
						searchRow = signal.Value.Row;
						break;	// break from for loop
					}
			}
			List<KeyValuePair<long, SignalTable>> found = new List<KeyValuePair<long, SignalTable>>(signalList.FindAll(FindRow));
			// If no curve in the row matches the event's signal, the unit stays empty.
			string unit = String.Empty;

			foreach (KeyValuePair<long, SignalTable> pair in found)
			{
				if (pair.Value.Signal == pair.Value.Diagram.Signals(e.shSignalId))
				{
					unit = pair.Value.YAxis.Unit;
					break;
				}
			}

			// Use the first element of the found list to assume this is a line chart or
			// phasor chart where we need to display all the Y Axis for each curve
			if (found[0].Value.CurveType == eChannelDataType.Analog || found[0].Value.CurveType == eChannelDataType.Digital)
			{
				YAxisSettingHandler adaptAxis = new YAxisSettingHandler();
				adaptAxis.SetYAxis(found, found, _curveCount, true, unit); 
			}
			else if (found[0].Value.CurveType == eChannelDataType.Phasor)
			{
				YAxisSettingHandler adaptAxis = new YAxisSettingHandler();
				adaptAxis.SetPhasorAxis(found); 
			}
		}

		/// <summary>
		/// Ensure the scroll position of the chart is maintained when a focus event occurs.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void axCTSChart_GotFocus(object sender, EventArgs e)
		{
			// AutoScrollPosition returns negative offsets but must be set with positive ones,
			// hence Math.Abs on the saved position.
			_detailedChartTableLayoutPanel.AutoScrollPosition = new Point(Math.Abs(_ScrollPos.X), Math.Abs(_ScrollPos.Y));
		}
	}
}
