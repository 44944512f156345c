/*
 * Asks the event data provider whether an extra dispatch is needed and sends a dispatch event only
 * if so. The object argument is ignored.
 */
using System;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class SendExtraDispatchOnBusy
    {
        private EventDataProvider _eventDataProvider;

        public SendExtraDispatchOnBusy(EventDataProvider eventDataProvider)
        {
            _eventDataProvider = eventDataProvider;
        }

        public void CheckAndSendExtraDispatch(Object dummy)
        {
            if (_eventDataProvider.IsExtraDispatchNeeded())
            {
                _eventDataProvider.SendDispatchEvent();
            }
        }
    }
}
