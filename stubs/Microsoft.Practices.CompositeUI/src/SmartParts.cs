// Stand-in for Microsoft.Practices.CompositeUI.SmartParts (CAB), written from the project's callers: [SmartPart],
// smart part infos, ISmartPartInfoProvider and IWorkspace. A workspace asks the smart part for the info type it
// needs; a smart part that gives another type (or none) still gets a new info of that type with its title.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SmartPartAttribute : Attribute
    {
    }

    public interface ISmartPartInfo
    {
        string Title { get; set; }
        string Description { get; }
    }

    public interface ISmartPartInfoProvider
    {
        ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType);
    }

    public class SmartPartInfo : ISmartPartInfo
    {
        public SmartPartInfo()
        {
        }

        public SmartPartInfo(string title, string description)
        {
            Title = title;
            Description = description;
        }

        public string Title { get; set; }
        public string Description { get; set; }

        // The info of type TInfo that a workspace uses to show smartPart.
        internal static TInfo Of<TInfo>(object smartPart) where TInfo : ISmartPartInfo, new()
        {
            ISmartPartInfoProvider provider = smartPart as ISmartPartInfoProvider;
            ISmartPartInfo info = provider == null ? null : provider.GetSmartPartInfo(typeof(TInfo));
            if (info is TInfo)
            {
                return (TInfo)info;
            }
            TInfo result = new TInfo();
            if (info != null)
            {
                result.Title = info.Title;
            }
            return result;
        }
    }

    public interface IWorkspace
    {
        event EventHandler<WorkspaceEventArgs> SmartPartActivated;

        ReadOnlyCollection<object> SmartParts { get; }

        void Show(object smartPart);
        void Hide(object smartPart);
        void Close(object smartPart);
        void Activate(object smartPart);
    }

    public class WorkspaceEventArgs : EventArgs
    {
        public WorkspaceEventArgs(object smartPart)
        {
            SmartPart = smartPart;
        }

        public object SmartPart { get; private set; }
    }

    // The project's dock workspace raises its SmartPartClosing with it; only Cancel is read back.
    public class WorkspaceCancelEventArgs : CancelEventArgs
    {
        public WorkspaceCancelEventArgs(object smartPart)
        {
        }
    }
}
