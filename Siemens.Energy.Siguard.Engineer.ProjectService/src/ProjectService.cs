using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Linq;
using System.Linq;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.EventBroker;

using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Infrastructure;

using System.Diagnostics;

// for RegEx
using System.Text.RegularExpressions;
using System.Reflection;
using System.Globalization;


namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    /// <summary>
    /// Project Service is responsible for handling project specific tasks like
    /// creating, opening, saving and activating the project data.
    /// </summary>
    [Service(typeof(IProjectService))]
    public class ProjectService : IProjectService, IValidator, IDisposable
    {
        private const string _pgm2restart_UI = "restart.exe";
        public const string _StandardProjectsDir = @"Engineer\Projects\";
        public const string _RuntimeProjectDir = @"RT\";
        public const string _MyExtension = ".sef";
        public const string _MyExtFilter = "SIGUARD Engineering File |*";
        public const string _GraphicsConfigFileName = "GraphicConfig.xml";
        public const string _GraphicsSchemaFileName = "GraphicConfig.xsd";
        public const string _PDPConfigFileName = "PDP_Config.xml";
        public const string _PDPSchemaFileName = "PDP_Config.xsd";
        public const string _PDPConfigTempFileName = "PDP_ConfigTemp.xml";
        // defaults for new projects
        public const string _TemplateProjectDir = @"Engineer\_Template\";
        public const string _TemplateXmlFileName = "PDP_Config.xml";
        public const string _TemplateXsdFileName = "PDP_Config.xsd";
        public const string _TemplateGraphicsXmlFileName = "GraphicConfig.xml";
        public const string _TemplateGraphicsXsdFileName = "GraphicConfig.xsd";
        public const string _TemplateSefFileName = "_Template.sef";
        private const int _MaxUndoSteps = 100;
        private string projectName = "";
        private string projectPath = "";
        private string rootPath = "";
        private string archivePathPermanent = "";
        private string archivePathRing = "";
        private string runtimePath = "";
        private string sefPath = "";
        private string pdpConfigPath = "";
        private string pdpConfigRTPath = "";
        private string pdpSchemaPath = "";
        private string pdpSchemaRTPath = "";
        private string pdpTempConfigPath = "";
        private string graphicConfigPath = "";
        private string graphicConfigRTPath = "";
        private string graphicSchemaPath = "";
        private string graphicSchemaRTPath = "";
        private string installpath = "";
        private XMLConfigHandler xmlHandler = new XMLConfigHandler();
        private IValidationService _ValidatorService = null;

        private Font printFont = null;
        private StreamReader streamToPrint = null;

        private bool _bProjectLoaded = false;
        private ConfigDataUndoWrapper _HistoryDecorator;
        private IDHandler idhandler;

        private uint _SavedMeasurementID = 0;        
        private int _CalcTreeviewIndex = -1;

        // StatusFlags
        private bool can_save = false;

        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;

        public ProjectService()
        {
            rootPath = Siemens.Energy.Siguard.Engineer.Common.Library.IniFileHandler.getPath(Common.Library.IniFileHandler.KeySelector.ProjectPath);
            installpath = Siemens.Energy.Siguard.Engineer.Common.Library.IniFileHandler.getPath(Common.Library.IniFileHandler.KeySelector.InstallPath);
            archivePathPermanent = Siemens.Energy.Siguard.Engineer.Common.Library.IniFileHandler.getPath(Common.Library.IniFileHandler.KeySelector.PermanentArchivePath);
            archivePathRing = Siemens.Energy.Siguard.Engineer.Common.Library.IniFileHandler.getPath(Common.Library.IniFileHandler.KeySelector.RingArchivePath);
            // A blank config wrapped in the undo history exists from construction, so the data
            // properties never return null, even before a project is opened.
            ConfigData config = new ConfigData();

            config.CommonV20Deprecated.Archive.PathToRingBuffer = archivePathRing;
            // Only the permanent buffer gets a subfolder appended, e.g. D:\Arch\ becomes
            // D:\Arch\ArchivePerm. The ring path is used as read.
            config.CommonV20Deprecated.Archive.PathToPermanentBuffer = archivePathPermanent + "ArchivePerm";

            // init history stack
            _HistoryDecorator = new ConfigDataUndoWrapper(config, this);            
        }


        [ServiceDependency()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        public IValidationService ValidationService
        {
            set
            {
                // Called by CAB when the dependency is injected. It registers this service so that
                // Validate is called on validation runs.
                _ValidatorService = value;
                _ValidatorService.AddValidator(this);
            }
        }

        #region IProjectService Members

        public bool CheckBeforeExit()
        {
            // True when nothing is unsaved.
            return !can_save;
        }

        public bool IsProjectReady()
        {
            // Always false.
            return false;
        }

        public uint GetUniqueId()
        {
            if (idhandler != null)
            {
                uint temp = idhandler.getNextID();
                // An id freed by a delete or a save is in use again once Undo brings its item back.
                while (this._HistoryDecorator.IsIdUsed(temp))
                {
                    temp = idhandler.getNextID();
                }
                return (temp);
            }
            else
            {
                // Without an opened project there is no handler, and 1 is returned every time.
                return 1;
            }
        }

        public void FreeUniqueId(uint Id)
        {
            // Needs a project to have been opened, because idhandler is set only in
            // openProjectFile.
            idhandler.delID(Id);
        }       

        /// <summary>
        /// Create a performance test project, also saved to a file
        /// </summary>
        /// <param name="projName"></param>
        /// <returns></returns>
        public bool CreatePerformanceTest(string projName)
        {
            PerformanceTest_HELPER pth = new PerformanceTest_HELPER();
            // No PMUs means no test project.
            if( pth.GetNoPMUs() <= 0 )
            {
                return false;
            }
#if PERFORMANCE_TEST
            string figFN = pth.Build_XML_from_Base64();
#else
            // Build_XML_from_Base64 would decode the test's hidden (Base64) template: it stays out, so
            // no test project is made.
            return false;
            string figFN;
#endif
            figFN = pth.Generate_PerformanceTest(figFN, pth.GetNoPMUs() );
            if(figFN==null)
            {
                return false;
            }
            // post-delete of calculations
            XMLConfigHandler xml = new XMLConfigHandler();
            IConfigData ConfigData = xml.Read(figFN, null);
            int iCount = 0;
            foreach (KeyValuePair<long, List<long>> kvp in pth.deprecatedCalculatedObject)
            {
                // A nonzero key deletes the whole calculation (connection -1). Key 0 instead
                // deletes each listed connection.
                if (kvp.Key != 0)
                {
                    ConfigData.DeleteCalculation((uint)kvp.Key,-1);
                }
                else
                {
                    foreach (long lconn in kvp.Value)
                    {
                        ConfigData.DeleteCalculation((uint)kvp.Key,lconn );
                    }
                }
                iCount++;
                // Pauses 100 ms after every 50 entries, so 200 entries add 400 ms.
                if ((iCount % 50) == 0)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            xml.Write(ConfigData, figFN);

            // show this to the user
            if (figFN != null)
            {
                if (MessageBox.Show("Performance data has been successfully generated into the file " + figFN, "Do you want to open the performance data? ", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    ProcessStartInfo psi = new ProcessStartInfo("notepad.exe", figFN);
                    psi.WindowStyle = ProcessWindowStyle.Maximized;
                    Process p = Process.Start(psi);
                    // Waits on the UI thread until Notepad is closed.
                    p.WaitForExit();
                }
            }
            // The generated file replaces the template as the project's config.
            bool ret = CreateProjectFiles( projName, figFN);
            if (ret == true)
            {
                ret = this.openProjectFile(this.sefPath);
                if (ret == true)
                {
                    this.ProjectReady(this, new EventArgs());
                }

                // Title text is the prefix followed by the project name in quotes, with the
                // surrounding blanks kept.
                string projferstatustext = String.Format(m_Ci,"  {0}   \"{1}\" ",  " SIGUARD PDP Engineer Project: ", ProjectName.ToString());
                this.Titlebar(this, new Infrastructure.Interface.EventArgs<string>(projferstatustext));
            }

            return ret;
        }


        /// <summary>
        /// Creates Project on disk.
        /// Call this if user wants to create new Project.
        /// </summary>
        /// <param name="projName">Name of Project</param>
        /// <returns>true=Operation successful</returns>
        public bool CreateProject(string projName)
        {
            bool ret = CreateProjectFiles( projName, null );
            if (ret == true)
            {
                ret = this.openProjectFile(this.sefPath);
                if (ret == true)
                {
                    this.ProjectReady(this, new EventArgs());
                }

                string projferstatustext = String.Format(m_Ci,"  {0}   \"{1}\" ",  " SIGUARD PDP Engineer Project: ", ProjectName.ToString());
                this.Titlebar(this, new Infrastructure.Interface.EventArgs<string>(projferstatustext));
            }

            return ret;
        }

        public void PreparePrinting()
        {

            int maxSize = 90; // # of characters before wrapping

            // if no project selected, return
            if (String.IsNullOrEmpty(this.pdpConfigPath))
            {
                return;
            }

            StreamReader streamIn = new StreamReader(this.pdpConfigPath);                                                                        
            // The print file is "Print.xml" in the project folder, beside PDP_Config.xml.
            string currentProject = Path.GetFileNameWithoutExtension(PDPConfigFileName);
            string printConfigFile = this.pdpConfigPath.Replace(PDPConfigFileName, PDPConfigFileName.Replace(currentProject, "Print"));
            
            if (File.Exists(printConfigFile))
            {
                File.Delete(printConfigFile);
            }

            StreamWriter streamOut = new StreamWriter(printConfigFile);
                        
            string fileLineFromFile = string.Empty; // from original
            while ((fileLineFromFile = streamIn.ReadLine()) != null)
            {                
                if (fileLineFromFile.Length > maxSize)
                {
                    string startString = string.Empty;
                    startString = fileLineFromFile.Substring(0, Math.Min(fileLineFromFile.Length,maxSize));

                    // Each pass writes a chunk of at most 90 characters and strips it from the
                    // line. A 200-character line with no repeated chunk comes out as 90, 90 and 20
                    // characters.
                    do
                    {
                        streamOut.WriteLine(startString);
                        fileLineFromFile = fileLineFromFile.Replace(startString, "");
                        if (fileLineFromFile.Length < 1) break;

                        startString = fileLineFromFile.Substring(0, Math.Min(fileLineFromFile.Length, maxSize));


                    } while (true);
                }
                else
                {
                    streamOut.WriteLine(fileLineFromFile);
                }
                
            }
            streamIn.Close();
            streamOut.Close();          
        }

        public void printPage(object sender, PrintPageEventArgs ev)
        {
            float linesPerPage = 0;
            float yPos = 0;
            int count = 0;
            float leftMargin = ev.MarginBounds.Left;
            float topMargin = ev.MarginBounds.Top;
            string line = null;

            if (printFont == null)
            {
                printFont = new Font("Arial", 10);
            }

            // The reader and font are kept between calls, so each PrintPage event resumes where
            // the previous page stopped. The reader is closed after the last page, so the next
            // print starts at the top; the font is released in Dispose. The file read is the one
            // PreparePrinting wrote.
            if (streamToPrint == null)
            {
                streamToPrint = new StreamReader(this.pdpConfigPath.Replace(PDPConfigFileName, "Print.xml"));
            }

                //Calculate the number of lines per page.
                linesPerPage = ev.MarginBounds.Height / printFont.GetHeight(ev.Graphics);
                            

                // Print each line of the file.
                while (count < linesPerPage &&
                    ((line = streamToPrint.ReadLine()) != null))
                {
                    yPos = topMargin + (count *
                        printFont.GetHeight(ev.Graphics));
                    ev.Graphics.DrawString(line, printFont, Brushes.Black,
                        leftMargin, yPos, new StringFormat());
                    count++;
                }

                // If more lines exist, print another page.
                if (line != null)
                    ev.HasMorePages = true;
                else
                {
                    ev.HasMorePages = false;
                    streamToPrint.Close();
                    streamToPrint = null;
                }
            }

        /// <summary>
        /// Return the path to the PDP_Config.xml of the current project
        /// </summary>
        /// <returns></returns>
        public string GetRTConfig()
        {
            return pdpConfigPath;
        }

        /// <summary>
        /// Get the Path and File of the Xml template
        /// </summary>
        /// <returns></returns>
        public string GetTemplateXmlFileName()
        {
            return TemplateDir + _TemplateXmlFileName;
        }

        /// <summary>
        /// Get the installation directory, which holds the configuration tools
        /// </summary>
        /// <returns></returns>
        public string GetConfigDirectoryName()
        {
            return installpath;
        }

        /// <summary>
        /// Get the Path and File of the Graphic Xml template
        /// </summary>
        /// <returns></returns>
        public string GetGraphicTemplateXmlFileName()
        {
            return TemplateDir + _TemplateGraphicsXmlFileName;
        }

        /// <summary>
        /// Get the Path and File of the Graphic Xml template Schema
        /// </summary>
        /// <returns></returns>
        public string GetGraphicTemplateXsdFilename()
        {
            return TemplateDir + _TemplateGraphicsXsdFileName;
        }


        /// <summary>
        /// Get the Path and File of the Graphic Xml  Schema
        /// </summary>
        /// <returns></returns>
        public string GetGraphicXsdFilename()
        {
            return graphicSchemaPath;
        }


        /// <summary>
        /// True only when the runtime config exists, names this project on its root and is
        /// read-only. OpenProject leaves this state after pulling the runtime changes.
        /// </summary>
        public bool RTmight_be_prevented_from_working()
        {
            string filename = this.pdpConfigRTPath;

            if (System.IO.File.Exists(filename))
            {
                XElement aXMLfile = XElement.Load(filename);

                var res = from s in aXMLfile.Attributes()
                          where s.Name == XMLConfigHandler.kaProjectName
                          where s.Value == this.projectName
                          select new { ProjectNameP = s }
                          into x
                          select x;

                int iCount = res.Count();

                if (iCount > 0)
                {
                    FileAttributes attr = File.GetAttributes(filename);
                    if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Open an existing project.
        /// Call this if user wants to open a project.
        /// </summary>
        /// <param name="FileName">Filename of the project to open</param>
        /// <returns>true=Operation successful</returns>
        public bool OpenProject(string FileName)
        {
            // Paths are cut at backslashes below; a path of this machine (e.g. from the file
            // dialog) is turned into that form, which MONO_IOMAP=all opens on Linux.
            FileName = FileName.Replace(System.IO.Path.DirectorySeparatorChar, '\\');
            string projdir = System.IO.Path.GetDirectoryName(FileName);

            // Only the last folder of the path is compared with the file name. For example,
            // ...\Projects\Alpha\Beta.sef compares "Alpha" with "Beta".
            if (projdir.IndexOf('\\') >= 0)
            {
                projdir = projdir.Substring(projdir.LastIndexOf('\\') + 1, projdir.Length - projdir.LastIndexOf('\\') - 1);

                string sefname = System.IO.Path.GetFileNameWithoutExtension(FileName);

                // The sef path is rebuilt from the folder name, so saveProjectFiles then looks for
                // ...\Alpha\Alpha.sef, not the opened file, and refuses to save if it is missing.
                if (projdir != sefname)
                {
                    if (MessageBox.Show("The name of the project does not match the name of the directory.  You will never be able to save such a project.  Do you want that? ",
                        "Press 'Yes' (changes will not be permanent) or 'No' (do not load this project) ", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                }
            }

            // The old history is dropped and ProjectEmpty fired before any file of the new project
            // is read. Declining at the prompt above leaves the current project untouched.
            this._HistoryDecorator.Clear();
            


            this.ProjectEmpty(this, new EventArgs());
            
            // Must run before the runtime check, since pdpConfigRTPath and pdpConfigPath are
            // derived here.
            setProjectNameFromFileName(FileName);

            string pdpconfigfilename = this.pdpConfigRTPath;

            if (System.IO.File.Exists(pdpconfigfilename))
            {
                XElement aXMLfile = XElement.Load(pdpconfigfilename);

                // Only attributes of the root element are looked at. The name and value match is
                // exact and case-sensitive, so "Alpha" and "alpha" count as different projects.
                var res = from s in aXMLfile.Attributes()
                          where s.Name == XMLConfigHandler.kaProjectName
                          where s.Value == this.projectName
                          select new { ProjectNameP = s }
                          into x
                          select x;

                int iCount = res.Count();

                if (iCount > 0)
                {
                    // The runtime copy of the config doubles as an in-use marker. When it names
                    // this project and is not yet read-only, the runtime's state is pulled into
                    // the project and the runtime file is then locked. If it is already read-only
                    // this block is skipped, so the pull happens only on the first open after an
                    // activation.
                    if ((System.IO.File.GetAttributes(pdpconfigfilename) & (FileAttributes.ReadOnly)) != FileAttributes.ReadOnly)
                    {
                        FileAttributes attr;
                        try
                        {
                            // Read-only is cleared on the project config first, because File.Copy
                            // with overwrite fails on a read-only target.
                            attr = File.GetAttributes(this.pdpConfigPath);
                            attr &= ~(FileAttributes.ReadOnly);
                            File.SetAttributes(this.pdpConfigPath, attr);
                            MessageBox.Show(" By opening the project which is in use by SIGUARD PDP Server the SIGUARD PDP UI is not able to do changes (e.g. limit settings) until you activate your changes done in Engineer.  ", "Changes of SIGUARD PDP UI are blocked", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // Overwrites the project's config with the runtime one, so changes
                            // made by the runtime since activation replace what the project had
                            // stored.
                            File.Copy(pdpconfigfilename, this.pdpConfigPath, true);
                            RevisionTrace.Write(String.Format(m_Ci," Copied {0} to {1} . Reason: Same Project is in use in Runtime. ",pdpconfigfilename,this.pdpConfigPath));
                            // SetAttributes replaces the whole attribute set, so the runtime file
                            // ends up with ReadOnly alone. RTmight_be_prevented_from_working
                            // reports exactly this state.
                            File.SetAttributes(pdpconfigfilename, FileAttributes.ReadOnly);
                        }
                        catch( Exception ex )
                        {
                            ErrorInfoHandler.Show(" Cannot set Read-Only Attribute on Project in Runtime " + ex.ToString(), " OpenProject " );
                            throw;
                        }
                    }
                }
                // Runs whenever the runtime config exists, whether or not it names this project,
                // and leaves the project config writable for a later save.
                FileAttributes attr2 = File.GetAttributes(this.pdpConfigPath);
                attr2 &= ~(FileAttributes.ReadOnly);
                File.SetAttributes(this.pdpConfigPath, attr2);                    
               
            }


            bool bRet = openProjectFile(FileName);
            if (bRet == true)
            {
                this.ProjectReady(this, new EventArgs());
                string projferstatustext = String.Format(m_Ci, "  {0}   \"{1}\" ", " SIGUARD PDP Engineer Project: ", ProjectName.ToString());
                this.Titlebar(this, new Infrastructure.Interface.EventArgs<string>(projferstatustext));
            }


            return bRet;
        }

        /// <summary>
        /// Save Project on disk.
        /// Call this if user wants to save.
        /// </summary>
        /// <returns>true=Operation successful</returns>
        public bool SaveProject()
        {
            // Validation is started first, but its outcome does not stop the save.
            this.StartValidation(this,new EventArgs()); // event must be without parameters
                          
            bool ret = saveProjectFiles();
            if (ret == true)
            {
                // Unsaved changes are cleared only when the write succeeded.
                can_save = false;
                this.ProjectReady(this, new EventArgs());
            }
            return ret;

        }
       

        /// <summary>
        /// Activate the project to runtime. This means that this
        /// project becomes the acting one
        /// </summary>
        /// <returns>true if successful</returns>
        public bool ActivateProject()
        {
            string s1 = "You are going to activate your changes to SIGUARD PDP Server. This needs a restart of the SIGUARD PDP Services. Are you sure you want to do this? Yes: the SIGUARD PDP Services will be restarted and the Engineer will be closed No: the SIGUARD PDP UI is not able to do changes (e.g. limit settings) furthermore. ";


            if (MessageBox.Show(s1, "Restart of SIGUARD PDP Server is needed", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;


            // Files are copied before the restart program is launched. If the copy fails, nothing
            // is started.
            bool bret = this.activateProject();

            if ( bret == true )
            {
                string bindir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                // The restart program is looked for next to the executing assembly.
                string restartpath = System.IO.Path.Combine(bindir, _pgm2restart_UI);

                // Builds one quoted argument, e.g.
                // "-xml:D:\Data\Engineer\Projects\Alpha\PDP_Config.xml", so spaces in the path
                // stay together. The project config path is passed, not the runtime copy.
                string pgparams = "\"";
                pgparams += "-xml:";
                pgparams += this.pdpConfigPath;
                pgparams += "\"";

                ProcessStartInfo psi = new ProcessStartInfo(restartpath, pgparams);
                psi.WindowStyle = ProcessWindowStyle.Normal;

                try
                {
                    Process.Start(psi);
                }
                catch(Exception e )
                {
                    // These four Process.Start failures are shown, but activation is still
                    // reported as successful because the files were already copied. Any other
                    // exception propagates.
                    if (e is InvalidOperationException || e is ArgumentNullException || e is System.ComponentModel.Win32Exception || e is ObjectDisposedException )
                    {
                        ErrorInfoHandler.Show(e.Message + e.StackTrace, "Error starting restart.exe");
                    }
                    else
                        throw;
                }
            }

            return bret;
        }

        /// <summary>
        /// Close the project currently active
        /// </summary>
        /// <returns>must return true</returns>
        public bool CloseProject()
        {
            this._HistoryDecorator.Clear();
            this._bProjectLoaded = false;


            this.ProjectEmpty(this, new EventArgs());

            // Runs after _bProjectLoaded is cleared, so Validate reports only NOPROJECT.
            this.StartValidation(this, new EventArgs()); // Causes clearing of validation message box

            return true;
        }

        #region History/undo

        public void UndoProject()
        {
            bool bRet = _HistoryDecorator.Undo();
            if (bRet)
            {
                // Notification must include all type of updates!!!!
                sProjectUpdateData des = new sProjectUpdateData();
                // Reason ALL, because an undo step can revert any kind of data.
                des.Reason = eProjectUpdateReason.ALL;
                des.UpdateType = this._HistoryDecorator.CurrentUpdateType;
                this.ProjectUpdate(this, new DataEventArgs<sProjectUpdateData>(des));
            }
        }

        public string Check_4_New_Item(Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes tt)
        {
            return _HistoryDecorator.Check_4_New_Item( tt );
        }

        public void RedoProject()
        {
            bool bRet = _HistoryDecorator.Redo();
            if (bRet)
            {
                // Notification must include all type of updates!!!!
                sProjectUpdateData des = new sProjectUpdateData();
                des.Reason = eProjectUpdateReason.ALL;
                des.UpdateType = this._HistoryDecorator.CurrentUpdateType;
                this.ProjectUpdate(this, new DataEventArgs<sProjectUpdateData>(des));
            }
        }
        #endregion



        /// <summary>
        /// Save Status function returns true if there are still
        /// unsaved changes in the project.
        /// </summary>
        /// <returns></returns>
        public bool CanSave()
        {
            return this.can_save;
        }

        /// <summary>
        /// Return true if there are still state changes in the history stack
        /// </summary>
        /// <returns></returns>
        public bool CanUndo()
        {
            return this._HistoryDecorator.CanUndo();
        }

        /// <summary>
        /// Return true if a redo operation is possible
        /// </summary>
        /// <returns></returns>
        public bool CanRedo()
        {
            return this._HistoryDecorator.CanRedo();
        }

        /// <summary>
        /// Calling this method will produce an event to be fired to
        /// all registered modules.
        /// </summary>
        /// <param name="module"></param>
        public void ProjectDataUpdate(eProjectUpdateType module)
        {
            // Any data update marks the project as unsaved.
            can_save = true;
                       
            sProjectUpdateData sPUData = new sProjectUpdateData();
            sPUData.Reason = eProjectUpdateReason.DATA;
            sPUData.UpdateType = module;
            
            this.ProjectUpdate(this, new DataEventArgs<sProjectUpdateData>(sPUData));
        }

        /// <summary>
        /// Provides the directory of the open project
        /// </summary>
        public string ProjectDir
        {
            get
            {
                return projectPath;
            }
        }

        /// <summary>
        /// Provides the name of the open project
        /// </summary>
        public string ProjectName
        {
            get
            {
                return projectName;
            }
        }

        /// <summary>
        /// Provides the directory where projects are saved by default
        /// </summary>
        public string ProjectsDir
        {
            get
            {
                return rootPath + ProjectService._StandardProjectsDir;
            }
        }

        /// <summary>
        /// Provides the installation directory
        /// </summary>
        public string InstallPath
        {
            get
            {
                return installpath;
            }
        }

        /// <summary>
        /// Provides the directory where templates are saved by default
        /// </summary>
        public string TemplateDir
        {
            get
            {
                return rootPath + ProjectService._TemplateProjectDir;
            }
        }

        /// <summary>
        /// Provides the directory where runtime projects are saved by default
        /// </summary>
        public string RuntimeDir
        {
            get
            {
                return rootPath + ProjectService._RuntimeProjectDir;
            }
        }

        /// <summary>
        /// Provides the name of the My extension
        /// </summary>
        public string MyExtension
        {
            get
            {
                return ProjectService._MyExtension;
            }
        }

        /// <summary>
        /// Provides the file filter of the My extension
        /// </summary>
        public string MyExtFilter
        {
            get
            {
                return ProjectService._MyExtFilter + ProjectService._MyExtension;
            }
        }

        public string GraphicsFileName
        {
            get
            {
                return this.graphicConfigPath;
            }
        }

        public string PDPConfigFileName
        {
            get
            {
                return ProjectService._PDPConfigFileName;
            }
        }

        public string PDPConfigTempFileName
        {
            get
            {
                return ProjectService._PDPConfigTempFileName;
            }
        }

        public uint SavedMeasurementID
        {
            get
            {
                return _SavedMeasurementID;
            }
            set
            {
                _SavedMeasurementID = value;
            }
        }

        public int CalcTreeviewIndex
        {
            get
            {
                return _CalcTreeviewIndex;
            }
            set
            {
                _CalcTreeviewIndex = value;
            }
        }


        /// <summary>
        /// This and the data properties below all return the same undo wrapper, so every edit goes
        /// through the history.
        /// </summary>
        public IConfigData GraphicData
        {
            get
            {
                return this._HistoryDecorator;
            }
        }

      
        /// <summary>
        /// Get the GraphService packing all together
        /// </summary>
        public IGEService GeService
        {
            get
            {
                return this._HistoryDecorator.GraphicService;
            }
            set
            {
                this._HistoryDecorator.GraphicService = value;
            }
        }

        public IConfigData PMUConfigData { get { return _HistoryDecorator; } }
        public IConfigData DataDistributionData { get { return _HistoryDecorator; } }
        public IConfigData CalculationConfigData { get { return _HistoryDecorator; } }
        public IConfigData ApplicationConfigData { get { return _HistoryDecorator; } }

        #endregion
        #region support functions
        
        /// <summary>
        /// Removes the read-only attribute of the file
        /// </summary>
        /// <param name="filename"></param>
        public void GrantAccessToFile(string filename)
        {
            // Missing files are skipped silently, so this can be called before the runtime folder
            // holds any file.
            if (!System.IO.File.Exists(filename)) return;
            
            FileAttributes attr = File.GetAttributes(filename);
            attr &= ~(FileAttributes.ReadOnly);
            File.SetAttributes(filename, attr);
        }

        /// <summary>
        /// make the config file accessible for runtime
        /// </summary>
        public void GrantAccessToProductionFiles(bool copy)
        {
            GrantAccessToFile(pdpConfigRTPath);
            GrantAccessToFile(pdpSchemaRTPath);
            GrantAccessToFile(graphicConfigRTPath);
            GrantAccessToFile(graphicSchemaRTPath);
            if (copy == true)
            {
                // Copy order is config, schema, graphic config, graphic schema. A failure midway
                // leaves the earlier files already replaced in the runtime folder.
                File.Copy(pdpConfigPath, pdpConfigRTPath, true);
                Siemens.Energy.Siguard.Engineer.Common.Library.RevisionTrace.Write(String.Format(m_Ci,"Activate: File {0} has been copied to {1}", pdpConfigPath, pdpConfigRTPath));
                File.Copy(pdpSchemaPath, pdpSchemaRTPath, true);
                Siemens.Energy.Siguard.Engineer.Common.Library.RevisionTrace.Write(String.Format(m_Ci,"Activate: File {0} has been copied to {1}", pdpSchemaPath, pdpSchemaRTPath));
                File.Copy(graphicConfigPath, graphicConfigRTPath, true);
                Siemens.Energy.Siguard.Engineer.Common.Library.RevisionTrace.Write(String.Format(m_Ci,"Activate: File {0} has been copied to {1}", graphicConfigPath, graphicConfigRTPath));
                File.Copy(graphicSchemaPath, graphicSchemaRTPath, true);
                Siemens.Energy.Siguard.Engineer.Common.Library.RevisionTrace.Write(String.Format(m_Ci,"Activate: File {0} has been copied to {1}", graphicSchemaPath, graphicSchemaRTPath));
            }
        }

        public void Print()
        {
        }

        #endregion
        #region private methods

        /// <summary>
        /// The packaging of the file system required for creating a project.
        /// </summary>
        /// <param name="ProjectName"></param>
        /// <param name="performanceTestFN"></param>
        /// <returns></returns>
        private bool CreateProjectFiles(String ProjectName, String performanceTestFN)
        {
            try
            {
                bool ret = false;
                // For example, rootPath D:\Data\ and name Alpha give
                // D:\Data\Engineer\Projects\Alpha\Alpha.sef. The folder and the file share the
                // name, which getSEFPath relies on later.
                string projectFileName = rootPath + _StandardProjectsDir + ProjectName + @"\" + ProjectName + _MyExtension;
                setProjectNameFromFileName(projectFileName);

                string defaultPath = TemplateDir;

                string defaultXml = defaultPath + _TemplateXmlFileName;
                string defaultSchema = defaultPath + _TemplateXsdFileName;
                string defaultGraphicsXml = defaultPath + _TemplateGraphicsXmlFileName;
                string defaultGraphicsSchema = defaultPath + _TemplateGraphicsXsdFileName;

                // An existing folder means the project exists. The folder is created before the
                // files, so a failure below leaves it behind and a retry with the same name is
                // refused here.
                if (!Directory.Exists(projectPath))
                {
                    Directory.CreateDirectory(projectPath);
                }
                else
                {
                    MessageBox.Show(" You cannot create the same project for a second time. ", "CreateProject");
                    return false;
                }

                try
                {

                    // The sef file is created empty. Save only checks that it exists.
                    if (File.Exists(sefPath)) File.Delete(sefPath);
                    FileStream fs = File.Create(sefPath);
                    if (fs != null)
                    {
                        fs.Close();
                    }
                    GrantAccessToFile(sefPath);

                    
                    // A performance test file, when given, takes the template's place.
                    File.Copy((performanceTestFN == null)?defaultXml:performanceTestFN, pdpConfigPath, true);
                    GrantAccessToFile(pdpConfigPath);
                    File.Copy(defaultSchema, pdpSchemaPath, true);
                    GrantAccessToFile(pdpSchemaPath);

                    // may be the performance test template
                    XmlTextReader existingReader = new XmlTextReader(pdpConfigPath);
                    // No external resources are resolved while reading.
                    existingReader.XmlResolver = null;
                    XmlSerializer configReader = new XmlSerializer(typeof(PDP_CONFIG.PDP_CONFIG));
                    PDP_CONFIG.PDP_CONFIG configData = (PDP_CONFIG.PDP_CONFIG)configReader.Deserialize(existingReader);
                    existingReader.Close();

                    // adapt the paths to the path of the installation computer
                    configData.Common.Archive.pathToRingBuffer  = IniFileHandler.getPath( IniFileHandler.KeySelector.RingArchivePath );
                    configData.Common.Archive.pathToPermanentBuffer = IniFileHandler.getPath(IniFileHandler.KeySelector.PermanentArchivePath); 
                    configData.Common.Archive.pathToCSV         = IniFileHandler.getPath(IniFileHandler.KeySelector.ExportPath); 

                    StreamWriter newConfigReader = new StreamWriter(pdpConfigPath);
                    configReader.Serialize(newConfigReader, configData);
                    newConfigReader.Close();

                    File.Copy(defaultGraphicsXml, graphicConfigPath, true);
                    GrantAccessToFile(graphicConfigPath);
                    File.Copy(defaultGraphicsSchema, graphicSchemaPath, true);
                    GrantAccessToFile(graphicSchemaPath);
                }
                catch (IOException e)
                {
                    // IOException is reported as false. Any other exception is shown and rethrown
                    // by the outer catch.
                    ErrorInfoHandler.Show("IOException in createProjectFile: " + e.ToString(), "ProjectService.createProjectFiles");
                    ret = false;
                    return ret;
                }
                ret = true;
                return ret;
            }
            catch (Exception e)
            {
                ErrorInfoHandler.Show(" Severe Error in createProjectFiles " + e.Message, "ProjectService");
                throw;
            }
        }

        /// <summary>
        /// The packaging of the file system required for opening a project.
        /// </summary>
        /// <param name="projectFile"></param>
        /// <returns></returns>
        private bool openProjectFile(string projectFile)
        {
            try
            {
                bool ret = false;
            
                // A missing project file returns false without any message.
                if (!File.Exists(projectFile)) return ret;
                
                setProjectNameFromFileName(projectFile);
                // A new IDHandler is created for each opened project. Until the first open,
                // GetUniqueId returns 1 and FreeUniqueId has no handler to call.
                this.idhandler = new IDHandler(projectFile);

                if (!File.Exists(pdpConfigPath))
                {
                    ErrorInfoHandler.Show("Config file not found: " + pdpConfigPath, "ProjectService.openProjectFile");
                    return ret;
                }
                if (!File.Exists(pdpSchemaPath))
                {
                    ErrorInfoHandler.Show("Schema file not found: " + pdpSchemaPath, "ProjectService.openProjectFile");
                    return ret;
                }

                // Schema validation of the stored config gates the whole load. If it fails, the
                // history is not touched here and false is returned.
                ret = xmlHandler.Validate(pdpConfigPath, pdpSchemaPath);
                if (ret == true)
                {
                    IConfigData configData = xmlHandler.Read(pdpConfigPath, GetTemplateXmlFileName());
            
                   {
                        configData.ProjectName = ProjectName;
                        // All four helpers are created together, keyed on statistics_helper alone.
                        if (configData.statistics_helper == null)
                        {
                            configData.iccp_helper = new ICCP_HELPER(configData, pdpConfigPath);
                            configData.psr_helper = new PSR_HELPER(configData, pdpConfigPath);
                            configData.statistics_helper = new STATISTICS_HELPER(configData, pdpConfigPath);
                            configData.opc_helper = new OPC_HELPER(configData, pdpConfigPath);
                        }
                        configData.statistics_helper.ProjectService = this;
                        
                        // The loaded data becomes the first generation. ProjectLoad is fired only
                        // after the data is in the history, so subscribers read the new project.
                        _HistoryDecorator.Clear();
                        _HistoryDecorator.AddNewGeneration(configData);
                        _HistoryDecorator.CurrentUpdateType = eProjectUpdateType.PMU;
                        this.ProjectLoad(this, new EventArgs());
                        
                        //first generation is geo

                        _HistoryDecorator.AddFirstGeoGeneration();
                        try
                        {
                            // IDs in the loaded data are registered and the ID file rewritten
                            // before statistic blocks are created. A false result only shows a
                            // message and the load goes on.
                            if (UpdateIDFile(idhandler) == false)
                            {                                
                                ErrorInfoHandler.Show("Trouble in writing IDFile. Check file access rights", "ProjectService.openProjectFile");
                                
                            }
                        }
                        catch( Exception err )
                        {
                            ErrorInfoHandler.Show("Cannot Update the ID File for " + projectFile + err.Message + err.StackTrace, "openProjectFile");
                            throw;
                        }

                        configData.statistics_helper.createStatisticBlocks(configData);
                        // The data with statistic blocks starts the history anew as its first
                        // generation, which is tagged PMU again (the restart tags it INVALID), so an
                        // undo back to the opened data refreshes the PMU tab.
                        _HistoryDecorator.AddNewGeneration(configData);
                        _HistoryDecorator.CurrentUpdateType = eProjectUpdateType.PMU;
                       

                        // Set helper instance to next generation
                        this._HistoryDecorator.statistics_helper.ProjectService = this;
                        this._HistoryDecorator.iccp_helper.ProjectService = this;
                        this._HistoryDecorator.psr_helper.ProjectService = this;
                        this._HistoryDecorator.opc_helper.ProjectService = this;

                        // The check goes through PDP_ConfigTemp.xml, whose validation becomes the
                        // return value. The project's own config file is not rewritten on open.
                        ret = xmlHandler.Write(this._HistoryDecorator, pdpTempConfigPath);

                        if (ret)
                        {
                            ret = xmlHandler.Validate(pdpTempConfigPath, pdpSchemaPath);
                        }

                        // Set whenever the stored config was valid, even if the temp write or its
                        // validation failed.
                        _bProjectLoaded = true;
                    }
                }

                // Runs whether or not validation passed.
                this.ApplicationConfigData.ProjectName = ProjectName;

                return ret;
            }
            catch (Exception e)
            {
                ErrorInfoHandler.Show(" Severe Error in OpenProjectFile " + e.Message + e.StackTrace.ToString(), " ProjectService ");
                throw;
            }
        }

        /// <summary>
        /// The packaging of the file system required for saving a project.
        /// </summary>
        /// <returns></returns>
        private bool saveProjectFiles()
        {
            try
            {
                bool ret = false;
                // ProjectSave is raised before the checks below, so subscribers run even when the
                // save stops because a file is missing.
                this.ProjectSave(this, new EventArgs());

                if (!File.Exists(sefPath))
                {
                    MessageBox.Show(String.Format(m_Ci, "File  {0} does not exist. Cannot save Project. ", sefPath));
                    return ret;
                }
                if (!File.Exists(pdpConfigPath))
                {
                    MessageBox.Show(String.Format(m_Ci, "File  {0} does not exist. Cannot save Project. ", pdpConfigPath));
                    ret = false;
                    return ret;
                }

                string newpdpmoved_temp =  this.pdpConfigPath.Replace(this.PDPConfigFileName, this.PDPConfigTempFileName);
                File.Copy(pdpConfigPath, newpdpmoved_temp, true);

                this._HistoryDecorator.statistics_helper.ProjectService = this;
                ret = xmlHandler.Write(this._HistoryDecorator, pdpConfigPath);

                // Update ID File smartly with ID range
                if (UpdateIDFile(idhandler) == false)
                {
                    MessageBox.Show(String.Format(m_Ci, "Trouble in writing IDFile. Check file access rights. ", this.pdpConfigPath));
                }

                return ret;
            }
            catch (Exception e)
            {
                ErrorInfoHandler.Show(" Severe Error in saveProjectFiles " + e.Message + e.StackTrace.ToString(), " ProjectService " );
                throw;
            }
        }

        /// <summary>
        /// The packaging of the file system required for closing a project.
        /// </summary>
        /// <returns></returns>
        static private bool closeProjectFile()
        {
            bool ret = true;
            return ret;
        }

        /// <summary>
        /// The packaging of the file system required for activating a project.
        /// </summary>
        /// <returns></returns>
        private bool activateProject()
        {
            try
            {
                // Copy configured file to runtime directory.
                bool ret = false;
                try
                {
                    // Creates the runtime folder on first activation.
                    if (!Directory.Exists(runtimePath))
                    {
                        RevisionTrace.Write(String.Format(m_Ci, "Trying to create RT-Path {0} ", runtimePath));
                        Directory.CreateDirectory(runtimePath);
                    }
                }
                catch( Exception e )
                {
                    // The inner catches show a message and rethrow. The outer catch then shows a
                    // second message and turns the failure into false.
                    ErrorInfoHandler.Show( "Exception! " + e.ToString(), "ProjectService.activateProject 1");
                    throw;
                }


                try
                {
                    // Runtime files lose read-only first, because File.Copy with overwrite fails
                    // on a read-only target. This also ends the in-use lock set by OpenProject.
                    this.GrantAccessToProductionFiles(true);
                    // File.Copy carries the source's attributes over, so read-only is cleared
                    // again on the copied runtime config.
                    this.GrantAccessToFile(pdpConfigRTPath);
                }
                catch (Exception e)
                {
                    ErrorInfoHandler.Show( "Exception! " + e.ToString(), "ProjectService.activateProject 2");
                    throw;
                }
                ret = true;
                return ret;
            }
            catch (Exception e)
            {
                ErrorInfoHandler.Show(" Severe Error in activateProject " + e.Message, " ProjectService " );

                return false;
            }
        }

        /// <summary>
        /// This function updates the ID file in case the project is saved
        /// </summary>
        /// <returns>Return true id file has been writte correctly</returns>
        private bool UpdateIDFile(IDHandler idh)
        {
            try
            {
                bool bRet = true;
                // add measurement IDs
                for (int i = 0; i <= this._HistoryDecorator.NoMeasurements; i++)
                {
                    // Registers every ID still in use before unused ones are deleted, so
                    // delUnusedIDs keeps these.
                    idh.checkID(this._HistoryDecorator.Measurements[i].ID);
                }


                // add calculation IDs
                for (int i = 0; i <= this._HistoryDecorator.NoCalculations; i++)
                {
                    idh.checkID(this._HistoryDecorator.Calculations[i].ID);
                }


                // add nose curve IDs
                for (int i = 0; i <= this._HistoryDecorator.NoNoseCurves; i++)
                {
                    idh.checkID(this._HistoryDecorator.NCs[i].ID);
                }


                // add statistic IDs
                if (this._HistoryDecorator.statistics != null && this._HistoryDecorator.statistics.Items != null)
                {
                    foreach (PDP_CONFIG.tMeasurement item in this._HistoryDecorator.statistics.Items)
                    {
                        // Only analog statistic items contribute IDs.
                        if (item as PDP_CONFIG.PDP_CONFIGStatisticObjectsStatisticAnalog != null)
                        {
                            idh.checkID((uint)item.id);
                        }
                    }
                }

                // add PSS ID
                idh.checkID(this._HistoryDecorator.PSS.ID);

                // delete IDs, which are not used anymore
                idh.delUnusedIDs(this._HistoryDecorator);

                // write idf
                bool ret = idh.WriteIDFile();
                if (ret == false)
                {
                    bRet = false;
                }

                return bRet;
            }
            catch( Exception e )
            {
                ErrorInfoHandler.Show(" Severe Error in UpdateIDFile " + e.Message +  e.StackTrace.ToString(), "ProjectService" );
                throw;
            }
        }

        private void setProjectNameFromFileName(String fileName)
        {
            // Splits a path like D:\Data\Engineer\Projects\Alpha\Alpha.sef into projectPath
            // "D:\Data\Engineer\Projects\Alpha\" and projectName "Alpha". The name comes from the
            // folder, not from the file. A file name without any backslash makes Substring throw
            // ArgumentOutOfRangeException.
            projectPath = fileName.Substring(0, fileName.LastIndexOf(@"\"));
            int index = projectPath.LastIndexOf(@"\") + 1;
            projectName = projectPath.Substring(index, projectPath.Length - index);
            projectPath += @"\";
            // Order matters here, because getSEFPath reads the projectName field set just above.
            sefPath = getSEFPath(fileName);
            pdpConfigPath = getPDPConfigPath(fileName);
            pdpSchemaPath = getPDPSchemaPath(fileName);
            pdpTempConfigPath = getPDPConfigTempPath(fileName);
            graphicConfigPath = getGraphicConfigPath(fileName);
            graphicSchemaPath = getGraphicSchemaPath(fileName);
            // rootPath is concatenated directly, so it must end with a backslash. runtimePath then
            // ends with "\" and the getters below keep it whole, giving e.g.
            // D:\Data\RT\PDP_Config.xml.
            runtimePath = rootPath + ProjectService._RuntimeProjectDir;
            pdpConfigRTPath = getPDPConfigPath(runtimePath);
            pdpSchemaRTPath = getPDPSchemaPath(runtimePath);
            graphicConfigRTPath = getGraphicConfigPath(runtimePath);
            graphicSchemaRTPath = getGraphicSchemaPath(runtimePath);
        }

        private String getSEFPath(String fileName)
        {
            // The sef name always follows the folder name, so ...\Alpha\Beta.sef yields
            // ...\Alpha\Alpha.sef.
            return fileName.Substring(0, fileName.LastIndexOf(@"\") + 1) + projectName + _MyExtension;
        }

        private static string getPDPConfigPath(string fileName)
        {
            // Keeps everything up to and including the last backslash and appends the fixed file
            // name. This works both for a file path and for a folder path ending in "\".
            return fileName.Substring(0, fileName.LastIndexOf(@"\") + 1) + _PDPConfigFileName;
        }

        private static string getPDPSchemaPath(string fileName)
        {
            return fileName.Substring(0, fileName.LastIndexOf(@"\") + 1) + _PDPSchemaFileName;
        }

        private static string getGraphicConfigPath(string fileName)
        {
            return fileName.Substring(0, fileName.LastIndexOf(@"\") + 1) + _GraphicsConfigFileName;
        }

        private static string getGraphicSchemaPath(string fileName)
        {
            return fileName.Substring(0, fileName.LastIndexOf(@"\") + 1) + _GraphicsSchemaFileName;
        }

        private static string getPDPConfigTempPath(string fileName)
        {
            return fileName.Substring(0, fileName.LastIndexOf(@"\") + 1) + _PDPConfigTempFileName;
        }
        #endregion
        #region Events
        /// <summary>
        /// Event  which  sends a new status text for the titlebar.
        /// </summary>
        [EventPublication(EventTopicNames.Titlebar, PublicationScope.Global)]
        public event EventHandler<EventArgs> Titlebar;

        /// <summary>
        /// Event that the project is ready
        /// </summary>
        [EventPublication(EventTopicNames.PROJECTEVENTDATAREADY, PublicationScope.Global)]
        public event EventHandler<EventArgs> ProjectReady;

        /// <summary>
        /// Event that the project is emptied
        /// </summary>
        [EventPublication(EventTopicNames.PROJECTEVENTDATAEMPTY, PublicationScope.Global)]
        public event EventHandler<EventArgs> ProjectEmpty;

        /// <summary>
        /// Event to notify about updates to the project
        /// </summary>
        [EventPublication(EventTopicNames.PROJECTUPDATE, PublicationScope.Global)]
        public event EventHandler<DataEventArgs<sProjectUpdateData>> ProjectUpdate;

        /// <summary>
        /// Event to notify about the loading of a project
        /// </summary>
        [EventPublication(EventTopicNames.PROJECTLOAD, PublicationScope.Global)]
        public event EventHandler<EventArgs> ProjectLoad;

        /// <summary>
        /// Event to notify about the saving of a project
        /// </summary>
        [EventPublication(EventTopicNames.PROJECTSAVE, PublicationScope.Global)]
        public event EventHandler<EventArgs> ProjectSave;

        [EventPublication(EventTopicNames.STARTVALIDATION, PublicationScope.Global)]
        public event EventHandler<EventArgs> StartValidation;

        #endregion Events
        #region IValidator Members

        public IEnumerable<ValidationInfo> Validate()
        {
            List<ValidationInfo> lInfo = new List<ValidationInfo>();
        
            // Before a project is loaded, and after CloseProject, the only result is a single
            // NOPROJECT information.
            if (false == this._bProjectLoaded)
            {
                lInfo.Add(new ValidationInfo(eValidationMsgType.INFORMATION, eValidationTopic.NOPROJECT, "Currently No Project Loaded"));
                return lInfo;
            }
            else
            {
                // Validates the data held in the history, not the saved file. It is serialized to
                // a temporary file, checked against the project schema and then deleted.
                string fn = System.IO.Path.GetTempFileName().Replace(".tmp", ".xml");

                // call the service under ValidatorService to validate
                this._HistoryDecorator.statistics_helper.ProjectService = this;
                xmlHandler.Write(this._HistoryDecorator, fn);
                
                List<ValidationInfo> lInfoX = xmlHandler.InfoValidate(fn, pdpSchemaPath);
                System.IO.File.Delete(fn);

                if (lInfoX != null)
                    foreach (ValidationInfo sval in lInfoX)
                    {
                        if (sval.CoreException != null)
                        {
                            if( !this.InvalidXmlKeyRefError(sval.CoreException) )
                                lInfo.Add(sval);
                        }
                        else
                            lInfo.Add(sval);
                    }
            }
            return lInfo;
        }




        /// <summary>
        /// should avoid messages concerning "KeyRef" errors with unresolvable global measurement IDs,
        /// which are valid for the application server
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        private bool InvalidXmlKeyRefError(Exception ex)
        {
            bool retval = false;
            string pattern = @"[0-9]+";
            RegexOptions options = RegexOptions.IgnoreCase;

            try
            {
                Type e = typeof(System.Xml.Schema.XmlSchemaValidationException);

                // private property of the exception class XmlSchemaValidationException
                PropertyInfo info = e.GetProperty("GetRes", BindingFlags.NonPublic | BindingFlags.Instance);
                if (info != null)
                {
                    object val = info.GetValue(ex, null);
                    if (val != null)
                    {
                        // Only unresolved key-ref errors are candidates for suppression.
                        if (val.ToString() == "Sch_UnresolvedKeyref")
                        {
                            // Only the first number found in the message decides. If it names a
                            // known measurement the error is dropped, otherwise it is kept, and
                            // later numbers are never checked.
                            MatchCollection matches = Regex.Matches(ex.Message, pattern, options);
                            foreach (Match m in matches)
                            {
                                string ss = m.ToString();
                                // A digit run beyond int range throws OverflowException, which is
                                // not among the types swallowed below and so propagates out of
                                // Validate.
                                string nam = this.ApplicationConfigData.GetNameOfMeasurement(int.Parse(ss, m_Ci));
                                
                                if( string.IsNullOrEmpty(nam) == true )
                                {
                                    break;
                                }
                                
                                retval = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex1)
            {
                // Reflection failures leave retval false, so the validation message is reported
                // rather than hidden.
                if (ex1 is ArgumentException || ex1 is TargetException || ex1 is MethodAccessException || ex1 is TargetInvocationException )
                {
                    // OK, do nothing
                }
                else
                    throw;

            }
            return retval;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the print reader and font. printPage creates them again on the next print.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                
                if (this.streamToPrint != null)
                {
                    this.streamToPrint.Dispose();
                    this.streamToPrint = null;
                }

                if (this.printFont != null)
                {
                    this.printFont.Dispose();
                    printFont = null;
                }

                // free managed resources
            }
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
