namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    /// <summary>
    /// Topics the project service publishes; the values are the texts its subscribers name.
    /// </summary>
    public class EventTopicNames
    {
        public const string Titlebar = "Titlebar";
        public const string PROJECTEVENTDATAREADY = "ProjectEventDataReady";
        public const string PROJECTEVENTDATAEMPTY = "ProjectEventDataEmpty";
        public const string PROJECTUPDATE = "ProjectUpdate";
        public const string PROJECTLOAD = "ProjectLoad";
        public const string PROJECTSAVE = "ProjectSave";
        public const string STARTVALIDATION = "StartValidation";
        public const string ProjectEventDataReady = PROJECTEVENTDATAREADY;
        public const string ProjectUpdate = PROJECTUPDATE;
    }
}
