/*
 * Hosts smart parts in a dock panel. Each control is wrapped in a dock content chosen by its
 * smart-part info, and one map from control to content tracks the pair. Show, Deserialize and the
 * layout loader all create contents through CreateContent, which registers the pair. The content's
 * FormClosed handler is the only place a pair is removed, so a smart part stays known until its
 * content has really closed. Closing asks SmartPartClosing subscribers first, and they can cancel
 * it. Serialize and Deserialize move the layout through an XML document and match saved contents
 * to smart parts by ID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI.SmartParts;
using SCSFContrib.CompositeUI.WinForms.SmartPartInfos;
using WeifenLuo.WinFormsUI.Docking;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.UI
{
    /// <summary>
    /// Workspace on a dock panel. Each smart part is shown in the SiguardDockContent of its
    /// SmartPartType, titled and placed by its SiguardDockPanelSmartPartInfo. The layout is kept
    /// for the favorites: a smart part's id is the ID of its content in the saved layout.
    /// </summary>
    public class SiguardDockPanelWorkspace : SiguardDockPanel, IWorkspace, IDockPanelWorkspace
    {
        /// <summary>
        /// SmartParts, ActiveSmartPart and the id and type lookups all read this map, so a control
        /// hosted without CreateContent is unknown to them.
        /// </summary>
        private readonly Dictionary<Control, SiguardDockContent> _contents = new Dictionary<Control, SiguardDockContent>();

        public SiguardDockPanelWorkspace()
        {
            // Activation is reported only when the new active content belongs to a smart part. A
            // content not made here, or no active content, raises nothing.
            ActiveContentChanged += delegate
            {
                object smartPart = ActiveSmartPart;
                if (smartPart != null && SmartPartActivated != null)
                {
                    SmartPartActivated(this, new WorkspaceEventArgs(smartPart));
                }
            };
        }

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        /// <summary>
        /// Raised when a content changes its dock state; the sender is its DockContentHandler.
        /// </summary>
        public event EventHandler SmartPartDockStateChanged;

        DockPanel IDockPanelWorkspace.DockPanel
        {
            get { return this; }
        }

        public ReadOnlyCollection<object> SmartParts
        {
            // This is a snapshot: a later close does not change a collection already returned.
            get { return new ReadOnlyCollection<object>(new List<object>(_contents.Keys)); }
        }

        public object ActiveSmartPart
        {
            get
            {
                // Search by value, because the map is keyed by control.
                foreach (KeyValuePair<Control, SiguardDockContent> pair in _contents)
                {
                    if (pair.Value == ActiveContent)
                    {
                        return pair.Key;
                    }
                }
                return null;
            }
        }

        public void Show(object smartPart)
        {
            Control control = (Control)smartPart;
            SiguardDockContent content;
            // A smart part already hosted is shown again in its own content. A second content
            // would also make _contents.Add throw on the duplicate key.
            if (_contents.TryGetValue(control, out content))
            {
                content.DockHandler.Show(this);
                return;
            }
            SiguardDockPanelSmartPartInfo info = InfoOf(control);
            content = CreateContent(control, info);
            info.ShowStrategy.Show(this, content);
        }

        public void Activate(object smartPart)
        {
            // Activate and Hide accept only hosted smart parts. Any other throws
            // KeyNotFoundException, and a non-Control throws InvalidCastException.
            _contents[(Control)smartPart].DockHandler.Activate();
        }

        public void Hide(object smartPart)
        {
            _contents[(Control)smartPart].DockHandler.Hide();
        }

        public void Close(object smartPart)
        {
            SiguardDockContent content;
            // A content being disposed (the shell closing) goes anyway; closing it again would
            // dispose it again from within its own disposal.
            if (_contents.TryGetValue((Control)smartPart, out content) && !content.Disposing)
            {
                content.Close();
            }
        }

        /// <summary>
        /// Closes every smart part.
        /// </summary>
        public void ClearDock()
        {
            // The keys are copied first because a close removes its pair from the map through
            // FormClosed while the loop runs.
            foreach (Control smartPart in new List<Control>(_contents.Keys))
            {
                Close(smartPart);
            }
        }

        /// <summary>
        /// The layout as a document whose root is the DockPanel element.
        /// </summary>
        public XmlDocument Serialize()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                SaveAsXml(stream, Encoding.UTF8);
                // Rewinds the stream so the document loads what SaveAsXml just wrote.
                stream.Position = 0;
                XmlDocument layout = new XmlDocument();
                layout.Load(stream);
                return layout;
            }
        }

        /// <summary>
        /// Restores a layout written by Serialize, showing each of the smart parts where the
        /// content of its id was; smart parts the layout does not name are shown as new.
        /// </summary>
        public void Deserialize(XmlDocument layout, Dictionary<Int64, Control> smartParts)
        {
            if (layout.DocumentElement != null)
            {
                // The callback takes one queued ID per call, so it relies on LoadFromXml asking
                // for contents in the order their Content elements appear.
                Queue<Int64> ids = new Queue<Int64>();
                foreach (XmlElement element in layout.DocumentElement.SelectNodes("Content"))
                {
                    ids.Enqueue(Int64.Parse(element.GetAttribute("ID"), System.Globalization.CultureInfo.InvariantCulture));
                }
                using (MemoryStream stream = new MemoryStream())
                {
                    layout.Save(stream);
                    stream.Position = 0;
                    LoadFromXml(stream, delegate(string persistString)
                    {
                        Control smartPart;
                        // Returning null leaves that saved place empty. That happens for an ID
                        // with no smart part, or for a smart part already hosted, for example one
                        // given under two IDs.
                        if (!smartParts.TryGetValue(ids.Dequeue(), out smartPart) || _contents.ContainsKey(smartPart))
                        {
                            return null;
                        }
                        return CreateContent(smartPart, InfoOf(smartPart));
                    });
                }
            }
            // Smart parts the layout did not place get a new content at their default position. A
            // document with no root element comes straight here.
            foreach (Control smartPart in smartParts.Values)
            {
                if (!_contents.ContainsKey(smartPart))
                {
                    Show(smartPart);
                }
            }
        }

        public int GetIdOfSmartPart(Control smartPart)
        {
            SiguardDockContent content;
            // The index shifts when an earlier content closes; a control not hosted here gives -1.
            return _contents.TryGetValue(smartPart, out content) ? Contents.IndexOf(content) : -1;
        }

        public string GetTypeOfSmartPart(Control smartPart)
        {
            SiguardDockContent content;
            // The persist string is what the layout stores for the content; a control not hosted
            // here gives null.
            return _contents.TryGetValue(smartPart, out content) ? content.DockHandler.PersistString : null;
        }

        private static SiguardDockPanelSmartPartInfo InfoOf(Control smartPart)
        {
            ISmartPartInfoProvider provider = smartPart as ISmartPartInfoProvider;
            ISmartPartInfo info = provider == null ? null : provider.GetSmartPartInfo(typeof(SiguardDockPanelSmartPartInfo));
            SiguardDockPanelSmartPartInfo dockInfo = info as SiguardDockPanelSmartPartInfo;
            // With no provider or no dock-specific info, default settings are used. The title
            // comes from the other info's Title if there is one, else from the control's Text.
            if (dockInfo == null)
            {
                dockInfo = new SiguardDockPanelSmartPartInfo();
                dockInfo.Title = info == null ? smartPart.Text : info.Title;
            }
            return dockInfo;
        }

        private SiguardDockContent CreateContent(Control smartPart, SiguardDockPanelSmartPartInfo info)
        {
            SiguardDockContent content;
            // Any smart-part type not listed gets the PSR chart content.
            switch (info.SmartPartType)
            {
                case eSiguardSmartPartType.Chart: content = new SiguardDockContentChart(); break;
                case eSiguardSmartPartType.Kernel: content = new SiguardDockContentEvent(); break;
                case eSiguardSmartPartType.CaseRelated: content = new SiguardDockContentAlarm(); break;
                case eSiguardSmartPartType.ListTrees: content = new SiguardDockContentPSRTree(); break;
                case eSiguardSmartPartType.Worldmap: content = new SiguardDockContentWorldmap(); break;
                default: content = new SiguardDockContentPSRChart(); break;
            }
            content.Text = info.Title;
            if (info.Icon != null)
            {
                content.Icon = info.Icon;
            }
            // The dock type picks the first docking position. DockAny starts on the left, and any
            // value not listed starts on the right.
            switch (info.SiguardDockType)
            {
                case eSiguardDocType.Document: content.ShowHint = DockState.Document; break;
                case eSiguardDocType.OperationalLogDock: content.ShowHint = DockState.DockBottom; break;
                case eSiguardDocType.StatusChooserDocType: content.ShowHint = DockState.DockTop; break;
                case eSiguardDocType.DockAny: content.ShowHint = DockState.DockLeft; break;
                default: content.ShowHint = DockState.DockRight; break;
            }
            smartPart.Dock = DockStyle.Fill;
            content.Controls.Add(smartPart);
            // Registering before the handlers below keeps the pair findable from the first dock
            // state change.
            _contents.Add(smartPart, content);
            // The first float of a view opens at its info's float size, about the middle of the window the panel
            // opened; a view first shown floating (restored from a favourite) keeps the bounds it was shown with.
            bool floated = info.FloatWidth <= 0 || info.FloatHeight <= 0, shown = false;
            content.DockHandler.DockStateChanged += delegate(object sender, EventArgs e)
            {
                if (!floated && content.DockHandler.DockState == DockState.Float)
                {
                    floated = true;
                    if (shown)
                    {
                        // Keeps the window's centre. Example: a 400x300 float size in a 600x500
                        // window at (100,100) gives bounds (200,200,400,300).
                        Form window = content.DockHandler.Pane.FloatWindow;
                        window.Bounds = new Rectangle(window.Left + (window.Width - info.FloatWidth) / 2,
                            window.Top + (window.Height - info.FloatHeight) / 2, info.FloatWidth, info.FloatHeight);
                    }
                }
                // Set after the check, so the first state change never resizes and any later first
                // float can.
                shown = true;
                if (SmartPartDockStateChanged != null)
                {
                    SmartPartDockStateChanged(sender, e);
                }
            };
            content.FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                // Subscribers get the smart part, not the content, so they see the object they
                // showed. A cancel set by any of them keeps the content open.
                WorkspaceCancelEventArgs closing = new WorkspaceCancelEventArgs(smartPart);
                if (SmartPartClosing != null)
                {
                    SmartPartClosing(this, closing);
                }
                e.Cancel = closing.Cancel;
            };
            // Removing only after the close has happened lets a cancelled close keep its pair.
            content.FormClosed += delegate { _contents.Remove(smartPart); };
            return content;
        }
    }
}
