using Siemens.Energy.Siguard.Engineer.Common.Library;
using System.Drawing.Printing;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;


namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    /// <summary>
    /// Tells whether a project change comes from undo/redo or from a direct user edit.
    /// </summary>
    public enum eProjectUpdateReason
    {
        UndoRedo,
        UserEdit,
        // Other names the callers use for the same reasons.
        ALL = UndoRedo,
        DATA = UserEdit,
        DataModified = UserEdit,
        // The project service sends every change of the data as DATA, a change of the PMU structure too.
        PROJ_STRUCT = UserEdit,
        // Reasons of single modules.
        DATA_SAVE,
        Delete,
        LIMON_CHANGED,
        NewProject,
        OPEN_FROM_PROJECT_MANAGER,
        ProjectSave,
        UI_Changed,
        Update,
        eProjectLoad,
        eProjectLoaded
    }

    /// <summary>
    /// Tells which module changed the data; eAny stands for no specific module.
    /// </summary>
    public enum eProjectUpdateType
    {
        eAny,
        eChannelChanged,
        ePmu,
        eApplication,
        eCalculation,
        eGraphics,
        eDataDistribution,
        // Other names the callers use for the same modules.
        Null = eAny,
        PMU = ePmu,
        SaveData = ePmu,
        APPLICATION_CONFIG = eApplication,
        UPDATE_APPLICATION = eApplication,
        GALVANIC_DATA_UPDATE = eApplication,
        MEASUREMENTS_UPDATE = eApplication,
        eIDBlocally = eApplication,
        // An edit in an application editor (Engineer.ApplicationModule), on which the application tree selects its node again.
        ViewsChanged = eApplication,
        eChanged = eCalculation,
        UPDATE = eCalculation,
        MODIFICATION = eCalculation,
        ECSPECIFICATION = eGraphics,
        Generic = eGraphics,
        DATA_DISTRIBUTION = eDataDistribution,
        DATADISTRIBUTION_CHANGED = eDataDistribution,
        COMMUNICATIONDATA = eDataDistribution,
        DD = eDataDistribution,
        eCommunication = eDataDistribution,
        // Updates of single modules.
        AddData,
        DATA,
        // A new, deleted or duplicated PMU device or PMU (Engineer.PMUConfigModule), on which the PMU tree is rebuilt (Engineer.PMUService).
        Forced = DATA,
        DEHY,
        DERY,
        DatabaseReload,
        DownloadFinished,
        INVALID,
        MeasureChannels,
        NewName,
        OPENNED,
        PROJECT_CHANGED,
        SAVED,
        SynchronizeFinished,
        Test,
        XY,
        eProjectMerged
    }

    /// <summary>
    /// Owns the open project: its lifecycle, unique ids, undo/redo, file paths and the IConfigData
    /// view each module uses.
    /// </summary>
    public interface IProjectService : IValidator
    {

        // Project handling methods
        bool CheckBeforeExit();
        bool IsProjectReady();
        /// <summary>
        /// Every id handed out should be returned through FreeUniqueId once its item is removed, or
        /// it stays taken.
        /// </summary>
        uint GetUniqueId();
        void FreeUniqueId(uint id);
        bool CreateProject(string ProjectName);
        bool CreatePerformanceTest(string ProjectName);
        bool OpenProject(string ProjectFileName);
        bool CloseProject();
        bool SaveProject();
        bool ActivateProject();
        void printPage(object sender, PrintPageEventArgs ev);
        void PreparePrinting();
        bool CanUndo();
        bool CanRedo();
        bool CanSave();

        bool RTmight_be_prevented_from_working();
        void GrantAccessToFile(string filename);
        /// <summary>
        /// copy chooses whether the production files are copied as well as opened for access.
        /// </summary>
        void GrantAccessToProductionFiles(bool copy);

        // Perhaps this will need to go.  In any case, it was just introduced to help with a dependency.
        string GetRTConfig();
        void UndoProject();
        string Check_4_New_Item(TreeTypes tt);
        void RedoProject();

        string ProjectName { get; }                             // Full logical name (==file name) of current project with TLD (might be empty)
        string ProjectsDir { get; }
        string InstallPath { get; }                             // path of program/template (opposed to ProjectsDir)
        string MyExtension { get;}
        string MyExtFilter { get;}


        string GraphicsFileName { get;}
		string PDPConfigFileName { get; }
		string PDPConfigTempFileName { get; }

        uint SavedMeasurementID { get; set; }
        int CalcTreeviewIndex { get; set; }


        // Template Dir access
        string GetTemplateXmlFileName();
        /// <summary>
        /// Folder of the configuration tools (fiedit.exe), the installation folder.
        /// </summary>
        string GetConfigDirectoryName();

#region for V21 Stuff
		string GetGraphicTemplateXmlFileName ();
        string GetGraphicTemplateXsdFilename();
        string GetGraphicXsdFilename();
#endregion
        // GE Service
        IGEService GeService { get; set;}
        /// <summary>
        /// Each module reads its own IConfigData, so a module's edits reach the others only through
        /// ProjectDataUpdate.
        /// </summary>
        IConfigData GraphicData { get;  }
        IConfigData PMUConfigData { get;  }
        IConfigData DataDistributionData { get;  }
        IConfigData CalculationConfigData { get; }
        IConfigData ApplicationConfigData { get; }


        void ProjectDataUpdate(eProjectUpdateType module);
    }
}
