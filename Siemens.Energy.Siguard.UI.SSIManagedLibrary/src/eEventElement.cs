/*
 * Event source element kinds, as in IxEventData.ElementType and StartConnection; 1 to 12 are
 * contiguous and eTestClient sits apart at 99.
 */
namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public enum eEventElement
    {
        eNoElem = 0,
        ePDP = 1,
        eISD = 2,
        ePSR = 3,
        eICCP = 4,
        eOPC = 5,
        ePMU = 6,
        ePMUdevice = 7,
        ePDC = 8,
        eChannel = 9,
        eArchive = 10,
        eConfig = 11,
        eSiguardUI = 12,
        eTestClient = 99
    }
}
