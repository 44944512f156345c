// Stand-in for EARTHLib (Interop.EARTHLib), the COM type library of the Google Earth desktop program, written from the
// project's callers: features (layers) found by name with their children, and plain camera objects. No renderer.
using System.Collections.Generic;
using System.Xml;

namespace EARTHLib
{
    public interface ICameraInfoGE
    {
        double Latitude { get; set; }
        double Longitude { get; set; }
        double Altitude { get; set; }
        string AltitudeMode { get; set; }
        double Heading { get; set; }
        double Tilt { get; set; }
        double Range { get; set; }
    }

    public class CameraInfoGEClass : ICameraInfoGE
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public string AltitudeMode { get; set; } = "";
        public double Heading { get; set; }
        public double Tilt { get; set; }
        public double Range { get; set; }
    }

    public class CameraInfoGE : CameraInfoGEClass { }

    public interface IFeatureGE
    {
        string Name { get; }
        IFeatureCollectionGE GetChildren();
    }

    /// <summary>Indexed from 1, as the program's collections are.</summary>
    public interface IFeatureCollectionGE
    {
        int Count { get; }
        object this[int index] { get; }
    }

    /// <summary>A KML feature (Document, Folder, Placemark, NetworkLink) the program has loaded.</summary>
    public class FeatureGE : IFeatureGE, IFeatureCollectionGE
    {
        internal static readonly string[] Kinds = { "Document", "Folder", "Placemark", "NetworkLink" };
        private readonly XmlElement m_Element;
        private readonly List<FeatureGE> m_Children = new List<FeatureGE>();

        public FeatureGE(XmlElement element)
        {
            m_Element = element;
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node is XmlElement && System.Array.IndexOf(Kinds, node.LocalName) >= 0)
                    m_Children.Add(new FeatureGE((XmlElement)node));
            }
        }

        public string Name
        {
            get
            {
                foreach (XmlNode node in m_Element.ChildNodes)
                    if (node.LocalName == "name") return node.InnerText;
                return "";
            }
        }

        public IFeatureCollectionGE GetChildren() { return this; }
        public int Count { get { return m_Children.Count; } }
        public object this[int index] { get { return m_Children[index - 1]; } }
    }
}
