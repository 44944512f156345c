using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using System.Windows.Forms;
using System.Drawing;

namespace Siemens.Energy.Siguard.Engineer.Common.Helper
{
    /// <summary>
    /// Wraps one work item; every method silently does nothing or returns null when that work item
    /// is null or the named extension site is unknown.
    /// </summary>
    public class UIExtensionHelper
    {
        public UIExtensionHelper(WorkItem workitem)
        {
            _workitem = workitem;
        }

        public void DisableAllExtensions()
        {
        }

        public void EnableAllExtensions()
        {
           
        }

        public void ShowAllExtensions()
        {
            
        }

        public void HideAllExtensions()
        {
           
        }

        /// <summary>
        /// removes the command with the given name, if it exists
        /// </summary>
        public void RemoveCommand(string CommandName)
        {
            if (!checkWorkItem())
                return;

            // Checked first so that removing an unknown command name is a no-op rather than a
            // lookup on a missing entry.
            if (_workitem.Commands.Contains(CommandName))
            {
                _workitem.Commands.Remove(_workitem.Commands[CommandName]);
            }
        }

        /// <summary>
        /// adds a new top level menu entry to the given extension site
        /// </summary>
        /// <param name="SiteName">name of the extension site</param>
        /// <param name="Text">displayed text</param>
        /// <param name="CommandName">name of the command object</param>
        public ToolStripMenuItem AddTopLevelMenu(string SiteName, string Text, string CommandName)
        {
            ToolStripMenuItem menuItem = null;

            // When the site check fails, menuItem stays null and the command below is still wired
            // to it, so callers must pass a registered site.
            if (checkWorkItem(SiteName))
            {
                // check, ggf. vorhandene Einträge nicht neu anlegen!
                menuItem = FindToolStripMenuItem(SiteName, Text);
                // Reuses an entry with the same text, so calling this twice for one menu never
                // adds a duplicate, but the command gets another invoker on the reused item.
                if (menuItem != null)
                {
                    return menuItem;
                }

                // Menü einfügen
                menuItem = new ToolStripMenuItem(Text);
                // Items are added through the root work item's sites, while checkWorkItem tests
                // the sites of this work item; both must know the site name.
                _workitem.RootWorkItem.UIExtensionSites[SiteName].Add(menuItem);
            }
            
            // Command der Command-Liste hinzufügen
            _workitem.Commands[CommandName].AddInvoker(menuItem, "Click");

            return menuItem;
        }

        public ToolStripMenuItem AddMenu(string SiteName, string Text)
        {
            // Unlike AddTopLevelMenu, no command is wired here, and null is returned when the site
            // is unknown.
            if (checkWorkItem(SiteName))
            {
                // check, ggf. vorhandene Einträge nicht neu anlegen!
                ToolStripMenuItem menuItem = FindToolStripMenuItem(SiteName, Text);
                if (menuItem != null)
                {
                    return menuItem;
                }

                // add to site
                ToolStripMenuItem m = new ToolStripMenuItem(Text);
                _workitem.RootWorkItem.UIExtensionSites[SiteName].Add(m);
                return m;
            }

            return null;
        }

        /// <summary>
        /// Adds a sub-menu item to a given menu entry.
        /// </summary>
        /// <param name="menuItem">menu entry to add the sub-item to</param>
        /// <param name="Text">text to display in the UI</param>
        /// <param name="image">displayed image. if null, no image is added</param>
        /// <param name="CommandName">name of the command object</param>
        public ToolStripMenuItem AddMenuItem(ToolStripMenuItem menuItem, string Text, Image image, string CommandName)
        {
            // The menuItem null test keeps DropDownItems from being used on a missing parent; the
            // command name must still exist in the command list.
            if (!checkWorkItem() || (menuItem == null))
                return null;

            // A null image simply leaves the item without an image.
            ToolStripMenuItem mi = new ToolStripMenuItem(Text);
            mi.Image = image;

            menuItem.DropDownItems.Add(mi);

            // Command der Command-Liste hinzufügen
            _workitem.Commands[CommandName].AddInvoker(mi, "Click");

            return mi;
        }

        /// <summary>
        /// Adds a sub-menu item to a given menu entry.
        /// </summary>
        /// <param name="menuItem">menu entry to add the sub-item to</param>
        /// <param name="Text">text to display in the UI</param>
        /// <param name="CommandName">name of the command object</param>
        public ToolStripMenuItem AddMenuItem(ToolStripMenuItem menuItem, string Text, string CommandName)
        {
            if (!checkWorkItem() || (menuItem == null))
                return null;

            ToolStripMenuItem mi = new ToolStripMenuItem(Text);

            menuItem.DropDownItems.Add(mi);

            // Command der Command-Liste hinzufügen
            _workitem.Commands[CommandName].AddInvoker(mi, "Click");

            return mi;
        }

        /// <summary>
        /// Adds a seperator to the given extension site
        /// </summary>
        /// <param name="SiteName">name of the menu</param>
        public void AddSeperator(string SiteName)
        {
            if (checkWorkItem(SiteName))
            {
                _workitem.RootWorkItem.UIExtensionSites[SiteName].Add(new ToolStripSeparator());
            }
        }

