using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Drawing;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.UI
{
    /// <summary>
    /// DockPanel whose accessible object also reports scroll bars and nested dock panes to
    /// accessibility tools.
    /// </summary>
    public class SiguardDockPanel : DockPanel
    {
        /// <summary>
        /// Works around the problem that UISpy cannot handle the content
        /// of the DockPanel AND that the actual width of the DockPanel has not 
        /// been reported in Bounds. That by wrapping the Accessible object into 
        /// the ScrollableControlAccessibleObject.
        /// </summary>
        /// <returns></returns>
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            var baseAccObj = base.CreateAccessibilityInstance();
            var myAccObj = new ScrollableControlAccessibleObject(this, baseAccObj);
            return myAccObj;
        }
    }


    /// <summary>
    /// This really is a hack!
    /// It will work around the problem that SPY++ cannot look into 
    /// the panel. This overrrides the GetChild method by additionally
    /// passing up all controls in the _dockPanel.DisplayRectangle.
    /// It is a quick hack. I should keep references of the accessible objects of
    /// all controls that are not visible.
    /// </summary>
    internal class ScrollableControlAccessibleObject : Control.ControlAccessibleObject
    {
        Panel _dockPanel;
        AccessibleObject _baseAccObject;
        internal ScrollableControlAccessibleObject(Panel dockPanel, AccessibleObject baseAccObject) 
            : base(dockPanel)
        {
            _baseAccObject = baseAccObject;
            _dockPanel = dockPanel;
        }

        /// <summary>
        /// Falls back to the full type name of the panel when no name is set.
        /// Makes it easier to identify the object when invoking with SPY++.
        /// </summary>
        public override string Name
        {
            get
            {
                // when this is not overridden the Name property of flyouts (SplitContainerPanels)
                // is not correct.

                if (base.Name == null)
                {
                    // Cached into base on first read, so a panel with no name reports its
                    // namespace-qualified class name from then on.
                    base.Name = _dockPanel.GetType().FullName;
                }
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        public override AccessibleRole Role
        {
            get
            {
                return AccessibleRole.Pane;
            }
        }

        public override Rectangle Bounds
        {
            get
            {
                // add the width of the scrollbar, if applicable.
                var bounds = base.Bounds;
                // E.g. a 200 px wide panel with its vertical bar showing and a 17 px bar width
                // reports a width of 217.
                bounds.Width += 
                    _dockPanel.VerticalScroll.Visible ? 
                    SystemInformation.VerticalScrollBarWidth : 0;
                bounds.Height += 
                    _dockPanel.HorizontalScroll.Visible ? 
                    SystemInformation.HorizontalScrollBarHeight : 0;

                return bounds;
            }
        }

        public override int GetChildCount()
        {
            // The count is the visible controls plus one per visible scroll bar, e.g. 3 children
            // with both bars showing gives 5. This must match the index layout in GetChild.
            var children = GetVisibleChildren_(_dockPanel);

            // try the simple way.
            int count = children.Length;
            
            // + 1 if ScrollBar is visible
            if (_dockPanel.HorizontalScroll.Visible)
            {
                count++;
                
            }
            // + 1 if VerticalScrollbar is visible.
            if (_dockPanel.VerticalScroll.Visible)
            {
                count++;
            }
            return count;
        }

        private Control[] GetVisibleChildren_(Panel _dockPanel)
        {
            var lst = new List<Control>();
            foreach (Control control in _dockPanel.Controls)
            {
                // Don't show hidden controls.
                if (control.Visible)
                {
                    lst.Add(control);
                }
            }
            return lst.ToArray();
        }

        public override AccessibleObject GetChild(int index)
        {
            // Index layout: 0..n-1 are the visible children; n is the vertical bar if it is shown,
            // otherwise the horizontal one; n+1 is the horizontal bar when both are shown.
            // Children are recomputed on each call, so indices shift if visibility changes between
            // calls.
            var children = GetVisibleChildren_(_dockPanel);
            int HScrollOrNotIndex = children.Length;
            // try the simple way if it's one of the children
            if (index < HScrollOrNotIndex)
            {
                var obj = children[index];

                /* Have done these wild checks because we don't have a simple way
                 * to check if the Dockpanel is DockContent (and essentially the Smartpart) */
                if (obj is Panel && 
                    (obj.AccessibleRole == AccessibleRole.Window || obj.AccessibleRole == AccessibleRole.Client) && 
                    obj.GetType().FullName.StartsWith("Weifen"))
                {
                    // return decorator object
                    return new ScrollableControlAccessibleObject((Panel)obj, this);
                }
                else
                {
                    return obj.AccessibilityObject;

                }
            }

            if (index == HScrollOrNotIndex && _dockPanel.VerticalScroll.Visible)
            {
                return new ScrollAccessibleObject(true, _dockPanel, _dockPanel.VerticalScroll);
            }

            return new ScrollAccessibleObject(false, _dockPanel, _dockPanel.HorizontalScroll);
        }
    }

    /// <summary>
    /// Works around the problem that a VScroll on a docked window takes
    /// out to money of the outer Accessible object. Provides a fake VScrollObject.
    /// </summary>
    internal sealed class ScrollAccessibleObject : Control.ControlAccessibleObject
    {
        Panel _dockPanel;
        ScrollProperties _scrollProps;
        bool _isVertical;

        internal ScrollAccessibleObject(bool isVertical, Panel dockPanel, ScrollProperties scrollProps)
            : base(dockPanel.TopLevelControl)
        {
            _isVertical = isVertical;
            _dockPanel = dockPanel;
            _scrollProps = scrollProps;
        }

        public override string Name
        {
            get
            {
                if (!_isVertical)
                {
                    return "Horizontal";
                }
                return "Vertical";
            }
            set
            {
            }
        }

        public override Rectangle Bounds
        {
            get
            {
                // 1. need to calculate the location and translate it to a global m_point
                var screenBounds = _dockPanel.RectangleToScreen(_dockPanel.Bounds);                

                // 2. Now move the entire rectangle to the right
                int left = screenBounds.Left + screenBounds.Width - 
                    SystemInformation.VerticalScrollBarWidth;

                // 5. finally create the new rectangle starting with the upper left corner 
                // of the current rectangle.
                return new Rectangle(left, screenBounds.Top,
                    SystemInformation.VerticalScrollBarWidth, _dockPanel.Height);
            }
        }

        public override int GetChildCount()
        {
            // Always two, matching cases 0 and 1 in GetChild.
            return 2; // return decorator object with two buttons (up and down)
        }

        public override AccessibleStates State
        {
            get
            {
                /* observations: 1) whenever the main docking container (SmartContainer) 
                 * has a HScrollBar visible as well, there is some layout / anchor 
                 * issues as well.  */
                bool isVisible = false;
                // State follows the live scroll bar visibility, so an object that is kept reports
                // Invisible once its bar hides.
                if ((_isVertical && _dockPanel.VerticalScroll.Visible) ||  
                    (!_isVertical && _dockPanel.HorizontalScroll.Visible))
                {
                    isVisible = true;
                }
                
                if (isVisible)
                {
                    return AccessibleStates.None;
                }
                else
                {
                    return AccessibleStates.Invisible;
                }
            }
        }

        public override AccessibleRole Role
        {
            get
            {
                return AccessibleRole.ScrollBar;
            }
        }
        public override AccessibleObject GetChild(int index)
        {
            // whenever a VScrollbar is visible we add a new faked
            // "child" with two children (for the arrows).
            switch (index)
            {
                case 0:
                    // A new button object is created on each call; 0 is the top arrow, 1 is the
                    // bottom arrow.
                    return new ScrollButtonAccessibleObject(_dockPanel, _scrollProps, 0);
                case 1:
                    return new ScrollButtonAccessibleObject(_dockPanel, _scrollProps, 1);
                default:
                    return base.GetChild(index);
            }

            
        }
    }

    internal sealed class ScrollButtonAccessibleObject : Control.ControlAccessibleObject
    {
        Control _parent;
        ScrollProperties _props;
        int _idx; // 0: up or left,  1: down or right

        internal ScrollButtonAccessibleObject(Control parent, ScrollProperties props, int btnIdx)
            : base(parent)
        {
            _parent = parent;
            _props = props;
            _idx = btnIdx;
        }

        public override AccessibleRole Role
        {
            get
            {
                return AccessibleRole.PushButton;
            }
        }

        public override string Name
        {
            get
            {
                switch (_idx)
                {
                    case 0:
                        return "up arrow";
                    case 1:
                        return "down arrow";
                    default:
                        return string.Empty;
                }
            }
            set
            {
                base.Name = value; // never called, really.
            }
        }

        public override Rectangle Bounds
        {
            get
            {
                Rectangle screenRect = default(Rectangle);
                switch (_idx)
                {
                    case 0: // up arrow in upper right corner of container (occupies only the arrow height).
                        screenRect = _parent.RectangleToScreen(_parent.Bounds);
                        return new Rectangle(screenRect.Left + screenRect.Width - SystemInformation.VerticalScrollBarWidth, 
                            screenRect.Top,
                            SystemInformation.VerticalScrollBarWidth, SystemInformation.VerticalScrollBarArrowHeight);
                    case 1: // down arrow in lower right corner of dock container (occupies only the arrow height from the bottom)
                        screenRect = _parent.RectangleToScreen(_parent.Bounds);
                        // The top is the bottom edge minus the arrow height, e.g. Bottom 600 with
                        // a 17 px arrow gives 583.
                        return new Rectangle(screenRect.Left + screenRect.Width - SystemInformation.VerticalScrollBarWidth,
                            screenRect.Bottom - SystemInformation.VerticalScrollBarArrowHeight,
                            SystemInformation.VerticalScrollBarWidth, SystemInformation.VerticalScrollBarArrowHeight);
                    default:
                        return base.Bounds;
                }
            }
        }

        public override string DefaultAction
        {
            get
            {
                return "Press";
            }
        }
    }
}
