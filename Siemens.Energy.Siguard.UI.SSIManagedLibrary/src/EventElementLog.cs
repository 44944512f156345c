/*
 * Groups events under one element, which has an Int64 id, a name and an eEventElement type; its
 * event-data lists are kept in a dictionary keyed by Int64.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{	
	public class EventElementLog
	{
		public string _Name;
		public eEventElement _Type;
		public Int64 _Id;
		/// <summary>
		/// Created empty with each instance; each key holds its own list, so several events can sit
		/// under one key.
		/// </summary>
		public Dictionary<Int64, List<IxEventData> > _events = new Dictionary<Int64, List<IxEventData>>();

		public EventElementLog(Int64 Id, string Name, eEventElement elementType)
		{
			_Id = Id;
			_Name = Name;
			_Type = elementType;
		}

        public void Clear()
        {
            
        }
		public void AddEvent(IxEventData eventdata)
		{

		}
		public void AddEvents(List<IxEventData> eventdata)
		{
		}
	}
}