        /// <summary>
        /// Adds a seperator to the given menu entry
        /// </summary>
        /// <param name="menuItem">menu entry to add the seperator to</param>
        public void AddSeperator(ToolStripMenuItem menuItem)
        {
            // Separators are never deduplicated, so repeated calls add repeated separators.
            if (checkWorkItem() && menuItem != null)
            {
                menuItem.DropDownItems.Add(new ToolStripSeparator());
            }
        }

        public ToolStripLabel AddToolStripLabel(string siteName, string name, string text, Image image)
        {
            ToolStripLabel tlb = null;
            if (checkWorkItem(siteName))
            {
                // Both branches set the same name; only the constructor differs so that a null
                // image is never passed in.
                if (image == null)
                {
                    tlb = new ToolStripLabel(text);
                    tlb.Name = name;
                }
                else
                {
                    tlb = new ToolStripLabel(text, image);
                    tlb.Name = name;
                }
                _workitem.RootWorkItem.UIExtensionSites[siteName].Add(tlb);
            }

            return tlb;
        }

        public ToolStripItem AddToolStripButton(string SiteName, string text, Image image, string CommandName)
        {
            ToolStripButton tb = null;
            
            if (checkWorkItem(SiteName))
            {
                // Without an image the button shows its text; with one it shows only the image, so
                // the text is not displayed on the button.
                if (image == null)
                {
                    tb = new ToolStripButton(text);
                    tb.DisplayStyle = ToolStripItemDisplayStyle.Text;
                }
                else
                {
                    tb = new ToolStripButton(text, image);
                    tb.DisplayStyle = ToolStripItemDisplayStyle.Image;
                }

                // The command is wired only inside the site check, so an unknown site returns null
                // and leaves the command untouched.
                _workitem.RootWorkItem.UIExtensionSites[SiteName].Add<ToolStripItem>(tb);

             
                // Command der Command-Liste hinzufügen
                _workitem.Commands[CommandName].AddInvoker(tb, "Click");
                
            }

            return tb;
        }

        /// <summary>
        /// Builds the button exactly as AddToolStripButton does.
        /// </summary>
        public ToolStripItem AddToolStripButtonLeft(string SiteName, string text, Image image, string CommandName)
        {
            ToolStripButton tb = null;

            if (checkWorkItem(SiteName))
            {
                if (image == null)
                {
                    tb = new ToolStripButton(text);
                    tb.DisplayStyle = ToolStripItemDisplayStyle.Text;
                }
                else
                {
                    tb = new ToolStripButton(text, image);
                    tb.DisplayStyle = ToolStripItemDisplayStyle.Image;
                }

                _workitem.RootWorkItem.UIExtensionSites[SiteName].Add<ToolStripItem>(tb);

                // Command der Command-Liste hinzufügen
                _workitem.Commands[CommandName].AddInvoker(tb, "Click");
            }

            return tb;
        }

        /// <summary>
        /// Unlike the other button methods there is no work item or site check here, so a null work
        /// item or unknown site name is not caught before use.
        /// </summary>
        public ToolStripItem AddToggleToolStripButton(string SiteName, string text, Image image, string CommandName)
        {
            ToolStripButton tb = null;
            if (image == null)
            {
                tb = new ToolStripButton(text);
                tb.DisplayStyle = ToolStripItemDisplayStyle.Text;
            }
            else
            {
                tb = new ToolStripButton(text, image);
                tb.DisplayStyle = ToolStripItemDisplayStyle.Image;
            }
            // The button toggles its checked state on each click before the command runs.
            tb.CheckOnClick = true;

            _workitem.RootWorkItem.UIExtensionSites[SiteName].Add<ToolStripItem>(tb);

            // Command der Command-Liste hinzufügen
            _workitem.Commands[CommandName].AddInvoker(tb, "Click");

            return tb;
        }

        #region private functions

        private ToolStripMenuItem FindToolStripMenuItem(string SiteName, string Text)
        {
            UIExtensionSite uiExtension = _workitem.RootWorkItem.UIExtensionSites[SiteName];

            // Only menu entries are compared; a separator, label or button in the same site is
            // skipped.
            foreach (object item in uiExtension as IEnumerable<object>)
            {
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                if (menu != null && menu.Text == Text)
                {
                    return menu;
                }
            }

            // Repeats the same lookup on the same site and returns the same result as the first
            // loop.
            uiExtension = _workitem.RootWorkItem.UIExtensionSites[SiteName];

            foreach (object item in uiExtension as IEnumerable<object>)
            {
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                if (menu != null && menu.Text == Text)
                {
                    return menu;
                }
            }

            return null;
        }

        private bool checkWorkItem(string ExtenstionSiteName)
        {
            if (_workitem == null)
                return false;
            // Checks this work item's sites, not the root work item's.
            if (!_workitem.UIExtensionSites.Contains(ExtenstionSiteName))
                return false;
            return true;
        }

        private bool checkWorkItem()
        {
            if (_workitem == null)
                return false;
            return true;
        }
        #endregion // private functions

        private WorkItem _workitem; 
    }
}
