using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using System.Xml.Serialization;

using PDP_CONFIG;
using System.IO;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;

using System.Xml;
using System.Reflection;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    /***************************************************************
     *
     * Class that transforms xml (*.pdp) files into classes and back
     * 
     * Dependencies: 
     *   - xml pdp file e.g. template_pdp.pdp
     *   - xsd file PdpConfigurationschema.xsd
     *   - PDP_CONFIG.cs 
     * 
     * execute xsd PdpConfigurationschema.xsd to create the file PDP_CONFIG.cs
     *   
     *   */

    public abstract class XSD_HELPER
    {

        /// <summary>
        /// Keyed by the full name of the derived class, as returned by GetType().ToString().
        /// type_table gives the type to serialize, and tag_table gives the root element name. Both
        /// are static, so all derived classes share them.
        /// </summary>
        protected static Dictionary<string, Type> type_table;
        protected static Dictionary<string, string> tag_table;

        /// <summary>
        /// This is static, so the last constructor given a path decides the file that every
        /// instance reads.
        /// </summary>
        private static string XmlConfigPath;

        /// <summary>
        /// The backing field is static, so injecting the service into any instance sets it for all
        /// of them.
        /// </summary>
        private static IProjectService _projectService;

        [ServiceDependency]
        public IProjectService ProjectService
        {
            get { return _projectService; }
            set { _projectService = value; }
        }

        /// <summary>
        /// do not use this function!
        /// </summary>
        /// <returns></returns>
        public uint GetUniqueId()
        {
            System.Windows.Forms.MessageBox.Show(" Do not use this function. ");
            return 0;
        }

        /// <summary>
        /// The static tables are shared by all derived classes, thus they are
        /// created only once, by the first constructor that runs.
        /// </summary>
        protected virtual void Create2Tables()
        {
            if (type_table == null)
            {
                type_table = new Dictionary<string, Type>();
            }

            if (tag_table == null)
            {
                tag_table = new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Default constructor, initializes the tables only.
        /// </summary>
        protected XSD_HELPER()
        {
            this.Create2Tables();
        }

        protected XSD_HELPER(IConfigData iconfigdata, string XmlConfig)
        {
            this.Create2Tables();

            // This must be set before GetConfiguration, which reads from this path.
            XmlConfigPath = XmlConfig;

            GetConfiguration(iconfigdata);
        }

        /// <summary>
        /// Template information is not part of the *.pdp file
        /// thus we have to call this function seperatly.
        /// 
        /// <param name ="templatefile">Full path to the template file</param> 
        /// </summary>
        public void InitTemplateInformation(IConfigData iconfigdata, string templatefile)
        {
            // otherwise the template information will be initialized in vain multible times.
            // if data is set do not overwrite!
            if (iconfigdata.template_unittypes != null) return;
            // Any one section already present stops the load. All four sections are assigned
            // together below.
            if (iconfigdata.template_functions != null) return;
            if (iconfigdata.template_events != null) return;

            if (iconfigdata.commonV20_2_V21_conversion_from_template != null) return;


            PDP_CONFIG.PDP_CONFIG template_pdp;

            XmlTextReader reader = new XmlTextReader(templatefile);
            // With a null resolver, no external DTDs or entities are fetched while parsing.
            reader.XmlResolver = null;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(PDP_CONFIG.PDP_CONFIG));

            try
            {
                template_pdp = (PDP_CONFIG.PDP_CONFIG)xmlSerializer.Deserialize(reader);
                reader.Close();

                // template
                iconfigdata.template_functions = (template_pdp.Functions == null) ? null :
                   (template_pdp.Functions != null) ? HCloner.DeepCopy(template_pdp.Functions) : null;

                iconfigdata.template_events = (template_pdp.Events != null) ? HCloner.DeepCopy(template_pdp.Events) : null;

                iconfigdata.template_unittypes = (template_pdp.UnitTypes != null) ? HCloner.DeepCopy(template_pdp.UnitTypes) : null;

                iconfigdata.commonV20_2_V21_conversion_from_template = (template_pdp.Common != null) ? HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGCommon>(template_pdp.Common) : null;

            }
            catch (Exception excep)
            {
                ErrorInfoHandler.Show(excep.Message + excep.StackTrace.ToString(),
                    " Error reading template information.  ");
                // The error is shown to the user and then rethrown, so callers still see the
                // failure.
                throw;
            }
        }

        /// <summary>
        /// Reads the configuration file once and copies its sections into the config data.
        /// 
        /// Serialization Links:
        ///   https://msdn.microsoft.com/de-de/library/h8x00wz7(v=vs.110).aspx 
        /// </summary>
        public virtual void GetConfiguration(IConfigData iconfigdata)
        {

            // we read the file only once!
            // and get the configuration only once.
            if (read && iconfigdata == null) return;

            // skip if commonV21 is already set
            if (read && iconfigdata.commonV21 != null) return;

            // This is set before parsing, so a failed read also counts as read. A later call reads
            // the file again only if commonV21 is still null.
            read = true;

            PDP_CONFIG.PDP_CONFIG config;

            XmlTextReader reader = new XmlTextReader(XmlConfigPath);
            // With a null resolver, no external DTDs or entities are fetched while parsing.
            reader.XmlResolver = null;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(PDP_CONFIG.PDP_CONFIG));

            try
            {

                // Each section is deep-copied, so the config data does not share objects with the
                // deserialized graph.
                config = (PDP_CONFIG.PDP_CONFIG)xmlSerializer.Deserialize(reader);

                iconfigdata.psrs = (config.Applications == null) ? null :
                    (config.Applications.PSRs != null) ? HCloner.DeepCopy(config.Applications.PSRs) : null;

                iconfigdata.iccp = (config.ICCPServers != null) ? HCloner.DeepCopy(config.ICCPServers) : null;

                iconfigdata.statistics = (config.StatisticObjects != null) ? HCloner.DeepCopy(config.StatisticObjects) : null;

                iconfigdata.opc = (config.OPCDAServers != null) ? HCloner.DeepCopy(config.OPCDAServers) : null;

                iconfigdata.calcobjects = (config.CalculatedObjects != null) ? HCloner.DeepCopy(config.CalculatedObjects) : null;

                // commonV21 is also the guard that decides whether a later call reads the file
                // again.
                iconfigdata.commonV21 = (config.Common != null) ? HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGCommon>(config.Common) : null;

                iconfigdata.PMUDevices = config.PMUDevices != null ? HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGPMUDevice[]>(config.PMUDevices) : null;

                for (int i = 0; i <= iconfigdata.NoPMUDevs; i++)
                {
                    iconfigdata.PMUDevs[i].Statistic = HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGPMUDeviceStatistic>(iconfigdata.PMUDevices[i].Statistic);
                }
            }
            catch (Exception excep)
            {
                // this is a bit tricky since we try 2.0 to read it as well
                if (iconfigdata.Version.IndexOf("2.00") < 0)
                {
                    ErrorInfoHandler.Show(excep.Message + excep.StackTrace.ToString(),
                        " This exception is quite normal in case you import a Version 2.0. model. It will appear only once.  ");
                    throw;
                }
            }
            finally
            {
                // The reader is closed on every path, including a swallowed 2.0 error.
                reader.Close();
            }
        }

        /// <summary>
        /// Writes to a stream the XML-code
        /// 
        /// Coverage of the pdp files:
        /// * Common section - checked
        /// * Common section names - unchecked
        /// * Common section downsampling - ignored
        /// * Unittypes section - ckecked
        /// * Functions section - checked
        /// * Stations section - ?
        /// * ICCP section -?
        /// * Events section - ?
        /// </summary>
        public void serialize(XmlWriter xw, IConfigData iconfigdata, string fn)
        {
            // The tag is e.g. UnitType.
            string node_all_xml_root_name = tag_table[GetType().ToString()];


            // for debugging purposes if given a filename use it otherwise create a temp file name.
            string file_name = (fn == null) ? Path.GetTempFileName().Replace(".tmp", ".xml") : fn;

            // everything has to be replaced by its child class 
            // by function type
            XmlSerializer serializer = new XmlSerializer(type_table[(GetType().ToString())]);

            // swr contains the temporary file stream
            using (StreamWriter swr = new StreamWriter(file_name, false))
            {
                serialize(serializer, swr, iconfigdata, file_name);

                // create UnitType.xml or what PDP version
                File.Copy(file_name, file_name.Replace(Path.GetFileName(file_name), node_all_xml_root_name + ".xml"), true);
            }


            // Only these section tags are rewritten: the serializer names elements after the
            // generated classes, and these replacements turn them into the tag names of the
            // project file.
            if (tag_table[(GetType().ToString())].IndexOf("UnitTyp") >= 0
                  || tag_table[(GetType().ToString())].IndexOf("Function") >= 0
                  || tag_table[(GetType().ToString())].IndexOf("Common") >= 0
                  || tag_table[(GetType().ToString())].IndexOf("Event") >= 0)
            {
                string queryXml = System.IO.File.ReadAllText(file_name);

                queryXml = queryXml.Replace("PDP_CONFIGUnitType", "UnitType");
                queryXml = queryXml.Replace("PDP_CONFIGFunction", "Function");
                queryXml = queryXml.Replace("PDP_CONFIGCommon", "Common");
                queryXml = queryXml.Replace("PDP_CONFIGEvents", "Events");

                // This must run after the PDP_CONFIGUnitType replacement, which has already turned
                // "ArrayOfPDP_CONFIGUnitType" into "ArrayOfUnitType", so the result is
                // "UnitTypes".
                queryXml = queryXml.Replace("ArrayOfUnitType", "UnitTypes");
                queryXml = queryXml.Replace("ArrayOfPDP_CONFIGFunction", "Functions");
           
              
               System.IO.File.WriteAllText(file_name, queryXml);
            }


            {
              
                XmlTextReader reader = new XmlTextReader(file_name);
                // With a null resolver, no external DTDs or entities are fetched while parsing.
                reader.XmlResolver = null;
                #region read at once

                // read::  whole document into XmlDocument so we easily can change it.
                XmlDocument doc = new XmlDocument();


                doc.Load(reader);
                reader.Close();

                // skip top xml root tree; rename on write to file.
                if (fn == null)
                {
                    // The serializer's own root element is replaced by this tag in the target
                    // document.
                    xw.WriteStartElement(node_all_xml_root_name);
                }

                // skip version and encoding of xml root document
                for (int ai = 2; ai < doc.ChildNodes[1].Attributes.Count; ai++)
                {
                    if (fn == null)
                    {
                        doc.ChildNodes[1].Attributes[ai].WriteTo(xw);
                    }
                }

                // parse all units:

                for (int xi = 0; xi < doc.ChildNodes[1].ChildNodes.Count; xi++)
                {
                    // take the whole child anyway:
                    XmlNode node = doc.ChildNodes[1].ChildNodes[xi];

                    if (fn == null)
                    {
                        // Each child is copied whole into the writer, which keeps its inner
                        // structure unchanged.
                        doc.ChildNodes[1].ChildNodes[xi].WriteTo(xw);
                    }
                }

                if (fn == null)
                {
                    // write end - tag 				
                    xw.WriteEndElement();
                }
                if (fn == null)
                {
                    // Only the temp file is deleted. The tag-named copy stays on disk.
                    System.IO.File.Delete(file_name);
                }
                #endregion
            }

        }

        /// <summary>
        /// The original PDP uses rather typed lists than arrays.
        /// <param name="s"> type of serialize </param>
        /// <param name="sw"> file stream to write to</param>
        /// <param name="ic"> Config file to serialize from</param>
        /// </summary>
        private void serialize(XmlSerializer s, StreamWriter sw, IConfigData ic,string fn)
        {
            System.Reflection.FieldInfo[] fields = ic.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public
                 | BindingFlags.NonPublic | BindingFlags.GetProperty);

            // iterate all fields of class to be serialized.

            object o;
            foreach (System.Reflection.FieldInfo field in fields)
            {
                // check for field type matching type_table[(GetType().ToString())]
                o = field.GetValue(ic);
                // The first non-null field whose runtime type name equals the registered type
                // wins. Only one object is written per call.
                if ((o != null) && o.GetType().ToString() == type_table[(GetType().ToString())].ToString())
                {
                    s.Serialize(sw, o);
                    break;
                }
            }


            System.IO.FileInfo finfo = new System.IO.FileInfo(fn);
            // A non-empty file means a field was already serialized, so properties are not
            // searched.
            if (finfo.Length > 0)
            {
                return;
            }

            // in case no field was found, search all properties of corresponding type.

            foreach (System.Reflection.PropertyInfo property in ic.GetType().GetProperties())
            {
                // write it only if object exists e.g. template functions is null or else

                if ((property.CanRead))
                {
                    string o1 = property.ToString();
                    // Properties are matched by substring on their signature text, and template
                    // properties are excluded. Events types go to the else branch, where template
                    // properties are not excluded.
                    if (property.ToString().IndexOf(type_table[(GetType().ToString())].ToString()) >= 0 && property.ToString().IndexOf("template") < 0
                        && type_table[(GetType().ToString())].ToString().IndexOf("PDP_CONFIGEvents") < 0)
                    {
                        // In this branch a null property is skipped and the search goes on with
                        // the next property.
                        if (property.GetValue(ic, null) != null)
                        {
                            s.Serialize(sw, property.GetValue(ic, null));
                            return;
                        }
                    }
                    else
                    {
                        if (type_table[(GetType().ToString())].ToString().IndexOf("PDP_CONFIGEvents") >= 0 &&
                                property.ToString().IndexOf(type_table[(GetType().ToString())].ToString()) >= 0)
                        {
                            s.Serialize(sw, property.GetValue(ic, null));
                            return;
                        }
                        if (type_table[(GetType().ToString())].ToString().IndexOf("PDP_CONFIGUnitType[]") >= 0 &&
                                property.ToString().IndexOf(type_table[(GetType().ToString())].ToString()) >= 0)
                        {
                            s.Serialize(sw, property.GetValue(ic, null));

                            return;
                        }
                        if (type_table[(GetType().ToString())].ToString().IndexOf("PDP_CONFIGFunction") >= 0 &&
                              property.ToString().IndexOf(type_table[(GetType().ToString())].ToString()) >= 0)
                        {
                            s.Serialize(sw, property.GetValue(ic, null));

                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// use static variables so they are accessible from classes
        /// derivation from XSD_HELPER.
        /// make a shared instance of read.
        /// </summary>
        static bool read = false;
    }
}
