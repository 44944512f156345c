using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using Engineer.Library;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
    /// <summary>
    /// Repressents the server which holds the current temporary xml files for grafic displaying.
    /// </summary>
    class LocalGeoWebServer: IxGeoWebServer, IDisposable
    {
        #region Local Constants

        internal const int MaxTempFileCount = 999999;
        private const int Maxconnection = 10;
        #endregion

        // Local Variables
        private volatile bool m_Stopped;
        private int m_Port = 8080;
        int m_TempFileCount;
        string m_Path;
        Dictionary<string, XmlDocument> m_Files = new Dictionary<string, XmlDocument>();
        List<string> m_TempFiles = new List<string>();
        Dictionary<string, bool> m_BaseFiles = new Dictionary<string, bool>();
        Socket m_Socket;
        Thread m_ListenerThread;
        List<GeoWebServerWorker> m_ResponseWorker = new List<GeoWebServerWorker>(3);

        /// <summary>
        /// Starts a local web server for GeographicPlugin.
        /// </summary>
        /// <param name="data">A structure containing the configurated web server parameters.</param>
        public LocalGeoWebServer(GeoWebServerData data)
        {
            m_Path = data.Href;
            m_Port = data.Port;
            byte[] ipAddress = new byte[] { 127, 0, 0, 1 };
            IPEndPoint localEndpoint = null;
            // "local", in any letter case, binds to loopback so only this machine can connect; any
            // other value binds to all interfaces.
            if (data.Binding.ToLower(CultureInfo.InvariantCulture) == "local")
            {
                localEndpoint = new IPEndPoint(new IPAddress(ipAddress), m_Port);
            }
            else
            {
                localEndpoint = new IPEndPoint(IPAddress.Any, m_Port);
            }
            m_Socket = new Socket(localEndpoint.Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            bool bound = false;
            int i = 0;
            // Up to 15 bind attempts 5 ms apart, about 75 ms in all, in case the port is still
            // held by a previous server. If every attempt fails, the socket stays unbound, Listen
            // in Work throws, and the listener ends at once.
            while ((!bound) && (i < 15))    // PARAMETER für ein paar Wiederholversuche lassen (15 * 5ms = 75ms)
            {
                // Wenn die vorhergehende Kommunikation immer über StarteGeoKmlService() läuft, und dort
                // eine Closed()-Prozedur durchlaufen wird, sollte es nicht mehr zum Bind-Fehler kommen.
                // Zur Sicherheit lasse ich aber ein paar Wiederholversuche mit Wartezeiten zu.
                try
                {
                    m_Socket.Bind(localEndpoint);
                    bound = true;
                    break;
                }
                catch (SocketException ex)
                {
                    System.Diagnostics.Trace.WriteLine("SocketException while bind socket: " + ex.Message + ", " + ex.StackTrace);
                    Thread.Sleep(5);
                    i++;
                    continue;
                }
            }
        }

        #region IxGeoWebServer Members

        /// <summary>
        /// Starts the listener thread.
        /// </summary>
        public void Run()
        {
            // A new listener starts only when none is alive, and only after earlier workers have
            // finished.
            if ((m_ListenerThread == null) || (!m_ListenerThread.IsAlive))
            {
                foreach (GeoWebServerWorker socketWorker in this.m_ResponseWorker)
                {
                    socketWorker.Join();
                }
                this.m_Stopped = false;
                this.m_ListenerThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.Work));
                this.m_ListenerThread.Name = "KmlPortListener";
                m_ListenerThread.IsBackground = true;
                this.m_ListenerThread.Start();
            }
        }

        /// <summary>
        /// Stops the listener thread.
        /// </summary>
        public void Stop()
        {
            // This is set before the listener is aborted, so a connection that Accept returns
            // meanwhile is not handed to a worker.
            m_Stopped = true;
            try
            {
                // The accept loop adds workers under this lock, also while Stop runs.
                lock (m_ResponseWorker)
                foreach (GeoWebServerWorker socketWorker in m_ResponseWorker)
                {
                    // Do not abort a worker thread, so the current catch operation could be finished...
                    socketWorker.Join();
                }
                // Now, after completion of all other worker's actions, abort this thread (it is blocked in a call to Accept())
                if (m_ListenerThread != null)
                {
                    m_ListenerThread.Abort();
                }
                if (m_Socket.Connected)
                {
                    m_Socket.Disconnect(false);
                    m_Socket.Shutdown(SocketShutdown.Both);
                }
                m_Socket.Close();
            }
            catch (SocketException socketEx)
            {
                System.Diagnostics.Trace.WriteLine("SocketExcption on Stop: " + socketEx.Message);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception on Stop: " + ex.Message);
                throw;
            }
            finally
            {
                // In finally, so the aborted listener gets up to 500 ms to end even when closing
                // the socket threw.
                if (this.m_ListenerThread != null)
                {
                    this.m_ListenerThread.Join(500);
                }
            }
            // Only the delivery flags and the temp name list are dropped here; the documents stay
            // in m_Files until Clear.
            m_BaseFiles.Clear();
            m_TempFiles.Clear();
        }

        /// <summary>
        /// Listener thread which processes answers for several grafic plugin queries.
        /// </summary>
        public void Work()
        {
            try
            {
                // Up to Maxconnection (10) pending connections are queued before new ones are
                // refused.
                m_Socket.Listen(Maxconnection);
            }
            catch (SocketException sEx)
            {
                // With Listen failed, the accept loop never runs and the thread ends.
                this.m_Stopped = true;
                System.Diagnostics.Debug.Print(sEx.Message);
            }
            catch (ObjectDisposedException)
            {
                // The socket was closed by Stop, so the accept loop never runs.
                this.m_Stopped = true;
            }
            while (!this.m_Stopped)
            {
                try
                {
                    if (!this.m_Stopped)
                    {
                        Socket handler = m_Socket.Accept();
                        // Checked again after Accept returns, because Stop may have run while the
                        // thread was blocked there.
                        if (!this.m_Stopped)
                        {
                            lock (m_ResponseWorker)
                            {
                                GeoWebServerWorker socketWorker = null;

                                // Do we have a free socket worker available?
                                foreach (GeoWebServerWorker worker in m_ResponseWorker)
                                {
                                    if (!worker.Busy)
                                    {
                                        socketWorker = worker;
                                        break;
                                    }
                                }
                                if (socketWorker != null)
                                {
                                    socketWorker = new GeoWebServerWorker(this);
                                    socketWorker.Start(handler);
                                }
                                else
                                {
                                    socketWorker = new GeoWebServerWorker(this);
                                    socketWorker.Start(handler);
                                    // The list is created with capacity 3 and only grows while
                                    // below it, so at most three workers are ever kept. Run and
                                    // Stop join only those; further workers run untracked.
                                    if (m_ResponseWorker.Count < m_ResponseWorker.Capacity)
                                    {
                                        m_ResponseWorker.Add(socketWorker);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (SocketException sEx)
                {
                    System.Diagnostics.Trace.WriteLine("SocketException in work: " + sEx.Message);
                    // Any socket error ends the loop, including the one raised when Stop closes
                    // the socket.
                    this.m_Stopped = true;
                }
            }
        }


        /// <summary>
        /// Removes all existing files from the server.
        /// </summary>
        public void Clear()
        {
            // m_BaseFiles is kept, so BaseFileSent still reports earlier base files. The next temp
            // name is temp1.kml again.
            m_TempFiles.Clear();
            m_Files.Clear();
            m_TempFileCount = 0;
        }

        public string AddTempFile(XmlDocument xmlDoc)
        {
            m_TempFileCount++;
            string filename = "temp" + m_TempFileCount + ".kml";
            AddFile(filename, xmlDoc, true);
            m_TempFiles.Add(filename);
            // The counter resets only after the name is built, so temp1000000.kml is the last name
            // before numbering restarts at temp1.kml.
            if (m_TempFileCount > MaxTempFileCount)
            {
                m_TempFileCount = 0; // Vohersehlichkeit mal ausser Acht lassen, daß inzwischen so viele Dateien innerhalb eines Links geholt wurden...
            }
            // The caller gets the configured Href followed by the generated name, e.g. Href +
            // "temp3.kml".
            return m_Path + filename;
        }

        /// <summary>
        /// Adds a base file object.
        /// </summary>
        /// <param name="href"></param>
        /// <param name="xmlDoc"></param>
        public void AddBaseFile(string href, XmlDocument xmlDoc)
        {
            string filename = "";
            // An href without '/' is ignored. Otherwise only the text after the last '/' is used,
            // e.g. "maps/base.kml" gives "base.kml".
            int charAt = href.LastIndexOf('/');
            if (charAt > -1)
            {
                filename = href.Substring(charAt + 1);
            }
            else
            {
                return;
            }
            AddFile(filename, xmlDoc, true);
            lock (m_BaseFiles)
            {
                // A base file is registered only once; adding the same name again keeps its
                // earlier sent flag.
                if (!m_BaseFiles.ContainsKey(filename))
                {
                    m_BaseFiles.Add(filename, false);
                    AddFile(filename, xmlDoc, false);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether all commited files have been pushed to the grafic plugin.
        /// </summary>
        public bool BaseFileSent
        {
            get
            {
                // With no base files registered, this yields true.
                lock (m_BaseFiles)
                {
                    foreach (KeyValuePair<string, bool> pair in m_BaseFiles)
                    {
                        if (!pair.Value) // false means not pushed
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
        }

        /// <summary>
        /// Adds a kml file to the internal list.
        /// </summary>
        /// <param name="Filename">The filename which has been requested by the grafic plugin.</param>
        /// <param name="xmlDoc"></param>
        /// <param name="DeleteAfterPush">Whether to delete the file after transfer to grafic plugin.</param>
        public void AddFile(string Filename, XmlDocument xmlDoc, bool DeleteAfterPush)
        {
            lock (m_Files)
            {
                // The path is stripped so the key is the bare file name that GetFile and FileSent
                // look up. An existing key is never replaced, so the first document stored under a
                // name wins.
                int charAt = Filename.LastIndexOf("/");
                if (charAt > -1)
                {
                    Filename = Filename.Remove(0, (charAt + 1));
                }
                if (!m_Files.ContainsKey(Filename))
                {
                    m_Files[Filename] = xmlDoc;
                }
            }
        }

        /// <summary>
        /// Gets a xml document out of the internal list.
        /// </summary>
        /// <param name="Filename">The filename which has been requested by the grafic plugin.</param>
        /// <returns>Requested kml file object. Use this separately!!!</returns>
        public XmlDocument GetFile(string Filename)
        {
            lock (m_Files)
            {
                if (m_Files.ContainsKey(Filename))
                {
                    // The stored instance itself is returned and stays in the map until FileSent
                    // removes it.
                    return m_Files[Filename];
                }
            }
            return null;
        }

        /// <summary>
        /// Frees the memory of a delivered xml document.
        /// </summary>
        /// <param name="Filename"></param>
        public void FileSent(string Filename)
        {
            lock (m_Files)
            {
                lock (m_BaseFiles)
                {
                    // Temp files are dropped from memory once delivered. Base files stay in
                    // m_Files so they can be served again; they are only flagged as sent.
                    if ((m_TempFiles.Contains(Filename)) && (m_Files.ContainsKey(Filename)))
                    {
                        m_TempFiles.Remove(Filename);
                        m_Files.Remove(Filename);
                    }
                    else if (m_BaseFiles.ContainsKey(Filename))
                    {
                        m_BaseFiles[Filename] = true;
                    }
                }
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only the disposing path stops the server; there is no finalizer here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Stop();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
