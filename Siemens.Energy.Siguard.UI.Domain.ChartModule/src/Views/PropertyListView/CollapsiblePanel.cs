using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView
{
    /// <summary>
    /// A panel with a title bar. Collapsed it shows only the title bar; expanded it is as high as
    /// the title bar plus ExpandedHeight. A click on the title bar raises StateChanged; the owner
    /// decides the new state and sets PanelState.
    /// </summary>
    public class CollapsiblePanel : Panel
    {
        public delegate void DelegateStateChanged();

        public event DelegateStateChanged StateChanged;

        private const int TitleBarHeight = 22;
        private readonly Label _titleBar = new Label();
        private PanelStateOptions _panelState = PanelStateOptions.Expanded;
        private int _expandedHeight;

        public CollapsiblePanel()
        {
            _titleBar.SetBounds(0, 0, Width, TitleBarHeight);
            _titleBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _titleBar.TextAlign = ContentAlignment.MiddleLeft;
            _titleBar.Font = new Font(_titleBar.Font, FontStyle.Bold);
            _titleBar.Click += delegate
            {
                if (StateChanged != null)
                {
                    StateChanged();
                }
            };
            Controls.Add(_titleBar);
        }

        public string PanelTitle
        {
            get { return _titleBar.Text; }
            set { _titleBar.Text = value; }
        }

        public Color PanelTitleBarBackColor
        {
            get { return _titleBar.BackColor; }
            set { _titleBar.BackColor = value; }
        }

        public int ExpandedHeight
        {
            get { return _expandedHeight; }
            set { _expandedHeight = value; }
        }

        public CollapsiblePanel NextPanel { get; set; }

        public PanelStateOptions PanelState
        {
            get { return _panelState; }
            set
            {
                _panelState = value;
                Height = TitleBarHeight + (value == PanelStateOptions.Expanded ? _expandedHeight : 0);
            }
        }

        /// <summary>
        /// The height follows the state, whatever height the cell of the panel has.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, TitleBarHeight + (_panelState == PanelStateOptions.Expanded ? _expandedHeight : 0), specified);
        }

        /// <summary>
        /// The title bar lies over the content, whose first row keeps its place free.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            _titleBar.BringToFront();
        }
    }
}
