using System;
using System.Collections.Generic;
using System.Threading;
using Siemens.Energy.Siguard.UI.Domain.Services;
using Siemens.Energy.Siguard.UI.Common.Library;
using System.Diagnostics;
using TRACER = System.Diagnostics.Trace;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
   /// <summary>
   /// this class is the worker for the geoview. With the use of this worker class I don't need to use
   /// an invoke function in the geoview. with the help of this class te geoview draw functions will never
   /// been called by an other thread then the owner of the geo objects.
   /// </summary>
   public class GeoViewWorker
   {
      public enum eGeoWork
      {
         build,
         update,
         create,
         delete,
         show,
         hide,
         incrementalUpdate
      }

      /// <summary>
      /// Volatile so run() sees the stop request set from another thread.
      /// </summary>
      private volatile bool m_bStop = false;
      private volatile Queue<eGeoWork> actions;
      private IxGeoViewImp m_Parent;


      /// <summary>
      /// the constructor, initialize the queue.
      /// </summary>
      public GeoViewWorker(IxGeoViewImp view)
      {
         m_Parent = view;
         actions = new Queue<eGeoWork>(20);
      }

      /// <summary>
      /// Dispose
      /// </summary>
      public void Dispose()
      {
         m_bStop = true;
      }

      /// <summary>
      /// Exit this worker class.
      /// </summary>
      public void stop()
      {
         lock (actions)
         {
            actions.Clear();
            m_bStop = true;
            Monitor.Pulse(actions);
         }
      }


      /// <summary>
      /// Worker funtion to execute the actions in the queue by calling the correct geoview
      /// implemetation functions.
      /// </summary>
      public void run()
      {
         if (m_Parent == null)
            return;

         while (!m_bStop)
         {
            lock (actions)
            {
               // Waits only when the queue is empty; stop() pulses with the stop flag set, so the
               // loop wakes and leaves without running an action.
               if (actions.Count == 0)
                  Monitor.Wait(actions);

               // Checked again after the wait, because stop() clears the queue before pulsing and
               // a wake can come with nothing queued.
               if (actions.Count > 0)
               {
                  // The action runs while the queue lock is held, so callers adding work block
                  // until the view call returns.
                  eGeoWork action = actions.Dequeue();
                  switch (action)
                  {

                     case eGeoWork.update:
                        m_Parent.imp_Update();
                        break;

                        case eGeoWork.incrementalUpdate:
                        m_Parent.imp_PushUpdate();
                        break;


                     case eGeoWork.build:
                        m_Parent.imp_Build();
                        break;

                     case eGeoWork.create:

                        m_Parent.imp_Create();
                        // Create always queues an update after it; the lock is re-entrant on this
                        // thread, so calling addAction here does not deadlock.
                        addAction(eGeoWork.update);
                        break;

                     case eGeoWork.delete:
                        m_Parent.imp_Delete();
                        break;

                     case eGeoWork.show:
                        m_Parent.imp_Show();
                        break;

                     case eGeoWork.hide:
                        m_Parent.imp_Hide();
                        break;
                  }
               }
            }
         }
      }//run

      /// <summary>
      /// some wrapper functions to make the action handling readable.
      /// </summary>
      public void show()
      {
         addAction(eGeoWork.show);
      }

      /// <summary>
      /// some wrapper functions to make the action handling readable.
      /// </summary>
      public void hide()
      {
         addAction(eGeoWork.hide);
      }

      /// <summary>
      /// some wrapper functions to make the action handling readable.
      /// </summary>
      public void update()
      {
         addAction(eGeoWork.update);
      }

      public void incrementalUpdate()
      {
         addAction(eGeoWork.incrementalUpdate);
      }

      /// <summary>
      /// some wrapper functions to make the action handling readable.
      /// </summary>
      public void build()
      {
         addAction(eGeoWork.build);
      }

      /// <summary>
      /// some wrapper functions to make the action handling readable.
      /// </summary>
      public void create()
      {
         addAction(eGeoWork.create);
      }

      /// <summary>
      /// some wrapper functions to make the action handling readable.
      /// </summary>
      public void delete()
      {
         addAction(eGeoWork.delete);
      }

      /// <summary>
      /// function to add an action to the queue. This function determines which actions
      /// must be placed in the queue.
      /// </summary>
      /// <param name="action"></param>
      private void addAction(eGeoWork action)
      {
         lock (actions)
         {
           //delete action must be executed a. s. a. p. so other actions can be seleted.
            if (action == eGeoWork.delete)
            { 
               // Delete drops every pending action, so nothing queued before it runs on the
               // deleted view.
               actions.Clear();
               actions.Enqueue(action);
               Monitor.Pulse(actions);
            }
            //a update must be executed at least one time.
            else if (action == eGeoWork.update)
            {
               // Updates are never merged, so each request gives its own update.
               actions.Enqueue(action);
               Monitor.Pulse(actions);
            }
            //the push update action may only be placed in the queue if there is no other push update action inside.
            else if (action == eGeoWork.incrementalUpdate)
            {
               // At most one incremental update waits in the queue at a time; repeated requests
               // fold into the pending one.
               if (!actions.Contains(action)) 
               { 
                  actions.Enqueue(action);
                  Monitor.Pulse(actions);
               }
            }
            else
            { 
               //set or reset the action
               actions.Enqueue(action);
               Monitor.Pulse(actions);
            }
         }
      }
   }
}
