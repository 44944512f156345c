using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using System.Xml;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Provides the model for the GeoItemPropertiesView.
    /// Subscribe to event to get the current GeoItemModel
    /// handles events fired in the View
    /// </summary>
    /// 
    public class GeoItemPropertiesViewPresenter : Presenter<IGeoItemPropertiesView>
    {
        #region overriden methods
        /// <summary>
        /// overridden to set the intial properties data
        /// </summary>
        public override void OnViewReady()
        {
            // m_CurrentProperty may still be null if no refresh has run before the view is ready.
            View.SetProperties(m_CurrentProperty);
            base.OnViewReady();
        }

        /// <summary>
        /// Add own clean-up actions here.
        /// </summary>
        public override void OnCloseView()
        {
            CloseView();
        }
        /// <summary>
        /// Updates the view because data has been loaded from a file,
        /// because the data is stored there now.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("OnGeoFileLoaded", ThreadOption.UserInterface)]
        public void OnGeoFileLoaded(object sender, EventArgs e)
        {
            UpdateView();
        }
        #endregion


        /// <summary>
        /// sends an event after property has been changed and put into the model. To reload the screen when the treeview are is updated (otherwise it is not reloaded
        /// </summary>
        [EventPublication("GeoEditOnPropertyUpdated", PublicationScope.WorkItem)]
        public event EventHandler<EventArgs<Boolean>> sendEventOnPropertyUpdated;

        /// <summary>
        /// when the item is selected in the Map
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("GeoEditOnItemSelected", ThreadOption.UserInterface)]
        public void OnItemSelected(object sender, EventArgs<System.Windows.Forms.TreeNode> e)
        {
            OnSelectedItem(e.Data);
        }

        [EventSubscription("GeoEditOnPropertyUpdated", ThreadOption.UserInterface)]
        public void OnPropertyUpdated(object sender, EventArgs<Boolean> e)
        {
            // This presenter both publishes and subscribes to GeoEditOnPropertyUpdated; skipping
            // its own events keeps an edit from reloading the panel it came from and overwriting
            // the field being typed in.
            if (!Object.ReferenceEquals(this, sender))
                UpdateView();
        }

        /// <summary>
        /// Connected to the View which fires this kind of event
        /// </summary>
        /// <param name="Name">the new Name</param>
        /// <param name="leave">the user left the text-input field with this change</param>
        public void NameChanged(string Name, bool leave)
        {
            if (m_CurrentProperty != null)
            {
                m_CurrentProperty.Name = Name;
                // Only a name that differs from the snapshot reaches the model, so re-entering the
                // original text, or leaving the field without a change, publishes nothing.
                if (m_CurrentProperty.Name != m_CurrentPropertyUnchanged.Name)
                {
                    // The event goes out only when UpdateProperties returns true; the leave flag
                    // is passed through so the model can tell typing from leaving the field.
                    Boolean update = m_Model.UpdateProperties(m_CurrentProperty, leave);
                    if (update)
                    {
                        // The sender is this presenter, which is how OnPropertyUpdated recognises
                        // and skips its own notification.
                        sendEventOnPropertyUpdated(this, new EventArgs<Boolean>(true));
                    }
                }
            }
        }

        /// <summary>
        /// Connected to the View which fires this kind of event
        /// </summary>
        /// <param name="Name">the new DisplayedName</param>
        /// <param name="leave">the user left the text-input field with this change</param>
        public void DisplayedNameChanged(string Name, bool leave)
        {
            if (m_CurrentProperty != null)
            {
                m_CurrentProperty.DisplayedName = Name;
                if (m_CurrentProperty.DisplayedName != m_CurrentPropertyUnchanged.DisplayedName)
                {
                    Boolean update = m_Model.UpdateProperties(m_CurrentProperty, leave);
                    if (update)
                    {
                        sendEventOnPropertyUpdated(this, new EventArgs<Boolean>(true));
                    }
                }
            }
        }

        /// <summary>
        /// Connected to the View which fires this kind of event
        /// </summary>
        /// <param name="Desc">the new Description</param>
        /// <param name="leave">the user left the text-input field with this change</param>
        public void DescriptionChanged(string Desc, bool leave)
        {
            if (m_CurrentProperty != null)
            {
                m_CurrentProperty.Description = Desc;
                if (m_CurrentProperty.Description != m_CurrentPropertyUnchanged.Description)
                {
                    Boolean update = m_Model.UpdateProperties(m_CurrentProperty, leave);
                    if (update)
                    {
                        sendEventOnPropertyUpdated(this, new EventArgs<Boolean>(true));
                    }
                }
            }
        }

        /// <summary>
        /// Connected to the View which fires this kind of event
        /// </summary>
        /// <param name="Snipp">the new Snippet</param>
        /// <param name="leave">the user left the text-input field with this change</param>
        public void SnippetChanged(string Snipp, bool leave)
        {
            if (m_CurrentProperty != null)
            {
                m_CurrentProperty.Snippet = Snipp;
                if (m_CurrentProperty.Snippet != m_CurrentPropertyUnchanged.Snippet)
                {
                    Boolean update = m_Model.UpdateProperties(m_CurrentProperty, leave);
                    if (update)
                    {
                        sendEventOnPropertyUpdated(this, new EventArgs<Boolean>(true));
                    }
                }
            }
        }

        /// <summary>
        /// Connected to the View which fires this kind of event
        /// </summary>
        /// <param name="Show">the new Visibility related to the element</param>
        /// <param name="leave">the user left the text-input field with this change</param>
        public void ShowElement(bool Show, bool leave)
        {
            if (m_CurrentProperty != null)
            {
                // The view sends "show" while the model keeps "hidden on start", so the value is
                // inverted; a checked box stores false.
                m_CurrentProperty.IsHiddenOnStart = !Show;
                if (m_CurrentProperty.IsHiddenOnStart != m_CurrentPropertyUnchanged.IsHiddenOnStart)
                {

                    Boolean update = m_Model.UpdateProperties(m_CurrentProperty, leave);
                    if (update)
                    {
                        sendEventOnPropertyUpdated(this, new EventArgs<Boolean>(true));
                    }
                }
            }

        }

        /// <summary>
        /// Connected to the View which fires this kind of event
        /// </summary>
        /// <param name="Dec">the new Decoration</param>
        /// <param name="leave">the user left the text-input field with this change</param>
        public void DecorateElement(bool Dec, bool leave)
        {
            if (m_CurrentProperty != null)
            {
                // The incoming flag is stored inverted, unlike IsSelectable below, which is stored
                // as given.
                m_CurrentProperty.IsDecoration = !Dec;
                if (m_CurrentProperty.IsDecoration != m_CurrentPropertyUnchanged.IsDecoration)
                {
                    Boolean update = m_Model.UpdateProperties(m_CurrentProperty, leave);

                    if (update)
                    {
                        sendEventOnPropertyUpdated(this, new EventArgs<Boolean>(true));
                    }
                }
            }
        }

        /// <summary>
        /// Connected to the View which fires this kind of event
        /// </summary>
        /// <param name="Select">the new Visibility regarding Selectable</param>
        /// <param name="leave">the user left the text-input field with this change</param>
        public void SelectElement(bool Select, bool leave)
        {
            if (m_CurrentProperty != null)
            {
                m_CurrentProperty.IsSelectable = Select;
                if (m_CurrentProperty.IsSelectable != m_CurrentPropertyUnchanged.IsSelectable)
                {

                    Boolean update = m_Model.UpdateProperties(m_CurrentProperty, leave);
                    if (update)
                    {
                        sendEventOnPropertyUpdated(this, new EventArgs<Boolean>(true));
                    }
                }
            }

        }

        public void SetCameraPosition()
        {
            if (m_CurrentProperty != null)
            {
                // The camera is read from the map widget at the moment of the call, so the stored
                // view is whatever the map shows when the user presses the button.
                m_CurrentProperty.CameraInfo = m_GeService.GeWidget.GetCamera();

                // Camera changes are always committed as if the field had been left, and with no
                // snapshot comparison, so every press reaches the model.
                Boolean update = m_Model.UpdateProperties(m_CurrentProperty, true);

                if (update)
                {
                    sendEventOnPropertyUpdated(this, new EventArgs<Boolean>(true));
                }
            }
        }

        public void ClearCameraPosition()
        {
            if (m_CurrentProperty != null)
            {
                // A null CameraInfo marks the item as having no stored view.
                m_CurrentProperty.CameraInfo = null;

                Boolean update = m_Model.UpdateProperties(m_CurrentProperty, true);

                if (update)
                {
                    sendEventOnPropertyUpdated(this, new EventArgs<Boolean>(true));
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
            if (m_CurrentProperty != null)
            {
                m_CurrentProperty.CameraInfo = m_GeService.GeWidget.GetCamera();

                Boolean update = m_Model.UpdateProperties(m_CurrentProperty, true);

                if (update)
                {
                    sendEventOnPropertyUpdated(this, new EventArgs<Boolean>(true));
                }
            }
        }
        public void SetMaxLod()
        {
            if (m_CurrentProperty != null)
            {
                     m_CurrentProperty.CameraInfo = m_GeService.GeWidget.GetCamera();

                Boolean update = m_Model.UpdateProperties(m_CurrentProperty, true);

                if (update)
                {
                    sendEventOnPropertyUpdated(this, new EventArgs<Boolean>(true));
                }
            }
            
        }

        public void TypeChanged(string Name)
        {

            if (m_CurrentProperty != null)
            {
                // The type name passed in is not stored here; the current properties are committed
                // unchanged.
                Boolean update = m_Model.UpdateProperties(m_CurrentProperty, true);
                if (update)
                {
                    sendEventOnPropertyUpdated(this, new EventArgs<Boolean>(true));
                }
            }
        }

    private Dictionary<long, string> m_Measurements = new Dictionary<long, string>();
    private Dictionary<long, string> m_MeasurementType = new Dictionary<long, string>();

        /// <summary>
        /// Fills the view with current data
        /// </summary>
        public void UpdateView()
        {
            // Measurement names and types are looked up by id later through MeasurementName and
            // MeasurementType, which read the dictionaries this call is meant to fill.
            getMeasurements();

            // The model, not the tree node, decides which item is current; OnSelectedItem and the
            // file-load and update events all refresh through here.
            m_CurrentProperty = m_Model.GetCurrentProperties();
            if (m_CurrentProperty != null)
            {
                // The snapshot is a separate GeoItemProperties built from the current item, so
                // later edits to m_CurrentProperty do not change it and the "changed" checks below
                // compare against the values from the last refresh.
                m_CurrentPropertyUnchanged = new GeoItemProperties(m_CurrentProperty); 
                View.SetProperties(m_CurrentProperty);
            }
            else
            {
                // With no current item the snapshot is null too; the edit handlers all check
                // m_CurrentProperty first, so the null snapshot is never read.
                m_CurrentPropertyUnchanged = m_CurrentProperty;
                View.Clear();
            }
            
        }

        public void MeasurementDragged(object tagData)
        {
        }

        public void MeasurementDeleted(int index)
        {
            if (m_CurrentProperty != null)
            {
                // The index is a position in MeasurementIds as shown in the view; an index outside
                // that list throws before anything is removed.
                long id = m_CurrentProperty.MeasurementIds[index];
                m_CurrentProperty.RemoveMeasurement(id);

                // The result of UpdateProperties is ignored here and no update event is sent; only
                // this panel is redrawn.
                m_Model.UpdateProperties(m_CurrentProperty, true);

                View.SetProperties(m_CurrentProperty);
                View.ShowMeasurements();
            }
        }

        public void KmlDragged(XmlElement element)
        {
            if (m_CurrentProperty != null)
            {
                // The dropped KML element is merged into the current item by the model before the
                // whole item is committed and shown again.
                m_Model.ImportKml(m_CurrentProperty, element);

                m_Model.UpdateProperties(m_CurrentProperty, true);

                View.SetProperties(m_CurrentProperty);
                View.ShowProperties();
            }
        }

        public void CoordinateDelete(int index)
        {
            if (m_CurrentProperty != null)
            {
                // Coordinates are removed by position, unlike measurements, which are removed by
                // id.
                m_CurrentProperty.RemoveCoordinate(index);
                m_Model.UpdateProperties(m_CurrentProperty, true);
                View.ShowCoordinates();
            }
        }

        public string MeasurementName(long id)
        {
            // An id not present in the dictionary yields the text "Error" rather than an
            // exception, so the list still draws an entry for it.
            if (m_Measurements.ContainsKey(id))
            {
                return m_Measurements[id];
            }
            else
            {
                return "Error";
            }
        }

        #region private and internal attributes and methods


        public string MeasurementType(long id)
        {
            // Same fallback as MeasurementName: an unknown id shows "Error".
            if(m_MeasurementType.ContainsKey(id))
            {
                return m_MeasurementType[id];
            }
            else
            {
                return "Error";
            }
        }



        /// <summary>
        /// CAB injects the service through this setter, so the model reference is taken here and
        /// m_Model stays null until injection has happened.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        [ServiceDependency]
        public IGEService GeService
        {
            set 
            {
                m_GeService = value;
                // The model is taken from the service once at injection; a later change of the
                // service's model is not picked up.
                m_Model = m_GeService.GeItemModel;
            }
        }



        /// <summary>
        /// The current selected Property Object -> used to store the new values
        /// </summary>
        IxGeoItemModel m_Model;
        IGEService m_GeService;
        IxGeoItemProperties m_CurrentProperty;
        IxGeoItemProperties m_CurrentPropertyUnchanged;
        #endregion

        public GeoItemPropertiesViewPresenter()
            : base()
        {
        }


        /// <summary>
        /// Selected item changed in the TreeView -> so get the new item
        /// </summary>
        /// <param name="node">the Node, which is selected </param>
        public void OnSelectedItem(System.Windows.Forms.TreeNode node)
        {
            UpdateView();       
        }

        private void getMeasurements()
        {
        }
    }
}
