/*
 * Holds the lookup tables used to turn numeric ids and event enums into text when event messages
 * are parsed. These are id-to-name maps for channels, servers, devices and other elements, the
 * message strings for each element and incidence pair, and the text for each transition. Every
 * table is created empty by its field initializer. Each property hands out the live table, so
 * callers fill or replace tables on one shared instance before parsing reads them.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary 
{
	/// <summary>
	/// This class holds all the parameters needed by SSI in order to correctly parse event messages.
	/// </summary>
	public class EventMessageConfig
	{
		Dictionary<Int64, string>								m_ChannelNames					=	new Dictionary<Int64, string>();
		Dictionary<Int64, string>								m_StatisticObjectNames			=	new Dictionary<Int64, string>();
		/// <summary>
		/// Looked up by an element kind and an incidence together; each pair yields an array of
		/// strings rather than a single string.
		/// </summary>
		IDoubleKeyDictionary<eEventElement, eEventIncidence, string[]> 
																m_EventDict						=	new DoubleKeyDictionary<eEventElement, eEventIncidence, string[]>();
		Dictionary<eEventTransition, string>					m_EventTransition				=	new Dictionary<eEventTransition, string>();
		Dictionary<Int64, string>								m_IccpServerNames				=	new Dictionary<Int64, string>();
		Dictionary<Int64, string>								m_IsdNames						=	new Dictionary<Int64, string>();    
		Dictionary<Int64, string>								m_OpcdaServerNames				=	new Dictionary<Int64, string>(); 
		Dictionary<Int64, string>								m_PdcServerNames				=	new Dictionary<Int64, string>(); 
		Dictionary<Int64, string>								m_PmuDeviceNames				=	new Dictionary<Int64, string>();
		Dictionary<Int64, string>								m_PmuNames						=	new Dictionary<Int64, string>();
		Dictionary<Int64, string>								m_PsrNames						=   new Dictionary<long, string>();
		Dictionary<Int64, string>								m_PsrJobNames					=	new Dictionary<Int64, string>();
		/// <summary>
		/// Unlike the other Int64-keyed tables here, this one maps an Int64 to another Int64 rather
		/// than to a name.
		/// </summary>
		Dictionary<Int64, Int64>								m_PsrModeJobRef					=	new Dictionary<Int64, Int64>();
		Dictionary<Int64, string>								m_PsrModeNames					=	new Dictionary<Int64, string>();

		/// <summary>
		/// The getter returns the stored dictionary itself, not a copy, so entries added through it
		/// change this config. The setter swaps in a whole new table and accepts null without a
		/// check.
		/// </summary>
		public Dictionary<Int64, string> ChannelNames
		{
			get { return m_ChannelNames; }
			set { m_ChannelNames = value; }
		}
		public Dictionary<Int64, string> StatisticObjectNames
		{
			get { return m_StatisticObjectNames; }
			set { m_StatisticObjectNames = value; }
		}
		public IDoubleKeyDictionary<eEventElement, eEventIncidence, string[]> EventDict
		{
			get { return m_EventDict; }
			set { m_EventDict = value; }
		}
		public Dictionary<eEventTransition, string> EventTransition
		{
			get { return m_EventTransition; }
			set { m_EventTransition = value; }
		}
		public Dictionary<Int64, string> IccpServerNames
		{
			get { return m_IccpServerNames; }
			set { m_IccpServerNames = value; }
		}
		public Dictionary<Int64, string> IsdNames
		{
			get { return m_IsdNames; }
			set { m_IsdNames = value; }
		}
		public Dictionary<Int64, string> OpcdaServerNames
		{
			get { return m_OpcdaServerNames; }
			set { m_OpcdaServerNames = value; }
		}
		public Dictionary<Int64, string> PdcServerNames
		{
			get { return m_PdcServerNames; }
			set { m_PdcServerNames = value; }
		}
		public Dictionary<Int64, string> PmuDeviceNames
		{
			get { return m_PmuDeviceNames; }
			set { m_PmuDeviceNames = value; }
		}
		public Dictionary<Int64, string> PmuNames
		{
			get { return m_PmuNames; }
			set { m_PmuNames = value; }
		}
        public Dictionary<Int64, string> PsrJobNames
		{
			get { return m_PsrJobNames; }
			set { m_PsrJobNames = value; }
		}
        public Dictionary<Int64, Int64> PsrModeJobRef
		{
			get { return m_PsrModeJobRef; }
			set { m_PsrModeJobRef = value; }
		}
        public Dictionary<Int64, string> PsrModeNames
		{
			get { return m_PsrModeNames; }
			set { m_PsrModeNames = value; }
		}

        public Dictionary<Int64, string> PsrNames
        {
            get { return m_PsrNames; }
            set { m_PsrNames = value; }
        }
		/// <summary>
		/// Has nothing to do, since every table already exists from its field initializer.
		/// </summary>
		public EventMessageConfig(){}
	}
}
