/*
 * Serves one HTTP GET request from a connected socket by returning an XML document obtained from
 * an IxGeoWebServer, or a 404 reply when there is none. Start hands over the socket and launches a
 * background thread whose Work method reads the request text, takes the file name after the last
 * slash of the request path, fetches the document, streams it back in chunks and closes the
 * socket. All instances share a static counter under a static lock, which holds back temp files
 * whose number is ahead of the last one sent, within a bounded wait. Each instance owns one thread
 * that can be started only once, so it handles a single connection.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Xml;
using Siemens.Energy.Siguard.UI.Common.Library;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Diagnostics;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
   internal class GeoWebServerWorker
   {

		private Socket m_Client;
		private IxGeoWebServer m_GeoWebServer;
      /// <summary>
      /// Shared by every worker: the number of the last temp file sent, reset to 0 once it reaches
      /// 999999.
      /// </summary>
      private static volatile int _lastTempFileNr = 0;
      private static             object _lastTempFileNrLock = new Object();
      private Thread _responseThread = null;


		public GeoWebServerWorker(IxGeoWebServer geoServer)
		{
			m_Client = null;
			m_GeoWebServer = geoServer;
         // The thread is created here but only started in Start; a Thread can be started once, so
         // an instance serves one client.
         _responseThread = new Thread(Work);
         _responseThread.Name         = "GeoWebServer_responseThread";
         _responseThread.IsBackground = true;
      }

		public void Join()
		{
         // Waits at most 500 ms for Work to finish, then aborts the thread.
         if (!_responseThread.Join(500))
         {
            _responseThread.Abort();
         }
      }

      public bool Busy
      {
         get
         {
            // Returns true while the thread is Unstarted (Start not called, or called with a null
            // socket) or Stopped (Work has returned).
            if ((_responseThread.ThreadState & (System.Threading.ThreadState.Unstarted | System.Threading.ThreadState.Stopped)) != 0)
               return true;
            else
               return false;
         }
      }
      public void Start(Socket client)
      {
         m_Client = client;
         // With a null socket the thread stays unstarted, so Work never runs with a null m_Client.
         if (client != null) //PRQA S 3999
         {
            _responseThread.Start();
         }
      }


      private void Work()
      {
         Thread.Sleep(5);
         lock (m_Client)
         {
            try
            {
               if (m_GeoWebServer != null)
               {

                  string Content = GetContent();

                  string Filename = GetFileName(Content);

                  // Held while the file is fetched and sent, so only one worker serves a file at a
                  // time, and the file counter is only read and written under this lock.
                  lock (_lastTempFileNrLock)
                  {
                     XmlDocument XmlDoc = m_GeoWebServer.GetFile(Filename);
                     if (XmlDoc != null)
                     {
                        int dotIndex = Filename.IndexOf('.');
                        if (Filename.Contains("temp") && dotIndex > 4)//only for tempfiles
                        {
                           // Takes the text between index 4 and the first dot as the file number:
                           // for "temp12.kml" dotIndex is 6 and the substring is "12".
                           string strfileNr = Filename.Substring(4, dotIndex - 4);
                           int fileNr;
                           if (Int32.TryParse(strfileNr, out fileNr))
                           {
                              int nrTry = 0;
                              if (_lastTempFileNr == 999999)
                                 _lastTempFileNr = 0;

                              // Holds a file back while a lower number is still outstanding,
                              // releasing the lock during each 50 ms sleep so other workers can
                              // get in. After 10 tries each further try advances the counter by
                              // one: with last 3 and file 7, tries 11, 12 and 13 raise it to 6 and
                              // the loop ends; after 20 tries it stops waiting. A number at or
                              // below last+1 passes at once.
                              while (fileNr > (_lastTempFileNr + 1) && (nrTry < 20))
                              {
                                 nrTry++;
                                 Monitor.Exit(_lastTempFileNrLock);

                                 Thread.Sleep(50);

                                 Monitor.Enter(_lastTempFileNrLock);
                                 if (nrTry > 10)
                                 {
                                    ErrorInfoLog.LogMessage("File order GeoWebServerWorker not in right order. Go to next file.", TraceEventType.Information);
                                    _lastTempFileNr++;
                                 }
                              }
                              // Records this number even when it is lower than the previous one,
                              // so the ordering continues from it.
                              _lastTempFileNr = fileNr;

                           }
                        }

                        SendResponse(Filename, XmlDoc);
                        m_GeoWebServer.FileSent(Filename);
                     }
                     else
                     {
                        ErrorInfoLog.LogMessage("GeoWebServer: File Not Found:" + Filename, TraceEventType.Error);
                        SendResponse();
                     }
                  }
               }
               else
               {
                  SendResponse();
               }
               m_Client.Disconnect(false);
            }
            catch (SocketException e)
            {
               ErrorInfoLog.LogException("SocketException in GeoWebServerWorker:", e, TraceEventType.Information);

            }
            finally
            {
               // Close(5) gives queued data up to 5 seconds to be sent before the socket is
               // released.
               m_Client.Close(5);
            }
         }
      }


      private string GetContent()
      {
         StringBuilder sb = new StringBuilder();

         for (int ii = 0, maxii = 7000; ii < maxii; ii++)
         {
            // While nothing has been read yet it keeps polling even with no bytes available,
            // sleeping 3 ms per pass, for at most 7000 passes; once some text is in and no more
            // bytes are waiting, the loop stops.
            if (m_Client.Available > 0 || sb.ToString() == "")
            {
               int iAvailable = m_Client.Available;

               byte[] received = new byte[iAvailable];
               m_Client.Receive(received, iAvailable, SocketFlags.None);

               sb.Append(System.Text.Encoding.UTF8.GetString(received));
               Thread.Sleep(3);
            }
            else
               break;
         }
         if (sb.ToString() == "")
         {
            ErrorInfoLog.LogMessage("Update message for WorldMap failed. Content empty", TraceEventType.Error);
         }

         return sb.ToString();
      }


      private string GetFileName(string Content)
      {
			// load document from the stream
			string TheFileName = "";
			// Splits on CR and on LF separately and keeps only the request line; "GET
			// /kml/temp12.kml HTTP/1.1" yields "temp12.kml", while a path of "/" or a request not
			// starting with GET yields an empty name.
			string[] Content1 = Content.Split("\r\n".ToCharArray());
			string[] Content2 = Content1[0].Split(' ');
			if (Content2.Length > 1 && Content2[0].StartsWith("GET"))
			{
				int lastslash = Content2[1].LastIndexOf("/");
				if (lastslash > -1 && Content2[1] != "/")
				{
					if (Content2[1].Length > lastslash)
					{
						TheFileName = Content2[1].Substring(lastslash + 1);
					}
				}

			}
         Trace.WriteLine("Filename: " + TheFileName);
			return TheFileName;
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="This exception can only happen in debug mode.")]
		private void SendResponse(string Filename, XmlDocument XmlDoc)
		{
			// In debug mode a copy is saved to a fixed folder when that folder exists; any failure
			// there is only logged and the response is still sent.
			if (CommandLineHelper.IsDebugMode)
			{
				try
				{
					String debugFolder = @"D:\temp\kmldebug\";
					if (Directory.Exists(debugFolder))
					{
						XmlDoc.Save(debugFolder + Filename);
					}
				}
				catch (Exception ex)
				{
					ErrorInfoLog.LogException(ex, TraceEventType.Information);
				}
			}

			int maxBufferSize = 1024;
			MemoryStream s = new MemoryStream();
			XmlDoc.Save(s);
			s.Flush();
			s.Position = 0;
         SendText("HTTP/1.1 200 OK");
         SendText("Server: SiguardGeoWebServer 0.30");
         SendText("Connection: close");
         SendText("Content-Type: application/vnd.google-earth.kml+xml ");
			// Length of the serialized stream in bytes, which the loop below sends in full unless
			// a socket error stops it.
			SendText("Content-Length: " + s.Length);
         SendText("");
			long sent = 0;
			// Sends the body in pieces of at most 1024 bytes, e.g. 2500 bytes go out as 1024, 1024
			// and 452; a socket error ends the loop without retry.
			while (sent < s.Length)
			{
				int bufferSize;
				if ((s.Length-sent) > maxBufferSize)
				{
					bufferSize = maxBufferSize;
					sent += maxBufferSize;
				}
				else
				{
					bufferSize = (int)(s.Length-sent);
					sent = s.Length;
				}
				byte[] outbuf = new byte[bufferSize];
				s.Read(outbuf, 0, bufferSize);
            try
            {
               m_Client.Send(outbuf);
            }
            catch (SocketException e)
            {
               Trace.WriteLine("GeoWebServerWorker: SocketException while sending response: " + e.Message);
               break; // exit loop
            }
            Thread.Sleep(1);
			}
			s.Close();
		}

		private bool SendText(string text)
		{
         try
         {
            // When the socket is no longer connected nothing is sent but true is still returned;
            // only a SocketException gives false.
            if (m_Client.Connected)
            {
               m_Client.Send(Encoding.UTF8.GetBytes(text + "\r\n"));
            }
         }
         catch (SocketException e)
         {
            Trace.WriteLine("GeoWebServerWorker: SocketException while sending text: " + e.Message);
            return false;
         }
         return true;
		}

		private void SendResponse()
      {
			string text = "File not Found";
			// Stops at the first line that fails to send, so a broken connection gets no further
			// header lines.
			if (!SendText("HTTP/1.1 404 NOT FOUND")) {return;}
			if (!SendText("Server: SiguardGeoWebServer2.00"))	{return;}
			if (!SendText("Connection: close")) {return;}
			if (!SendText("Content-Type: text/html")) { return; }
			// Counts the text plus the CR LF that SendText appends to it.
			if (!SendText("Content-Length: " + (text.Length + 2))) { return; }
         if (!SendText("")) { return; }
			SendText(text);
		}
   }

}
