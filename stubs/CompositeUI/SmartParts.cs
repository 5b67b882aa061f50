// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI.SmartParts): smart parts and workspaces.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>
    /// This stub's interface has no Hide, ApplySmartPartInfo, ActiveSmartPart or
    /// SmartPartActivated, which the CAB IWorkspace declares.
    /// </summary>
    public interface IWorkspace
    {
        void Show(object smartPart);
        void Show(object smartPart, ISmartPartInfo smartPartInfo);
        void Close(object smartPart);
        void Activate(object smartPart);
        ReadOnlyCollection<object> SmartParts { get; }
        event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;
    }

    public interface ISmartPartInfo
    {
        string Title { get; set; }
        string Description { get; set; }
    }

    public class SmartPartInfo : ISmartPartInfo
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }

    /// <summary>Implemented by a smart part that supplies its own show information.</summary>
    public interface ISmartPartInfoProvider
    {
        ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SmartPartAttribute : Attribute { }

    public class WorkspaceCancelEventArgs : CancelEventArgs
    {
        public WorkspaceCancelEventArgs(object smartPart) { SmartPart = smartPart; }
        public object SmartPart { get; private set; }
    }

    /// <summary>Keeps the list of shown smart parts and hands the showing itself to the subclass.</summary>
    public abstract class Workspace<TSmartPart, TSmartPartInfo> : IWorkspace where TSmartPartInfo : ISmartPartInfo, new()
    {
        private readonly List<object> smartParts = new List<object>();

        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        public ReadOnlyCollection<object> SmartParts { get { return new List<object>(smartParts).AsReadOnly(); } }

        public void Show(object smartPart)
        {
            ISmartPartInfoProvider provider = smartPart as ISmartPartInfoProvider;
            ISmartPartInfo info = provider != null ? provider.GetSmartPartInfo(typeof(TSmartPartInfo)) : null;
            Show(smartPart, info);
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            TSmartPart part = Check(smartPart);
            if (smartParts.Contains(smartPart)) { Activate(smartPart); return; }
            TSmartPartInfo info;
            if (smartPartInfo is TSmartPartInfo) info = (TSmartPartInfo)smartPartInfo;
            else
            {
                info = new TSmartPartInfo();
                if (smartPartInfo != null) { info.Title = smartPartInfo.Title; info.Description = smartPartInfo.Description; }
            }
            smartParts.Add(smartPart);
            try { OnShow(part, info); }
            catch
            {
                smartParts.Remove(smartPart);
                throw;
            }
        }

        public void Close(object smartPart)
        {
            TSmartPart part = Check(smartPart);
            if (!smartParts.Remove(smartPart)) return;
            OnClose(part);
        }

        public void Activate(object smartPart)
        {
            TSmartPart part = Check(smartPart);
            if (!smartParts.Contains(smartPart)) return;
            OnActivate(part);
        }

        private static TSmartPart Check(object smartPart)
        {
            if (!(smartPart is TSmartPart)) throw new ArgumentException("The smart part must be a " + typeof(TSmartPart).Name + ".", "smartPart");
            return (TSmartPart)smartPart;
        }

        protected void RaiseSmartPartClosing(WorkspaceCancelEventArgs e)
        {
            EventHandler<WorkspaceCancelEventArgs> h = SmartPartClosing;
            if (h != null) h(this, e);
        }

        protected abstract void OnShow(TSmartPart smartPart, TSmartPartInfo smartPartInfo);
        protected abstract void OnClose(TSmartPart smartPart);
        protected abstract void OnActivate(TSmartPart smartPart);
    }
}
