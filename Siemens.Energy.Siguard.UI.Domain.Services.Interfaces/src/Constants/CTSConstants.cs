namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Constants
{
    /// <summary>
    /// CTS constants for alignment
    /// </summary>
    public enum CTSAlignment
    {
        /// <summary>
        /// The values carry a sign, so code can multiply an offset by the alignment to move left or
        /// right.
        /// </summary>
        LeftAlign = -1, RightAlign = 1
    }

    /// <summary>
    /// CTS constants for bar types
    /// </summary>
    public enum CTSBartype
    {
        /// <summary>
        /// Grouped bars: the single values of a group sit side by side.
        /// </summary>
        DIAGRAM_DEFAULT_BAR = 0,    // DiaS: die einzelnen Werte in einem gruppierten Balkendigramm liegen nebeneinander
        /// <summary>
        /// The single values merge into one summed bar.
        /// </summary>
        DIAGRAM_STACK_BAR = 1       // die Einzelwerte verschmelzen zu einem Summenbalken
    }

    /// <summary>
    /// CTS constants for binary types
    /// </summary>
    public enum CTSBinaryTypes
    {
        /// <summary>
        /// Binary high, drawn as the upper level of the track.
        /// </summary>
        BIN_HI = 1,         // Binär hoch
        BIN_LO = 0,         // Binär niedrig
        /// <summary>
        /// Negative values are not signal levels but drawing states: don't care, hidden segment,
        /// plain event mark.
        /// </summary>
        BIN_DONTCARE = -1,  // Binär egal
        BIN_INVISIBLE = -2, // Segment unsichtbar
        BIN_EVENT = -3      // Einfaches Ereigniszeichen
    }

    /// <summary>
    /// CTS constants for brush style in cell background
    /// </summary>
    public enum CTSBrushType
    {
        KS_BRUSH_SOLID = 0,
        KS_BRUSH_BDIAGONAL = 1,
        KS_BRUSH_CROSS = 2,
        KS_BRUSH_DIAGCROSS = 3,
        KS_BRUSH_FDIAGONAL = 4,
        KS_BRUSH_HORIZONTAL = 5,
        KS_BRUSH_VERTICAL = 6
    }

    /// <summary>
    /// CTS constants for Cell background color of diagram
    /// </summary>
    public enum CTSCellBackGroundColor
    {
        DIAGRAM_DEFAULT_COLOR = 0,
        DIAGRAM_LIGHT_COLOR = 1,
        DIAGRAM_DARK_COLOR = 2,
        DIAGRAM_LIGHT_COLOR_GREY = 3,
        DIAGRAM_DARK_COLOR_GREY = 4
    }

    /// <summary>
    /// CTS constants comment styles
    /// </summary>
    public enum CTSCommentStyle
    {
        /// <summary>
        /// Powers of two from 16 upward, so styles can be combined with bitwise OR; DT_DEFAULT (0)
        /// means no flag set.
        /// </summary>
        DT_DEFAULT = 0, 
        DT_BOX = 16,     
        DT_LINE = 32,     
        DT_FAR = 64,    
        DT_MARKER = 128,   
        DT_AUTOALIGN = 256   

    }

    /// <summary>
    /// CTS constants for context COMTRADE
    /// </summary>
    internal enum CTSContextComtrade
    { 
        NOCOMTRADE = 0, 
        COMTRADEREAD = 1, 
        COMTRADEWRITE = 2 
    }

    /// <summary>
    /// CTS constants for context menu items
    /// </summary>
    public enum CTSContextItems
    {
        ContextZoom = 0,
        ContextRezoom = 1,
        ContextRezoomAll = 2,
        ContextRezoomX = 3,
        ContextRezoomY = 4,
        ContextView = 5,
        ContextDiagrams = 6,
        ContextSignals = 7,
        ContextProperties = 8,
        ContextComtradeOpen = 9,
        ContextComtradeSave = 10,
        ContextClipboardCopy = 11,
        ContextReScaleYAxis = 12,
        ContextPan = 13
    }

    /// <summary>
    /// CTS constants for last direction used in cursor movement
    /// </summary>
    public enum CTSCursorHandleDirection
    {
        HANDLE_NONE = 0,
        HANDLE_LEFT = 1,
        HANDLE_RIGHT = 2,
        HANDLE_MIDDLE = 3
    }

    /// <summary>
    /// CTS constants for Diagram axis styles
    /// </summary>
    public enum CTSDiagramAxisStyle
    {
        /// <summary>
        /// Flag values that can be OR-combined, for example KS_ACHSE_LOG | KS_ACHSE_DATETIME =
        /// 0x120.
        /// </summary>
        KS_ACHSE_DEFAULT = 0,
        KS_ACHSE_MAX = 1,
        KS_ACHSE_NULL = 2,
        KS_ACHSE_MIN = 4,
        KS_ACHSE_ISOTROPIC = 8,
        KS_ACHSE_LARGELABEL = 0x10,
        KS_ACHSE_LOG = 0x20,
        KS_ACHSE_ISOKEEPMIN = 0x40,
        KS_ACHSE_ISOKEEPMAX = 0x80,
        KS_ACHSE_DATETIME = 0x100,
        KS_ACHSE_NODST = 0x200,
        KS_ACHSE_NOALIGNMENT = 0x400
    }
    
    /// <summary>
    /// CTS constants for Diagram styles
    /// </summary>
    public enum CTSDiagramStyles
    {
        /// <summary>
        /// Flag values that can be OR-combined; value 1 is not assigned, and KS_STIL_KEINSTIL (0)
        /// means no style flag.
        /// </summary>
        KS_STIL_KEINSTIL = 0,
        KS_STIL_GITTER = 2,
        KS_STIL_RAHMEN = 4,
        KS_STIL_SWMODUS = 8,
        KS_STIL_LEGENDE = 0x10,
        KS_STIL_FLAECHEN = 0x20,
        KS_STIL_FLAECHEN_ART = 0x40,
        KS_STIL_SCHATTEN = 0x80,
        KS_STIL_DISKRETMESSEN = 0x100,
        KS_STIL_GITTER_X = 0x200,
        KS_STIL_GITTER_Y = 0x400,
        KS_STIL_KREISGITTER = 0x800
    }

    /// <summary>
    /// CTS constants for Diagram types
    /// </summary>
    public enum CTSDiagramTypes
    {
        /// <summary>
        /// One diagram type per diagram; unlike the style and axis enums these values are not flags
        /// and must not be combined.
        /// </summary>
        KS_TYP_DEFAULT = 0, /* Defaultwert */
        KS_TYP_SIGNAL = 1, /* normales Darstellungsdiagramm */
        KS_TYP_BITSPUR = 2, /* Bahndiagramm fuer Binaersignale */
        KS_TYP_STATE = 3, /* Bahndiagramm fuer Statesignale */
        KS_TYP_ACHSE = 4, /* nichtvisuelle Achsendefinition */
        KS_TYP_LOCUS = 5, /* Locusdiagramm (xy-Diagramm) */
        KS_TYP_BAR = 6, /* Balkendiagramm */
        KS_TYP_PHASOR = 7 /* Phasordiagramm */
    }

    /// <summary>
    /// CTS constants for events executed on change of time range and/or time period
    /// </summary>
    public enum CTSEventsForTimePeriodSelectorChanged
    {
        TIME_RANGE_CHANGED_ONLY = 0,
        TIME_PERIOD_SELECTOR_CHANGED_ONLY = 1,
        BOTH_TIME_RANGE_AND_TIME_PERIOD = 2
    }

    /// <summary>
    /// CTS constants for font size 
    /// </summary>
    public enum CTSFontSize
    {
        /// <summary>
        /// Sizes are in points; FONT_DEFAULT (0) is a marker for no explicit size, not a real size.
        /// </summary>
        DIAGRAM_STANDARD_FONTSIZE = 11,
        DIAGRAM_STANDARD_LARGE_FONTSIZE = 14,
        FONT_DEFAULT = 0
    }

    /// <summary>
    /// CTS constants for formula type in table values
    /// </summary>
    public enum CTSFormulaType
    {
        FORMULA_VALUE = 0,
        FORMULA_SINUS = 1,
        FORMULA_EXPONENTIAL = 2
    }

    /// <summary>
    /// CTS constants for Z order of Horizontal Lines
    /// </summary>
    public enum CTSHorizontalLineZOrder
    {
        ZORDER_FRONT = 0,
        ZORDER_BACK = 1
    }

    /// <summary>
    /// CTS constants for language (english & german)
    /// </summary>
    public enum CTSLanguage
    {
        LANGUAGE_GERMAN = 0,
        LANGUAGE_ENGLISH = 1
    }

    /// <summary>
    /// CTS constants for legend position
    /// </summary>
    public enum CTSLegendPosition
    {
        DIAGRAM_LEGEND_TOP = 0,
        DIAGRAM_LEGEND_RIGHT = 1
    }

    /// <summary>
    /// CTS constants for line styles
    /// </summary>
    public enum CTSLineStyle
    { 
        SOLID_LINE = 0,
        DASH_LINE = 1,
        DOT_LINE = 2,
        DASHDOT_LINE = 3,
        DASHDOTDOT_LINE = 4
    }

    /// <summary>
    /// enum for the legend marker shapes of the phasor diagram
    /// </summary>
    public enum CTSPhasorLegendMarker
    {
        PHASOR_LEGEND_MARKER_RECTANGLE = 0,
        PHASOR_LEGEND_MARKER_DIAMOND = 1
    }

    /// <summary>
    /// CTS constants for Property pages
    /// </summary>
    public enum CTSPropPages
    {
        PropGeneral = 0,
        PropDiagram = 1,
        PropSignal = 2,
        PropFont = 3,
        PropCursor = 4,
        PropColor = 5
    }

    /// <summary>
    /// CTS constants for Signal fill mode between threshold and signal lines
    /// </summary>
    public enum CTSSignalFillMode
    {
        /// <summary>
        /// Chooses which side of the threshold line is filled: both, only above, or only below.
        /// </summary>
        FILL_ALL = 0,
        FILL_POS = 1,
        FILL_NEG = 2
    }

    /// <summary>
    /// CTS constants for signal gradient markers
    /// </summary>
    public enum CTSSignalMarker
    {
        /// <summary>
        /// SIG_DM_NOMARKER is -1, so every real marker shape has a value of 0 or more.
        /// </summary>
        SIG_DM_NOMARKER = -1,
        SIG_DM_DREIECK = 0,
        SIG_DM_KREIS = 1,
        SIG_DM_PLUS = 2,
        SIG_DM_QUADRAT = 3,
        SIG_DM_FEHLER = 4,
        SIG_DM_FEHLER_WEG = 5,
        SIG_DM_SCHALTER_AUF = 6,
        SIG_DM_SCHALTER_ZU = 7,
        SIG_DM_KREUZ = 8,
        SIG_DM_RAUTE = 9,
        SIG_DM_DREIECK90 = 10,
        SIG_DM_DREIECK180 = 11,
        SIG_DM_DREIECK270 = 12,
        SIG_DM_STARTAREA = 13,
        SIG_DM_ENDAREA = 14,
        SIG_DM_ANNOUNCIATION = 15
    }

    /// <summary>
    /// CTS constants for signal types
    /// </summary>
    public enum CTSSignalTypes
    {
        /// <summary>
        /// The numeric values are fixed, so they must stay stable wherever they are stored or
        /// exchanged.
        /// </summary>
        SIG_BINAER = 0,     // binaersignal
        SIG_DIGITAL = 1,    // digitalsignal
        SIG_ANALOG = 2,     // analogsignal
        SIG_STATE = 3,      // einstellungen (int)
        SIG_LOCUS = 4,      // locus
        SIG_POLAR = 5,      // polarsignal
        SIG_EXTERN = 6,     // externesignal
        SIG_BAR = 7,        // barsignal
        SIG_FILL = 8,       // fillsignal
        SIG_PHASOR = 9      // phasorsignal
    }

    /// <summary>
    /// CTS constants for violation direction
    /// </summary>
    public enum CTSSignalViolationDirection
    {
        REPRESENT_HORIZONTAL = 0,
        REPRESENT_VERTICAL = 1
    }

    /// <summary>
    /// CTS constants for diagarm title position
    /// </summary>
    public enum CTSTitlePosition
    {
        DIAGRAM_TITLE_TOP = 0,
        DIAGRAM_TITLE_LEFT = 1,
        DIAGRAM_TITLE_RIGHT = 2
    }

    /// <summary>
    /// used with option DIAGRAM_DATAPOINT_DISPLAY = RAW_VALUE_OPERATION.
    /// Operator to perform on the raw samples. Either applies to the data referenced by the property view, 
    /// or in comparison-mode to the data of the property view, and only the data of the referenced signal
    ///  (which is configured in DiaX)
    /// </summary>
    public enum Operator
    {
        /// <summary>
        /// Invers takes no second operand; Plus and Minus combine the view data with the referenced
        /// signal in comparison mode.
        /// </summary>
        Plus = 0, Minus = 1, Invers = 2
    }
    /// <summary>
    /// constant to determine the method to split the string of a applied signal
    /// </summary>
    public enum SignalLengthSplitter
    {
        /// <summary>
        /// Selects whether a long signal label is split at line breaks or after a fixed number of
        /// characters.
        /// </summary>
        NEW_LINE_CHARACTER = 0, STR_LENGTH = 1
    }

    /// <summary>
    /// allowed modes of the software
    /// </summary>
    public enum SiguardContext
    {
        /// <summary>
        /// Undefined (0) is the default value of an unset field, before Offline or Online is
        /// chosen.
        /// </summary>
        Undefined = 0, Offline = 1, Online = 2
    }
}
