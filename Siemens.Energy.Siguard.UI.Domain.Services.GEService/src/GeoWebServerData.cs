using System;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Daten für den WebServer
    /// </summary>
    public class GeoWebServerData
    {
        private String _binding;
        private String _servicename;
        private int _port;
        /// <summary>
        /// der Port auf dem der Server arbeitet
        /// </summary>
        public int Port
        {
            get { return _port;}
            set { _port = value; }
        }
        /// <summary>
        /// Der Name unter dem die KMLdaten im Server registriert sind
        /// </summary>
        public String ServiceName
        {
            get { return _servicename; }
             set{ _servicename = value;}
        }
        /// <summary>
        /// Der Eigentlich nicht genutzte Wert, der für die so_gen erstellten Server genutzt wird
        /// </summary>
        public String Binding
        {
            get { return _binding; }
            set { _binding = value; }
        }
        /// <summary>
        /// gibt von der Adresse des Servers und der Server url zurück
        /// </summary>
        public String Href
        {
            get { return "http://localhost:"+_port +"/"+_servicename + "/";}
        }

    }
}
