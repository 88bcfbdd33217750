// Stand-in for the Composite UI Application Block smart part types
// (Microsoft.Practices.CompositeUI.SmartParts and .WinForms) that the module's views use.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>How a workspace shows a smart part.</summary>
    public interface ISmartPartInfo
    {
        string Title { get; set; }

        string Description { get; set; }
    }

    /// <summary>Plain smart part info.</summary>
    public class SmartPartInfo : ISmartPartInfo
    {
        public string Title { get; set; }

        public string Description { get; set; }
    }

    /// <summary>A smart part that tells the workspace how to show it.</summary>
    public interface ISmartPartInfoProvider
    {
        ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType);
    }

    /// <summary>A place of the shell that shows smart parts.</summary>
    public interface IWorkspace
    {
        ReadOnlyCollection<object> SmartParts { get; }

        void Show(object smartPart);

        void Close(object smartPart);

        void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo);
    }
}

namespace Microsoft.Practices.CompositeUI.WinForms
{
    using Microsoft.Practices.CompositeUI.SmartParts;

    /// <summary>Smart part info for a tab page.</summary>
    public class TabSmartPartInfo : SmartPartInfo
    {
        public bool ActivateTab { get; set; }
    }
}
