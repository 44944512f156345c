/*
 * Presents the editable properties of the selected geo item and writes the user's edits back to
 * the item model provided by the injected service. Every refresh goes through UpdateView: it
 * rebuilds the channel name and type maps from the project's graphic data, fetches the current
 * properties and keeps a second copy built from them as the comparison baseline. The edit methods
 * change the current properties, call the model's UpdateProperties and publish
 * GeoEditOnPropertyUpdated when that call returns true. Selection, file-load, undo/redo,
 * project-update and other presenters' property-update events all lead back into UpdateView.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.Engineer.Common.Constants;
using Siemens.Energy.Siguard.Engineer.Common.GlobalData;
using Siemens.Energy.Siguard.Engineer.Common.Helper.CommonLibrary;
using Siemens.Energy.Siguard.Engineer.Common.Helpers;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Resources;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.Engineer.Infrastructure;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.ProjectModule.Types;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
    /// <summary>
    /// Presenter class for GeoItemPropertiesView - to edit the properties of selected ProjectElement.
    /// 
    /// GeoItemPropertiesViewPresenter uses IProjectService as ServiceDependency.
    /// </summary>
    public class GeoItemPropertiesViewPresenter: Presenter<IGeoItemPropertiesView>
    {
        /// <summary>
        /// This event is sent to render the SVG as one updated the Properties
        /// (i.e. hide/show, decorate etc)
        /// </summary>  
        [EventPublication("GeoEditOnPropertyUpdated", PublicationScope.WorkItem)]
        public event EventHandler<EventArgs<bool>> sendEventOnPropertyUpdated;

        ///////////////////////////////////////////////////////////////////////////
        // Privat properties
        ///////////////////////////////////////////////////////////////////////////
        #region "private members"
        private IxGeoItemModel _model;
        /// <summary>
        /// Injected through the GeService property, whose setter also takes _model from it, so
        /// _model is unset until that injection has run.
        /// </summary>
        private IGEService _GeService;
        private IProjectService _projectservice;
        /// <summary>
        /// Properties being edited, reloaded from the model on every UpdateView; null when the
        /// model reports no current item, and every edit method then does nothing.
        /// </summary>
        IxGeoItemProperties _currentProperty;
        /// <summary>
        /// Baseline built from _currentProperty in UpdateView; the text and flag edit methods only
        /// call the model when the new value differs from it. It is reset only by UpdateView, not
        /// after a successful update.
        /// </summary>
        IxGeoItemProperties _currentPropertyUnchanged;
        /// <summary>
        /// Channel id to display name, rebuilt from measurements and calculations by
        /// getMeasurements and read by ChannelName.
        /// </summary>
        Dictionary<long, string> _Channels = new Dictionary<long, string>();
        /// <summary>
        /// Channel id to type text, filled in the same loops and under the same ids as _Channels,
        /// and read by ChannelType.
        /// </summary>
        private Dictionary<long, string> _ChannelType = new Dictionary<long, string>();
        #endregion"private members"
        ///////////////////////////////////////////////////////////////////////////
        // Public functions
        ///////////////////////////////////////////////////////////////////////////
        #region "public methods"
        /// <summary>
        /// Overload for the OnViewReady-Function.
        /// Shows the current properties in the view.
        /// </summary>
        public override void OnViewReady()
        {
            // Passes whatever _currentProperty holds at this point, which is still null if no
            // UpdateView has run yet.
            View.SetProperties(_currentProperty);
            
            base.OnViewReady();
        }
        /// <summary>
        /// Overload for the OnCloseView-Function 
        /// </summary>
        public override void OnCloseView()
        {
            CloseView();
        }
        #endregion "public methods"
        #region "event handlers"
        /// <summary>
        /// Updates the view after a geo file has been loaded
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        [EventSubscription("OnGeoFileLoaded", ThreadOption.UserInterface)]
        public void OnGeoFileLoaded(object sender, EventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Updates the shown properties when an item has been selected.
        /// </summary>
        /// <param name="sender">Source object</param>
        /// <param name="e">Event arguments</param>
        [EventSubscription("GeoEditOnItemSelected", ThreadOption.UserInterface)]
        public void OnItemSelected(object sender, Infrastructure.Interface.EventArgs<TreeNode> e)
        {
            // Update properties
            OnSelectedItem(e.Data);
        }
        /// <summary>
        /// Catches property update events sent by others and
        /// updates the view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("GeoEditOnPropertyUpdated", ThreadOption.UserInterface)]
        public void OnPropertyUpdated(object sender, Infrastructure.Interface.EventArgs<bool> e)
        {
            // This presenter publishes the same topic with itself as sender, so the check stops
            // its own edits from reloading the view it is editing.
            if(this != sender) UpdateView();
        }

        /// <summary>
        /// Refills both channel maps from the project's graphic data; application results are read
        /// but not added to either map.
        /// </summary>
        private void getMeasurements()
        {
            IConfigData configData = _projectservice.GraphicData;
            Measurement[] measurements;
            Calculation[] calculations;
            ApplicationResult[] appres;

            measurements = configData.Measurements;
            calculations = configData.Calculations;
            appres = configData.ApplicationResults;

            // Measurements
            _Channels.Clear();
            _ChannelType.Clear();
            // The count fields act as the last valid index: NoMeasurements = 2 reads indices 0, 1
            // and 2, and -1 adds nothing.
            if (configData.NoMeasurements > -1)
            {
                for (int i = 0; i <= configData.NoMeasurements; i++)
                {
                    // Dictionary.Add throws ArgumentException on a repeated id, so a measurement
                    // and a calculation sharing an id stop the rebuild part way through.
                    _Channels.Add(measurements[i].ID, measurements[i].Name);
                    _ChannelType.Add(measurements[i].ID, measurements[i].Type.ToString());
                }
            }
            // Calculations
            if (configData.NoCalculations > -1)
            {
                for (int i = 0; i <= configData.NoCalculations; i++)
                {
                    _Channels.Add(calculations[i].ID, calculations[i].Name);
                    // Calculation types get their text through the shared helper, while
                    // measurement types use ToString.
                    _ChannelType.Add(calculations[i].ID, Common.Helper.Helper.getName(calculations[i].Type));
                }
            }
        }

        /// <summary>
        /// Manager for project update messages.
        /// All topic types are maintained in the eProjectUpdateReason/eProjectUpdateType
        /// structures.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("ProjectUpdate", ThreadOption.UserInterface)]
        public void OnProjectUpdate(object sender, DataEventArgs<sProjectUpdateData> e)
        {
            // Both branches do the same work, so every ProjectUpdate message rebuilds the channel
            // maps and refreshes the view. UpdateView calls getMeasurements again.
            if ((e.Data.Reason == eProjectUpdateReason.DataModified) && ((e.Data.UpdateType == eProjectUpdateType.Generic) || (e.Data.UpdateType == eProjectUpdateType.MeasureChannels)))
            {
                getMeasurements();
                UpdateView();
            }
            else
            {
                getMeasurements();
                UpdateView();
            }
        }


        /// <summary>
        /// Updates the view after undo or redo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("GeoUndoRedo", ThreadOption.UserInterface)]
        public void OnGeoUndoRedo(object sender, EventArgs e)
        {
            UpdateView();
        }
        #endregion "event handlers"
        ///////////////////////////////////////////////////////////////////////////
        // 
        ///////////////////////////////////////////////////////////////////////////
        public void NameChanged(string Name,bool leave)
        {
            if(_currentProperty != null)
            {
                _currentProperty.Name = Name;
                // Compares against the baseline, not the previous keystroke, so typing that
                // changes the name again still calls the model, while an edit equal to the loaded
                // name does not.
                if (_currentProperty.Name != _currentPropertyUnchanged.Name)
                {
                    // The leave flag is passed on unchanged to the model; the event is raised only
                    // when the model reports that the update succeeded.
                    bool b = _model.UpdateProperties(_currentProperty, leave);
                    if(b)
                    {
                        sendEventOnPropertyUpdated(this, new Infrastructure.Interface.EventArgs<bool>(true));
                    }
                }
            }
        }
        public void DisplayedNameChanged(string Name, bool leave)
        {
            if (_currentProperty != null)
            {
                _currentProperty.DisplayedName = Name;
                if (_currentProperty.DisplayedName != _currentPropertyUnchanged.DisplayedName)
                {
                    bool b = _model.UpdateProperties(_currentProperty, leave);
                    if (b)
                    {
                        sendEventOnPropertyUpdated(this, new Infrastructure.Interface.EventArgs<bool>(true));
                    }
                }
            }
        }
        public void DescriptionChanged(string Desc, bool leave)
        {
            if (_currentProperty != null)
            {
                _currentProperty.Description = Desc;
                if (_currentProperty.Description != _currentPropertyUnchanged.Description)
                {
                    bool b = _model.UpdateProperties(_currentProperty, leave);
                    if (b)
                    {
                        sendEventOnPropertyUpdated(this, new Infrastructure.Interface.EventArgs<bool>(true));
                    }
                }
            }
        }
        public void ShowElement(bool Show, bool leave)
        {
            if (_currentProperty != null)
            {
                // The view sends visibility, and the stored flag holds the opposite: Show = true
                // stores IsHiddenOnStart = false.
                _currentProperty.IsHiddenOnStart = !Show;
                if (_currentProperty.IsHiddenOnStart != _currentPropertyUnchanged.IsHiddenOnStart)
                {
                    bool b = _model.UpdateProperties(_currentProperty, leave);
                    if (b)
                    {
                        sendEventOnPropertyUpdated(this, new Infrastructure.Interface.EventArgs<bool>(true));
                    }
                }
            }
        }
        public void DecorateElement(bool Dec, bool leave)
        {
            if (_currentProperty != null)
            {
                _currentProperty.IsDecoration =  !Dec;
                if (_currentProperty.IsDecoration != _currentPropertyUnchanged.IsDecoration)
                {
                    bool b = _model.UpdateProperties(_currentProperty, leave);
                    if (b)
                    {
                        sendEventOnPropertyUpdated(this, new Infrastructure.Interface.EventArgs<bool>(true));
                    }
                }
            }
        }
        public void SelectElement(bool Select, bool leave)
        {
            if (_currentProperty != null)
            {
                // The flag is stored as received, and the model is called only when it differs
                // from the baseline.
                _currentProperty.IsSelectable = Select;
                if (_currentProperty.IsSelectable != _currentPropertyUnchanged.IsSelectable)
                {
                    bool b = _model.UpdateProperties(_currentProperty, leave);
                    if (b)
                    {
                        sendEventOnPropertyUpdated(this, new Infrastructure.Interface.EventArgs<bool>(true));
                    }
                }
            }
        }
        /// <summary>
        /// Stores the widget's present camera on the item with no baseline comparison, so each call
        /// goes to the model.
        /// </summary>
        public void SetCameraPosition()
        {
            if (_currentProperty != null)
            {
                _currentProperty.CameraInfo = _GeService.GeWidget.GetCamera();
                bool b = _model.UpdateProperties(_currentProperty, true);
                if (b)
                {
                    sendEventOnPropertyUpdated(this, new Infrastructure.Interface.EventArgs<bool>(true));
                }
            }
        }
        public void ClearCameraPosition()
        {
            if (_currentProperty != null)
            {
                // A null CameraInfo is what this presenter stores to remove a saved camera
                // position from the item.
                _currentProperty.CameraInfo = null;
                bool b = _model.UpdateProperties(_currentProperty, true);
                if (b)
                {
                    sendEventOnPropertyUpdated(this, new Infrastructure.Interface.EventArgs<bool>(true));
                }
            }
        }

        public void ClearMinLod()
        {
        }
        public void ClearMaxLod()
        {
        }

        public void SetMinLod()
        {
            if (_currentProperty != null)
            {
                _currentProperty.CameraInfo = _GeService.GeWidget.GetCamera();
                bool b = _model.UpdateProperties(_currentProperty, true);
                if (b)
                {
                    sendEventOnPropertyUpdated(this, new Infrastructure.Interface.EventArgs<bool>(true));
                }
            }
        }
        public void SetMaxLod()
        {
            if (_currentProperty != null)
            {
                _currentProperty.CameraInfo = _GeService.GeWidget.GetCamera();
                bool b = _model.UpdateProperties(_currentProperty, true);
                if (b)
                {
                    sendEventOnPropertyUpdated(this, new Infrastructure.Interface.EventArgs<bool>(true));
                }
            }
        }
        /// <summary>
        /// The name argument is not used; the current properties are handed to the model as they
        /// are.
        /// </summary>
        public void TypeChanged(string Name)
        {
            if(_currentProperty != null)
            {
                bool b = _model.UpdateProperties(_currentProperty,true);
                if(b)
                {
                    sendEventOnPropertyUpdated(this, new Infrastructure.Interface.EventArgs<bool>(true));
                }
            }
        }

        /// <summary>
        /// Single refresh path: it rebuilds the channel maps first, so names and types shown for
        /// the item's channels come from the latest project data.
        /// </summary>
        public void UpdateView()
        {
            getMeasurements();
            _currentProperty = _model.GetCurrentProperties();
            if(_currentProperty != null)
            {
                // Built with the GeoItemProperties constructor from the current properties so the
                // edit methods have a value to compare against.
                _currentPropertyUnchanged = new GeoItemProperties(_currentProperty);
                View.SetProperties(_currentProperty);
            }
            else
            {
                // Sets the baseline to null together with the current properties, so the two stay
                // in step whenever the view is cleared.
                _currentPropertyUnchanged = _currentProperty;
                View.Clear();
            }
        }
        public void ChannelDragged(object TagData)
        {
            // The cast comes before the null check, so a tag of another type throws
            // InvalidCastException even when no item is selected.
            long newid = ((ListViewItemTagData)TagData).MeasurementId;
            if(_currentProperty != null)
            {
                _currentProperty.AddChannel(newid);
                bool b = _model.UpdateProperties(_currentProperty, true);
                if(b)
                {
                    // After a successful update other subscribers are notified; the view is
                    // refreshed from the current properties whether or not the model accepted the
                    // change.
                    sendEventOnPropertyUpdated(this, new Infrastructure.Interface.EventArgs<bool>(true));
                }
                View.SetProperties(_currentProperty);
                View.ShowChannels();
            }
        }
        public void ChannelDeleted(int index)
        {
            if(_currentProperty != null)
            {
                // Turns the list position into a channel id, then removes by id; the model's
                // result is ignored here and no update event is raised.
                long id = _currentProperty.ChannelIds[index];
                _currentProperty.RemoveChannel(id);
                _model.UpdateProperties(_currentProperty, true);
                View.SetProperties(_currentProperty);
                View.ShowChannels();
            }
        }
        public void KmlDragged(XmlElement element)
        {
            if (_currentProperty != null)
            {
                // The model imports the dropped XML element into the current properties before
                // they are written back and shown.
                _model.ImportKml(_currentProperty, element);
                _model.UpdateProperties(_currentProperty, true);
                View.SetProperties(_currentProperty);
                View.ShowProperties();
            }
        }
        public void DeleteCoordinate(int index)
        {
            if(_currentProperty != null)
            {
                // Removes by position in the coordinate list; only the coordinate list is redrawn
                // afterwards.
                _currentProperty.RemoveCoordinate(index);
                _model.UpdateProperties(_currentProperty, true);
                View.ShowCoordinates();
            }
        }

        public void DeleteMeasurement(int measurementId)
        {
            if (_currentProperty != null)
            {
                // Unlike ChannelDeleted, this receives the id directly and removes it without a
                // position lookup.
                _currentProperty.RemoveChannel(measurementId);
                _model.UpdateProperties(_currentProperty, true);
                View.ShowChannels();
            }
        }

        public void CreateCoordinate(int index)
        {
            if (_currentProperty != null)
            {
                // Creates a coordinate at the given position in the item's list and then writes
                // the item back.
                _currentProperty.CreateCoordinate(index);
                _model.UpdateProperties(_currentProperty, true);
                View.ShowCoordinates();
            }
        }

        public string ChannelName(long id)
        {
            if(_Channels.ContainsKey(id))
            {
                return _Channels[id];
            }
            // Ids not present in the last rebuilt map, such as a channel still listed on an item
            // after being dropped from the project data, show as "Error".
            return "Error";
        }
        public string ChannelType(long id)
        {
            if (_ChannelType.ContainsKey(id))
            {
                return _ChannelType[id];
            }
            // Uses the same fallback text as ChannelName when the id is not in the type map.
            return "Error";
        }
               
        /// <summary>
        /// The tree node is not used; the model itself reports which item's properties to show.
        /// </summary>
        public void OnSelectedItem(TreeNode node)
        {
            UpdateView();
        }

        ///////////////////////////////////////////////////////////////////////////
        // Public properties
        ///////////////////////////////////////////////////////////////////////////
        #region "public properties"
        [ServiceDependency]
        public IGEService GeService
        {
            get
            {
                return _GeService;
            }
            // The item model is always taken from this service, so the two cannot point to
            // different sources; a null service throws here.
            set
            {
                _GeService = value;
                _model = _GeService.GeItemModel;
            }
        }
        /// <summary>
        /// Write-only dependency that the composite UI framework sets at build time;
        /// getMeasurements reads GraphicData from it.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        [ServiceDependency]
        public IProjectService pService
        {
            set {
                _projectservice = value;
            }
        }
        #endregion "public properties"

        public string GetGeoItemIdOfCurrentProperty()
        {
            // Empty string stands for no selection, since the id is only available while
            // properties are loaded.
            if (_currentProperty != null) return _currentProperty.Id;
            return "";
        }
    }
}
