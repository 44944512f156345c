/*
 * Slider handle pointer direction: out is 0, in is 1.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Constants
{
    public enum SliderHandleDirection
    {
        HANDLE_POINTER_OUT = 0,
        HANDLE_POINTER_IN = 1
    }
}
