/*
 * Holds a port, service name and binding for a web server and builds a local address from the
 * first two.
 */
namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
    public class GeoWebServerData
    {
        private string m_Binding;
        private string m_Servicename;
        private int m_Port;

        public int Port
        {
            get { return m_Port; }
            set { m_Port = value; }
        }

        public string ServiceName
        {
            get { return m_Servicename; }
            set { m_Servicename = value; }
        }

        public string Binding
        {
            get { return m_Binding; }
            set { m_Binding = value; }
        }

        /// <summary>
        /// Href is built on each read from Port and ServiceName only, with the host fixed to
        /// localhost. Port 8080 and name geo give path /geo/ on port 8080; an unset port gives 0,
        /// and a null name gives an empty path segment.
        /// </summary>
        public string Href
        {
            get
            {
                return "http://localhost:"+ m_Port + "/" + m_Servicename+"/";
            }
        }
    }
}
