// Stand-in for WeifenLuo.WinFormsUI.Docking (DockPanel Suite), written from the project's callers: a panel with a document
// pane in the middle and a pane on each side (shown while it holds contents, resized by a splitter), plus floating windows.
// SaveAsXml/LoadFromXml keep the layout in a <DockPanel> element for the favourites (saved window layouts).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class DockPanel : Panel
    {
        static readonly DockState[] Sides = { DockState.DockLeft, DockState.DockRight, DockState.DockTop, DockState.DockBottom };
        static readonly TypeConverter RectangleConverter = TypeDescriptor.GetConverter(typeof(Rectangle));
        /// <summary>The least width or height a side pane, and the document area (splitters included), keeps, also when a splitter is dragged.</summary>
        const int MinPaneSize = 50;

        readonly List<IDockContent> _contents = new List<IDockContent>();
        readonly Dictionary<DockState, DockPane> _panes = new Dictionary<DockState, DockPane>();
        IDockContent _activeContent;

        public DockPanel()
        {
            // Docked controls are laid out from the last added to the first: the sides (each after its splitter)
            // take the edges, the document pane fills the rest.
            SuspendLayout();
            AddPane(DockState.Document, DockStyle.Fill);
            AddPane(DockState.DockLeft, DockStyle.Left);
            AddPane(DockState.DockRight, DockStyle.Right);
            AddPane(DockState.DockTop, DockStyle.Top);
            AddPane(DockState.DockBottom, DockStyle.Bottom);
            ResumeLayout();
        }

        void AddPane(DockState state, DockStyle dock)
        {
            var pane = new DockPane(this, state, null) { Dock = dock, Visible = false };
            if (dock != DockStyle.Fill)
            {
                pane.Splitter = new Splitter { Dock = dock, Visible = false, MinSize = MinPaneSize, MinExtra = MinPaneSize };
                Controls.Add(pane.Splitter);
            }
            Controls.Add(pane);
            _panes[state] = pane;
        }

        public DockPanelSkin Skin { get; set; } = new DockPanelSkin();
        /// <summary>Documents are always shown as tabs in the panel, whatever the style.</summary>
        public DocumentStyle DocumentStyle { get; set; } = DocumentStyle.DockingWindow;
        /// <summary>Auto-hide contents are shown docked, so none is ever slid out; the value is only kept.</summary>
        public IDockContent ActiveAutoHideContent { get; set; }

        /// <summary>The colour of the panel where no pane covers it.</summary>
        public Color DockBackColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        /// <summary>The contents shown in this panel, in the order they were first shown; the index is the ID SaveAsXml writes.</summary>
        public IList<IDockContent> Contents { get { return _contents.AsReadOnly(); } }

        public IDockContent ActiveContent { get { return _activeContent; } }
        public event EventHandler ActiveContentChanged;

        internal DockPane GetPane(DockState state)
        {
            return _panes[state];
        }

        /// <summary>A new floating window is 300 x 300, in the middle of the panel.</summary>
        internal Rectangle DefaultFloatBounds()
        {
            Rectangle screen = RectangleToScreen(ClientRectangle);
            Size size = new Size(300, 300);
            return new Rectangle(screen.X + (screen.Width - size.Width) / 2, screen.Y + (screen.Height - size.Height) / 2, size.Width, size.Height);
        }

        internal void AddContent(IDockContent content)
        {
            _contents.Add(content);
        }

        internal void RemoveContent(IDockContent content)
        {
            _contents.Remove(content);
            if (_activeContent == content)
            {
                SetActiveContent(null);
            }
        }

        internal void SetActiveContent(IDockContent content)
        {
            if (_activeContent != content)
            {
                _activeContent = content;
                if (ActiveContentChanged != null)
                {
                    ActiveContentChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Fits each shown side pane to the room the panel has before the panes are laid out: it keeps MinPaneSize and
        /// leaves MinPaneSize to the document area beside the opposite side's pane. Sizes from a larger window (a
        /// favourite, a shell made smaller) would otherwise leave contents sized to nothing, which Mono cannot show: it
        /// recurses between showing and sizing such a form until the stack overflows.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            for (int i = 0; i < Sides.Length; i++)
            {
                DockPane pane = _panes[Sides[i]], opposite = _panes[Sides[i ^ 1]];
                if (pane.Contents.Count == 0)
                {
                    continue;
                }
                bool across = pane.Dock == DockStyle.Left || pane.Dock == DockStyle.Right;
                int room = (across ? ClientSize.Width : ClientSize.Height) - MinPaneSize
                    - (opposite.Contents.Count > 0 ? (across ? opposite.Width : opposite.Height) : 0);
                int size = Math.Max(MinPaneSize, Math.Min(room, across ? pane.Width : pane.Height));
                if (across)
                {
                    pane.Width = size;
                }
                else
                {
                    pane.Height = size;
                }
            }
            base.OnLayout(levent);
        }

        /// <summary>
        /// Writes the layout: the side pane sizes, and per content (ID = index in Contents) its persist string, its state
        /// and, when floating, its window's bounds.
        /// </summary>
        public void SaveAsXml(Stream stream, Encoding encoding)
        {
            var settings = new XmlWriterSettings { Encoding = encoding, Indent = true, CloseOutput = false };
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("DockPanel");
                foreach (DockState side in Sides)
                {
                    DockPane pane = _panes[side];
                    int size = pane.Dock == DockStyle.Left || pane.Dock == DockStyle.Right ? pane.Width : pane.Height;
                    writer.WriteAttributeString(side + "Size", size.ToString(CultureInfo.InvariantCulture));
                }
                for (int id = 0; id < _contents.Count; id++)
                {
                    DockContentHandler handler = _contents[id].DockHandler;
                    writer.WriteStartElement("Content");
                    writer.WriteAttributeString("ID", id.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("PersistString", handler.PersistString);
                    writer.WriteAttributeString("DockState", handler.DockState.ToString());
                    if (handler.DockState == DockState.Float)
                    {
                        writer.WriteAttributeString("FloatBounds", RectangleConverter.ConvertToInvariantString(handler.Pane.FloatWindow.Bounds));
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Restores a layout written by SaveAsXml: calls deserializeContent once per Content element, in ID order, and shows
        /// each content it returns as saved.
        /// </summary>
        public void LoadFromXml(Stream stream, DeserializeDockContent deserializeContent)
        {
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(stream);
            XmlElement root = doc.DocumentElement;
            foreach (DockState side in Sides)
            {
                string size = root.GetAttribute(side + "Size");
                if (size.Length > 0)
                {
                    DockPane pane = _panes[side];
                    if (pane.Dock == DockStyle.Left || pane.Dock == DockStyle.Right)
                    {
                        pane.Width = int.Parse(size, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        pane.Height = int.Parse(size, CultureInfo.InvariantCulture);
                    }
                }
            }
            foreach (XmlElement element in root.SelectNodes("Content"))
            {
                IDockContent content = deserializeContent(element.GetAttribute("PersistString"));
                var state = (DockState)Enum.Parse(typeof(DockState), element.GetAttribute("DockState"));
                if (content == null || state == DockState.Unknown)
                {
                    continue;
                }
                if (state == DockState.Float)
                {
                    content.DockHandler.Show(this, (Rectangle)RectangleConverter.ConvertFromInvariantString(element.GetAttribute("FloatBounds")));
                }
                else
                {
                    content.DockHandler.Show(this, state);
                }
            }
        }
    }
}
