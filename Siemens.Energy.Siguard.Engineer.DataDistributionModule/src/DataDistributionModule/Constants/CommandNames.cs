using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule.Constants
{
    /// <summary>
    /// List of Commands that have a global relevance for Module DataDistributionModule, 
    /// to be used in inter SmartPart communication.
    /// </summary>
    /// <remarks>        
    /// Like Workspace IDs Command IDs must be unique
    /// within the boundaries of a WorkItem.
    /// CommandNames should be prefixed with "Cmd" in order to avoid name clashes within
    /// Command handlers.
    /// </remarks>
    public class CommandNames : Engineer.Infrastructure.Interface.Constants.CommandNames 
    {
        /// <summary>
        /// The parameterless constructor only calls the base one. This class adds no names of its
        /// own, so it exposes only the inherited infrastructure command names.
        /// </summary>
        public CommandNames()
            : base()
        {
        }
    }
   
    /// <summary>
    /// List of Events that have a global relevance for Module DataDistributionModule.
    /// </summary>
    /// <remarks>        
    /// Event Identifiers do not really make sense, but all Event identifiers
    /// are collected here like Workspace IDs and Command IDs.
    /// Event Identifiers must be unique within the scope of the module.
    /// EventTopic names should be suffixed with "Event" in order to avoid name clashes within
    /// WorkItems.
    /// </remarks>
    public class EventTopicNames : Engineer.Infrastructure.Interface.Constants.EventTopicNames 
    {
        /// <summary>
        /// The parameterless constructor only calls the base one. This class adds no topics of its
        /// own, so it exposes only the inherited infrastructure event topics.
        /// </summary>
        public EventTopicNames()
            : base()
        {
        }
    }

    /// <summary>
    /// List of UI Extension Site names specific for the Data Distribution Module.
    /// </summary>
    public class UIExtensionSiteNames : Engineer.Infrastructure.Interface.Constants.UIExtensionSiteNames 
    {
        /// <summary>
        /// The parameterless constructor only calls the base one. This class adds no extension
        /// sites of its own, so it exposes only the inherited infrastructure site names.
        /// </summary>
        public UIExtensionSiteNames()
            : base()
        {
        }
    }

    /// <summary>
    /// List of Workspace IDs that have a global relevance for Module DataDistributionModule.
    /// </summary>
    /// <remarks>        
    /// WorkspaceNames should be prefixed with "Wsp", wedo that with wpIccp, so the names are not prefiexed.
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "CAB")]
    public class WorkspaceNames : Engineer.Infrastructure.Interface.Constants.WorkspaceNames
    {
        /// <summary>
        /// Name of the Data Distribution workspace.
        /// </summary>
        public const string DataDistributionWorkspace = "DataDistributionWorkspace";

        /// <summary>
        /// Workspace for ALL_3DD tab
        /// </summary>
        public const string SmartPart_DataDistributionList= "SmartPart_DataDistributionList";

        /// <summary>
        /// Workspace for ALL_3DD tab
        /// </summary>
        public const string DataDistributionDetailWorkspace_Right = "DataDistributionDetailWorkspaceRL";

        /// <summary>
        /// Workspace for ALL_3DD tab
        /// </summary>
        public const string SmartPart_IncidentKeys_ElementTypes_IDs = "SmartPart_IncidentKeys_ElementTypes_IDs";

       /// <summary>
       /// Workspace for ALL_3DD tab
       /// </summary>
       public const string SmartPart_DataDistributionDetails_Middle = "SmartPart_DataDistributionDetails";

       /// <summary>
       /// Workspace for ALL_3DD tab
       /// </summary>
       public const string SmartPart_DD_ComC37119 = "SmartPart_ComC37118";

        /// <summary>
        /// Workspace for ALL_3DD tab: ICCP 1stPage
        /// </summary>
        public const string SmartPart_DD_ICCP_1stPage = "SmartPart_1stPage";

        /// <summary>
        /// Workspace for ALL_3DD tab: ICCP 2ndPage
        /// </summary>
        public const string SmartPart_DD_ICCP_2ndPage = "SmartPart_2ndPage";

        /// <summary>
        /// Workspace for ALL_3DD tab: OPC
        /// </summary>
        public const string SmartPart_DD_ComOPC = "SmartPart_ComOPC";

        /// <summary>
       /// Workspace for ALL_3DD tab: ICCP server
        /// </summary>
        public const string SmartPart_ICCPServer = "ICCPServer";
        
        /// <summary>
        /// The parameterless constructor only calls the base one. Several constants here differ
        /// from their own identifiers, for example SmartPart_DD_ComC37119 is "SmartPart_ComC37118"
        /// and SmartPart_DD_ICCP_1stPage is "SmartPart_1stPage". Lookups depend on the string
        /// value, so changing a value breaks any lookup that uses the old string.
        /// </summary>
        public WorkspaceNames()
            : base()
        {
        }
    }
}
