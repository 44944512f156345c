/*
 * Event transition: zero means disappearing, one means appearing.
 */
namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public enum eEventTransition
    {
        Disappearing = 0,
        Appearing = 1
    }
}
