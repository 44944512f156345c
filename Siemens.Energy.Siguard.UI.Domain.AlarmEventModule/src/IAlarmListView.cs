namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    /// <summary>
    /// Public interface for the AlarmListView
    /// </summary>
    public interface IAlarmListView
    {
        /// <summary>
        /// Zeilenanzahl-ändern-Benachrichtigung
        /// </summary>
        /// <param name="RowsCount">Anzahl</param>
        void StartUpdate(int RowsCount);

        /// <summary>
        /// Ende der Aktualisierung
        /// </summary>
        void EndUpdate();

        /// <summary>
        /// Eine Zeile der Tabelle Hinzufügen
        /// </summary>
        /// <param name="eventObj">hinzu gegebener Event</param>
        void AddRow(ref object[] eventObj);

        /// <summary>
        /// Eine Zeile von der Tabelle wegnehmen
        /// </summary>
        /// <param name="eventObj">weg gegebener Event</param>
        void RemoveRow(ref object[] eventObj);

        /// <summary>
        /// Alle Zeilen von der Tabelle wegnehmen
        /// </summary>
        void RemoveAllRows();

        /// <summary>
        /// Das View und das Layout des eventList XMLisieren
        /// </summary>
        /// <param name="xmlDoc">datei des Layouts</param>
        /// <returns>View und Layout des EventList</returns>
        System.Xml.XmlElement Serialize(System.Xml.XmlDocument xmlDoc);

        /// <summary>
        /// Das Layout des eventList XMLisieren 
        /// (In diesem Aufbewahrt sind die Layout , folglich 
        /// muss nur das XMLisierte Layout nach dem  laden 
        /// vom eventList der Eventlist deserialisiert werden)
        /// </summary>
        /// <param name="eventListXml">das schon serialisieret layout</param>
        void Deserialize(System.Xml.XmlElement eventListXml);

        /// <summary>
        /// Der Zeitstempel des sich änderte Locator manipuliert
        /// </summary>
        /// <param name="currentLocator">Der Zeitstempel des sich änderte Locator</param>
        void LocatorChanged(long currentLocator);
    }
}
