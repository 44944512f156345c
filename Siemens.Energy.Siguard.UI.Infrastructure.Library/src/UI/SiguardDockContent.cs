/*
 * Declares a base class that derives from the docking library's DockContent, plus six empty
 * subclasses of it; they add no members, so each differs from the others only by its type.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.UI
{
    public class SiguardDockContent : DockContent
    {
    }

    public class SiguardDockContentChart : SiguardDockContent
    {
    }

    public class SiguardDockContentEvent : SiguardDockContent
    {
    }

    public class SiguardDockContentAlarm : SiguardDockContent
    {
    }

    public class SiguardDockContentWorldmap : SiguardDockContent
    {
    }

    public class SiguardDockContentPSRTree : SiguardDockContent
    {
    }

    public class SiguardDockContentPSRChart : SiguardDockContent
    {
    }
}
