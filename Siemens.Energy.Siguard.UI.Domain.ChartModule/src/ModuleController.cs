/*
 * Plugs the chart module into the shell, and saves and restores its open chart views as part of
 * favorites. Run registers the controller with the shell's favorite manager and adds a toolbar
 * button whose Click raises the OpenChartArea command. The handler for that command builds a
 * numbered ChartView, gives it property and detailed-chart child work items, and docks it.
 * Serialize writes the chart service's settings for each view into the favorites XML, pairing
 * views with settings groups by the rank of their numbers. Deserialize reads the same elements
 * back into new settings, recreates one view per stored id and moves the view counter past the
 * highest id; two event handlers show modal axis and phasor-trail dialogs.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.AxisDialogForm;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.DetailedChartWI;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.PhasorTrailDialogForm;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.PropertyWI;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties;

#endregion

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
	/// <summary>
	/// This class represents the module controller of the Chart Module
	/// 
	/// We have to say our module controller what we want to do. This is done
	/// in the run method of the module controller. Here we tell our shell service
	/// which optional toolbar buttons and menu entries to display.
	/// </summary>
	public class ModuleController : WorkItemController, IxFavSerializer
	{
		#region Constructors

		#endregion

		#region Fields

		/// <summary>
		/// Number for the next view opened through OnOpenChartArea; it becomes the suffix of the
		/// name "ChartView&lt;n&gt;" that Serialize later parses back, and Deserialize sets it to
		/// one past the highest restored id.
		/// </summary>
		private int _viewCount;

		/// <summary>
		/// Taken from the root work item in AddServices, so it is null until Run has run;
		/// OnOpenChartArea and Serialize both depend on it.
		/// </summary>
		private IShellService m_ShellService;
		/// <summary>
		/// Set only through M_ChartService; holds the settings that Serialize reads and Deserialize
		/// replaces.
		/// </summary>
		private IChartService m_ChartService;

		/// <summary>
		/// Invariant culture for every number written and parsed, so a double such as 1.5 goes into
		/// the XML as "1.5" and reads back the same under any user locale.
		/// </summary>
		private CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;

		#endregion

		#region Properties

		/// <summary>
		/// Chart Service
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
		[ServiceDependency]
		public IChartService M_ChartService
		{
			// The ServiceDependency attribute has the Composite UI builder inject the chart
			// service when it creates the controller, so no getter is needed.
			set { m_ChartService = value; }
		}

		#endregion

		#region IModuleController Members

		/// <summary>
		/// The run method is called by composite ui after construction
		/// </summary>
		public override void Run()
		{
			// AddServices runs first because it fills m_ShellService, which the command handler
			// and Serialize use later.
			AddServices();
			ExtendMenu();
			ExtendToolStrip();

			AddViews();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// In this method we add optional services.
		/// </summary>
		private void AddServices()
		{
			m_ShellService = WorkItem.RootWorkItem.Services.Get<IShellService>();
			// Hands this controller, as an IxFavSerializer, to the shell's favorite manager.
			m_ShellService.FavoriteManager.RegisterFavSerializer(this);
		}

		/// <summary>
		/// In this method we replace menu items in context menues or in the main menu.
		/// </summary>
		private void ExtendMenu()
		{
		}

		/// <summary>
		/// In this method we add new buttons to tool strips 
		/// The toolbar buttons should connect to commands so that
		/// it works for both menu emtries and buttons.
		/// </summary>
		private void ExtendToolStrip()
		{
			// TOOLSTRIP ENTRIES (Top left corner)
			ToolStripButton btnNewChart = new ToolStripButton("Open chart area");
			btnNewChart.Margin = new Padding(3, 4, 0, 4);
			// Only the icon is shown; the text passed to the constructor and the tooltip still
			// describe the button.
			btnNewChart.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnNewChart.Image = Resources.Chart.ToBitmap();
			btnNewChart.ImageAlign = ContentAlignment.MiddleCenter;
			btnNewChart.Padding = new Padding(2);
			btnNewChart.Size = new Size(24, 22);
			btnNewChart.ToolTipText = "Open new chart area";
			// Binding the button's Click event to the OpenChartArea command makes a click run
			// OnOpenChartArea, the CommandHandler for that name.
			WorkItem.Commands[CommandNames.OpenChartArea].AddInvoker(btnNewChart, "Click");
			// The button goes to the root work item's main toolbar site, so it appears in the
			// shell's toolbar and not only inside this module.
			WorkItem.RootWorkItem.UIExtensionSites[UIExtensionSiteNames.MainToolbar].Add(btnNewChart);
		}

		/// <summary>
		/// In this method we build the user interface of the module.
		/// </summary>
		private void AddViews()
		{
		}

		/// <summary>
		/// Fills a new ChartView with two child work items of this module's work item: a property
		/// one running in the view's PropertyWorkspace and a detailed-chart one running in its
		/// DetailedChartWorkspace.
		/// </summary>
		private void CreateSubWI(ChartView view)
		{
			// Fill docking lets the view take the whole area of whatever hosts it.
			view.Dock = DockStyle.Fill;

			//Add PropertyWI
            ControlledWorkItem<PropertyWIController> propertyWI = WorkItem.WorkItems.AddNew<ControlledWorkItem<PropertyWIController>>();
			if (propertyWI != null) propertyWI.Controller.RunWorkItem(view.PropertyWorkspace);

			//Add DetailedChartWI
            ControlledWorkItem<DetailedChartWIController> chartWI = WorkItem.WorkItems.AddNew<ControlledWorkItem<DetailedChartWIController>>();
			    if (chartWI != null)chartWI.Controller.RunWorkItem(view.DetailedChartWorkspace);
		}

		#endregion Private Methods

		#region Event Handler

		/// <summary>
		/// Runs on the UI thread, as ThreadOption.UserInterface asks, because it opens a form; the
		/// dialog is created through WorkItem.Items so Composite UI builds it, then it gets the
		/// signal table list and is shown modally.
		/// </summary>
		[EventSubscription(EventTopicNames.CallAxisDialogEvent, ThreadOption.UserInterface)]
		public void OnCallAxisDialogEvent(object sender, DataEventArgs<List<KeyValuePair<long, SignalTable>>> eventArgs)
		{
			AxisDialogForm.AxisDialogForm dialog = WorkItem.Items.AddNew<AxisDialogForm.AxisDialogForm>();
			dialog.InitializeAxisData(eventArgs.Data);
			dialog.ShowDialog();

			// ShowDialog blocks until the dialog closes, so the dialog leaves the work item only
			// after the user is done with it.
			WorkItem.Items.Remove(dialog);
		}

		/// <summary>
		/// Same pattern as OnCallAxisDialogEvent, with the phasor-trail data carried by the event.
		/// </summary>
		[EventSubscription(EventTopicNames.CallPhasorTrailDialogEvent, ThreadOption.UserInterface)]
		public void OnCallPhasorTrailDialogEvent(object sender, DataEventArgs<PhasorTrailData> eventArgs)
		{
			PhasorTrailDialogForm.PhasorTrailDialogForm dialog = WorkItem.Items.AddNew<PhasorTrailDialogForm.PhasorTrailDialogForm>();
			dialog.InitializeTrailData(eventArgs.Data);
			dialog.ShowDialog();

			WorkItem.Items.Remove(dialog);
		}


		/// <summary>
		/// Event Handler for opening a new chart group
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		[CommandHandler(CommandNames.OpenChartArea)]
		public void OnOpenChartArea(object sender, EventArgs e)
		{
			// The counter gives each new view a distinct name: the first click opens "ChartView0"
			// and the next "ChartView1". After Deserialize has restored ids 0, 2 and 5, the next
			// view is "ChartView6".
			string wsName = "ChartView" + _viewCount;
			// Helper statische Variable um workspace namen anzupassen
			ChartView.WsCount = _viewCount;
			// The name is the smart part's key in the work item; Deserialize looks up the same key
			// to remove a view before recreating it.
			ChartView msObj = WorkItem.SmartParts.AddNew<ChartView>(wsName);

			CreateSubWI(msObj);

			// The control's Name gets the same string because Serialize recovers the view number
			// from it.
			msObj.Name = wsName;
			m_ShellService.ShowInDockWorkspace(msObj);

			// Moved on after the view is docked, so the next call uses a new number.
			_viewCount++;
		}

		#endregion

		#region IxFavSerializer implementation

		#region implement Serialize

		/// <summary>
		/// Writes nothing when no ChartView is open, and expects xmlDoc to already have a document
		/// element. To that element it appends a DataProvider element and, when the chart service
		/// holds exactly one settings group per open view, a ChartSmartParts element with one
		/// ChartView child per view.
		/// </summary>
		public void Serialize(XmlDocument xmlDoc)
		{
			ICollection<ChartView> chartViews = WorkItem.SmartParts.FindByType<ChartView>();

			if (chartViews.Count > 0)
			{
				int cnt = 0;
				// Favoritendaten holen... (diese beinh Ält auch die Info mit welchem Document View sie verknüpft sind.
				var fChartData = m_ChartService.ChartSettings;
				// The reference phasor, read back by Deserialize from the DataProvider element.
				var refPhasor = xmlDoc.CreateElement("ReferencePhasor");
				refPhasor.SetAttribute("channelId", fChartData.RefPhasorData.ChannelId.ToString(m_CultureInfo));
				refPhasor.SetAttribute("active", fChartData.RefPhasorData.Active.ToString());
				xmlDoc.DocumentElement.AppendChild(xmlDoc.CreateElement("DataProvider")).AppendChild(refPhasor);
				// When the counts differ, only the reference phasor is written, because views and
				// groups are paired one to one by index below.
				if (fChartData.SmartPartGroupList.Count == chartViews.Count)
				{
					// Chartmodul beinhaltet eigene, untergeordnete Struktur, da es in der Scsf Verwaltung einen
					// Eintrag darstellt, untergeordnet mehrmals als ChartView Group enthalten sein kann
					var sgL = xmlDoc.CreateElement("ChartSmartParts");
					// Globale Struktur anlegen geq alle SmartPart IDs werden geördert werden
					xmlDoc.DocumentElement.AppendChild(sgL);

					// Settings come in the order of the views' numbers, so the views go in that order
					// too (the smart part collection may hold them in another after a reload).
					foreach (var view in chartViews.OrderBy(v => int.Parse(v.Name.Replace("ChartView", String.Empty), m_CultureInfo)))
					{
						// Each ChartView element carries the id and type that the favorite manager
						// reports for the view. Views are taken in order of their numbers and
						// paired with groups by rank: views ChartView0 and ChartView2 with group
						// keys 4 and 7 give the first view group 4 and the second group 7.
						var sgGroup = xmlDoc.CreateElement("ChartView");
						var chartId = m_ShellService.FavoriteManager.GetIdOfSmartPart(view);
						sgGroup.SetAttribute("id", chartId.ToString(m_CultureInfo));
						var chartType = m_ShellService.FavoriteManager.GetTypeOfSmartPart(view);
						sgGroup.SetAttribute("type", chartType);
						sgL.AppendChild(sgGroup);

						// Struktur s fGroup für ChartGruppe aufbauen
						SerializeMeasurementList(xmlDoc, sgGroup, GetSmartpartFromIdx(fChartData.SmartPartGroupList, cnt));
						// The same group, picked by the rank cnt, feeds both the measurement list
						// and the detailed chart view of this ChartView element.
						SerializeDetailedChartView(xmlDoc, sgGroup, GetSmartpartFromIdx(fChartData.SmartPartGroupList, cnt));

						cnt++;
					}
				}
			}
		}

		/// <summary>
		/// Returns the group whose key is the idx-th smallest, counting from zero, by raising min
		/// idx times to the next larger key. Trace with keys 3, 5 and 9 and idx 1: min starts at 3,
		/// the pass starts max at 9 and lowers it to 5, the only key between 3 and 9, so group 5 is
		/// returned. Past the last rank, min stays at the largest key. An empty dictionary would
		/// make Min throw, and Serialize calls this only when views exist and the counts match.
		/// </summary>
		private SmartPartGroup GetSmartpartFromIdx(Dictionary<int, SmartPartGroup> smList, int idx)
		{
			int min = smList.Keys.Min();

			for (int i = 0; i < idx; i++)
			{
				int max = smList.Keys.Max();
				foreach (int key in smList.Keys)
				{
					if (key < max && key > min)
					{
						max = key;
					}
				}
				min = max;
			}
			return smList[min];
		}

		#endregion

		#region implement DeSerialize
		
		/// <summary>
		/// Mapping von ControlliD und SmartPart
		/// </summary>
		/// <param name="xmlDoc">Xml Document</param>
		/// <returns>Liste mit assoziierten Steuerelementen und den SmartPartIDs (Key)</returns>
		public Dictionary<long, Control> Deserialize(XmlDocument xmlDoc)
		{
			//Alle Views schließen
			m_ChartService.CloseView();

			// Starts the counter over after CloseView; the second pass raises it to the highest
			// restored id.
			_viewCount = 0;

			// A fresh settings object is filled, and it is handed to the chart service only once
			// every ChartView element has been read.
			ChartFavData srcLstData = new ChartFavData();
			Dictionary<long, Control> dicViewControlMapping = new Dictionary<long, Control>();

			//////////////////////////////////////////////////////////////
			//Daten für Beugur wiederherstellen Chart + Daten von Adapter
			//////////////////////////////////////////////////////////////

			XmlNodeList dataProviders = xmlDoc.GetElementsByTagName("DataProvider");
			// GetElementsByTagName searches the whole document, so DataProvider elements anywhere
			// are read, and a later ReferencePhasor overwrites an earlier one.
			foreach (XmlNode dataProviderNode in dataProviders)
			{
				if (dataProviderNode.NodeType == XmlNodeType.Element)
				{
					// The loop casts every child to XmlElement, so the element is expected to hold
					// only element children.
					foreach (XmlElement dataProviderChildNode in dataProviderNode.ChildNodes)
					{
						if (dataProviderChildNode.Name == "ReferencePhasor")
						{
							srcLstData.RefPhasorData.ChannelId = long.Parse(dataProviderChildNode.GetAttribute("channelId"), m_CultureInfo);
							// Serialize writes the flag as "True" or "False"; it is lowercased
							// before bool.Parse.
							srcLstData.RefPhasorData.Active = bool.Parse(dataProviderChildNode.GetAttribute("active").ToLower(m_CultureInfo));
						}
					}
				}
			}


            /////////////////////////////////////////////////////////////////
            //Chartgruppen holen
            /////////////////////////////////////////////////////////////////
            XmlNodeList chartGroups = xmlDoc.GetElementsByTagName("ChartSmartParts");
            // First pass: builds one SmartPartGroup per ChartView element, keyed by its id; a
            // repeated id makes Dictionary.Add throw ArgumentException.
            foreach (XmlNode chartGroupNode in chartGroups)
            {
			    if (chartGroupNode.NodeType == XmlNodeType.Element)
			    {
				    // Nun die Window Favoriten durchlaufen
				    foreach (XmlElement subModuleElement in chartGroupNode.ChildNodes)
				    {
					    if (subModuleElement.Name == "ChartView")
					    {
						    // Smartpart ID holen
						    var smPartId = int.Parse(subModuleElement.GetAttribute("id"), m_CultureInfo);

						    // The group's name takes the same form OnOpenChartArea uses for smart
						    // part names.
						    string wsName = "ChartView" + smPartId;
						    SmartPartGroup smGroup = new SmartPartGroup();
						    smGroup.Id = smPartId;
						    smGroup.Name = wsName;
						    // Child elements other than MeasurementList and DetailedChartView are
						    // skipped.
						    foreach (XmlElement subNode in subModuleElement.ChildNodes)
						    {
							    // nun sind wir an der richtigen Stelle wo Daten vorliegen
							    if (subNode.Name == "MeasurementList")
							    {
								    DeserializeMeasurementList(subNode, smGroup);
							    }

							    if (subNode.Name == "DetailedChartView")
							    {
								    DeserializeDetailedChartView(subNode, smGroup);
							    }
						    }
						    srcLstData.SmartPartGroupList.Add(smPartId, smGroup);
					    }
				    }
			    }
            }

			// The settings are assigned before the second pass creates any view.
			m_ChartService.ChartSettings = srcLstData;

			//Diagramme wiederherstellen
			foreach (XmlNode chartGroupNode in chartGroups)
			{
				if (chartGroupNode.NodeType == XmlNodeType.Element)
				{
					// Nun die Window Favoriten durchlaufen
					foreach (XmlElement subModuleElement in chartGroupNode.ChildNodes)
					{
						if (subModuleElement.Name == "ChartView")
						{
							// Smartpart ID holen
							int id = int.Parse(subModuleElement.GetAttribute("id"), m_CultureInfo);
							string wsName = "ChartView" + id;

							// Second pass: a smart part already registered under this name is
							// removed first, so the new view takes over the key.
							if (WorkItem.SmartParts.Contains(wsName))
							{
								WorkItem.SmartParts.Remove(WorkItem.SmartParts[wsName]);
							}
							// ChartView.WsCount is set to the restored id before the view is
							// created, as OnOpenChartArea does with its counter.
							ChartView.WsCount = id;
							//New neu anzeigen
							ChartView msObj = WorkItem.SmartParts.AddNew<ChartView>(wsName);

							msObj.Name = wsName;
							CreateSubWI(msObj);

							// The returned map links each stored id to its new view; a repeated id
							// makes Add throw.
							dicViewControlMapping.Add(id, msObj);

							// muss gesetzt werden, da hier eigene Verwaltung von erzeugten SmartParts existieren
							_viewCount = Math.Max(id, _viewCount);
						}
					}
				}
			}

			// One past the highest id, so the next opened view never reuses a restored name: ids
			// 0, 2 and 5 leave 6, and a document with no ChartView elements leaves 1.
			_viewCount++;

			return dicViewControlMapping;
		}

		#endregion

		#region Sub Serialization /DeSerialization routines

		/// <summary>
		/// Writes a MeasurementList element under the ChartView element with the list's width and
		/// collapsed flag, then one ListView child per list view, each holding its Column children.
		/// </summary>
		private void SerializeMeasurementList(XmlDocument xmlDoc, XmlElement xmlElementChartView, SmartPartGroup smGroup)
		{
			// Struktur zusammenbauen, begin ChartSettings
			var xmlElementMeaslist = xmlDoc.CreateElement("MeasurementList");
			xmlElementMeaslist.SetAttribute("width", smGroup.MeasurementList.Width.ToString(m_CultureInfo));
			xmlElementMeaslist.SetAttribute("collapsed", smGroup.MeasurementList.Collapsed.ToString());
			xmlElementChartView.AppendChild(xmlElementMeaslist);

			// Listen durchlaufen
			foreach (LView listView in smGroup.MeasurementList.ListViews)
			{
				var xmlElementView = xmlDoc.CreateElement("ListView");
				xmlElementView.SetAttribute("name", listView.ListViewName);
				xmlElementView.SetAttribute("collapsed", listView.ListViewCollapsed.ToString());
				xmlElementView.SetAttribute("topItemIdx", listView.TopItemIdx.ToString(m_CultureInfo));
				// The sort order goes out as its enum name, such as "Ascending", which
				// DeserializeMeasurementList matches by text.
				xmlElementView.SetAttribute("sortingOrder", listView.SortingOrder + "");
				xmlElementView.SetAttribute("sortColumn", listView.SortColumn.ToString(m_CultureInfo));

				//Spalten rein
				foreach (Column column in listView.Columns)
				{
					var xmlElementColumn = xmlDoc.CreateElement("Column");
					xmlElementColumn.SetAttribute("name", column.Name);
					xmlElementColumn.SetAttribute("index", column.Index.ToString(m_CultureInfo));
					xmlElementColumn.SetAttribute("width", column.Width.ToString(m_CultureInfo));
					xmlElementView.AppendChild(xmlElementColumn);
				}

				xmlElementMeaslist.AppendChild(xmlElementView);
			}

			// Struktur zusammenbauen, ende ViewList  
		} // ende SerializeMeasurementList

		/// <summary>
		/// Writes the DetailedChartView element with its PhasorTrail child and a Chart, Diagram,
		/// Signal, YAxis nesting that DeserializeDetailedChartView reads back in the same shape.
		/// </summary>
		private void SerializeDetailedChartView(XmlDocument xmlDoc, XmlElement xmlElementChartView, SmartPartGroup smGroup)
		{
			// Struktur zusammenbauen, begin ChartSettings
			var xmlElementDetChartView = xmlDoc.CreateElement("DetailedChartView");
			xmlElementDetChartView.SetAttribute("scrollBarYPos", smGroup.DetailedChartView.ScrollBarYPos.ToString(m_CultureInfo));
			xmlElementDetChartView.SetAttribute("chartHeight", smGroup.DetailedChartView.ChartHeight.ToString(m_CultureInfo));
			xmlElementDetChartView.SetAttribute("averaged", smGroup.DetailedChartView.AllSignalsAveraged.ToString());

			var xmlElementPhasorTrail = xmlDoc.CreateElement("PhasorTrail");
			xmlElementPhasorTrail.SetAttribute("enabled", smGroup.DetailedChartView.PhasorTrail.Enabled.ToString());
			xmlElementPhasorTrail.SetAttribute("seconds", smGroup.DetailedChartView.PhasorTrail.Seconds.ToString(m_CultureInfo));
			xmlElementDetChartView.AppendChild(xmlElementPhasorTrail);

			xmlElementChartView.AppendChild(xmlElementDetChartView);

			// One Chart element per chart, in list order, so charts, diagrams and signals are
			// restored in the order they were saved.
			foreach (Chart chart in smGroup.DetailedChartView.Charts)
			{
				var xmlElementChart = xmlDoc.CreateElement("Chart");
				xmlElementChart.SetAttribute("type", chart.ChartPanelType.ToString(m_CultureInfo));

				foreach (Diagram diagram in chart.Diagrams)
				{
					var xmlElementDiagram = xmlDoc.CreateElement("Diagram");
					xmlElementDiagram.SetAttribute("legendPos", diagram.LegendPos);

					foreach (Signal signal in diagram.Signals)
					{
						var xmlElementSignal = xmlDoc.CreateElement("Signal");
						xmlElementSignal.SetAttribute("id", signal.MeasId.ToString(m_CultureInfo));
						xmlElementSignal.SetAttribute("enabled", signal.Enabled.ToString());
						xmlElementSignal.SetAttribute("averaged", signal.IsAveraged.ToString());

						var xmlElementYAxis = xmlDoc.CreateElement("YAxis");
						xmlElementYAxis.SetAttribute("mode", signal.YAxis.AxisMode);
						xmlElementYAxis.SetAttribute("min", signal.YAxis.Min.ToString(m_CultureInfo));
						xmlElementYAxis.SetAttribute("max", signal.YAxis.Max.ToString(m_CultureInfo));
						xmlElementSignal.AppendChild(xmlElementYAxis);

						xmlElementDiagram.AppendChild(xmlElementSignal);
					} // ende foreach Signal

					xmlElementChart.AppendChild(xmlElementDiagram);
				} // ende foreach Diagram

				xmlElementDetChartView.AppendChild(xmlElementChart);
			} // ende foreach Chart
		}

		/// <summary>
		/// Reads back what SerializeMeasurementList wrote, adding list views to the new group's
		/// measurement list.
		/// </summary>
		private void DeserializeMeasurementList(XmlElement measList, SmartPartGroup smGroup)
		{
			smGroup.MeasurementList.Width = int.Parse(measList.GetAttribute("width"), m_CultureInfo);
			smGroup.MeasurementList.Collapsed = bool.Parse(measList.GetAttribute("collapsed"));
			// Struktur zusammenbauen, begin ChartSettings
			// 1- ListView
			foreach (XmlNode viewNode in measList.GetElementsByTagName("ListView"))
			{
				LView listView = new LView();

				var viewElement = (XmlElement)viewNode;
				listView.ListViewCollapsed = bool.Parse(viewElement.GetAttribute("collapsed"));
				listView.ListViewName = viewElement.GetAttribute("name");
				// topItemIdx is optional; when it is absent, TopItemIdx keeps the value the new
				// LView starts with.
				if (viewElement.GetAttributeNode("topItemIdx") != null)
					listView.TopItemIdx = int.Parse(viewElement.GetAttribute("topItemIdx"), m_CultureInfo);
				// Any sortingOrder text other than "Ascending" or "Descending", including a
				// missing attribute, gives SortOrder.None.
				if ("Ascending" == viewElement.GetAttribute("sortingOrder"))
				{
					listView.SortingOrder = SortOrder.Ascending;
				}
				else if ("Descending" == viewElement.GetAttribute("sortingOrder"))
				{
					listView.SortingOrder = SortOrder.Descending;
				}
				else
				{
					listView.SortingOrder = SortOrder.None;
				}
				listView.SortColumn = int.Parse(viewElement.GetAttribute("sortColumn"), m_CultureInfo);
				// Searching from the ListView element keeps each view's columns apart from those
				// of other views.
				foreach (XmlNode curColNode in viewElement.GetElementsByTagName("Column"))
				{
					Column col = new Column();
					var curColElem = (XmlElement)curColNode;
					col.Name = curColElem.GetAttribute("name");
					col.Index = int.Parse(curColElem.GetAttribute("index"), m_CultureInfo);
					col.Width = int.Parse(curColElem.GetAttribute("width"), m_CultureInfo);
					listView.Columns.Add(col);
				}

				smGroup.MeasurementList.ListViews.Add(listView);
			}
		}

		/// <summary>
		/// Fills smGroup.DetailedChartView from an element written by SerializeDetailedChartView,
		/// parsing numbers with the invariant culture.
		/// </summary>
		private void DeserializeDetailedChartView(XmlElement detChartView, SmartPartGroup smGroup)
		{
			smGroup.DetailedChartView.ScrollBarYPos = int.Parse(detChartView.GetAttribute("scrollBarYPos"), m_CultureInfo);
			smGroup.DetailedChartView.ChartHeight = int.Parse(detChartView.GetAttribute("chartHeight"), m_CultureInfo);
			// Without the averaged attribute, AllSignalsAveraged keeps its default.
			if (detChartView.HasAttribute("averaged"))
				smGroup.DetailedChartView.AllSignalsAveraged = bool.Parse(detChartView.GetAttribute("averaged"));

			// Struktur zusammenbauen, begin ChartSettings
			foreach (XmlNode phasorTrailNode in detChartView.GetElementsByTagName("PhasorTrail"))
			{
			    // If several PhasorTrail elements are found, the values of the last one win.
			    var curelement = (XmlElement) phasorTrailNode;
				smGroup.DetailedChartView.PhasorTrail.Enabled = bool.Parse(curelement.GetAttribute("enabled"));
				smGroup.DetailedChartView.PhasorTrail.Seconds = short.Parse(curelement.GetAttribute("seconds"), m_CultureInfo);
            }

			// GetElementsByTagName finds descendants at any depth, so Chart elements are collected
			// from anywhere inside the DetailedChartView element.
			foreach (XmlNode chartNode in detChartView.GetElementsByTagName("Chart"))
			{
				Chart chart = new Chart();
				var chartElement = (XmlElement)chartNode;
				chart.ChartPanelType = chartElement.GetAttribute("type");

				foreach (XmlNode diagramNode in chartElement.GetElementsByTagName("Diagram"))
				{
					Diagram diagram = new Diagram();

					var diagramElement = (XmlElement)diagramNode;
					diagram.LegendPos = diagramElement.GetAttribute("legendPos");

					foreach (XmlNode signalNode in diagramElement.GetElementsByTagName("Signal"))
					{
						Signal signal = new Signal();

						var signalElement = (XmlElement)signalNode;
						signal.MeasId = long.Parse(signalElement.GetAttribute("id"), m_CultureInfo);
						if (signalElement.HasAttribute("averaged")) signal.IsAveraged = bool.Parse(signalElement.GetAttribute("averaged"));
						// A signal with no enabled attribute is treated as enabled; a missing
						// averaged attribute leaves IsAveraged as the new Signal sets it.
						if (signalElement.HasAttribute("enabled"))
						{
							signal.Enabled = bool.Parse(signalElement.GetAttribute("enabled"));
						}
						else
						{
							signal.Enabled = true;
						}

						foreach (XmlNode yAxisNode in signalElement.GetElementsByTagName("YAxis"))
						{
							var yAxisElement = (XmlElement)yAxisNode;
							// A new YAxisData is made only when a YAxis element exists; otherwise
							// the signal keeps whatever YAxis the new Signal holds.
							signal.YAxis = new YAxisData();
							signal.YAxis.AxisMode = yAxisElement.GetAttribute("mode");
							signal.YAxis.Min = Double.Parse(yAxisElement.GetAttribute("min"), m_CultureInfo);
							signal.YAxis.Max = Double.Parse(yAxisElement.GetAttribute("max"), m_CultureInfo);
						}

						diagram.Signals.Add(signal);
					} // Ende Signale

					chart.Diagrams.Add(diagram);
				} // Ende Diagram

				smGroup.DetailedChartView.Charts.Add(chart);
			} // ende Chart Instance
		}

		#endregion Extended IxFavSerializer members

		#endregion IxFavSerializer implementation

		/// <summary>
		/// Returns the same fixed string on every call as this serializer's FavId.
		/// </summary>
		public string FavId
		{
			get
			{
				return "Chartmodule";
			}
		}

	}
}
