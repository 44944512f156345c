namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.UI {
    using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
    using SCSFContrib.CompositeUI.WinForms.SmartPartInfos;
    using Microsoft.Practices.CompositeUI.SmartParts;

    /// <summary>
    /// Main information about a smart part managed by Siguard Doc Manager Service.
    /// Behind the scene, this is an extention of SCSF DockPanelSmartPartInfo.
    /// </summary>
    public class SiguardDockPanelSmartPartInfo : DockPanelSmartPartInfo {

        /// <summary>
        /// Converts SmartPartInfo to SiguardSmartPartInfo. Usefull for hansdling 
        /// all smart part related events.
        /// </summary>
        /// <param name="smInfo">SmartPartInfo instance to be converted.</param>
        /// <returns>Converted instance SiguardDockPanelSmartPartInfo.</returns>
        /// <remarks>
        /// This is fast since internally converted instance is exactly the same as
        /// the source.
        /// </remarks>
        public static SiguardDockPanelSmartPartInfo ConvertTo(ISmartPartInfo smInfo) {
            // Returns the same instance, not a copy. Throws InvalidCastException when smInfo is
            // any other ISmartPartInfo; null passes through and returns null.
            return (SiguardDockPanelSmartPartInfo)smInfo;
        }

        /// <summary>
        /// Internal SmartPart type category. This depends on the client application and
        /// it's not used by Siguard Doc Manager Service
        /// </summary>
        public eSiguardSmartPartType SmartPartType;

        /// <summary>
        /// Siguard Doc Manager Service type. 
        /// </summary>
        public eSiguardDocType SiguardDockType = eSiguardDocType.eDockableRight;

        /// <summary>
        /// Docking is always dockable.
        /// </summary>
        new public DockingType DockingType {
            // Because this hides the base property with new rather than overriding it, the fixed
            // Dockable value is seen only through a SiguardDockPanelSmartPartInfo reference; code
            // that reads DockingType through a DockPanelSmartPartInfo or base reference gets the
            // base property instead.
            get { return DockingType.Dockable; }
            // Assignments through this type are accepted and silently discarded, so object
            // initializers and callers that set DockingType compile but change nothing.
            set { } //keep this readonly
        }
        
        /// <summary>
        /// Smart part width. This property is used as a hint how to relative size SmartPart
        /// within some docking container.
        /// </summary>
        public int Width = 0;

        /// <summary>
        /// Smart part height. This property is used as a hint how to relative size SmartPart
        /// within some docking container.
        /// </summary>
        public int Height = 0;

        /// <summary>
        /// Y position when floating.
        /// </summary>
        public int FloatY = 0;

        /// <summary>
        /// X position when floating.
        /// </summary>
        public int FloatX = 0;

        /// <summary>
        /// Width when floating.
        /// </summary>
        public int FloatWidth = 0;

        /// <summary>
        /// Height when floating.
        /// </summary>
        public int FloatHeight = 0;

        /// <summary>
        /// Can this float document be maximized?
        /// </summary>
        public bool FloatCanMaximize = true;

        /// <summary>
        /// Can this float document be minimized?
        /// </summary>
        public bool FloatCanMinmize = true;

        /// <summary>
        /// Shoul this float document be visible in taskbar?
        /// </summary>
        public bool FloatShowInTaskBar = true;

        /// <summary>
        /// Topic in the help file opened on F1.
        /// </summary>
        public string HelpTopic;

        //custom show strategy, take care to set ShowStrategyName correctly
        private IShowStrategy _showStrat = new SiguardShowStrategy();

        /// <summary>
        /// Get the instance of SmartPartInfo show strategy.
        /// </summary>
        public override IShowStrategy ShowStrategy {
            // Each info object owns one SiguardShowStrategy created with it, and every read
            // returns that same instance for the object's lifetime.
            get {
                return _showStrat;
            }
        }
    }
}
