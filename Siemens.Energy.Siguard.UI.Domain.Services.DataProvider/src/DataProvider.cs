/*
 * Holds a provider state and raises StateChanged only when a set actually changes it, passing the
 * provider as sender with empty event args. Handlers are combined into a private delegate field,
 * which the add and remove accessors update while locked on the instance.
 */
using System;
using System.Runtime.CompilerServices;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class DataProvider : IxDataProvider
    {
        private EventHandler<EventArgs> m_StateChanged;
        private DataProviderState m_State;

        public event EventHandler<EventArgs> StateChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_StateChanged = (EventHandler<EventArgs>)System.Delegate.Combine(m_StateChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_StateChanged = (EventHandler<EventArgs>)System.Delegate.Remove(m_StateChanged, value);
            }
        }

        public DataProviderState State
        {
            get
            {
                return this.m_State;
            }
            set
            {
                // Assigning the current value again does nothing, so subscribers are told only of
                // real transitions.
                if (m_State != value)
                {
                    m_State = value;
                    // With no handler attached the field is null, so raising is skipped.
                    if (this.m_StateChanged != null)
                        m_StateChanged(this, new EventArgs());
                }
            }
        }
    }
}
