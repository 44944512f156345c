/*
 * Serves in-memory XML documents by file name over a TCP socket. The constructor binds to loopback
 * or to all interfaces, Run starts a background thread that listens and accepts, and each accepted
 * connection goes to a new GeoWebServerWorker constructed with this server. Documents enter
 * through AddTempFile, AddBaseFile or AddFile and are read back with GetFile. FileSent drops a
 * sent temp document or marks a base document as sent, which BaseFileSent reports. Stop ends the
 * accept loop, closes the socket and clears all file state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Net.Sockets;
using System.Net;
using System.Diagnostics;
using System.Threading;
using Siemens.Energy.Siguard.UI.Common.Library;
using System.Globalization;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    class LocalGeoWebServer : IxGeoWebServer, IDisposable
    {
        /// <summary>
        /// Set only by a successful Bind in the constructor; Run does nothing while it is false,
        /// and IsBind exposes it.
        /// </summary>
        private bool m_Bind;

        private Socket m_Socket;

        /// <summary>
        /// Once the counter passes this, AddTempFile resets it to 0, so names restart at temp1.kml.
        /// </summary>
        internal const int MaxTempFileCount = 999999;
        private int m_TempFileCount;

        /// <summary>
        /// Only a default; the constructor always overwrites it with data.Port.
        /// </summary>
        private int m_Port = 8080;
        /// <summary>
        /// Backlog passed to Listen.
        /// </summary>
        private const int Maxconnection = 10;

        /// <summary>
        /// Prefix that AddTempFile puts before the temp file name to build the value it returns.
        /// </summary>
        private string m_Path;

        /// <summary>
        /// Keyed by file name without any path part; locking this dictionary guards it.
        /// </summary>
        Dictionary<string, XmlDocument> m_Files = new Dictionary<string, XmlDocument>();
        /// <summary>
        /// Base file name mapped to whether FileSent has marked it as sent.
        /// </summary>
        Dictionary<string, bool> m_BaseFiles = new Dictionary<string, bool>();
        List<string> m_TempFiles = new List<string>();
        /// <summary>
        /// When m_Files grows past this, AddFile removes the first 90 keys it enumerates.
        /// </summary>
        const int MaxFilesCount = 100;

        /// <summary>
        /// The list's capacity of 3 never grows, because Work adds only while Count is below
        /// Capacity, so at most three workers are kept for Run and Stop to join.
        /// </summary>
        List<GeoWebServerWorker> m_ResponseWorker = new List<GeoWebServerWorker>(3);

        /// <summary>
        /// Volatile because Stop sets it on the caller's thread while the listener thread reads it.
        /// </summary>
        volatile bool m_Stopped;

        Thread m_ListenerThread;

        public LocalGeoWebServer(GeoWebServerData data)
        {
            m_Path = data.Href;
            m_Port = data.Port;
            byte[] localBytes = { 127, 0, 0, 1 };
            IPEndPoint localEndPoint = null;
            if (data.Binding.ToLower(CultureInfo.InvariantCulture) == "local")
            {
                localEndPoint = new IPEndPoint(new IPAddress(localBytes), m_Port);
            }
            else
            {
                localEndPoint = new IPEndPoint(IPAddress.Any, m_Port);
            }
            m_Socket = new Socket(localEndPoint.Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            int i = 0;
            int maxVersuch = 15;
            while (!m_Bind && i < maxVersuch)
            {
                try
                {
                    m_Socket.Bind(localEndPoint);
                    m_Bind = true;
                }
                catch (SocketException ex)
                {
                    SocketError error = ex.SocketErrorCode;
                    if (error == SocketError.AddressAlreadyInUse)
                    {
                        ErrorInfoLog.LogException("Error creating webserver. Address:" + localEndPoint.Address.ToString() + ":" + localEndPoint.Port + " already in use.", ex, TraceEventType.Error);
                        // Moving i to the limit means the i++ below ends the loop after this
                        // attempt, so an address in use gets no retries.
                        i = maxVersuch;
                    }
                    else
                    {
                        ErrorInfoLog.LogException("Error creating webserver.", ex, TraceEventType.Error);
                    }
                    Thread.Sleep(5);
                    i++;
                }
            }
        }

        #region IxGeoWebServer Members

        /// <summary>
        /// A new listener thread is started only when the socket is bound and no listener thread is
        /// alive. Kept workers are joined first. The thread is a background thread, so it does not
        /// keep the process alive.
        /// </summary>
        public void Run()
        {
            if (m_Bind)
            {
                if (m_ListenerThread == null || m_ListenerThread.IsAlive == false)
                {
                    foreach (GeoWebServerWorker worker in m_ResponseWorker)
                    {
                        worker.Join();
                    }
                    m_Stopped = false;
                    m_ListenerThread = new System.Threading.Thread(Work);
                    m_ListenerThread.Name = "KmlPortListener";
                    m_ListenerThread.IsBackground = true;
                    m_ListenerThread.Start();
                }
            }
        }

        /// <summary>
        /// The flag is set first so the accept loop sees it. Kept workers are joined, the listener
        /// thread is aborted and the socket is closed. SocketExceptions are traced and swallowed,
        /// while other exceptions are traced and rethrown. In both cases the finally block gives
        /// the listener up to 500 ms to end.
        /// </summary>
        public void Stop()
        {
            m_Stopped = true;

            try
            {
                // The accept loop adds workers under this lock, also while Stop runs.
                lock (m_ResponseWorker)
                foreach (GeoWebServerWorker worker in m_ResponseWorker)
                {
                    worker.Join();
                }

                if (m_ListenerThread != null)
                    m_ListenerThread.Abort();

                if (m_Socket.Connected)
                {
                    m_Socket.Disconnect(false);
                    m_Socket.Shutdown(SocketShutdown.Both);
                }
                m_Socket.Close();
            }
            catch (SocketException soex)
            {
                Trace.WriteLine("SocketExcption on Stop: " + soex.Message);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception on Stop: " + ex.Message);
                throw;
            }
            finally
            {
                if (m_ListenerThread != null)
                    m_ListenerThread.Join(500);
            }
            m_BaseFiles.Clear();
            lock (m_Files)
                m_Files.Clear();
            m_TempFiles.Clear();
            // Resetting the counter makes the next AddTempFile produce temp1.kml again.
            m_TempFileCount = 0;
        }

        /// <summary>
        /// Runs on the listener thread. If Listen throws a SocketException, the stop flag is set
        /// and the loop never runs. A SocketException raised while accepting also ends the loop.
        /// </summary>
        public void Work()
        {
            try
            {
                m_Socket.Listen(Maxconnection);
            }
            catch (SocketException ex)
            {
                m_Stopped = true;
                string s = ex.StackTrace;
            }
            catch (ObjectDisposedException)
            {
                // The socket was closed by Stop, so the accept loop below never runs.
                m_Stopped = true;
            }
            while (!m_Stopped)
            {
                try
                {
                    if (!m_Stopped)
                    {
                        Socket listenSocket = m_Socket.Accept();
                        // Checked again after Accept returns, so a connection accepted after Stop
                        // has begun is not handed to a worker.
                        if (!m_Stopped)
                        {
                            //get a unused worker
                            lock (m_ResponseWorker)
                            {
                                GeoWebServerWorker worker = null;
                                foreach (GeoWebServerWorker currentWorker in m_ResponseWorker)
                                {
                                    if (!currentWorker.Busy)
                                    {
                                        worker = currentWorker;
                                        break;
                                    }
                                }
                                if (worker != null)
                                {
                                    worker = new GeoWebServerWorker(this);
                                    worker.Start(listenSocket);
                                }
                                else
                                {
                                    worker = new GeoWebServerWorker(this);
                                    worker.Start(listenSocket);
                                    // Workers started after the first three still serve their
                                    // connection but are not kept, so Run and Stop do not join
                                    // them.
                                    if (m_ResponseWorker.Count < m_ResponseWorker.Capacity)
                                        m_ResponseWorker.Add(worker);
                                }
                            }
                        }
                    }
                }
                catch (SocketException sex)
                {
                    Trace.WriteLine("SocketException in work: " + sex.Message);
                    m_Stopped = true;
                }
            }
        }

        /// <summary>
        /// For example, with the counter at 4 this stores temp5.kml as a temp file and returns
        /// m_Path followed by "temp5.kml". After temp1000000.kml the counter wraps to 0.
        /// </summary>
        public string AddTempFile(System.Xml.XmlDocument xmlDoc)
        {
            m_TempFileCount++;
            string tempFileName = "temp" + m_TempFileCount + ".kml";
            AddFile(tempFileName, xmlDoc, true);
            m_TempFiles.Add(tempFileName);
            if (m_TempFileCount > MaxTempFileCount)
            {
                m_TempFileCount = 0;
            }
            return m_Path + tempFileName;
        }

        /// <summary>
        /// The stored name is the text after the last '/', so "files/base.kml" becomes "base.kml".
        /// An href without any '/' is ignored.
        /// </summary>
        public void AddBaseFile(string href, XmlDocument xmlDoc)
        {
            string file = "";
            int pos = href.LastIndexOf('/');
            if (pos > -1)
            {
                file = href.Substring(pos + 1);
            }
            else
            {
                return;
            }
            AddFile(file, xmlDoc, true);

            //Add base files never remove until GoogleEarth asks for it( GeoWebServerWorker.Work)
            lock (m_BaseFiles)
            {
                if (!m_BaseFiles.ContainsKey(file))
                {
                    // and set BaseFileSent to false
                    m_BaseFiles.Add(file, false);
                    // AddFile keeps an existing entry, so this call does not replace the document
                    // stored by the call above.
                    AddFile(file, xmlDoc, false);
                }
            }
        }

        /// <summary>
        /// Returns true only when FileSent has marked every registered base file; it is also true
        /// when no base file is registered.
        /// </summary>
        public bool BaseFileSent
        {
            get
            {
                lock (m_BaseFiles)
                {
                    foreach (KeyValuePair<string, bool> kvp in m_BaseFiles)
                    {
                        if (kvp.Value == false)
                            return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Any path part is stripped from the name, and a name already present keeps its first
        /// document. When the count reaches 101, the first 90 keys enumerated are removed from both
        /// the files and the temp list, leaving 11 entries. Base entries in m_BaseFiles are left as
        /// they are.
        /// </summary>
        public void AddFile(string Filename, XmlDocument xmlDoc, bool DeleteAfterPush)
        {
            lock (m_Files)
            {
                int pos = Filename.LastIndexOf("/");
                if (pos > -1)
                    Filename = Filename.Remove(0, pos + 1);
                if (!m_Files.ContainsKey(Filename))
                {
                    m_Files[Filename] = xmlDoc;
                }

                //too many temp files
                if (m_Files.Count > MaxFilesCount)
                {
                    int count = 0;
                    List<string> keysToRemove = new List<string>();
                    foreach (string key in m_Files.Keys)
                    {
                        keysToRemove.Add(key);
                        count++;
                        if (count >= (MaxFilesCount - 10))
                            break;
                    }
                    foreach (string key in keysToRemove)
                    {
                        m_Files.Remove(key);
                        m_TempFiles.Remove(key);
                    }
                    ErrorInfoLog.LogMessage("There are too many (>100) geoupdate files in webserver. GoogleEarth doesn't update properly. Remove of old update files.", TraceEventType.Warning);
                }
            }
        }

        /// <summary>
        /// Looks up the exact key without stripping a path and returns null when the name is
        /// absent.
        /// </summary>
        public XmlDocument GetFile(string Filename)
        {
            lock (m_Files)
            {
                if (m_Files.ContainsKey(Filename))
                {
                    return m_Files[Filename];
                }
            }
            return null;
        }

        /// <summary>
        /// A name that is both a temp file and stored has its document removed entirely. Otherwise,
        /// a registered base file is only flagged as sent and stays stored. Unknown names are
        /// ignored.
        /// </summary>
        public void FileSent(string Filename)
        {
            lock (m_Files)
            {
                lock (m_BaseFiles)
                {
                    if (m_TempFiles.Contains(Filename) && m_Files.ContainsKey(Filename))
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

        public bool IsBind
        {
            get
            {
                return m_Bind;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Stop runs only when disposing is true; with false this method does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Stop();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
