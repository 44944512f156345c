// Stand-in for the CAB Windows Forms workspaces (Microsoft.Practices.CompositeUI.WinForms), written from the
// project's callers. DeckWorkspace: a control that shows its smart parts one above the other, filling it; hiding
// the top one brings back the one below. TabWorkspace: one tab per smart part, titled from its SmartPartInfo.
// WindowWorkspace: one form per smart part, set up from its WindowSmartPartInfo and shown modal or not; closing
// the form disposes it with the smart part. SmartPartPlaceholder: shows the smart part of its WorkItem named
// SmartPartName once the control that holds it is built.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    public class WindowSmartPartInfo : SmartPartInfo
    {
        public WindowSmartPartInfo()
        {
            MaximizeBox = true;
            MinimizeBox = true;
        }

        public bool Modal { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool MaximizeBox { get; set; }
        public bool MinimizeBox { get; set; }
        public Icon Icon { get; set; }
        public Point Location { get; set; }
    }

    /// <summary>
    /// Unlike CAB, whose workspaces also offer Show with a given SmartPartInfo and raise
    /// SmartPartClosing, the workspaces in this stub have only the IWorkspace members shown here.
    /// </summary>
    public class DeckWorkspace : Control, IWorkspace
    {
        // Bottom first, top last.
        private readonly List<Control> _deck = new List<Control>();

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;

        public ReadOnlyCollection<object> SmartParts
        {
            get { return new ReadOnlyCollection<object>(_deck.ToArray()); }
        }

        public Control ActiveSmartPart { get; private set; }

        public void Show(object smartPart)
        {
            Control control = (Control)smartPart;
            if (!_deck.Contains(control))
            {
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
                control.Disposed += (sender, e) => Remove(control);
            }
            Activate(control);
        }

        public void Activate(object smartPart)
        {
            Control control = (Control)smartPart;
            _deck.Remove(control);
            _deck.Add(control);
            control.Visible = true;
            control.BringToFront();
            ActiveSmartPart = control;
            if (SmartPartActivated != null)
            {
                SmartPartActivated(this, new WorkspaceEventArgs(control));
            }
        }

        public void Hide(object smartPart)
        {
            Control control = (Control)smartPart;
            if (_deck.Remove(control))
            {
                _deck.Insert(0, control);
                control.Visible = false;
                ShowNext(control);
            }
        }

        public void Close(object smartPart)
        {
            Control control = (Control)smartPart;
            if (_deck.Contains(control))
            {
                Controls.Remove(control);
                Remove(control);
            }
        }

        private void Remove(Control control)
        {
            _deck.Remove(control);
            ShowNext(control);
        }

        private void ShowNext(Control gone)
        {
            if (ActiveSmartPart == gone)
            {
                ActiveSmartPart = null;
                if (_deck.Count > 0 && _deck[_deck.Count - 1] != gone)
                {
                    Activate(_deck[_deck.Count - 1]);
                }
            }
        }
    }

    public class TabWorkspace : TabControl, IWorkspace
    {
        private readonly Dictionary<Control, TabPage> _pages = new Dictionary<Control, TabPage>();

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;

        public ReadOnlyCollection<object> SmartParts
        {
            get { return new ReadOnlyCollection<object>(_pages.Keys.ToArray()); }
        }

        public void Show(object smartPart)
        {
            Control control = (Control)smartPart;
            TabPage page;
            if (!_pages.TryGetValue(control, out page))
            {
                page = new TabPage(SmartPartInfo.Of<SmartPartInfo>(control).Title);
                control.Dock = DockStyle.Fill;
                page.Controls.Add(control);
                _pages.Add(control, page);
            }
            if (!TabPages.Contains(page))
            {
                TabPages.Add(page);
            }
            Activate(control);
        }

        public void Activate(object smartPart)
        {
            SelectedTab = _pages[(Control)smartPart];
        }

        public void Hide(object smartPart)
        {
            TabPages.Remove(_pages[(Control)smartPart]);
        }

        public void Close(object smartPart)
        {
            Control control = (Control)smartPart;
            TabPage page;
            if (_pages.TryGetValue(control, out page))
            {
                _pages.Remove(control);
                TabPages.Remove(page);
                page.Controls.Remove(control);
                page.Dispose();
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            Control active = _pages.FirstOrDefault(pair => pair.Value == SelectedTab).Key;
            if (SmartPartActivated != null && active != null)
            {
                SmartPartActivated(this, new WorkspaceEventArgs(active));
            }
        }
    }

    public class WindowWorkspace : IWorkspace
    {
        private readonly Dictionary<Control, Form> _windows = new Dictionary<Control, Form>();
        private readonly IWin32Window _owner;

        public WindowWorkspace(IWin32Window owner)
        {
            _owner = owner;
        }

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;

        public ReadOnlyCollection<object> SmartParts
        {
            get { return new ReadOnlyCollection<object>(_windows.Keys.ToArray()); }
        }

        // The form of each smart part shown here.
        protected Dictionary<Control, Form> Windows
        {
            get { return _windows; }
        }

        public void Show(object smartPart)
        {
            Control control = (Control)smartPart;
            WindowSmartPartInfo smartPartInfo = SmartPartInfo.Of<WindowSmartPartInfo>(control);
            Form form = GetOrCreateForm(control);
            OnApplySmartPartInfo(control, smartPartInfo);
            if (form.Visible)
            {
                form.Activate();
            }
            else if (smartPartInfo.Modal)
            {
                form.ShowDialog(_owner);
                // A closed dialog is not disposed by Windows Forms.
                if (!_windows.ContainsKey(control))
                {
                    form.Dispose();
                }
            }
            else
            {
                form.Show(_owner);
            }
        }

        public void Activate(object smartPart)
        {
            _windows[(Control)smartPart].Activate();
        }

        public void Hide(object smartPart)
        {
            _windows[(Control)smartPart].Hide();
        }

        public void Close(object smartPart)
        {
            Form form;
            if (_windows.TryGetValue((Control)smartPart, out form))
            {
                form.Close();
            }
        }

        protected virtual void OnApplySmartPartInfo(Control smartPart, WindowSmartPartInfo smartPartInfo)
        {
            Form form = _windows[smartPart];
            form.Text = smartPartInfo.Title;
            form.MaximizeBox = smartPartInfo.MaximizeBox;
            form.MinimizeBox = smartPartInfo.MinimizeBox;
            if (smartPartInfo.Icon != null)
            {
                form.Icon = smartPartInfo.Icon;
            }
            if (smartPartInfo.Width > 0 || smartPartInfo.Height > 0)
            {
                form.ClientSize = new Size(smartPartInfo.Width > 0 ? smartPartInfo.Width : form.ClientSize.Width,
                    smartPartInfo.Height > 0 ? smartPartInfo.Height : form.ClientSize.Height);
            }
            if (smartPartInfo.Location != Point.Empty)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = smartPartInfo.Location;
            }
        }

        private Form GetOrCreateForm(Control smartPart)
        {
            Form form;
            if (_windows.TryGetValue(smartPart, out form))
            {
                return form;
            }
            form = new Form();
            form.ClientSize = smartPart.Size;
            smartPart.Dock = DockStyle.Fill;
            form.Controls.Add(smartPart);
            form.Activated += (sender, e) =>
            {
                if (SmartPartActivated != null)
                {
                    SmartPartActivated(this, new WorkspaceEventArgs(smartPart));
                }
            };
            form.FormClosed += (sender, e) => _windows.Remove(smartPart);
            // A smart part that disposes itself (a dialog's Close) takes its open window with it.
            smartPart.Disposed += (sender, e) =>
            {
                if (_windows.ContainsKey(smartPart))
                {
                    form.Close();
                }
            };
            _windows.Add(smartPart, form);
            return form;
        }
    }

    public class SmartPartPlaceholder : Control
    {
        private object _smartPart;

        public SmartPartPlaceholder()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public string SmartPartName { get; set; }

        internal object SmartPart
        {
            get { return _smartPart; }
            set
            {
                Controls.Clear();
                _smartPart = value;
                Control control = value as Control;
                if (control != null)
                {
                    control.Dock = DockStyle.Fill;
                    Controls.Add(control);
                }
            }
        }

        // Registers the workspaces in a built control's tree under their Name in its WorkItem, and fills the
        // placeholders there with the smart parts of that WorkItem (or of its parents) that they name.
        internal static void Wire(Control built, WorkItem workItem)
        {
            List<Control> controls = new List<Control>();
            Collect(built, controls);
            foreach (Control control in controls)
            {
                IWorkspace workspace = control as IWorkspace;
                if (workspace != null && !string.IsNullOrEmpty(control.Name))
                {
                    workItem.Workspaces.Set(control.Name, workspace);
                }
                SmartPartPlaceholder placeholder = control as SmartPartPlaceholder;
                if (placeholder != null && placeholder.SmartPart == null && placeholder.SmartPartName != null)
                {
                    for (WorkItem w = workItem; w != null && placeholder.SmartPart == null; w = w.Parent)
                    {
                        placeholder.SmartPart = w.SmartParts.Get(placeholder.SmartPartName);
                    }
                }
            }
        }

        private static void Collect(Control parent, List<Control> controls)
        {
            foreach (Control control in parent.Controls)
            {
                controls.Add(control);
                Collect(control, controls);
            }
        }
    }
}
