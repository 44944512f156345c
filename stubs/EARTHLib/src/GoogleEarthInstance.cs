// Stand-in for the running Google Earth desktop program behind the Engineer's graphics (and the UI's map): it starts at
// once; like Google Earth it loads a pushed KML file from its URL on its own (here: a pool thread), following the
// network links the file holds, and loads pushed updates; it keeps the KML loaded (where GetLayer finds the layers) and
// the camera. Showing or hiding a built-in layer changes nothing that can be read back.
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Xml;
using EARTHLib;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
    public class GoogleEarthInstance
    {
        public enum GoogleEarthState { Stopped, Started_Ready }

        private static readonly GoogleEarthInstance s_Instance = new GoogleEarthInstance();
        private GoogleEarthState m_State = GoogleEarthState.Stopped;
        private ICameraInfoGE m_Camera = new CameraInfoGEClass();

        public static GoogleEarthInstance Instance { get { return s_Instance; } }

        public bool goolgeearth_already_run_by_other_application;

        /// <summary>The KML each loaded URL returned.</summary>
        private readonly Dictionary<string, XmlDocument> m_LoadedKml = new Dictionary<string, XmlDocument>();

        public void Start() { m_State = GoogleEarthState.Started_Ready; }

        public GoogleEarthState WaitForProcess() { return m_State; }

        public void StopAndKillProcess()
        {
            m_State = GoogleEarthState.Stopped;
            lock (m_LoadedKml)
                m_LoadedKml.Clear();
        }

        /// <summary>Loads a KML file and the files its network links point to.</summary>
        public void PushFile(string url) { ThreadPool.QueueUserWorkItem(state => Load(url, true)); }

        /// <summary>Loads a NetworkLinkControl update file.</summary>
        public void PushUpdate(string url) { ThreadPool.QueueUserWorkItem(state => Load(url, false)); }

        public void ShowInDataBase(string layer) { }
        public void HideInDataBase(string layer) { }

        /// <summary>The loaded feature of this name, or null.</summary>
        public IFeatureGE GetLayer(string name)
        {
            lock (m_LoadedKml)
            {
                foreach (XmlDocument doc in m_LoadedKml.Values)
                    foreach (string kind in FeatureGE.Kinds)
                        foreach (XmlElement element in doc.GetElementsByTagName(kind))
                        {
                            FeatureGE feature = new FeatureGE(element);
                            if (feature.Name == name) return feature;
                        }
            }
            return null;
        }

        public ICameraInfoGE GetCamera() { return m_Camera; }
        public void SetCamera(ICameraInfoGE camera) { m_Camera = camera; }

        private void Load(string url, bool followLinks)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                using (WebClient client = new WebClient())
                    doc.LoadXml(client.DownloadString(url));
            }
            catch (WebException e)
            {
                Trace.WriteLine("Google Earth could not load " + url + ": " + e.Message);
                return;
            }
            lock (m_LoadedKml)
                m_LoadedKml[url] = doc;
            if (followLinks)
                foreach (XmlElement link in doc.GetElementsByTagName("NetworkLink"))
                    foreach (XmlElement href in link.GetElementsByTagName("href"))
                        Load(href.InnerText, true);
        }
    }
}
