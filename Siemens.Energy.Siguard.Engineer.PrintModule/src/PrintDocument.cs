/*
 * Builds a printable report of a PMU configuration and sends it to the paper printer formatter.
 * printtest gets the formatter through Init, then CreateTheDocument fills one document in a fixed
 * order from the IConfigData passed in: PMU devices, calculations, applications, communication and
 * graphics. Each section is written as headings, parameter lines and DataTable tables. Across the
 * configuration, a count named No... holds the highest valid index, so loops run from 0 to it
 * inclusive and -1 means the list is empty. CalculationService must be set before printing when
 * calculations exist, and ProjectService must be set always, since the graphics section reads its
 * file name.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Siemens.Energy.Printing;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using System;
using PDP_CONFIG;

namespace Siemens.Energy.Siguard.Engineer.PrintModule
{
    /// <summary>
    /// Printer for one configuration. SelectedFormatter is set again by Init on every print. The
    /// two service properties must be assigned by the caller beforehand, because the calculation
    /// and graphics sections call them directly.
    /// </summary>
    public class PrintDocument
    {
        /// <summary>
        /// Formatter chosen by Init. printtest reads only its Name, to ask a second factory for the
        /// device formatter, so this field is null until Init has run.
        /// </summary>
        IFormatter SelectedFormatter;

        private ICalculationService m_CalculationService;
        /// <summary>
        /// Used only by AddCalculations, to look up each calculation's function. It must be set
        /// before printtest whenever the configuration has a calculation, that is, when
        /// NoCalculations is not -1.
        /// </summary>
        public ICalculationService CalculationService
        {
            get
            {
                return m_CalculationService;
            }
            set
            {
                m_CalculationService = value;
            }
        }

        private IProjectService m_ProjectService;
        /// <summary>
        /// Supplies GraphicsFileName to AddGraphics. That section runs on every print, so this must
        /// be set before printtest even when no other part of the report needs it.
        /// </summary>
        public IProjectService ProjectService
        {
            get
            {
                return m_ProjectService;
            }
            set
            {
                m_ProjectService = value;
            }
        }

        /// <summary>
        /// Entry point: picks the formatter, builds the full document from cd and prints it. Two
        /// separate FormatterFactory instances are used. The one in Init looks the formatter up by
        /// its key, and the one here selects the device formatter by that formatter's Name. If
        /// building fails, CreateTheDocument shows the error and rethrows it, so Print is never
        /// reached with a partial document.
        /// </summary>
        public void printtest(IConfigData cd)
        {

            // Must run before the lines below, which read SelectedFormatter.Name.
            Init();
            // create a new formatter factory
            FormatterFactory factory = new FormatterFactory();
            // create a new formatter to device
            IFormatterToDevice outputFormatter = factory.SelectFormatter(SelectedFormatter.Name) as IFormatterToDevice;
            // create a document
            outputFormatter.Print(CreateTheDocument(cd),true);

        }

        /// <summary>
        /// Looks up the formatter stored under the key below in the factory's Formatters collection
        /// and keeps it in SelectedFormatter for printtest. The key has to match a formatter that
        /// the factory registers.
        /// </summary>
        void Init()
        {
            // create a new formatter factory
            FormatterFactory factory = new FormatterFactory();
            string uri = "Paper printer";
            SelectedFormatter = factory.Formatters[uri] as IFormatter;
        }

        /// <summary>
        /// Creates a document titled with the project name, sets its defaults and date format, then
        /// appends the sections. Each of the first four sections starts on a new portrait page;
        /// graphics follows communication on the same page. Every section starts at heading level 1
        /// and nests its own subheadings at levels 2 to 4 below it. Any exception is shown in an
        /// error dialog with message and stack trace, then rethrown with a bare throw, which keeps
        /// the original stack.
        /// </summary>
        IDocument CreateTheDocument(IConfigData cd)
        {
            // create a new document factory
            DocumentFactory factory = new DocumentFactory();
            // create a document
            IDocument currentDocument = factory.CreateDocument(cd.ProjectName);
            currentDocument.InitDefaults("en-US",false,false);
            // Day first, four-digit year and a 24-hour clock, with a dash between the date and the
            // time.
            currentDocument.DateTimeFormat = "dd.MM.yyyy - HH:mm";

            try
            {
                // add content to the document
                currentDocument.AddNewPage(Orientation.Portrait);
                // The index is added on the first page, before any heading has been written.
                currentDocument.AddIndex();
                AddPMUDevices(currentDocument, 1, cd);

                currentDocument.AddNewPage(Orientation.Portrait);
                AddCalculations(currentDocument, 1, cd);

                currentDocument.AddNewPage(Orientation.Portrait);
                AddApplications(currentDocument, 1, cd);

                currentDocument.AddNewPage(Orientation.Portrait);
                AddCommunications(currentDocument, 1, cd);

                AddGraphics(currentDocument, 1, cd);

                return currentDocument;
            }
            catch (Exception ex)
            {
                ErrorInfoHandler.Show(ex.Message + ex.StackTrace, " Error during Print ");
                throw;
            }
        }


        /// <summary>
        /// Writes one level-2 block per PMU device with its connection parameters. Each block is
        /// followed by one table per PMU of that device, listing the measurements the PMU
        /// references. Nothing is written, not even the heading, when NoPMUDevs is -1. Devices and
        /// PMUs are read by index up to their No counts, so PMUDevs and each PMUs array must hold
        /// at least that count plus one entries.
        /// </summary>
        private static void AddPMUDevices(IDocument currentDocument, int headinglevel, IConfigData cd)
        {
#region PMU Devices
            if (cd.NoPMUDevs != -1)
            {
                currentDocument.AddHeading(headinglevel, "PMU Devices");

                PMUDev[] pmudevs = cd.PMUDevs;
                for (int i = 0; i <= cd.NoPMUDevs; i++)
                {
                    currentDocument.AddHeading(headinglevel + 1, pmudevs[i].name);
                    currentDocument.AddParameter("PMU Device Name:", pmudevs[i].name, 09, FontStyle.Regular);
                    currentDocument.AddParameter("PMU Device ID:", pmudevs[i].PMUDevID.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                    // IPAddr is turned into text with its own ToString. The InvariantCulture
                    // overload on the next line is then applied to a string, which returns it
                    // unchanged.
                    var remoteIP = pmudevs[i].IPAddr.ToString();
                    currentDocument.AddParameter("Remote IP Adress:", remoteIP.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                    currentDocument.AddParameter("Remote Port:", pmudevs[i].IPPort.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                    currentDocument.AddParameter("Reporting Rate:", pmudevs[i].RepRate.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                    currentDocument.AddParameter("Timeout:", pmudevs[i].Timeout.ToString(CultureInfo.InvariantCulture) + " sec", 09, FontStyle.Regular);
                    currentDocument.AddParameter("Connection Type:", pmudevs[i].CommType, 09, FontStyle.Regular);
                    // The local UDP port is printed only when the connection type text equals the
                    // udp enum name exactly. Any other text, including a different casing, skips
                    // this line.
                    if (pmudevs[i].CommType == PMUDev.eCommTypes.udp.ToString())
                    {
                        currentDocument.AddParameter("Local UDP Port:", pmudevs[i].UDPPort.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                    }
                    // An empty text line separates the parameter list from the PMU tables that
                    // follow.
                    currentDocument.AddText("");
                    PMU[] pmus = pmudevs[i].PMUs;
                    for (int j = 0; j <= pmudevs[i].NoPMUs; j++)
                    {
                        // Each PMU gets its own table named after the PMU. The columns alternate
                        // an active flag and a value. The blank-named column is the nominal's
                        // flag, and the columns -3, -2, -1, 1, 2, 3 are the flags for Min3, Min2,
                        // Min1, Max1, Max2 and Max3. GetLineOfMeasurement fills the cells by these
                        // exact names, so renaming a column here needs the same change there.
                        var pmutable = new DataTable(pmus[j].name);
                        pmutable.Columns.Add("Name", typeof(string));
                        pmutable.Columns.Add("Type", typeof(string));
                        pmutable.Columns.Add("Unit", typeof(string));
                        pmutable.Columns.Add("Archive", typeof(bool));
                        pmutable.Columns.Add(" ", typeof(bool));
                        pmutable.Columns.Add("Nominal", typeof(double));
                        pmutable.Columns.Add("-3", typeof(bool));
                        pmutable.Columns.Add("Min3", typeof(double));
                        pmutable.Columns.Add("-2", typeof(bool));
                        pmutable.Columns.Add("Min2", typeof(double));
                        pmutable.Columns.Add("-1", typeof(bool));
                        pmutable.Columns.Add("Min1", typeof(double));
                        pmutable.Columns.Add("1", typeof(bool));
                        pmutable.Columns.Add("Max1", typeof(double));
                        pmutable.Columns.Add("2", typeof(bool));
                        pmutable.Columns.Add("Max2", typeof(double));
                        pmutable.Columns.Add("3", typeof(bool));
                        pmutable.Columns.Add("Max3", typeof(double));
                        pmutable.Columns.Add("Factor PSS", typeof(double));

                        PMU.sRef[] PMURef = pmus[j].Ref;

                        // References are read up to NoRef inclusive. A PMU with NoRef -1 still
                        // gets a table, with headers and no rows, because AddTable below runs
                        // regardless.
                        for (int k = 0; k <= pmus[j].NoRef; k++)
                        {
                            DataRow newrow = pmutable.NewRow();
                            // The row passed in is filled and then returned. When no measurement
                            // with that ID is found within the first NoMeasurements+1 entries, the
                            // method returns null instead of the row, and the reference is left out.
                            newrow = GetLineOfMeasurement(PMURef[k].RefID, cd, newrow);
                            if (newrow != null)
                                pmutable.Rows.Add(newrow);
                        }
                        currentDocument.AddTable(pmutable);
                    }
                }
            }
#endregion
        }

        /// <summary>
        /// Fills row from the measurement with the given ID and returns that same row, stopping at
        /// the first match. Limit indexes 0 to 2 go to Min3, Min2 and Min1, and indexes 3 to 5 go
        /// to Max1, Max2 and Max3, so Limit must have six entries. The PSS factor comes from
        /// GetFactor and is 0 when the measurement is not in the power system state.
        /// </summary>
        private static DataRow GetLineOfMeasurement(long measurementid, IConfigData cd, DataRow row)
        {
            // The counter starts at -1 and is incremented before the check, so it equals the index
            // of the current item. For example, with NoMeasurements 2, items 0, 1 and 2 are
            // checked, and the loop breaks on item 3.
            int tmp_ctr = -1;
            foreach (Measurement measurement in cd.Measurements)
            {
                tmp_ctr++;
                if (tmp_ctr > cd.NoMeasurements)
                    break;
                if (measurement.ID == measurementid)
                {
                    row["Name"] = measurement.Name;
                    row["Type"] = measurement.Type;
                    // The unit text is looked up in the unit table by the measurement's unit type
                    // ID.
                    row["Unit"] = cd.UT.GetUnit(measurement.RefUnitTypeId);
                    row["Archive"] = measurement.Archive;
                    row[" "] = measurement.Nominal.isActive;
                    row["Nominal"] = measurement.Nominal.Value;
                    row["-3"] = measurement.Limit[0].isActive;
                    row["Min3"] = measurement.Limit[0].Value;
                    row["-2"] = measurement.Limit[1].isActive;
                    row["Min2"] = measurement.Limit[1].Value;
                    row["-1"] = measurement.Limit[2].isActive;
                    row["Min1"] = measurement.Limit[2].Value;
                    row["1"] = measurement.Limit[3].isActive;
                    row["Max1"] = measurement.Limit[3].Value;
                    row["2"] = measurement.Limit[4].isActive;
                    row["Max2"] = measurement.Limit[4].Value;
                    row["3"] = measurement.Limit[5].isActive;
                    row["Max3"] = measurement.Limit[5].Value;
                    row["Factor PSS"] = GetFactor(measurementid, cd.PSS);
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the factor stored beside ID in the power system state's parallel RefID and
        /// Factor arrays. It scans indexes 0 to NoOperands and takes the first match. No match, or
        /// NoOperands of -1, gives 0. Example: RefID {7, 9}, Factor {0.5, 2.0}, NoOperands 1 and ID
        /// 9 give 2.0.
        /// </summary>
        private static double GetFactor(long ID, PowerSystemState pss)
        {
            double factor = 0;
            // i is fixed at NoOperands for the whole loop, and tmp_ctr is the index into both
            // arrays.
            for (int i = pss.NoOperands, tmp_ctr = 0; tmp_ctr <= i; tmp_ctr++)
                if (pss.RefID[tmp_ctr] == ID)
                {
                    factor = pss.Factor[tmp_ctr];
                    break;
                }
            return factor;
        }

        /// <summary>
        /// Writes one Calculations table with a row per calculation, in array order up to
        /// NoCalculations. Nothing appears, not even the heading, when NoCalculations is -1. The
        /// method is not static because the formula columns use m_CalculationService.
        /// </summary>
        private void AddCalculations(IDocument currentDocument, int headinglevel, IConfigData cd)
        {
#region Calculations
            Calculation[] CalcArray = cd.Calculations;
            if (cd.NoCalculations != -1)
            {
                currentDocument.AddHeading(headinglevel, "Calculations");
                // add a table
                var table = new DataTable("Calculations");
                // The table is given the invariant locale. The other tables in this class keep the
                // DataTable default.
                table.Locale = CultureInfo.InvariantCulture;
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("Type", typeof(string));
                table.Columns.Add("Unit", typeof(string));
                table.Columns.Add("Archive", typeof(bool));
                table.Columns.Add("Factor", typeof(double));
                table.Columns.Add("Formula's Name", typeof(string));
                table.Columns.Add("Formula", typeof(string));
                table.Columns.Add("Input Measurements", typeof(string));

                for (int i = 0; i <= cd.NoCalculations; i++)
                {
                    DataRow row = table.NewRow();
                    row["Name"] = CalcArray[i].Name;
                    // Type is printed as the display name returned by the shared helper, not as
                    // the raw value.
                    row["Type"] = Common.Helper.Helper.getName(CalcArray[i].Type);
                    row["Unit"] = cd.UT.GetUnit(CalcArray[i].RefUnitTypeId);
                    row["Archive"] = CalcArray[i].Archive;
                    row["Factor"] = CalcArray[i].Factor;
                    // The function lookup runs twice per calculation, once for the description and
                    // once for the formula. A calculation whose formula is not chosen yet has no
                    // function, and both cells stay empty.
                    row["Formula's Name"] = m_CalculationService.GetFunctionOfACalculation(CalcArray[i])?.Description;
                    row["Formula"] = m_CalculationService.GetFunctionOfACalculation(CalcArray[i])?.Formula;
                    // Input names are joined with line breaks, with no break after the last one.
                    // For example, NoRefIDs 2 with inputs A, B and C gives A, break, B, break, C.
                    // With NoRefIDs -1 the loop never runs and the cell stays empty.
                    String measureinput = "";
                    for (int j = 0; j <= CalcArray[i].NoRefIDs; j++)
                    {
                        if (j == CalcArray[i].NoRefIDs)
                        {
                            measureinput += cd.GetNameOfMeasurement(CalcArray[i].Operands[j].RefID);
                        }
                        else
                        {
                            measureinput = measureinput + cd.GetNameOfMeasurement(CalcArray[i].Operands[j].RefID) + "\n";
                        }
                    }
                    row["Input Measurements"] = measureinput;
                    table.Rows.Add(row);
                }
                currentDocument.AddTable(table);
            }
#endregion
        }


        /// <summary>
        /// Writes the Applications section with three optional parts: voltage stability curves,
        /// island state detections and phasor swing recognitions. The first two read arrays with No
        /// counts; the third walks the psrs object graph with foreach. Any exception is shown in a
        /// dialog here and rethrown. CreateTheDocument then shows its own dialog for the same error
        /// before passing it on.
        /// </summary>
        private static void AddApplications(IDocument currentDocument, int headinglevel, IConfigData cd)
        {
#region Applications
            try
            {
                // The Applications heading appears only if at least one of the three counts is 0
                // or more, or psrs holds a phasor swing recognition. NoPSRs is not kept up to
                // date, so the recognitions printed from psrs under this block are checked there.
                if (cd.NoNoseCurves >= 0 || cd.NoISDs >= 0 || cd.NoPSRs >= 0 || (cd.psrs != null && cd.psrs.PSR.Count() > 0))
                {
                currentDocument.AddHeading(headinglevel, "Applications");
                
#region Voltage Stability Curves
                // Nose curves are split by type into two tables, each built in its own pass over
                // the same array. All 1-PMU curves therefore come before all 2-PMU curves,
                // whatever their order in NCs. Curves of any other type appear in neither table.
                if (cd.NoNoseCurves >= 0)
                {
                    currentDocument.AddHeading(headinglevel + 1, "Voltage Stability Curves");
                    Boolean nctypeflag = false;
                    NoseCurve[] NC = cd.NCs;
                    int j;

                    var VSCtable = new DataTable("1 PMU VSCs");
                    for (j = 0; j <= cd.NoNoseCurves; j++)
                    {
                        if (NC[j].Type == NoseCurve.NCType.type1PMU)
                        {
                            // The type heading and the columns are added only on the first
                            // matching curve. If no curve has this type, the table never gets
                            // columns and is not added to the document.
                            if (!nctypeflag)
                            {
                                currentDocument.AddHeading(headinglevel + 2, "Type: 1 PMU");
                                VSCtable.Columns.Add("Name", typeof(string));
                                VSCtable.Columns.Add("Pmax [MW]", typeof(double));
                                VSCtable.Columns.Add("Vmax [kV]", typeof(double));
                                VSCtable.Columns.Add("Input Voltage", typeof(string));
                                VSCtable.Columns.Add("Input Current", typeof(string));
                                VSCtable.Columns.Add("R [Ohm]", typeof(double));
                                VSCtable.Columns.Add("X [Ohm]", typeof(double));
                                VSCtable.Columns.Add("G [µS]", typeof(double));
                                VSCtable.Columns.Add("B [µS]", typeof(double));
                                nctypeflag = true;
                            }
                            // Cells are filled by position, so the order here must match the
                            // Columns.Add calls above.
                            DataRow row = VSCtable.NewRow();
                            row[0] = NC[j].Name;
                            // Pmax is divided by 1000000 and Umax by 1000 to match the MW and kV
                            // headers. For example, Pmax 250000000 prints 250 and Umax 380000
                            // prints 380.
                            row[1] = NC[j].Pmax / 1000000;
                            row[2] = NC[j].Umax / 1000;
                            row[3] = cd.GetNameOfMeasurement(NC[j].VIRefID);
                            row[4] = cd.GetNameOfMeasurement(NC[j].CIRefID);
                            // Line parameters are printed as stored, under the units given in the
                            // column headers.
                            row[5] = NC[j].Line.ROhm;
                            row[6] = NC[j].Line.XOhm;
                            row[7] = NC[j].Line.GMicroSiemens;
                            row[8] = NC[j].Line.BMicroSiemens;
                            VSCtable.Rows.Add(row);
                        }
                    }
                    if (nctypeflag)
                    { currentDocument.AddTable(VSCtable); }

                    // Second pass, for 2-PMU curves. These rows carry output voltage and current
                    // references in place of the line parameters.
                    Boolean nctypeflag2 = false;

                        var VSCtable2 = new DataTable("2 PMU VSCs");
                    
                    for (j = 0; j <= cd.NoNoseCurves; j++)
                    {
                        if (NC[j].Type == NoseCurve.NCType.type2PMU)
                        {
                            if (!nctypeflag2)
                            {
                                currentDocument.AddHeading(headinglevel + 2, "Type: 2 PMUs");
                                VSCtable2.Columns.Add("Name", typeof(string));
                                VSCtable2.Columns.Add("Pmax [MW]", typeof(double));
                                VSCtable2.Columns.Add("Vmax [kV]", typeof(double));
                                VSCtable2.Columns.Add("Input Voltage", typeof(string));
                                VSCtable2.Columns.Add("Input Current", typeof(string));
                                VSCtable2.Columns.Add("Output Voltage", typeof(string));
                                VSCtable2.Columns.Add("Output Current", typeof(string));
                                nctypeflag2 = true;
                            }
                            DataRow row = VSCtable2.NewRow();
                            row[0] = NC[j].Name;
                            row[1] = NC[j].Pmax / 1000000;
                            row[2] = NC[j].Umax / 1000;
                            row[3] = cd.GetNameOfMeasurement(NC[j].VIRefID);
                            row[4] = cd.GetNameOfMeasurement(NC[j].CIRefID);
                            row[5] = cd.GetNameOfMeasurement(NC[j].VORefID);
                            row[6] = cd.GetNameOfMeasurement(NC[j].CORefID);
                            VSCtable2.Rows.Add(row);
                        }
                    }
                    if (nctypeflag2)
                    { currentDocument.AddTable(VSCtable2); }
                    #endregion
                }

#region Island State Detection
                // Each island state detection gets a heading, its parameters and a Sites table.
                // Job[0] is read as the static job: it supplies the frequency inputs and both of
                // its limits. Job[1] is read as the dynamic job: it supplies the df/dt inputs. Job
                // must therefore hold two entries, with at least two limits in Job[0] and one in
                // Job[1].
                if (cd.NoISDs >= 0)
                {
                    currentDocument.AddHeading(headinglevel + 1, "Island State Detections");

                    for (int j = 0; j <= cd.NoISDs; j++)
                    {
                        currentDocument.AddHeading(headinglevel + 2, cd.ISDs[j].Name);
                        currentDocument.AddParameter("Active", cd.ISDs[j].IsActive.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);

                        currentDocument.AddParameter("Time Constant (Static)", cd.ISDs[j].Job[0].FilterTimeConstant.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                        currentDocument.AddParameter("Time Constant (Dynamic)", cd.ISDs[j].Job[1].FilterTimeConstant.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);

                        // Limits[1] of the static job is printed as the network split limit and
                        // Limits[0] as the potential split limit, so the printed order differs
                        // from the array order.
                        currentDocument.AddParameter("Limit for Network Split", cd.ISDs[j].Job[0].Limits[1].Value.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                        currentDocument.AddParameter("Limit for Potential Network Split (Static)", cd.ISDs[j].Job[0].Limits[0].Value.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                        currentDocument.AddParameter("Limit for Potential Network Split (Dynamic)", cd.ISDs[j].Job[1].Limits[0].Value.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                        currentDocument.AddText("");
#region sites
                        // The Site column is typed double and holds the raw RefSiteID, not a site
                        // name.
                        var table = new DataTable("Sites");
                        table.Columns.Add("Site", typeof(double));
                        table.Columns.Add("f", typeof(string));
                        table.Columns.Add("df/dt", typeof(string));

                        // One row per static input. The inner loop looks for a dynamic input on
                        // the same site. f and df/dt are set only when such an input is found, so
                        // a site missing from Job[1] prints with both cells empty. If several
                        // dynamic inputs share the site, the last one wins. Example: static sites
                        // {1, 2} and dynamic sites {2} give row 1 with empty cells and row 2 with
                        // both names.
                        for (int i = 0; i <= cd.ISDs[j].Job[0].NoInputs; i++)
                        {
                            DataRow row = table.NewRow();
                            row["Site"] = cd.ISDs[j].Job[0].Input[i].RefSiteID;
                            for (int l = 0; l <= cd.ISDs[j].Job[1].NoInputs; l++)
                            {
                                if (cd.ISDs[j].Job[0].Input[i].RefSiteID == cd.ISDs[j].Job[1].Input[l].RefSiteID)
                                {
                                    row["f"] = cd.GetNameOfMeasurement(cd.ISDs[j].Job[0].Input[i].RefID);
                                    row["df/dt"] = cd.GetNameOfMeasurement(cd.ISDs[j].Job[1].Input[l].RefID);
                                }
                            }
                            table.Rows.Add(row);
                        }
                        currentDocument.AddTable(table);
#endregion
                    }
                }
#endregion
#region Phasor Swing Recognition
                if (cd.psrs != null && cd.psrs.PSR.Count() > 0)
                {
                    // One block per recognition, in the order of the PSR collection. Each
                    // recognition's jobs are nested one heading level deeper.
                    currentDocument.AddHeading(headinglevel + 1, "Phasor Swing Recognitions");
                    foreach (PDP_CONFIGApplicationsPSRsPSR psr in cd.psrs.PSR)
                    {
                        currentDocument.AddHeading(headinglevel + 2, psr.name);
                        currentDocument.AddParameter("Active", psr.isActive.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                        currentDocument.AddParameter("ISD:", psr.isEnabledISD.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                        currentDocument.AddParameter("PSR Mode:", psr.inputMode.ToString(), 09, FontStyle.Regular);
                        currentDocument.AddParameter("PSR Timeout:", psr.timeoutInMs.ToString(CultureInfo.InvariantCulture) + "ms", 09, FontStyle.Regular);

                        currentDocument.AddText("");
#region PSR Jobs
                        foreach (PDP_CONFIGApplicationsPSRsPSRJob psrj in psr.Jobs)
                        {
                            currentDocument.AddHeading(headinglevel + 3, psrj.name);
                            string InputOneName = "", InputTwoName = "", UnitName = "";
                            #region Names
                            // Active power jobs pair a voltage with a current and report the
                            // nominal in W; phase angle jobs compare two voltages and report the
                            // nominal in degrees (as the PSR editor names its input columns).
                            // These names also become the column headers of the Inputs table.
                            if (psrj.jobMode == PDP_CONFIG.tPSRJobMode.ActivePower)
                            {
                                InputOneName = "Voltage"; InputTwoName = "Current"; UnitName = "W";
                            }
                            else
                            { InputOneName = "Voltage 1"; InputTwoName = "Voltage 2"; UnitName = "°"; }
                            #endregion

                            currentDocument.AddParameter("Active", psrj.isActive.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                            currentDocument.AddParameter("ISD:", psrj.isUsingISD.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);

                            currentDocument.AddParameter("Job Mode:", psrj.jobMode.ToString(), 09, FontStyle.Regular);

                            // The unit chosen above is appended without a space, so a nominal of
                            // 50 in a phase angle job prints as 50°.
                            currentDocument.AddParameter("Nominal:", psrj.PSMagnitude.nominal.ToString(CultureInfo.InvariantCulture) + UnitName, 09, FontStyle.Regular);
                            currentDocument.AddText("");

                            #region Thresholds

                            // Four fixed rows: alarm and warning for magnitude, then alarm and
                            // warning for damping ratio, each with its value and active flag.
                            var Thresholdtable = new DataTable("Thresholds");
                            Thresholdtable.Columns.Add("Threshold", typeof(string));
                            Thresholdtable.Columns.Add("Value", typeof(float));
                            Thresholdtable.Columns.Add("Active", typeof(bool));


                            DataRow ThresholdRow = Thresholdtable.NewRow();
                            ThresholdRow["Threshold"] = "Magnitude / Alarm";
                            ThresholdRow["Value"] = psrj.PSMagnitude.PSMagnitudeAlarm.value;
                            ThresholdRow["Active"] = psrj.PSMagnitude.PSMagnitudeAlarm.isActive;
                            Thresholdtable.Rows.Add(ThresholdRow);

                            ThresholdRow = Thresholdtable.NewRow();
                            ThresholdRow["Threshold"] = "Magnitude / Warning";
                            ThresholdRow["Value"] = psrj.PSMagnitude.PSMagnitudeWarning.value;
                            ThresholdRow["Active"] = psrj.PSMagnitude.PSMagnitudeWarning.isActive;
                            Thresholdtable.Rows.Add(ThresholdRow);

                            ThresholdRow = Thresholdtable.NewRow();
                            ThresholdRow["Threshold"] = "Damping Ratio / Alarm";
                            ThresholdRow["Value"] = psrj.PSDampingRatio.PSDampingRatioAlarm.value;
                            ThresholdRow["Active"] = psrj.PSDampingRatio.PSDampingRatioAlarm.isActive;
                            Thresholdtable.Rows.Add(ThresholdRow);

                            ThresholdRow = Thresholdtable.NewRow();
                            ThresholdRow["Threshold"] = "Damping Ratio / Warning";
                            ThresholdRow["Value"] = psrj.PSDampingRatio.PSDampingRatioWarning.value;
                            ThresholdRow["Active"] = psrj.PSDampingRatio.PSDampingRatioWarning.isActive;
                            Thresholdtable.Rows.Add(ThresholdRow);

                            currentDocument.AddTable(Thresholdtable);

                            #endregion

                            currentDocument.AddText("");

                            #region Inputs

                            // The Inputs table has one row per phase, L1, L2 and L3, and one
                            // column per input group, headed with the names chosen above. The rows
                            // are created first, filled by index, and added to the table only
                            // after all groups are done.
                            var Inputstable = new DataTable("Inputs");
                            Inputstable.Columns.Add("Inputs", typeof(string));
                            Inputstable.Columns.Add(InputOneName, typeof(string));
                            Inputstable.Columns.Add(InputTwoName, typeof(string));
                            // The foreach only supplies three passes; each row is stored through
                            // the separate index j.
                            DataRow[] InputsRows = new DataRow[3];
                            int j = 0;
                            foreach (DataRow drow in InputsRows)
                            { InputsRows[j++] = Inputstable.NewRow(); }
                            InputsRows[0][0] = "L1";
                            InputsRows[1][0] = "L2";
                            InputsRows[2][0] = "L3";

                            // column starts at 1 because column 0 holds the phase labels. The code
                            // relies on at most two input groups of at most three inputs each,
                            // matching the two named columns and the three rows.
                            int column = 1;
                            foreach (PDP_CONFIGApplicationsPSRsPSRJobInputGroup psrjinputgroup in psrj.InputGroups)
                            {
                                // A null group ends the walk, so any groups after it are left out
                                // and their column stays empty.
                                if (psrjinputgroup == null)                                 
                                    break;
                                int row=0;
                                foreach (PDP_CONFIGApplicationsPSRsPSRJobInputGroupInput psrjinput in psrjinputgroup.Input)
                                {
                                    long output;
                                    // refID is text. A value that does not parse as a long gives
                                    // an empty cell but still moves to the next row, so later
                                    // inputs keep their phase positions.
                                    if (long.TryParse(psrjinput.refID, out output))
                                    {
                                        InputsRows[row++][column] = cd.GetNameOfMeasurement(output);
                                    }
                                    else
                                    {
                                        InputsRows[row++][column] =  "";
                                    }
                                }
                                column++;
                            }


                            // Rows are added to the table in L1, L2, L3 order.
                            j = 0;
                            foreach (DataRow drow in InputsRows)
                            { Inputstable.Rows.Add(InputsRows[j++]); }


                            currentDocument.AddTable(Inputstable);
                            #endregion

                            currentDocument.AddText("");

                            #region Spectral Data Sets
                            int SpecDataSetsRows = psrj.SpectralDataSets.SpectralDataSet.Count();
                            #endregion

                            #region PS Events
                            // One row per event, holding the event type and its active flag.
                            var Eventtable = new DataTable("Events");
                            Eventtable.Columns.Add("Event", typeof(string));
                            Eventtable.Columns.Add("Active", typeof(bool));

                            foreach (PDP_CONFIGApplicationsPSRsPSRJobPSEvent psevent in psrj.PSEvents)
                            {
                                DataRow row = Eventtable.NewRow();
                                row["Event"] = psevent.type;
                                row["Active"] = psevent.isActive;

                                Eventtable.Rows.Add(row);
                            }

                            currentDocument.AddTable(Eventtable);


                            currentDocument.AddText("");

                            #endregion

                            #region PSModes
                            // The repetition rate and the number of samples are placed in the
                            // table name rather than in columns.
                            DataTable PSModesTable = new DataTable("Modes     Rep. Rate: " + psrj.PSModes.repRate.ToString() + "Hz,     Number of Samples: " + psrj.PSModes.noOfSamples.ToString());
                            PSModesTable.Columns.Add("Name", typeof(string));
                            PSModesTable.Columns.Add("Min f", typeof(float));
                            PSModesTable.Columns.Add("Max f", typeof(float));
                            PSModesTable.Columns.Add("Frequency Y/N", typeof(bool));

                            // Labels given to a mode's outputs in the order they are matched among
                            // the application results. The first matched output is Frequency, the
                            // second Magnitude, and so on. The counter restarts for each mode.
                            String[] Output_Types = new String[] { "Frequency", "Magnitude", "Damping Ratio", "Degree of Exposure" };

                            var PSMOutputTable = new DataTable("Outputs");
                            PSMOutputTable.Columns.Add("Mode", typeof(string));
                            PSMOutputTable.Columns.Add("Type", typeof(string));
                            PSMOutputTable.Columns.Add("Name", typeof(string));
                            PSMOutputTable.Columns.Add("Archive", typeof(bool));

                            // Every mode adds one row to the modes table and one row per output to
                            // the outputs table. Both tables cover the whole job.
                            foreach (PDP_CONFIGApplicationsPSRsPSRJobPSModesPSMode psmode in psrj.PSModes.PSMode)
                            {

                                DataRow row = PSModesTable.NewRow();
                                row["Name"] = psmode.name;
                                row["Min f"] = psmode.minFrequency;
                                row["Max f"] = psmode.maxFrequency;
                                // This column shows whether a maximum frequency was specified, not
                                // a frequency value.
                                row["Frequency Y/N"] = psmode.maxFrequencySpecified;
                                PSModesTable.Rows.Add(row);

                                int outputtmp=0;
                                foreach (PDP_CONFIGApplicationsPSRsPSRJobPSModesPSModeOutput psmodeoutput in psmode.Outputs)
                                {
                                    DataRow outputrow = PSMOutputTable.NewRow();
                                    outputrow["Mode"] = psmode.name;

                                    var refID = psmodeoutput.refID;
                                    uint refIDparsed = 0;
                                    // A refID that is not an unsigned number is treated as 0 and
                                    // then matched like any other ID.
                                    if (!uint.TryParse(refID, out refIDparsed))
                                    {
                                        refIDparsed = 0;
                                    }

                                    // Scans results 0 to NoApplicationResults and stops at the
                                    // first one with the parsed ID. An output with no match still
                                    // adds a row holding only the mode name, and it does not
                                    // advance the label counter. For example, outputs A (match), B
                                    // (no match) and C (match) get Frequency, empty and Magnitude.
                                    // The code relies on at most four matched outputs per mode,
                                    // one per label.
                                    for (int i = 0; i <= cd.NoApplicationResults; i++)
                                    {
                                        if (cd.ApplicationResults[i].ID == refIDparsed)
                                        {
                                            outputrow["Type"] = Output_Types[outputtmp++];
                                            outputrow["Name"] = cd.ApplicationResults[i].Name;
                                            outputrow["Archive"] = cd.ApplicationResults[i].Archive;
                                            break;
                                        }
                                    }
                                    PSMOutputTable.Rows.Add(outputrow);
                                }
                            }

                            // The modes table is printed before the outputs table.
                            currentDocument.AddTable(PSModesTable);
                            currentDocument.AddTable(PSMOutputTable);

                            currentDocument.AddText("");
#endregion
                        }
#endregion

                    }
                    
                    #endregion
                }
                }
            }
            catch (Exception ex)
            {
                ErrorInfoHandler.Show(ex.Message + ex.StackTrace, " AddApplicatons ");
                throw ex;
            }
#endregion
        }

        /// <summary>
        /// Writes the Communication heading and up to three parts: ICCP servers, PDC servers and
        /// the OPC server, each only when configured. The heading itself is written even when none
        /// of them is present.
        /// </summary>
        private static void AddCommunications(IDocument currentDocument, int headinglevel, IConfigData cd)
        {
            currentDocument.AddHeading(headinglevel, "Communication");
            // Maps an incidence key name to the flag text used in the ICCP event rows. It covers
            // seven keys. An event with any other key makes the dictionary lookup for the event
            // row throw, and CreateTheDocument then reports the error.
            var EventTypeDescription = new Dictionary<string, string>();
            EventTypeDescription[tIncidenceKey.IEC61850_dFdt.ToString()] = ICCP_1stPage_FLAGS.DERIVATIVE.ToString();
            EventTypeDescription[tIncidenceKey.IEC61850_fmorethan.ToString()] = ICCP_1stPage_FLAGS.OVER.ToString();
            EventTypeDescription[tIncidenceKey.IEC61850_flessthan.ToString()] = ICCP_1stPage_FLAGS.UNDER.ToString();
            EventTypeDescription[tIncidenceKey.IEC61850_F1toF2.ToString()] = ICCP_1stPage_FLAGS.RANGE.ToString();
            EventTypeDescription[tIncidenceKey.IEC61850_poweron.ToString()] = ICCP_1stPage_FLAGS.POWER_ON.ToString();
            EventTypeDescription[tIncidenceKey.IEC61850_poweroff.ToString()] = ICCP_1stPage_FLAGS.POWER_OFF.ToString();
            EventTypeDescription[tIncidenceKey.IEC61850_PoPowerMore.ToString()] = ICCP_1stPage_FLAGS.PLUS.ToString();

        #region ICCP
            // ICCP is printed only when the iccp node exists and lists at least one server. Each
            // server gets its parameters, a Measurements table and a Group Events table.
            if (cd.iccp != null && cd.iccp.ICCPServer.Count() > 0)
            {
            
            currentDocument.AddHeading(headinglevel + 1, "ICCP");
            foreach (PDP_CONFIGICCPServersICCPServer iccpserver in cd.iccp.ICCPServer)
            {

                currentDocument.AddHeading(headinglevel + 2, iccpserver.name);
                
                currentDocument.AddParameter("Name:", iccpserver.name, 09, FontStyle.Regular);
                currentDocument.AddParameter("Local Domain Name:", iccpserver.localDomainName, 09, FontStyle.Regular);
                currentDocument.AddParameter("Local AR Name:", iccpserver.localArName, 09, FontStyle.Regular);
                currentDocument.AddParameter("Remote Domain Name:", iccpserver.remoteDomainName, 09, FontStyle.Regular);
                currentDocument.AddParameter("Primary Remote AR Name:", iccpserver.primaryRemoteARName, 09, FontStyle.Regular);
                currentDocument.AddParameter("Alternate Remote AR Name:", iccpserver.alternateRemoteARName, 09, FontStyle.Regular);
                currentDocument.AddParameter("3rd Remote AR Name:", iccpserver.thirdRemoteARName, 09, FontStyle.Regular);
                currentDocument.AddParameter("4th Remote AR Name:", iccpserver.fourthRemoteARName, 09, FontStyle.Regular);
                currentDocument.AddParameter("Maximum MM SPDUSize:", iccpserver.maximumMMSPDUSize, 09, FontStyle.Regular);
                currentDocument.AddParameter("Client Response Timeout:", iccpserver.clientResponseTimeout, 09, FontStyle.Regular);
                currentDocument.AddParameter("Association Request Timeout:", iccpserver.associationRequestTimeout, 09, FontStyle.Regular);
                currentDocument.AddParameter("Association Request Retry:", iccpserver.associationRequestRetry, 09, FontStyle.Regular);
                currentDocument.AddParameter("Initiator:", iccpserver.initiator.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                currentDocument.AddParameter("Link Hearbeat:", iccpserver.linkHeartbeat.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                currentDocument.AddParameter("Link Heartbeatinterval:", iccpserver.linkHeartbeatInterval, 09, FontStyle.Regular);
                currentDocument.AddParameter("ICCP Version:", iccpserver.iccpVersion, 09, FontStyle.Regular);
                currentDocument.AddParameter("ICCP ID:", iccpserver.iccpID.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                currentDocument.AddParameter("Bilateral Table ID:", iccpserver.bilateralTableID, 09, FontStyle.Regular);
                currentDocument.AddParameter("Shortest Periodic Interval:", iccpserver.shortestPeriodicInterval, 09, FontStyle.Regular);
                currentDocument.AddParameter("Server Response Timeout:", iccpserver.serverResponseTimeout, 09, FontStyle.Regular);
                currentDocument.AddParameter("Server Reply Timeout:", iccpserver.serverReplyTimeout, 09, FontStyle.Regular);
                currentDocument.AddText("");


                // Measurements table: a row holding only the measurement name, followed by rows
                // for that measurement's server objects and events with the other columns filled.
                // Each measurement therefore reads as a group.
                var datten = new DataTable();
                datten.Columns.Add("Measurement", typeof(string));
                datten.Columns.Add("ICCP Server Objects", typeof(string));
                datten.Columns.Add("Flags", typeof(string));
                datten.Columns.Add("Invert", typeof(bool));
                datten.Columns.Add("Slope", typeof(float));
                datten.Columns.Add("Offset", typeof(double));
                datten.Columns.Add("Global", typeof(bool));

                // Group Events table: for each event object listed here, one row with its name and
                // scope, then one row per SIGUARDEvent entry it holds.
                var datten2 = new DataTable();
                    datten2.Columns.Add("Object Name", typeof(string));
                    datten2.Columns.Add("Global", typeof(bool));
                    datten2.Columns.Add("Incidence Key", typeof(string));
                    datten2.Columns.Add("Element Type", typeof(string));
                    datten2.Columns.Add("ID", typeof(string));
                    datten2.Columns.Add("Invert", typeof(bool));


                // Distinct measurement IDs in first-seen order: first every server object's refID,
                // then the element ID of each event object whose first SIGUARDEvent entry is a
                // group element. Each ID yields one group in the Measurements table.
                List<long> measids=new List<long>();
                foreach (PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject iccpserverobject in iccpserver.ICCPServerData.ICCPServerObjects)
                {
                    //normale Objects
                    if (!measids.Contains(iccpserverobject.refID))
                        measids.Add(iccpserverobject.refID);
                }

                // Splits the event objects by the element type of their first SIGUARDEvent entry,
                // which must exist. Objects whose first entry is not a group element go to the
                // Group Events table with all their entries. Objects whose first entry is a group
                // element only add its element ID to measids and are printed later under that
                // measurement.
                foreach (PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject iccpsevent in iccpserver.ICCPServerData.ICCPServerEventObjects)
                {
                    //group Events
                    if (iccpsevent.SIGUARDEvent[0].refElementType != tElementType.GROUP_ELEMENT)
                    {
                        DataRow rowforsigevent = datten2.NewRow();
                        rowforsigevent["Object Name"] = iccpsevent.objectName;
                        // Global stays empty when no scope is given.
                        if (iccpsevent.scopeSpecified)
                        {
                            // Global is stored as true when the scope is GLOBAL.
                            var global = tICCPScopeType.GLOBAL.ToString() == iccpsevent.scope.ToString() ? true : false;
                            rowforsigevent["Global"] = global;
                        }
                        datten2.Rows.Add(rowforsigevent);
                        foreach (PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent sigevent in iccpsevent.SIGUARDEvent)
                        {
                            DataRow rowforsig = datten2.NewRow();
                            rowforsig["Incidence Key"] = sigevent.refIncidenceKey;
                            rowforsig["Element Type"] = sigevent.refElementType;
                            // The element ID is turned into a name by the helper, from the ID text
                            // and the element type.
                            rowforsig["ID"] = cd.iccp_helper.GetName4ID(sigevent.refElementID.ToString(CultureInfo.InvariantCulture), sigevent.refElementType, cd);
                            rowforsig["Invert"] = sigevent.invert;
                            datten2.Rows.Add(rowforsig);
                        }
                     }
                    //normale Events
                    else if (!measids.Contains(iccpsevent.SIGUARDEvent[0].refElementID))
                        measids.Add(iccpsevent.SIGUARDEvent[0].refElementID);
                }


                // For each measurement the code writes a name row, then follows one of two paths.
                // If a group-element event refers to the measurement, it takes the event path;
                // otherwise it lists the measurement's plain server objects. eventflag is cleared
                // by any matching event and set again at the end of each pass.
                foreach (long measid in measids)
                {
                    DataRow rowformeas = datten.NewRow();
                    rowformeas["Measurement"] = cd.GetNameOfMeasurement(measid);
                    datten.Rows.Add(rowformeas);

                    bool groupflag = false;
                    bool eventflag = true;
                    //objects für measurements

                    //groups
                    foreach (PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject testevent in iccpserver.ICCPServerData.ICCPServerEventObjects)
                    {
                        // Matches event objects whose first SIGUARDEvent entry is a group element
                        // pointing at this measurement.
                        if (testevent.SIGUARDEvent[0].refElementType == tElementType.GROUP_ELEMENT && testevent.SIGUARDEvent[0].refElementID == measid)
                        {
                            // groupflag makes the measurement's server objects print only once,
                            // before its first matching event, even when several events refer to
                            // the same measurement.
                            if (!groupflag)
                            {
                                foreach (PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject testobject in iccpserver.ICCPServerData.ICCPServerObjects)
                                {
                                    if (testobject.refID == measid)
                                    {
                                        DataRow rowforsigobj = datten.NewRow();
                                        rowforsigobj["ICCP Server Objects"] = testobject.objectName;
                                        //Flags
                                        rowforsigobj["Flags"] = testobject.refType.ToString();

                                        // Invert, Slope, Offset and Global are filled only when
                                        // their Specified flag is set; otherwise the cell stays
                                        // empty.
                                        if (testobject.invertSpecified)
                                            rowforsigobj["Invert"] = testobject.invert;
                                        if (testobject.slopeSpecified)
                                            rowforsigobj["Slope"] = testobject.slope;
                                        if (testobject.offsetSpecified)
                                            rowforsigobj["Offset"] = testobject.offset;
                                        if (testobject.scopeSpecified)
                                        {
                                            var global1 = tICCPScopeType.GLOBAL.ToString() == testobject.scope.ToString() ? true : false;
                                            rowforsigobj["Global"] = global1;
                                        }
                                        datten.Rows.Add(rowforsigobj);
                                    }
                                }
                                groupflag = true;
                            }

                            DataRow rowforevents = datten.NewRow();
                            // The object text is the measurement name, a dot and the flag text for
                            // the event's key. For example, a measurement F1 whose event key is
                            // IEC61850_poweron gets F1, a dot, then the POWER_ON flag text.
                            rowforevents["ICCP Server Objects"] = cd.GetNameOfMeasurement(measid) + "." + EventTypeDescription[testevent.SIGUARDEvent[0].refIncidenceKey.ToString()];
                            rowforevents["Flags"] = EventTypeDescription[testevent.SIGUARDEvent[0].refIncidenceKey.ToString()];                 // Eventname direkt übersetzen

                            if (testevent.scopeSpecified)
                            {
                                var global2 = tICCPScopeType.GLOBAL == testevent.scope ? true : false; //scope von tICCPScopeType
                                rowforevents["Global"] = global2;
                            }
                            datten.Rows.Add(rowforevents);
                            eventflag = false;
                        }
                    }
                    //normale Objects für Measurements
                    if (eventflag)
                    {
                        // Reached only when no group-element event referred to this measurement.
                        // Every server object with this refID is listed.
                        foreach (PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject testobject in iccpserver.ICCPServerData.ICCPServerObjects)
                        {
                            if (testobject.refID == measid)
                            {
                                DataRow rowforsigobj = datten.NewRow();
                                rowforsigobj["ICCP Server Objects"] = testobject.objectName;
                                //Flags
                                rowforsigobj["Flags"] = testobject.refType.ToString();

                                if (testobject.invertSpecified)
                                    rowforsigobj["Invert"] = testobject.invert;
                                if (testobject.slopeSpecified)
                                    rowforsigobj["Slope"] = testobject.slope;
                                if (testobject.offsetSpecified)
                                    rowforsigobj["Offset"] = testobject.offset;
                                if (testobject.scopeSpecified)
                                {
                                    var global3 = tICCPScopeType.GLOBAL == testobject.scope ? true : false;
                                    rowforsigobj["Global"] = global3;
                                }
                                datten.Rows.Add(rowforsigobj);
                            }
                        }
                    }
                    eventflag = true;
                }
                // Both tables are added even when empty, so every server shows both headings.
                currentDocument.AddHeading(headinglevel + 3, "Measurements");
                currentDocument.AddTable(datten);
                currentDocument.AddText("");
                currentDocument.AddHeading(headinglevel + 3, "Group Events");
                currentDocument.AddTable(datten2);

            }
            }
#endregion
            #region PDC
            // Each PDC server gets its parameters and one channel table per PMU server it holds.
            // Nothing is printed when NoPDCServers is -1.
            if (cd.NoPDCServers != -1)
            {
                currentDocument.AddHeading(headinglevel + 1, "PDC Servers");
                for (int i = 0; i <= cd.NoPDCServers; i++)
                {
                    PDCServer pdcserver = cd.PDCServers[i];
                    currentDocument.AddHeading(headinglevel + 2, pdcserver.PDCServerName);
                    currentDocument.AddParameter("PDC Server ID:", pdcserver.PDCServerID.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                    string address = pdcserver.localAddr.ToString();
                    currentDocument.AddParameter("Local IP Adress:", address.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                    address = pdcserver.remoteAddr.ToString();
                    currentDocument.AddParameter("Remote IP Adress:", address.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                    currentDocument.AddParameter("Reporting Rate:", pdcserver.RepRate.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                    currentDocument.AddParameter("Local Port:", pdcserver.localPort.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                    currentDocument.AddParameter("Internal Name:", pdcserver.name, 09, FontStyle.Regular);
                    currentDocument.AddParameter("Communication Type:", pdcserver.CommType, 09, FontStyle.Regular);
                    // As with PMU devices, the remote port appears only when the type text is
                    // exactly the udp name.
                    if (pdcserver.CommType == PMUDev.eCommTypes.udp.ToString())
                    {
                        currentDocument.AddParameter("Remote Port:", pdcserver.remotePort.ToString(CultureInfo.InvariantCulture), 09, FontStyle.Regular);
                    }
                    currentDocument.AddText("");
                    #region PMU
                    for (int j = 0; j <= pdcserver.NoPMUServers; j++)
                    {
                        PMUServer pmuserver = pdcserver.PMUServers[j];
                        // The table name carries the station name, the nominal frequency in Hz and
                        // the logical PMU ID. For example, fnom 50 and ID 3 give a name ending in
                        // 50Hz, log. PMU ID: 3.
                        var channeltable = new DataTable(pmuserver.stationName + ", Nominal Frequency: " + pmuserver.fnom.ToString(CultureInfo.InvariantCulture) + "Hz, log. PMU ID: " + pmuserver.PMUServerID.ToString(CultureInfo.InvariantCulture));
                        channeltable.Columns.Add("Channel Name", typeof(string));
                        channeltable.Columns.Add("Measurement", typeof(string));
                        channeltable.Columns.Add("Meas. Mode", typeof(string));
                        channeltable.Columns.Add("Subst. Magn", typeof(string));
                        channeltable.Columns.Add("Subst. Angle", typeof(string));
                        for (int k = 0; k <= pmuserver.NoMeasurementChannels; k++)
                        {
                            PMUServerMC channel = pmuserver.PMUServerMCs[k];
                            DataRow row = channeltable.NewRow();
                            row["Channel Name"] = channel.ChannelName;
                            row["Measurement"] = cd.GetNameOfMeasurement(channel.refID);
                            row["Meas. Mode"] = channel.channelType;
                            // The substitute magnitude and angle are printed only when marked as
                            // used; otherwise their cells stay empty.
                            if (channel.ValueSubstMagnIsUsed)
                            {
                                row["Subst. Magn"] = channel.ValueSubstMagn.ToString(CultureInfo.InvariantCulture);
                            }
                            if (channel.ValueSubstAngleIsUsed)
                            {
                                row["Subst. Angle"] = channel.ValueSubstAngle.ToString(CultureInfo.InvariantCulture);
                            }
                            channeltable.Rows.Add(row);
                        }
                        currentDocument.AddTable(channeltable);
                        currentDocument.AddText("");
                    }
                    #endregion
                }
            }
            #endregion
            #region OPC
            // Only the single OPCDAServer under the opc node is printed. Each item shows the
            // measurement name and, when specified, its negative logic flag.
            if (cd.opc != null)
            {
                currentDocument.AddHeading(headinglevel + 1, "OPC Server");
                var opctable = new DataTable("OPC Server Items");
                opctable.Columns.Add("Measurement", typeof(string));
                opctable.Columns.Add("negative Logic Y/N", typeof(bool));
                // A null item still adds an empty row, so the row count matches the item list; a
                // server without an item list gets no rows.
                foreach (PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem opcitem in cd.opc.OPCDAServer.OPCDAItems ?? new PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem[0])
                {
                    DataRow row = opctable.NewRow();
                    if (opcitem != null)
                    {
                        row["Measurement"] = cd.GetNameOfMeasurement(opcitem.refID);
                        if (opcitem.invertSpecified)
                        {
                            row["negative Logic Y/N"] = opcitem.invert;
                        }
                    }
                    opctable.Rows.Add(row);
                }
                currentDocument.AddTable(opctable);
            }
            #endregion
        }
        

        /// <summary>
        /// Lists each geo item of the project's graphics file in one table, loading the file from
        /// ProjectService.GraphicsFileName on every print. The root must have a GeoItems child, and
        /// every item needs name and GeoItemType attributes. displayedName, description and channel
        /// references are optional and leave their cells empty when absent.
        /// </summary>
        private void AddGraphics(IDocument currentDocument, int headinglevel, IConfigData cd)
        {
            #region Graphics
            currentDocument.AddHeading(headinglevel, "Graphics");

            var GeoItemTable = new DataTable();
            GeoItemTable.Columns.Add("Name", typeof(string));
            GeoItemTable.Columns.Add("Displayed Name", typeof(string));
            GeoItemTable.Columns.Add("Description", typeof(string));
            GeoItemTable.Columns.Add("Type", typeof(string));
            GeoItemTable.Columns.Add("Channels", typeof(string));

            // Loads the whole file. A missing or malformed file makes XElement.Load throw, and
            // CreateTheDocument reports the error.
            XElement graphicsxml = XElement.Load(m_ProjectService.GraphicsFileName);

            XElement Gperr = graphicsxml.Element("GeoItems");

            // Every child element of GeoItems is taken as an item, whatever its element name.
            foreach (XElement geoitem in Gperr.Elements())
            {
                DataRow row = GeoItemTable.NewRow();
                row["Name"] = geoitem.Attribute("name").Value;
                if (geoitem.Attribute("displayedName") != null)
                {
                    row["Displayed Name"] = geoitem.Attribute("displayedName").Value;
                }
                if (geoitem.Element("description") != null)
                {
                    row["Description"] = geoitem.Element("description").Value;
                }
                row["Type"] = geoitem.Attribute("GeoItemType").Value;
                if (geoitem.Element("ChannelReferences") != null && geoitem.Element("ChannelReferences").Element("Channel") != null)
                {
                    // Channel names are joined with line breaks, with no break after the last
                    // channel. The else further down belongs to the TryParse if, so an id that
                    // does not parse adds nothing but still advances count2. Example: ids 5, x, 7
                    // give the name for 5, a break, then the name for 7. If the last id is the one
                    // that fails, the text ends with a break.
                    string input = String.Empty;

                    int count = geoitem.Element("ChannelReferences").Elements("Channel").Count();
                    int count2 = 0;
                    foreach (XElement channelref in geoitem.Element("ChannelReferences").Elements("Channel"))
                    {
                        // TryParse overwrites MeasID either way, and the value is used only when
                        // parsing succeeds.
                        long MeasID=-1; 
                        if( long.TryParse(channelref.Attribute("id").Value,out MeasID))
                        if (count2 != count - 1)
                            {
                            input = input + cd.GetNameOfMeasurement(MeasID) + "\n";
                        }
                        else
                        {
                            input += cd.GetNameOfMeasurement(MeasID);
                        }
                        else
                        { input = input ?? ""; }
                        count2 ++ ;
                    }
                    row["Channels"] = input;
                }
                GeoItemTable.Rows.Add(row);
            }
            currentDocument.AddTable(GeoItemTable);
#endregion
        }



      
    }
}
