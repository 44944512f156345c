// Stand-in for WeifenLuo.WinFormsUI.Docking (DockPanel Suite), written from the project's callers: a content is a Form
// shown inside a DockPanel, as a tab of one of its panes (left, right, top, bottom, document) or of a floating window.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>Where a content is shown.</summary>
    public enum DockState { Unknown, Float, Document, DockTop, DockLeft, DockBottom, DockRight, Hidden }

    /// <summary>How documents are shown: as tabs in the panel.</summary>
    public enum DocumentStyle { DockingWindow }

    /// <summary>Returns the content to restore for a persist string read by DockPanel.LoadFromXml, or null to skip it.</summary>
    public delegate IDockContent DeserializeDockContent(string persistString);

    public interface IDockContent
    {
        DockContentHandler DockHandler { get; }
    }

    public class DockContentHandler
    {
        DockState _dockState = DockState.Unknown;
        DockState _visibleState = DockState.Unknown;
        DockPane _pane;
        DockPane _floatPane;

        public DockContentHandler(Form form)
        {
            Form = form;
            form.FormClosed += delegate { Detach(); };
            form.Disposed += delegate { Detach(); };
            form.TextChanged += delegate { if (_pane != null) _pane.UpdateTab(Content); };
            form.Enter += delegate { if (DockPanel != null) DockPanel.SetActiveContent(Content); };
        }

        public Form Form { get; private set; }
        public IDockContent Content { get { return Form as IDockContent; } }
        public DockPanel DockPanel { get; private set; }
        /// <summary>The pane the content is shown in; null while hidden.</summary>
        public DockPane Pane { get { return _pane; } }
        /// <summary>The pane of the floating window the content was last floated in, while that window is open.</summary>
        public DockPane FloatPane { get { return _floatPane != null && !_floatPane.IsDisposed ? _floatPane : null; } }
        /// <summary>The state Show(DockPanel) uses for a content shown for the first time.</summary>
        public DockState ShowHint { get; set; }
        public bool IsFloat { get { return _visibleState == DockState.Float; } }
        public string TabText { get { return Form.Text; } }

        /// <summary>The text DockPanel.SaveAsXml stores for this content and hands back to LoadFromXml's callback.</summary>
        public string PersistString { get { return Form.GetType().ToString(); } }

        /// <summary>Moves the content: Float reopens its last floating window (or a new one), Hidden takes it out of view.</summary>
        public DockState DockState
        {
            get { return _dockState; }
            set { SetState(value, null); }
        }

        public event EventHandler DockStateChanged;

        public void Show(DockPanel dockPanel)
        {
            Show(dockPanel, _visibleState != DockState.Unknown ? _visibleState
                : ShowHint != DockState.Unknown ? ShowHint : DockState.Document);
        }

        public void Show(DockPanel dockPanel, DockState dockState)
        {
            Show(dockPanel, dockState, null);
        }

        /// <summary>Floats the content in a new floating window with the given screen bounds.</summary>
        public void Show(DockPanel dockPanel, Rectangle floatWindowBounds)
        {
            Show(dockPanel, DockState.Float, new FloatWindow(dockPanel, floatWindowBounds).Pane);
        }

        internal void Show(DockPanel dockPanel, DockState dockState, DockPane pane)
        {
            if (DockPanel != dockPanel)
            {
                Detach();
                DockPanel = dockPanel;
                dockPanel.AddContent(Content);
            }
            SetState(dockState, pane);
            Activate();
        }

        public void Hide()
        {
            DockState = DockState.Hidden;
        }

        public void Close()
        {
            Form.Close();
        }

        /// <summary>Brings the content's tab (and its floating window) to the front and makes it the panel's active content.</summary>
        public void Activate()
        {
            if (_pane == null)
            {
                return;
            }
            _pane.Select(Content);
            if (_pane.FloatWindow != null)
            {
                _pane.FloatWindow.Activate();
            }
            DockPanel.SetActiveContent(Content);
        }

        void SetState(DockState state, DockPane pane)
        {
            if (DockPanel == null || state == DockState.Unknown)
            {
                throw new InvalidOperationException("The content must be shown in a DockPanel in a known state.");
            }
            if (pane == null && state == DockState.Float)
            {
                pane = FloatPane ?? new FloatWindow(DockPanel, DockPanel.DefaultFloatBounds()).Pane;
            }
            else if (pane == null && state != DockState.Hidden)
            {
                pane = DockPanel.GetPane(state);
            }
            if (pane != _pane)
            {
                DockPane old = _pane;
                _pane = pane;
                if (old != null)
                {
                    old.Remove(Content);
                }
                if (pane != null)
                {
                    pane.Add(Content);
                }
            }
            if (state == DockState.Float)
            {
                _floatPane = pane;
            }
            if (state != DockState.Hidden)
            {
                _visibleState = state;
            }
            if (state != _dockState)
            {
                _dockState = state;
                if (DockStateChanged != null)
                {
                    DockStateChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>Takes the content out of its panel (on close, dispose, or a move to another panel).</summary>
        void Detach()
        {
            if (DockPanel == null)
            {
                return;
            }
            DockPane old = _pane;
            _pane = null;
            if (old != null)
            {
                old.Remove(Content);
            }
            DockPanel.RemoveContent(Content);
            DockPanel = null;
            _dockState = _visibleState = DockState.Unknown;
        }
    }

    public class DockContent : Form, IDockContent
    {
        public DockContent()
        {
            // A content never stands alone: it is a child window of a pane.
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            DockHandler = new DockContentHandler(this);
        }

        public DockContentHandler DockHandler { get; private set; }
        public DockState ShowHint { get { return DockHandler.ShowHint; } set { DockHandler.ShowHint = value; } }
    }
}
