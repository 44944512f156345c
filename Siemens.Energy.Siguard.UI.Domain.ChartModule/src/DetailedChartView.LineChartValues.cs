/*
 * Feeds a batch of measurement samples into the chart signal registered under an id, then trims
 * that signal's point buffer and rescales its y axis. UpdateLineChart scans signalList for
 * matching entries and writes each sample to the signal. How it writes depends on the sample's
 * quality and on whether the curve is averaged, min/max or a direct value; it also keeps
 * timestamp-drawing state on the SignalTable entry. It then computes a y range from the entry's
 * YAxisSetting and merges it with other same-unit signals on the same diagram. Padded axis bounds
 * are written to those signals and to this one, and the ranges are stored on the entries for the
 * next call.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

using AxCTSCHARTLib_v02_01;
using CTSCHARTLib_v02_01;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;


using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Views;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
	/// <summary>
	/// Defines the detailed chart view of the ChartModule.
	/// </summary>
	public partial class DetailedChartView : UserControl, IDetailedChartView
	{
		/// <summary>
		/// Returns true once any sample with one of the four handled qualities has been processed.
		/// It returns false for an unknown id, an empty list, a null chart, or a curve type other
		/// than Digital or Analog.
		/// </summary>
		public bool UpdateLineChart(long id, List<IxChannelData> measValues)
		{
			// Set only inside the quality cases, so samples with any other quality are counted but
			// never make the call report data.
			bool dataReceived = false;

			try
			{
				AxCTSChart chart = null;
				TSDIAGRAM diagram = null;
				TSAXIS yAxis = null;
				TSSIGNAL signal = null;
				// Seeded from the entry's stored YMin/YMax, which stay null until a first
				// automatic scaling has stored them; maximized modes widen from these values.
				Double? minY = null;
				Double? maxY = null;
				// Trimming starts only when the signal holds at least 200 points more than 3000;
				// for example, 3199 points give a delta of 199 and nothing is removed.
				const int DELTA_SIGNALDATA_SAFETY_LIMIT = 200;

				// A fresh handler per call, used only by the aligned modes to push an alignment
				// range to other signals.
				Views.AxisDialogView.YAxisSettingHandler _yaxisSettingHandler = new Views.AxisDialogView.YAxisSettingHandler();

				// The scan continues past a match, so every entry whose key equals id is updated.
				foreach (KeyValuePair<long, SignalTable> entry in signalList)
				{
					if (entry.Key == id)
					{
						//	Get objects
						chart = entry.Value.Chart;
						diagram = entry.Value.Diagram;
						yAxis = entry.Value.YAxis;
						signal = entry.Value.Signal;

						minY = entry.Value.YMin;
						maxY = entry.Value.YMax;

						// A chart whose COM object is no longer usable throws
						// InvalidComObjectException; only that type is caught here, while every
						// other exception reaches the outer handler.
						try
						{
							//	Update signal
							if (chart != null)
							{
								// Other curve types leave the entry, its counters and its axis
								// untouched.
								if (eChannelDataType.Digital == entry.Value.CurveType ||
									eChannelDataType.Analog == entry.Value.CurveType)
								{
									if (0 < measValues.Count)
									{
										//	Reset timestamp data flag
										if (_timeMarkerVisible && (entry.Value.LastTimestampDraw > chart.XEnd))
										{
											// When the time marker is shown and the last drawn
											// timestamp has moved past the visible end, the flag
											// clears and LastTimestampDraw drops to 0. The
											// LastTimestampDraw <= chart.XEnd checks below then
											// pass again for any non-negative XEnd and re-arm the
											// flag on the next good sample.
											entry.Value.IsTimestampDraw = false;

											//	Reset value
											entry.Value.LastTimestampDraw = 0.0;
										}

										// A sample whose MaxValue differs from MinValue is
										// aggregated and drawn as an average or a min/max span;
										// equal values mean a single direct measurement drawn from
										// Value.
										foreach (var measValue in measValues)
										{
											//	Draw max/min area
											if (measValue.MaxValue != measValue.MinValue)
											{
												//	Line graph for average curve
												if (entry.Value.IsAveraged)
												{
													// Averaged curves plot only AvgValue, one point per
													// sample.
													switch (measValue.Quality)
													{
														case eChannelDataQualityEnum.NO_ERROR:
															// LastTimestampDraw follows the samples only while
															// it has not passed XEnd; once beyond, it stays
															// frozen until the reset above clears it.
															signal.SetValue(measValue.dTime, measValue.AvgValue);

															// one time set of timestamp data flag
															if (entry.Value.LastTimestampDraw <= chart.XEnd)
															{
																entry.Value.IsTimestampDraw = true;

																// update value
																entry.Value.LastTimestampDraw = measValue.dTime;
															}

															dataReceived = true;
															break;
														case eChannelDataQualityEnum.DATA_INVALID_ERROR:
															// InvalidY holds the sample's own value only while
															// this point is set and registered through
															// AddInvalidX, then returns to Double.MaxValue so
															// later points are not tied to it.
															signal.InvalidY = measValue.AvgValue;
															signal.SetValue(measValue.dTime, measValue.AvgValue);
															signal.AddInvalidX(measValue.dTime);
															signal.InvalidY = Double.MaxValue;

															// Unlike the other cases, an invalid sample disarms
															// the timestamp flag and leaves LastTimestampDraw
															// where it was.
															entry.Value.IsTimestampDraw = false;

															dataReceived = true;
															break;
														case eChannelDataQualityEnum.SYNC_ERROR:
															// A sync error is both plotted and marked invalid,
															// and additionally drawn through DrawInvalidX; the
															// timestamp flag is still armed exactly as for a
															// good sample.
															signal.SetValue(measValue.dTime, measValue.AvgValue);
															signal.AddInvalidX(measValue.dTime);
															signal.DrawInvalidX(measValue.dTime);

															// one time set of timestamp data flag
															if (entry.Value.LastTimestampDraw <= chart.XEnd)
															{
																entry.Value.IsTimestampDraw = true;

																// update value
																entry.Value.LastTimestampDraw = measValue.dTime;
															}

															dataReceived = true;
															break;
														// Filler samples plot nothing; they only carry
														// LastTimestampDraw forward while the flag is armed
														// and the last drawn time is within XEnd.
														case eChannelDataQualityEnum.FILLING_DUMMY_DATA:
															//	Retain last timestamp value if
															//	* one time set of timestamp data flag
															if (entry.Value.IsTimestampDraw &&
																(entry.Value.LastTimestampDraw <= chart.XEnd))
															{
																// update value
																entry.Value.LastTimestampDraw = measValue.dTime;
															}

															dataReceived = true;
															break;
													}
												}
												//	Draw analog curve in average and min/max line graph representations
												else
												{
													// Each sample becomes two points at the same time,
													// so the chart draws a vertical span from MinValue
													// to MaxValue; good samples set max first, the error
													// cases min first.
													switch (measValue.Quality)
													{
														case eChannelDataQualityEnum.NO_ERROR:
															signal.SetValue(measValue.dTime, measValue.MaxValue);
															signal.SetValue(measValue.dTime, measValue.MinValue);

															// one time set of timestamp data flag
															if (entry.Value.LastTimestampDraw <= chart.XEnd)
															{
																entry.Value.IsTimestampDraw = true;

																// update value
																entry.Value.LastTimestampDraw = measValue.dTime;
															}

															dataReceived = true;
															break;
														case eChannelDataQualityEnum.DATA_INVALID_ERROR:
															// Here InvalidY is set to MinValue, so the invalid
															// marking is tied to the lower end of the span.
															signal.InvalidY = measValue.MinValue;
															signal.SetValue(measValue.dTime, measValue.MinValue);
															signal.SetValue(measValue.dTime, measValue.MaxValue);
															signal.AddInvalidX(measValue.dTime);
															signal.InvalidY = Double.MaxValue;

															entry.Value.IsTimestampDraw = false;

															dataReceived = true;
															break;
														case eChannelDataQualityEnum.SYNC_ERROR:
															signal.SetValue(measValue.dTime, measValue.MinValue);
															signal.SetValue(measValue.dTime, measValue.MaxValue);
															signal.AddInvalidX(measValue.dTime);
															signal.DrawInvalidX(measValue.dTime);

															// one time set of timestamp data flag
															if (entry.Value.LastTimestampDraw <= chart.XEnd)
															{
																entry.Value.IsTimestampDraw = true;

																// update value
																entry.Value.LastTimestampDraw = measValue.dTime;
															}

															dataReceived = true;
															break;
														// Unlike the averaged and direct branches, this
														// filler case advances LastTimestampDraw whenever
														// the flag is set, without the XEnd check.
														case eChannelDataQualityEnum.FILLING_DUMMY_DATA:
															//	Retain last timestamp value if
															//	* one time set of timestamp data flag
															if (entry.Value.IsTimestampDraw)
															{
																// update value
																entry.Value.LastTimestampDraw = measValue.dTime;
															}

															dataReceived = true;
															break;
													}
												}
											}
											//	Draw digital or analog as direct measurements
											else
											{
												// Equal min and max covers digital values and plain
												// analog readings; one point per sample from Value.
												switch (measValue.Quality)
												{
													case eChannelDataQualityEnum.NO_ERROR:
														signal.SetValue(measValue.dTime, measValue.Value);

														// one time set of timestamp data flag
														if (entry.Value.LastTimestampDraw <= chart.XEnd)
														{
															entry.Value.IsTimestampDraw = true;

															// update value
															entry.Value.LastTimestampDraw = measValue.dTime;
														}

														dataReceived = true;
														break;
													case eChannelDataQualityEnum.DATA_INVALID_ERROR:
														signal.InvalidY = measValue.Value;
														signal.SetValue(measValue.dTime, measValue.Value);
														signal.AddInvalidX(measValue.dTime);
														signal.InvalidY = Double.MaxValue;

														entry.Value.IsTimestampDraw = false;

														dataReceived = true;
														break;
													case eChannelDataQualityEnum.SYNC_ERROR:
														signal.SetValue(measValue.dTime, measValue.Value);
														signal.AddInvalidX(measValue.dTime);
														signal.DrawInvalidX(measValue.dTime);

														// one time set of timestamp data flag
														if (entry.Value.LastTimestampDraw <= chart.XEnd)
														{
															entry.Value.IsTimestampDraw = true;
															// update value
															entry.Value.LastTimestampDraw = measValue.dTime;
														}

														dataReceived = true;
														break;
													case eChannelDataQualityEnum.FILLING_DUMMY_DATA:
														//	Retain last timestamp value if
														//	* one time set of timestamp data flag
														if (entry.Value.IsTimestampDraw &&
															(entry.Value.LastTimestampDraw <= chart.XEnd))
														{
															// update value
															entry.Value.LastTimestampDraw = measValue.dTime;
														}

														dataReceived = true;
														break;
												}
											}

											// Counts every sample, including filler data and
											// qualities with no case, and gates the rescaling
											// below.
											entry.Value.NumberOfReceivedDataPoints++;
										}

										// One pack per non-empty call; the count feeds the
										// every-third-pack rescale test below.
										entry.Value.NumberOfReceivedDataPacks++;

										//	Data buffer safety limit must not be below XAxis width default safety limit
										int delta_remove = signal.GetNumDataLong() - 3000;
										// For example, 3450 points give a delta of 450. Trimming
										// removes those 450 from the front if XBegin lies beyond
										// the x of point 450, so the whole block is left of the
										// visible window. Otherwise it removes them from the back
										// if XEnd lies before the x of point 3000. If neither
										// holds, nothing is removed this call.
										if (DELTA_SIGNALDATA_SAFETY_LIMIT <= delta_remove)
										{
											int removedDataLong = 0;

											if (chart.XBegin > signal.GetXDataLong(delta_remove))
											{
												//	Remove data from start timestamp
												removedDataLong = signal.RemoveDataBlock(0, delta_remove);

												Trace.WriteLine("CTS Signal Data removed at left: " + delta_remove);
											}
											else if (chart.XEnd < signal.GetXDataLong(signal.GetNumDataLong() - delta_remove))
											{
												//	Remove data from end timestamp
												removedDataLong = signal.RemoveDataBlock(signal.GetNumDataLong() - delta_remove, signal.GetNumDataLong());

												Trace.WriteLine("CTS Signal Data removed at right: " + delta_remove);
											}

											//	remove additional 3000 for pading
											if (DELTA_SIGNALDATA_SAFETY_LIMIT + 3000 <= removedDataLong)
											{
												Trace.Assert(true, "RemoveDataBlock: No data removed by CTS Chart");
											}
										}

										//	Adjust yAxis to signals
										if (yAxis != null && signal.Enable &&
											(entry.Value.LastTimestampDraw >= chart.XBegin))
										{
											// Rescaling needs an axis, an enabled signal and a
											// last drawn timestamp at or after XBegin. Outside the
											// time marker and large batches, the integer test
											// below passes only when the pack count is a multiple
											// of 3: 9 gives 9/3*3 = 9 and passes, while 7 gives 6
											// and is skipped.
											const int NUMBEROFRECEIVEDDATAPACK_SIZE = 3;

											if (0 < entry.Value.NumberOfReceivedDataPoints)
											{
												//	Minimize nasty display blinking
												if ((_timeMarkerVisible ||
													(20 < measValues.Count) ||
													//	Digital signals without measId has always a measValues.Count = 0
													(entry.Value.NumberOfReceivedDataPacks ==
													((entry.Value.NumberOfReceivedDataPacks / NUMBEROFRECEIVEDDATAPACK_SIZE) * NUMBEROFRECEIVEDDATAPACK_SIZE))))
												{
													// Manual mode applies the stored bounds and skips
													// everything else, so YMin/YMax are not updated
													// while it is active.
													if (YAxisSettingsEnum.MANUAL == entry.Value.YAxisSetting)
													{
														yAxis.Begin = entry.Value.YAxisMin;
														yAxis.End = entry.Value.YAxisMax;
													}
													else
													{
														// Maximized scaling widens the stored YMin/YMax with
														// the visible range, so the axis can grow but never
														// shrink.
														if (minY != null && maxY != null && YAxisSettingsEnum.MAXIMIZED == entry.Value.YAxisSetting)
														{
															// Needs both stored values. On a first call they are
															// null and the plain visible-range branch runs
															// instead, seeding the stored values for later
															// widening.
															minY = Math.Min(signal.GetMinYValue(chart.XBegin, chart.XEnd), minY.Value);
															maxY = Math.Max(signal.GetMaxYValue(chart.XBegin, chart.XEnd), maxY.Value);
														}
														else if (minY != null && maxY != null && YAxisSettingsEnum.MAXIMIZED_ALIGNED == entry.Value.YAxisSetting)
														{
															// Example: stored -5..10 and visible -2..12 give
															// -5..12. The alignment range always includes zero.
															// Without full-range alignment zero is forced into
															// the range; with it, the range becomes symmetric,
															// here -12..12.
															minY = Math.Min(signal.GetMinYValue(chart.XBegin, chart.XEnd), minY.Value);
															maxY = Math.Max(signal.GetMaxYValue(chart.XBegin, chart.XEnd), maxY.Value);

															//	Align yaxis of all signals
															_yaxisSettingHandler.SetYaxisAlignment(signalList, entry.Value);

															_yaxisSettingHandler.SetYAxisAlignmentRange(signalList, entry.Value,
																Math.Min(minY.Value, 0),
																Math.Max(maxY.Value, 0));

															if (!entry.Value.YAxisFullRangeAlignment)
															{
																maxY = Math.Max(maxY.Value, 0);
																minY = Math.Min(minY.Value, 0);
															}
															else
															{
																maxY = Math.Max(Math.Abs(maxY.Value), Math.Abs(minY.Value));
																minY = -maxY;
															}
														}
														else if (minY != null && YAxisSettingsEnum.DYNAMIC_ALIGNED == entry.Value.YAxisSetting)
														{
															// Uses only the visible range, without widening from
															// earlier calls; it runs once a YMin has been
															// stored.
															minY = signal.GetMinYValue(chart.XBegin, chart.XEnd);
															maxY = signal.GetMaxYValue(chart.XBegin, chart.XEnd);

															//	Align yaxis of all signals
															_yaxisSettingHandler.SetYaxisAlignment(signalList, entry.Value);

															_yaxisSettingHandler.SetYAxisAlignmentRange(signalList, entry.Value,
																Math.Min(minY.Value, 0),
																Math.Max(maxY.Value, 0));

															if (!entry.Value.YAxisFullRangeAlignment)
															{
																maxY = Math.Max(maxY.Value, 0);
																minY = Math.Min(minY.Value, 0);
															}
															else
															{
																maxY = Math.Max(Math.Abs(maxY.Value), Math.Abs(minY.Value));
																minY = -maxY;
															}
														}
														else
														{
															// Dynamic scaling, and the first call of a maximized
															// mode: the range is this signal's minimum and
															// maximum inside the visible x window.
															minY = signal.GetMinYValue(chart.XBegin, chart.XEnd);
															maxY = signal.GetMaxYValue(chart.XBegin, chart.XEnd);
														}

														//	Only if there are more the 1 signal in diagram area
														if (1 < Convert.ToInt32(_curveCount[entry.Value.Row]))
														{
															//	Try to use maximum min/max value from all signals for YAxis Settings
															foreach (KeyValuePair<long, SignalTable> kvp in signalList)
															{
																// Only entries on this diagram with non-negative
																// keys take part. Those with the same unit that are
																// enabled, drawn inside the window and holding data
																// widen minY/maxY to a shared range.
																if (diagram == kvp.Value.Diagram)
																{
																	if (0 <= kvp.Key)
																	{
																		//	Only if signals are of the same unit (yaxis)
																		if (yAxis.Unit == kvp.Value.YAxis.Unit && signal != kvp.Value.Signal && kvp.Value.Signal.Enable &&
																			kvp.Value.LastTimestampDraw >= chart.XBegin && 0 < kvp.Value.NumberOfReceivedDataPoints)
																		{
																			// Maximized modes merge the other signal's stored
																			// range; otherwise its visible range in its own
																			// chart window is used.
																			if (kvp.Value.YMin != null && kvp.Value.YMax != null &&
																				(YAxisSettingsEnum.MAXIMIZED == entry.Value.YAxisSetting ||
																				 YAxisSettingsEnum.MAXIMIZED_ALIGNED == entry.Value.YAxisSetting))
																			{
																				minY = Math.Min(kvp.Value.YMin.Value, minY.Value);
																				maxY = Math.Max(kvp.Value.YMax.Value, maxY.Value);
																			}
																			else
																			{
																				minY = Math.Min(kvp.Value.Signal.GetMinYValue(kvp.Value.Chart.XBegin, kvp.Value.Chart.XEnd), minY.Value);
																				maxY = Math.Max(kvp.Value.Signal.GetMaxYValue(kvp.Value.Chart.XBegin, kvp.Value.Chart.XEnd), maxY.Value);
																			}
																		}

																		//	Align yaxis of all signals
																		if (YAxisSettingsEnum.DYNAMIC_ALIGNED == entry.Value.YAxisSetting ||
																			YAxisSettingsEnum.MAXIMIZED_ALIGNED == entry.Value.YAxisSetting)
																		{
																			// Called for each same-diagram entry with the
																			// running range, so the last call carries the fully
																			// merged values.
																			_yaxisSettingHandler.SetYAxisAlignmentRange(signalList, entry.Value, minY.Value, maxY.Value);
																		}
																	}
																}
															}

															//	Adjust yaxis of signals
															//	Set diagram for one or more signals
															foreach (KeyValuePair<long, SignalTable> kvp in signalList)
															{
																// Second pass: every other same-unit signal on the
																// diagram gets bounds from the shared range, so all
																// curves of one unit share one scale.
																if ((diagram == kvp.Value.Diagram) &&
																	//	Only if signals are of the same unit (yaxis)
																	yAxis.Unit == kvp.Value.YAxis.Unit)
																{
																	//	Send changed data to other signals
																	if (0 <= kvp.Key && signal != kvp.Value.Signal)
																	{
																		switch (kvp.Value.CurveType)
																		{
																			// Digital axes are padded by 20% of the span. For
																			// example, 0..10 in an aligned mode gives 0..12.
																			case eChannelDataType.Digital:
																				if (YAxisSettingsEnum.MAXIMIZED_ALIGNED == entry.Value.YAxisSetting ||
																					YAxisSettingsEnum.DYNAMIC_ALIGNED == entry.Value.YAxisSetting)
																				{
																					// If neither bound is zero and full-range alignment
																					// is off, this signal's axis keeps its previous
																					// bounds, though its stored YAxisMin/YAxisMax are
																					// still refreshed from them below.
																					if ((0 == minY.Value) && !entry.Value.YAxisFullRangeAlignment)
																					{
																						kvp.Value.YAxis.Begin = 0;
																						kvp.Value.YAxis.End = maxY.Value + ((maxY.Value - minY.Value) * 0.2);
																					}
																					else if ((0 == maxY.Value) && !entry.Value.YAxisFullRangeAlignment)
																					{
																						kvp.Value.YAxis.End = 0;
																						kvp.Value.YAxis.Begin = minY.Value - ((maxY.Value - minY.Value) * 0.2);
																					}

																					if (entry.Value.YAxisFullRangeAlignment)
																					{
																						// This reassigns the shared minY/maxY, so later
																						// iterations and this entry's own axis also see the
																						// symmetric range. For example, -4..10 becomes
																						// -10..10 and then axis bounds -14..14.
																						maxY = Math.Max(Math.Abs(minY.Value), Math.Abs(maxY.Value));
																						minY = -maxY;

																						kvp.Value.YAxis.End = maxY.Value + ((maxY.Value - minY.Value) * 0.2);
																						kvp.Value.YAxis.Begin = (-1) * kvp.Value.YAxis.End;
																					}
																				}
																				else
																				{
																					// Example: 0..1 gives -0.2..1.2. A zero span such as
																					// 5..5 falls back to 4.5..5.5, and 0..0 to -1..1.
																					kvp.Value.YAxis.Begin = minY.Value - ((maxY.Value - minY.Value) * 0.2);
																					kvp.Value.YAxis.End = maxY.Value + ((maxY.Value - minY.Value) * 0.2);

																					if ((kvp.Value.YAxis.End - kvp.Value.YAxis.Begin) == 0)
																					{
																						kvp.Value.YAxis.Begin = Math.Min(minY.Value * 1.1, minY.Value * 0.9);
																						kvp.Value.YAxis.End = Math.Max(maxY.Value * 1.1, maxY.Value * 0.9);

																						if (0 == kvp.Value.YAxis.Begin && 0 == kvp.Value.YAxis.End)
																						{
																							kvp.Value.YAxis.Begin = -1;
																							kvp.Value.YAxis.End = 1;
																						}
																					}
																				}

																				break;

																			// Analog axes scale the bounds by 1.2 and 0.8
																			// instead of padding the span. Min and Max pick the
																			// factor that widens for the value's sign: -5 gives
																			// -6, while 5 gives 4.
																			case eChannelDataType.Analog:
																				if (YAxisSettingsEnum.MAXIMIZED_ALIGNED == entry.Value.YAxisSetting ||
																					YAxisSettingsEnum.DYNAMIC_ALIGNED == entry.Value.YAxisSetting)
																				{
																					if ((0 == minY.Value) && !entry.Value.YAxisFullRangeAlignment)
																					{
																						kvp.Value.YAxis.Begin = 0;
																						kvp.Value.YAxis.End = maxY.Value * 1.2;
																					}
																					else if ((0 == maxY.Value) && !entry.Value.YAxisFullRangeAlignment)
																					{
																						kvp.Value.YAxis.Begin = minY.Value * 1.2;
																						kvp.Value.YAxis.End = 0;
																					}

																					if (entry.Value.YAxisFullRangeAlignment)
																					{
																						// Example: -4..10 gives -4.8..12, which is then
																						// mirrored to -12..12.
																						kvp.Value.YAxis.End = Math.Max(maxY.Value * 1.2, maxY.Value * 0.8);
																						kvp.Value.YAxis.Begin = Math.Min(minY.Value * 1.2, minY.Value * 0.8);

																						kvp.Value.YAxis.End = Math.Max(Math.Abs(kvp.Value.YAxis.Begin), Math.Abs(kvp.Value.YAxis.End));
																						kvp.Value.YAxis.Begin = (-1) * kvp.Value.YAxis.End;
																					}
																				}
																				else
																				{
																					// Example: 2..10 gives 1.6..12; both bounds zero
																					// fall back to -1..1.
																					kvp.Value.YAxis.Begin = Math.Min(minY.Value * 1.2, minY.Value * 0.8);
																					kvp.Value.YAxis.End = Math.Max(maxY.Value * 1.2, maxY.Value * 0.8);

																					if (0 == kvp.Value.YAxis.Begin && 0 == kvp.Value.YAxis.End)
																					{
																						kvp.Value.YAxis.Begin = -1;
																						kvp.Value.YAxis.End = 1;
																					}
																				}

																				break;
																		}

																		// The other signal keeps the shared range and the
																		// bounds it received, so its own next update starts
																		// from them.
																		kvp.Value.YMin = minY.Value;
																		kvp.Value.YMax = maxY.Value;
																		kvp.Value.YAxisMin = kvp.Value.YAxis.Begin;
																		kvp.Value.YAxisMax = kvp.Value.YAxis.End;
																	}
																}
															}
														}

														//	set min/max yaxis
														switch (entry.Value.CurveType)
														{
															case eChannelDataType.Digital:
																if (YAxisSettingsEnum.MAXIMIZED_ALIGNED == entry.Value.YAxisSetting ||
																	YAxisSettingsEnum.DYNAMIC_ALIGNED == entry.Value.YAxisSetting)
																{
																	// Aligned digital axes keep a zero bound exactly at
																	// zero and pad only the non-zero side by 20% of the
																	// span. For example, 0..1 gives 0..1.2.
																	if(0 == minY.Value)
																	{
																		yAxis.Begin = 0;
																	}
																	else
																	{
																		yAxis.Begin = minY.Value - (((maxY.Value - minY.Value) * 0.2));
																	}

																	if (0 == maxY.Value)
																	{
																		yAxis.End = 0;
																	}
																	else
																	{
																		yAxis.End = maxY.Value + (((maxY.Value - minY.Value) * 0.2));
																	}
																}
																else
																{
																	// Same padding and zero-span fallback as applied to
																	// the other digital signals above.
																	yAxis.Begin = minY.Value - (((maxY.Value - minY.Value) * 0.2));
																	yAxis.End = maxY.Value + (((maxY.Value - minY.Value) * 0.2));

																	if ((yAxis.End - yAxis.Begin) == 0)
																	{
																		yAxis.Begin = Math.Min(minY.Value * 1.1, minY.Value * 0.9);
																		yAxis.End = Math.Max(maxY.Value * 1.1, maxY.Value * 0.9);

																		if (0 == yAxis.Begin && 0 == yAxis.End)
																		{
																			yAxis.Begin = -1;
																			yAxis.End = 1;
																		}
																	}
																}

																break;

															case eChannelDataType.Analog:
																if (YAxisSettingsEnum.MAXIMIZED_ALIGNED == entry.Value.YAxisSetting ||
																	YAxisSettingsEnum.DYNAMIC_ALIGNED == entry.Value.YAxisSetting)
																{
																	// Both bounds zero give a fixed 0..10 axis; a single
																	// zero bound stays at zero and the other is scaled
																	// by 1.2.
																	if ((0 == minY.Value) && (0 != maxY.Value))
																	{
																		yAxis.Begin = 0;
																		yAxis.End = maxY.Value * 1.2;
																	}
																	else if ((0 != minY.Value) && (0 == maxY.Value))
																	{
																		yAxis.Begin = minY.Value * 1.2;
																		yAxis.End = 0;
																	}
																	else if ((0 == minY.Value) && (0 == maxY.Value))
																	{
																		yAxis.Begin = 0;
																		yAxis.End = 10;
																	}
																	else
																	{
																		yAxis.Begin = Math.Min(minY.Value * 1.2, minY.Value * 0.8);
																		yAxis.End = Math.Max(maxY.Value * 1.2, maxY.Value * 0.8);
																	}
																}
																else
																{
																	// Example: -3..6 gives -3.6..7.2; an all-zero range
																	// falls back to -1..1.
																	yAxis.Begin = Math.Min(minY.Value * 1.2, minY.Value * 0.8);
																	yAxis.End = Math.Max(maxY.Value * 1.2, maxY.Value * 0.8);

																	if (0 == yAxis.Begin && 0 == yAxis.End)
																	{
																		yAxis.Begin = -1;
																		yAxis.End = 1;
																	}
																}

																break;
														}

														// These values are stored for the next call: maximized
														// modes widen from them, and manual
														// mode does not use them.
														entry.Value.YMin = minY;
														entry.Value.YMax = maxY;
														// The manual branch above reads these same fields,
														// so after a switch to manual the axis stays where
														// the last automatic scaling left it unless the
														// fields are changed between calls.
														entry.Value.YAxisMin = yAxis.Begin;
														entry.Value.YAxisMax = yAxis.End;
													}
												}
											}
										}
									}
								}
							}
						}
						catch (InvalidComObjectException exComObject)
						{
							// The exception is absorbed; the scan over signalList goes on, and
							// dataReceived keeps whatever value it had reached.
							Trace.Assert(true, exComObject.Message, "Exception during CTS chart update.");
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any other failure, such as a null measValues once an entry matches, is reported
				// through Trace.Assert. It is then rethrown as a new Exception with the same
				// message and the original's InnerException, not the original exception object.
				Trace.Assert(false, ex.Message);
				throw new Exception(ex.Message, ex.InnerException);
			}

			// False whenever no matching entry processed a sample with a handled quality.
			return dataReceived;
		}
	}
}
