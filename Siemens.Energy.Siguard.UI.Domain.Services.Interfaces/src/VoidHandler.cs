/*
 * Delegate signature for a handler that takes no arguments and returns nothing.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public delegate void VoidHandler();
}
