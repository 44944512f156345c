/*
 * Declares what EventListViewPresenter needs from the event list view: batched row updates between
 * StartUpdate and EndUpdate, time range removal, locator moves, dock notices and the title.
 */
namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    public interface IEventListView
    {
        void StartUpdate(int rowsCount);
        void EndUpdate(bool rowBulkProcess);
        void AddRange(ref object[] objs);
        void AddRow(ref object[] obj);
        void RemoveRow(ref object[] obj);
        void LocatorChanged(long currentLocator);
        void RemoveRowsOutsideLeftRightLocator(long leftLocator, long rightLocator);
        bool RemoveRowsInTimeRange(long left, long right);
        void DockStateChanged();
        string GetTitle();
    }
}
