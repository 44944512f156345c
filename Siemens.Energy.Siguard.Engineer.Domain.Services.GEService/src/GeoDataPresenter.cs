/*
 * Serves geographic KML views to an embedded earth client: it starts a local web server holding
 * each view's base file, has the client load the root view, and then forwards every KML update a
 * view produces as a temporary server file that the client is told to fetch. Views report their
 * changes through onGeoItemUpdate. Until the server reports the base files as sent, those updates
 * are queued in m_TempFileBuffer and then flushed by the next ReadyForUpdate that succeeds. The
 * expected order is construction, PrepareViews, RegisterRootView, then repeated Update calls, with
 * Stop and Dispose at the end. Show, hide and mark commands are routed by id to the model's
 * command objects or to client layers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;
using System.Diagnostics;
using System.Xml;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
    //-----------------------------------------------------------------
    public class GeoDataPresenter : IxGeoItemUpdateSink, IxGeoItemSubscription, IxGeoContentCtrl, IDisposable
    {
        //-----------------------------------------------------------------
        const String MainSiguardView = "Siguard";
        //-----------------------------------------------------------------
        //internal infrastructure
        LocalGeoWebServer    m_GeoWebserver;
        /// <summary>
        /// Client that base and update files are pushed to and in which layers are looked up by id.
        /// </summary>
        GoogleEarthInstance m_Instance;        
		//-----------------------------------------------------------------
        GeoConfig m_GeoModel;
        /// <summary>
        /// Set only by PrepareViews, so RegisterRootView and Test dereference it and must run after
        /// PrepareViews.
        /// </summary>
        IxGeoView m_RootView;

        /// <summary>
        /// Names of temp files created before the server was ready. The list locks on itself
        /// because view callbacks may add to it while ReadyForUpdate drains it. PrepareViews
        /// empties it.
        /// </summary>
        private List<string> m_TempFileBuffer = new List<string>();

        /// <summary>
        /// Set by Dispose(true); once set, ReadyForUpdate reports false.
        /// </summary>
        bool m_Disposed = false;

        //-----------------------------------------------------------------
        public GeoDataPresenter(GoogleEarthInstance instance, GeoConfig model)
        {
            m_Instance = instance;
            m_GeoModel = model;
            // The server is started at once, before any view is prepared; Reinitialize reuses this
            // same server and only clears its files.
            m_GeoWebserver = new LocalGeoWebServer(m_GeoModel.GeoWebServerData);
            m_GeoWebserver.Run();

            
        }

        //-----------------------------------------------------------------
        public void Reinitialize(GeoConfig model)
        {
            // Clears the served files and the old root view's content before swapping in the new
            // model; PrepareViews must run again to rebuild the base files.
            m_GeoWebserver.Clear();
            if (m_RootView != null)
            {
                m_RootView.delete();
                m_RootView.SetGeoItemUpdateSink(this);
            }
            m_GeoModel = model;
        }

        //-----------------------------------------------------------------
        public void PrepareViews()
        {
            // Base files are built for the root, its children and their children, which is two
            // levels below the root. Each view gets this presenter as sink, so its changes reach
            // onGeoItemUpdate.
            m_RootView = m_GeoModel.GeoRootView;
            m_RootView.SetGeoItemUpdateSink(this);

            m_GeoWebserver.AddBaseFile(m_RootView.Href, m_RootView.build());
            foreach (IxGeoView view in m_RootView.childrenViews)
            {
                view.SetGeoItemUpdateSink(this);
                m_GeoWebserver.AddBaseFile(view.Properties.Href, view.build());

                foreach (IxGeoView innerView in view.childrenViews)
                {
                    m_GeoWebserver.AddBaseFile(innerView.Properties.Href, innerView.build());
                    innerView.SetGeoItemUpdateSink(this);
                }
            }

            //delete all stored Files if anyonce recreating the Views
            lock (m_TempFileBuffer)
            {
                // Queued updates belonged to the views that were just rebuilt, so they are dropped
                // rather than pushed after the new base files.
                m_TempFileBuffer.Clear();
            }

        }

        //-----------------------------------------------------------------
        public void RegisterRootView()
        {           
            // If the client already holds a layer with the root id, the file is only marked as
            // sent, by Name, without being pushed. Otherwise the client is told to load the root's
            // Href.
            EARTHLib.IFeatureGE  FobjRootView = m_Instance.GetLayer(m_RootView.Properties.Id);
            if (FobjRootView != null)
            {
                Trace.WriteLine("RootView is allready Provided");
                //we don't want to push the file again
                //so we set fileSent Manually to true
                m_GeoWebserver.FileSent(m_RootView.Properties.Name);

            }
            else
            {
                m_Instance.PushFile(m_RootView.Href);
            }
      
        }

        //-----------------------------------------------------------------
        public Boolean ReadyForUpdate()
        {
            Boolean ready = false;
            if (m_Disposed)
                return ready;

            // Readiness depends only on the server's BaseFileSent flag. Each successful call
            // re-registers this presenter as sink and subscriber on every view in the model's
            // Views.
            if (m_GeoWebserver.BaseFileSent)
            {                
                //subscribe for Updates
                foreach (IxGeoView view in m_GeoModel.Views) 
                {
                    view.SetGeoItemUpdateSink(this);
                    view.SetItemSubscribtor(this);
                }
                ready = true;
            }

            if (ready)
            {
                //send all buffered Files
                lock (m_TempFileBuffer)
                {
                    // Buffered files are pushed in the order they were queued, so the client
                    // applies updates in production order.
                    foreach (string filename in m_TempFileBuffer)
                    {
                        m_Instance.PushUpdate(filename);
                    }
                    m_TempFileBuffer.Clear();
                }
            }

            return ready;
        }

        //-----------------------------------------------------------------
        public void Update()
        {
            // Update only asks the views to rebuild; their KML comes back asynchronously or
            // synchronously through onGeoItemUpdate and pushKml.
            foreach (IxGeoView view in m_GeoModel.Views)
            {
                //we won't update hidden Views explicitly,
                //they will be updated in the next View-Visible or RootView-Hide
                if (!view.IsHidden())
                    view.update();
            }
        }

        //-----------------------------------------------------------------
        public void Stop()
        {
            // The server stops first, then each view in the model is stopped.
            m_GeoWebserver.Stop();
            foreach (IxGeoView view in m_GeoModel.Views)
            {
                view.stop();
            }
        }

		//-----------------------------------------------------------------
		protected virtual void Dispose(bool disposing)
		{
			// Only the managed path does any work; a call with disposing false changes nothing.
			if (disposing)
			{                
				m_GeoWebserver.Dispose();
				m_Disposed = true;	
			}
		}

		//-----------------------------------------------------------------
		public void Dispose()
		{
			// Dispose of the managed and unmanaged resources used.
			Dispose(true);
            // Tell the CLR to not run the Finalize members of the object, since everything has been
            // cleaned up at this point.
            System.GC.SuppressFinalize(this);
			
		}




        //-----------------------------------------------------------------
        public void ShowGoogleEarthLayer(string LayerId)
        {
            // Forwards the layer id directly to the client without checking it against the model.
            m_Instance.ShowInDataBase(LayerId);
        }
        //-----------------------------------------------------------------
        public void HideGoogleEarthLayer(string LayerId)
        {
            m_Instance.HideInDataBase(LayerId);
        }

        //-----------------------------------------------------------------
        public void ShowItem(string ItemId)
        {
            // An id the model does not know returns null and the command is silently ignored; the
            // same holds for HideItem and MarkItem.
            IxGeoObjectCommands item = m_GeoModel.GetCommandObjectOfId(ItemId);
            if (item != null)
            {
                item.cmd_Show();
            }        
        }
        //-----------------------------------------------------------------
        public void HideItem(string ItemId)
        {
            IxGeoObjectCommands item = m_GeoModel.GetCommandObjectOfId(ItemId);
            if (item != null)
            {
                item.cmd_Hide();
            }
        }
        //-----------------------------------------------------------------
        public void MarkItem(string ItemId)
        {
            IxGeoObjectCommands item = m_GeoModel.GetCommandObjectOfId(ItemId);
            if (item != null)
            {
                item.cmd_Mark();
            }
        }
        //-----------------------------------------------------------------
        public void DimBackground(double amount)
        {
            double value = Math.Max(1.0, amount);                   
        }

        //-----------------------------------------------------------------
        public void onGeoItemUpdate(string Id, XmlDocument kmlDoc)
        {
            // Holds the document's monitor while it is stored, so another caller locking the same
            // document waits until the file is written.
            lock (kmlDoc)
            {
                pushKml(kmlDoc);
            }
        }

        //-----------------------------------------------------------------
        private void pushKml(XmlDocument kmlDoc)
        { 
            //store the file in the Webserver
            var filename =  m_GeoWebserver.AddTempFile(kmlDoc); 

            // ReadyForUpdate flushes older buffered files before returning true. If files A and B
            // are queued and C arrives, the client therefore receives A, B, then C.
            if (ReadyForUpdate())
            {
                //push the file
                m_Instance.PushUpdate(filename);
            }
            else
            {
                //BufferFile because server is busy with collecting Updates
                lock (m_TempFileBuffer)
                {
                    // While the base files are not yet sent, the file stays on the server and only
                    // its name is queued.
                    m_TempFileBuffer.Add(filename);
                }
            }
            
        }


        //-----------------------------------------------------------------
        public void RegisterGeoItems(IEnumerable<IxGeoItem> Items)
        {
            foreach (var item in Items)
            {
                var cid = item.Properties.ChannelIds.Count<Int64>();                
            }       
        }
        //-----------------------------------------------------------------
        public void RegisterGeoItem(IxGeoItem item)
        {
            var cid = item.Properties.ChannelIds.Count<Int64>();
        }
        //-----------------------------------------------------------------
        public void UnregisterGeoItem(IxGeoItem item)
        {
        }

        //-----------------------------------------------------------------
        public void UnregisterGeoItems(IEnumerable<IxGeoItem> Items)
        {
            foreach (var item in Items)
            {
            }      
        }



        //-----------------------------------------------------------------
        public void Test()
        {
            // Exercises each child view of the root. A hidden view is shown first, then hidden and
            // shown again. Each item is then removed and re-added at position 999, with an update
            // after each step, so every change is pushed through onGeoItemUpdate. The cast throws
            // InvalidCastException for any child that is not a GeoView.
            GeoView view;
            foreach (var child in m_RootView.childrenViews)
            {
                view = (GeoView)child;
                if (view.IsHidden())
                {
                    view.show();
                }
                view.hide();
                view.show();



                foreach (var item in view.childrenItems)
                {
                    view.removeChild(item);  
                    view.update();
                    view.addChild(item, 999);
                    view.update();
                  
                }
                
            }
        }

    }
}
