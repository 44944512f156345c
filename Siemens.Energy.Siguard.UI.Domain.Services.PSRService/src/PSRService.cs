#define CODE_ANALYSIS
// System references
using System.Reflection;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
// Microsoft references
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
// SSI references
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
   /// <summary>
   /// Summary description for PSRService
   /// </summary>
   public class PSRService : IPSRService, IxEventDataCallback
   {
      private IDPService             m_DPService;
      private IConfigurationService  m_ConfigService;
      private IxEventDataProvider    m_PSRDataProvider;
      private IPSRAppData            m_AllPSRApplications;
      private List<IChartMeasurement> m_AllAppResults;
      private bool                   m_Subscribed;
      private List<TreePresenter>    m_TreePresenters = new List<TreePresenter>();
      private IxEventDataContainer   m_LastContainer;
      private PSRFavData m_FavData = new PSRFavData();
      private string m_ClassName = MethodBase.GetCurrentMethod().DeclaringType.Name + ": ";

      [ServiceDependency]
      [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
      public IDPService M_DPService
      {
         set
         {
            m_DPService = value;
            // The provider is looked up by its fixed name as soon as the dependency is injected,
            // so it is available before any client subscribes.
            m_PSRDataProvider = m_DPService.GetEventDataProvider("MainEventProvider");
         }
      }

      [ServiceDependency]
      [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
      public IConfigurationService M_ConfigService
      {
         set
         {
            m_ConfigService = value;
            // The application and result lists are taken once here, and both getters return these
            // same references.
            if (null != m_ConfigService)
            {
               m_AllPSRApplications = m_ConfigService.PSRApplicationDataList;
               m_AllAppResults = m_ConfigService.ApplicationResultList;
            }
         }
      }

      /// <summary>
      /// ThreadOption.UserInterface makes the broker call this on the UI thread, so the view
      /// callbacks run there too.
      /// </summary>
      [EventSubscription("SiguardContextChanged", ThreadOption.UserInterface)]
      public void OnSiguardContextChange(object sender, DataEventArgs<bool> eventArgs)
      {
         bool status = eventArgs.Data;

         foreach (TreePresenter treePresenter in m_TreePresenters)
         {
            treePresenter.Callback.ContextChanged(status);
         }
      }

      [EventSubscription("LocatorChanged", ThreadOption.UserInterface)]
      public void OnLocatorChange(object sender, DataEventArgs<LocatorInformation> eventArgs)
      {
         LocatorInformation locatorinformation = eventArgs.Data;

         foreach (TreePresenter treePresenter in m_TreePresenters)
         {
            treePresenter.Callback.LocatorChanged(locatorinformation.CurrentLocator);
         }
      }

      #region IPSRService Members

      public void RegisterPSRTreeView(IxPSRTreeViewCallback callback)
      {         
         //DataProvider subscription is done lazily
         lock (m_TreePresenters)
         {
            TreePresenter treePresenter = new TreePresenter(callback);
            m_TreePresenters.Add(treePresenter);
         }
      }

      //Subscribes the PSR DataProvider with the callback name once per session
      public void SubscribePSRClient(string name)
      {
         // If we have a dataprovider subscribe to it, only if we are not subscribed
         if (null != m_PSRDataProvider)
         {
            // Only the first client subscribes to the provider; later clients get the last
            // container replayed instead, because the provider sends each container once to this
            // service, not per view.
            if (!m_Subscribed)
            {
               m_PSRDataProvider.SubscribeFiltered(this, eEventSubscriptionType.RelayDataAndWarning);
               this.m_Subscribed = true;
            }
            else if (m_LastContainer != null) // if we already have existing treeviews subscribed to the dataprovider, we want to show the lastsent container to our new tree, otherwise no documents would be shown
            {
               // Find returns the first view with this name, so this relies on RegisterPSRTreeView
               // having added the view before SubscribePSRClient is called with the same name.
               m_TreePresenters.Find(p => p.Callback.TreeViewName == name) //we want the just-created tree entry we just added during registration.
                   .Callback.ReceiveEventData(m_LastContainer);
            }
         }
      }

      public void UnsubscribePSRClient()
      {
         // The provider subscription is shared, so it is dropped only when no views remain.
         // Resetting m_Subscribed lets the next SubscribePSRClient subscribe again.
         if ((m_TreePresenters.Count == 0) && (null != m_PSRDataProvider))
         {
            m_PSRDataProvider.Unsubscribe(this);
            m_Subscribed = false;
         }
      }

      public IPSRAppData GetAllPSRApplication()
      {
         
         return (m_AllPSRApplications);
      }

      public List<IChartMeasurement> GetAllAppResults()
      {
         return (m_AllAppResults);
      }

      #endregion

      #region IxEventDataCallback

      public void OnReceiveEvent(IxEventDataContainer container)
      {
         // Kept so that views which subscribe later can be shown this container at once.
         m_LastContainer = container;

         foreach (TreePresenter treePresenter in m_TreePresenters)
         {
            treePresenter.Callback.ReceiveEventData(container);
         }

      }

      #endregion

      //Here the value of the user settings can be passed into the PSRFavData object
      public PSRFavData PSRSettings
      {
         get
         {
            // Each read rebuilds the favorites from the views open right now and replaces anything
            // assigned through the setter, so GetPSRTreeViewFavorites sees the layout from the
            // latest read or assignment. A view not shown yet answers from the settings so far.
            PSRFavData favorites = new PSRFavData();
            PSRFavTreeView favData;
            foreach (TreePresenter treePresenter in m_TreePresenters)
            {
               favData = new PSRFavTreeView();
               favData = treePresenter.Callback.TreeViewFavorites;
               favorites.TreeViewList.Add(favData);
            }

            m_FavData = favorites;
            return m_FavData;
         }

         set
         {
           m_FavData = value;
         }
      }

      //You can pass the name of the tree and get the tree sizes and column sizes here
      public PSRFavTreeView GetPSRTreeViewFavorites(string viewName)
      {
         foreach (PSRFavTreeView treeView in m_FavData.TreeViewList)
         {           
            if (treeView.Name == viewName)
               return treeView;
         }
         
         // An unknown or closed view name gets an empty PSRFavTreeView, never null.
         return new PSRFavTreeView();
      }

      //this function closes down the tree
      public void CloseView()
      {
         lock (m_TreePresenters)
         {
            // The views are cleared first because UnsubscribePSRClient does nothing while any view
            // is still registered.
            m_TreePresenters.Clear();
            this.UnsubscribePSRClient();
         }
      }

      //closes the single tree if we close the tree window
      public void CloseView(string viewName)
      {
         lock (m_TreePresenters)
         {
            foreach (TreePresenter treePresenter in m_TreePresenters)
            {
               if (viewName == treePresenter.Callback.TreeViewName)
               {
                  // Removing from the list ends the enumeration's validity, so the break must
                  // follow at once; going on to the next item would make the enumerator throw
                  // InvalidOperationException.
                  m_TreePresenters.Remove(treePresenter);
                  UnsubscribePSRClient();
                  break;
               }
            }
         }
      }

      public void Dispose()
      {
         // Same order as CloseView: the list must be empty for the unsubscribe to happen.
         m_TreePresenters.Clear();
         this.UnsubscribePSRClient();
      }

      #region TreePresenter
      /// <summary>
      /// Holds one view's callback; views are matched by the callback's TreeViewName.
      /// </summary>
      public class TreePresenter //This is like a Callback Container for the views which use our Service
      {
         private IxPSRTreeViewCallback _callback = null;
         public TreePresenter(IxPSRTreeViewCallback callback)
         {
            _callback = callback;
         }

         public IxPSRTreeViewCallback Callback
         {
            get { return _callback; }
         }
      }
      #endregion
   }
}
