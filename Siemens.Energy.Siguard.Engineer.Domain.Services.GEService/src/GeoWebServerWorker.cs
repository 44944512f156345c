using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	/// <summary>
	/// Answers one HTTP GET of the local web server on its own thread: the KML file named by the
	/// last part of the path, or 404. Temporary files (tempN.kml) go out in rising N: a file whose
	/// predecessor has not been fetched waits up to about a second for it.
	/// </summary>
	internal class GeoWebServerWorker
	{
		private static int s_LastTempFileNr = 0;
		private static object s_LastTempFileNrLock = new object();

		private IxGeoWebServer m_GeoWebServer;
		private Socket m_Client;
		private Thread m_ResponseThread;

		public GeoWebServerWorker(IxGeoWebServer geoServer)
		{
			m_GeoWebServer = geoServer;
			m_ResponseThread = new Thread(Work);
			m_ResponseThread.Name = "GeoWebServer_responseThread";
			m_ResponseThread.IsBackground = true;
		}

		/// <summary>
		/// True while the worker has not started or has finished.
		/// </summary>
		public bool Busy
		{
			get { return (m_ResponseThread.ThreadState & (ThreadState.Unstarted | ThreadState.Stopped)) != 0; }
		}

		public void Start(Socket client)
		{
			m_Client = client;
			m_ResponseThread.Start();
		}

		public void Join()
		{
			if ((m_ResponseThread.ThreadState & ThreadState.Unstarted) == 0 && !m_ResponseThread.Join(500))
				m_ResponseThread.Abort();
		}

		private void Work()
		{
			try
			{
				string filename = GetFileName(GetContent());
				lock (s_LastTempFileNrLock)
				{
					XmlDocument xmlDoc = m_GeoWebServer.GetFile(filename);
					int fileNr;
					if ((xmlDoc != null) && filename.StartsWith("temp") && int.TryParse(filename.Substring(4, filename.IndexOf('.') - 4), out fileNr))
					{
						for (int tries = 0; (fileNr > s_LastTempFileNr + 1) && (tries < 20); tries++)
						{
							Monitor.Wait(s_LastTempFileNrLock, 50);
						}
						s_LastTempFileNr = fileNr;
						Monitor.PulseAll(s_LastTempFileNrLock);
					}
					if (xmlDoc != null)
					{
						SendResponse(xmlDoc);
						m_GeoWebServer.FileSent(filename);
					}
					else
					{
						SendText("HTTP/1.1 404 NOT FOUND\r\nConnection: close\r\nContent-Type: text/html\r\nContent-Length: 14\r\n\r\nFile not Found");
					}
				}
				m_Client.Shutdown(SocketShutdown.Both);
			}
			catch (SocketException e)
			{
				System.Diagnostics.Trace.WriteLine("GeoWebServerWorker: " + e.Message);
			}
			finally
			{
				m_Client.Close();
			}
		}

		/// <summary>
		/// The request head, read until its empty line.
		/// </summary>
		private string GetContent()
		{
			StringBuilder sb = new StringBuilder();
			byte[] buffer = new byte[4096];
			m_Client.ReceiveTimeout = 5000;
			int read;
			while (!sb.ToString().Contains("\r\n\r\n") && ((read = m_Client.Receive(buffer)) > 0))
			{
				sb.Append(Encoding.UTF8.GetString(buffer, 0, read));
			}
			return sb.ToString();
		}

		/// <summary>
		/// "GET /Service/temp3.kml HTTP/1.1" gives "temp3.kml"; anything else gives "".
		/// </summary>
		private static string GetFileName(string content)
		{
			string[] request = content.Split('\r', '\n')[0].Split(' ');
			if ((request.Length > 1) && (request[0] == "GET"))
				return request[1].Substring(request[1].LastIndexOf('/') + 1);
			return "";
		}

		private void SendResponse(XmlDocument xmlDoc)
		{
			MemoryStream s = new MemoryStream();
			xmlDoc.Save(s);
			SendText("HTTP/1.1 200 OK\r\nServer: SiguardGeoWebServer 0.30\r\nConnection: close\r\nContent-Type: application/vnd.google-earth.kml+xml\r\nContent-Length: " + s.Length + "\r\n\r\n");
			m_Client.Send(s.ToArray());
		}

		private void SendText(string text)
		{
			m_Client.Send(Encoding.UTF8.GetBytes(text));
		}
	}
}
