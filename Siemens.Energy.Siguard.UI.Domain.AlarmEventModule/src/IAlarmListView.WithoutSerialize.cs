/*
 * Declares the row and locator operations of an alarm list view, which is updated between
 * StartUpdate and EndUpdate.
 */
namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    public interface IAlarmListView
    {
        void StartUpdate(int rowsCount);
        void EndUpdate();
        void AddRow(ref object[] obj);
        void RemoveRow(ref object[] obj);
        void RemoveAllRows();
        void LocatorChanged(long currentLocator);
    }
}
