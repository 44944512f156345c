// Stand-in for WeifenLuo.WinFormsUI.Docking (DockPanel Suite): a pane shows its contents as tabs drawn with the panel's
// skin; a tab's context menu floats, docks or closes the content. A FloatWindow is a floating form holding one pane.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class DockPane : Panel
    {
        readonly TabControl _tabs = new TabControl();

        internal DockPane(DockPanel dockPanel, DockState dockState, FloatWindow floatWindow)
        {
            DockPanel = dockPanel;
            DockState = dockState;
            FloatWindow = floatWindow;
            Size = new Size(200, 150);
            _tabs.Dock = DockStyle.Fill;
            _tabs.DrawMode = TabDrawMode.OwnerDrawFixed;
            _tabs.DrawItem += DrawTab;
            _tabs.SelectedIndexChanged += delegate { OnSelectionChanged(); };
            _tabs.ContextMenuStrip = CreateTabMenu();
            Controls.Add(_tabs);
        }

        public DockPanel DockPanel { get; private set; }
        public DockState DockState { get; private set; }
        /// <summary>The floating window that holds this pane; null for a pane docked in the panel.</summary>
        public FloatWindow FloatWindow { get; private set; }
        internal Splitter Splitter { get; set; }

        public IList<IDockContent> Contents
        {
            get
            {
                var contents = new List<IDockContent>();
                foreach (TabPage page in _tabs.TabPages)
                {
                    contents.Add((IDockContent)page.Tag);
                }
                return contents;
            }
        }

        public IDockContent ActiveContent
        {
            get { return _tabs.SelectedTab == null ? null : (IDockContent)_tabs.SelectedTab.Tag; }
        }

        internal void Add(IDockContent content)
        {
            Form form = content.DockHandler.Form;
            // A content keeps its tab page from pane to pane: Mono makes a form a new window whenever its parent changes,
            // and the controls in it then raise Load again, which a move in the real panel does not do.
            var page = form.Parent as TabPage;
            if (page == null)
            {
                page = new TabPage { Tag = content };
                form.Dock = DockStyle.Fill;
                page.Controls.Add(form);
                form.Disposed += delegate { if (!page.Disposing) page.Dispose(); };
            }
            page.Text = content.DockHandler.TabText;
            form.Visible = true;
            // Shown first, so that a moved page gets a window to go into; the panel's layout waits for the page, as
            // OnLayout fits only a pane with contents.
            DockPanel.SuspendLayout();
            ShowPane(true);
            _tabs.TabPages.Add(page);
            DockPanel.ResumeLayout();
            _tabs.SelectedTab = page;
        }

        internal void Remove(IDockContent content)
        {
            TabPage page = PageOf(content);
            if (page == null)
            {
                return;
            }
            // As in the real panel, the focus leaves a content before it is taken out (Mono's tab control, left with
            // no page, would take it and fail).
            IContainerControl container = _tabs.GetContainerControl();
            if (container != null && page.Contains(container.ActiveControl))
            {
                _tabs.Select();
            }
            _tabs.TabPages.Remove(page);
            if (_tabs.TabCount == 0)
            {
                ShowPane(false);
            }
            else
            {
                // Mono keeps the index of a removed selected page that was not the last, and leaves the page now at it hidden.
                _tabs.SelectedTab.Show();
            }
            OnSelectionChanged();
        }

        internal void Select(IDockContent content)
        {
            _tabs.SelectedTab = PageOf(content);
        }

        internal void UpdateTab(IDockContent content)
        {
            PageOf(content).Text = content.DockHandler.TabText;
            _tabs.Invalidate();
            OnSelectionChanged();
        }

        TabPage PageOf(IDockContent content)
        {
            foreach (TabPage page in _tabs.TabPages)
            {
                if (page.Tag == content)
                {
                    return page;
                }
            }
            return null;
        }

        void ShowPane(bool show)
        {
            if (FloatWindow != null)
            {
                if (show && !FloatWindow.Visible)
                {
                    FloatWindow.Show();
                }
                else if (!show && !FloatWindow.IsClosing)
                {
                    FloatWindow.Close();
                }
                return;
            }
            Visible = show;
            if (Splitter != null)
            {
                Splitter.Visible = show;
            }
        }

        void OnSelectionChanged()
        {
            IDockContent active = ActiveContent;
            if (active == null)
            {
                return;
            }
            if (FloatWindow != null)
            {
                FloatWindow.Text = active.DockHandler.TabText;
            }
            DockPanel.SetActiveContent(active);
        }

        void DrawTab(object sender, DrawItemEventArgs e)
        {
            DockPaneStripSkin skin = DockPanel.Skin.DockPaneStripSkin;
            DockPaneStripGradient strip = DockState == DockState.Document ? skin.DocumentGradient : skin.ToolWindowGradient;
            TabGradient tab = e.Index == _tabs.SelectedIndex ? strip.ActiveTabGradient : strip.InactiveTabGradient;
            if (e.Bounds.Width > 0 && e.Bounds.Height > 0)
            {
                using (var brush = new LinearGradientBrush(e.Bounds, tab.StartColor, tab.EndColor, LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }
            }
            TextRenderer.DrawText(e.Graphics, _tabs.TabPages[e.Index].Text, _tabs.Font, e.Bounds, tab.TextColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        ContextMenuStrip CreateTabMenu()
        {
            var menu = new ContextMenuStrip();
            var states = new[] { DockState.Float, DockState.DockLeft, DockState.DockRight, DockState.DockTop, DockState.DockBottom, DockState.Document };
            var names = new[] { "Float", "Dock left", "Dock right", "Dock top", "Dock bottom", "Document" };
            for (int i = 0; i < states.Length; i++)
            {
                DockState state = states[i];
                menu.Items.Add(names[i], null, delegate { ActiveContent.DockHandler.DockState = state; }).Tag = state;
            }
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("Close", null, delegate { ActiveContent.DockHandler.Close(); });
            menu.Opening += (sender, e) =>
            {
                // Only a right click on a tab opens the menu; it acts on that tab's content.
                Point point = _tabs.PointToClient(Cursor.Position);
                int index = -1;
                for (int i = 0; i < _tabs.TabCount; i++)
                {
                    if (_tabs.GetTabRect(i).Contains(point))
                    {
                        index = i;
                    }
                }
                e.Cancel = index < 0;
                if (index >= 0)
                {
                    _tabs.SelectedIndex = index;
                    foreach (ToolStripItem item in menu.Items)
                    {
                        item.Enabled = !(item.Tag is DockState) || (DockState)item.Tag != DockState;
                    }
                }
            };
            return menu;
        }
    }

    public class FloatWindow : Form
    {
        internal FloatWindow(DockPanel dockPanel, Rectangle bounds)
        {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Bounds = bounds;
            Owner = dockPanel.FindForm();
            Pane = new DockPane(dockPanel, DockState.Float, this) { Dock = DockStyle.Fill };
            Controls.Add(Pane);
            Activated += delegate
            {
                if (Pane.ActiveContent != null)
                {
                    dockPanel.SetActiveContent(Pane.ActiveContent);
                }
            };
        }

        public DockPane Pane { get; private set; }
        internal bool IsClosing { get; private set; }

        /// <summary>Closing the window closes its contents; it stays open if one of them refuses.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            IsClosing = true;
            foreach (IDockContent content in Pane.Contents)
            {
                content.DockHandler.Close();
            }
            IsClosing = false;
            e.Cancel = Pane.Contents.Count > 0;
            base.OnFormClosing(e);
        }
    }
}
