/*
 * Trims a PDP_CONFIG XML configuration for a performance test. Generate_PerformanceTest
 * deserializes the file and resizes its PMU device list to the requested count. It then finds the
 * measurements that no remaining PMU references, records the calculated objects that use them and
 * removes those measurements. The result goes to a new temporary XML file and the input file is
 * deleted. Build_Base64_File turns the template at performanceTestSRC into Base64 source lines,
 * and Create2Tables registers this helper's type and tag in the tables inherited from XSD_HELPER.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Windows.Forms;
using Siemens.Energy.Siguard.Engineer.Device;
using Siemens.Energy.Siguard.Engineer.NewUserControls;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Communication;
using Siemens.Energy.Siguard.Engineer.Configurator;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    public sealed partial class PerformanceTest_HELPER : XSD_HELPER
    {
        static int NoPMUs = 0;

        // deprecated: as measurement get removed, calculated objects related  included in deprecatedCalculatedObject are to disable first
        // deprecated: null value could happen in original/copy phasors  as
        // which needed to be set to enabled= 0 
        public Dictionary<long, List<long>> deprecatedCalculatedObject = new Dictionary<long, List<long>>();
        // deprecated: decreasing the device size, need to remove the measurement from list, //- memory counter
        public Dictionary<int, long> deprecatedMeasurements = new Dictionary<int, long>();
        /// <summary>
        /// Tag name registered for this helper in tag_table.
        /// </summary>
        string keTag = "PerformanceTest";
        /// <summary>
        /// Fixed template path read by Build_Base64_File; the file must exist there or ReadAllText
        /// throws.
        /// </summary>
        string performanceTestSRC = @"D:\2800\siemens\data\templates\template_4_performance_test_V210.xml";
        /// <summary>
        /// The inherited tables are set up first by the base call, then this helper's own entries
        /// are added to them.
        /// </summary>
        protected override void Create2Tables()
        {
            base.Create2Tables();
            // Keys are the full name of the runtime type; the ContainsKey checks let the method
            // run more than once without adding the same key twice.
            if (!type_table.ContainsKey(this.GetType().ToString()))
            {
                // This helper's key is mapped to the PDP_CONFIGICCPServers type, while the tag
                // registered below is keTag.
                type_table.Add(this.GetType().ToString(), typeof(PDP_CONFIG.PDP_CONFIGICCPServers));
            }
            if (!tag_table.ContainsKey(this.GetType().ToString()))
            {
                tag_table.Add(this.GetType().ToString(), keTag);
            }
        }

        /// <summary>
        /// Encode and Decode Base64;
        /// </summary>
        public void Build_Base64_File()
        {
            StringBuilder MyStringBuilder = new StringBuilder("");

            string sourceFile = performanceTestSRC;
            // The whole template is read as text and re-encoded as UTF-8 bytes before the Base64
            // conversion.
            string strCode = System.IO.File.ReadAllText(sourceFile);
            byte[] encode = System.Text.Encoding.UTF8.GetBytes(strCode);

            // GetTempFileName yields a unique .tmp name; only the extension text is swapped to
            // form the output name.
            string resFile = Path.GetTempFileName().Replace(".tmp", ".xml");


            string strBASE64 = Convert.ToBase64String(encode);
            // build many lines of code in chunks
            MyStringBuilder = new StringBuilder("");

            // Slices the Base64 text into 192-character pieces, the last one shorter. For example,
            // a 400-character string gives pieces of 192, 192 and 16, so three lines. Each piece
            // becomes a C# statement that appends it to a StringBuilder, so pasting the lines into
            // code rebuilds the full Base64 string.
            for (int i = 0; i < strBASE64.Length; i += 192)
            {
                MyStringBuilder.Append("MyStringBuilder.Append(\"" + strBASE64.Substring(i, Math.Min(192, strBASE64.Length - i)) + "\");\n");
            }
            // The output holds generated C# statements, not XML, despite its extension.
            File.WriteAllText(resFile, MyStringBuilder.ToString());
        }

        /// <summary>
        /// Get template for performance test or perform custom XML modification
        /// </summary>
        /// <param name="fn"></param>
        /// <param name="noPMUs"></param>
        /// <returns></returns>
        public string Generate_PerformanceTest(string fn, Int32 noPMUs)
        {
            PDP_CONFIG.PDP_CONFIG p_c_c;

            // XmlResolver is set to null so external resources referenced by the document are not
            // resolved while reading.
            XmlTextReader TmpReader = new XmlTextReader(fn);
            TmpReader.XmlResolver = null;
            XmlSerializer TmpTMLSerializer = new XmlSerializer(typeof(PDP_CONFIG.PDP_CONFIG));
            // Name of the result file, which is returned to the caller on success.
            String tmpPersonnel = Path.GetTempFileName().Replace(".tmp", ".xml");

            try
            {
                p_c_c = (PDP_CONFIG.PDP_CONFIG)TmpTMLSerializer.Deserialize(TmpReader);
                TmpReader.Close();

                StreamWriter writer = new StreamWriter(tmpPersonnel);

                // The resized device list is what the reference search below walks, so the count
                // noPMUs decides which measurements survive.
                p_c_c.PMUDevices = HCloner.ResizeMe(p_c_c.PMUDevices, noPMUs);

                /// next will remove left over deprecated measurements
                bool inPMU = false;

                // This dictionary is reset on each call, so it lists only the measurements dropped
                // by this run, keyed 1, 2, 3 and so on in the order found.
                // deprecatedCalculatedObject is not reset here, so its entries build up across
                // calls on the same instance.
                deprecatedMeasurements = new Dictionary<int, long>();
                int nDM = 0;

                // A measurement is kept only if a RefMObject of a PMU in the resized device list
                // has a refID equal to its id. The three inPMU checks leave all the loops at the
                // first match.
                foreach (PDP_CONFIG.tMeasurement m in p_c_c.Measurements.Items)
                {
                    inPMU = false;

                    foreach (PDP_CONFIG.PDP_CONFIGPMUDevice pmd in p_c_c.PMUDevices)
                    {
                        foreach (PDP_CONFIG.PDP_CONFIGPMUDevicePMU pmu in pmd.PMU)
                        {
                            foreach (PDP_CONFIG.PDP_CONFIGPMUDevicePMURefMObject r in pmu.RefMObject)
                            {
                                if(r.refID == m.id)
                                {
                                    inPMU = true;
                                    break;
                                }
                            }
                            if (inPMU)
                            {
                                break;
                            }
                        }
                        if (inPMU)
                        {
                            break;
                        }
                    }
                    if (!inPMU)
                    {
                        nDM++;
                        deprecatedMeasurements[nDM] = m.id;
                    }
                }


                // For each unreferenced measurement, every calculated object is checked for a
                // function operand that points at it.
                foreach (KeyValuePair<int, long> kvp in deprecatedMeasurements)
                {

                    for (int nCO = 0; nCO < p_c_c.CalculatedObjects.Items.Length; nCO++)
                    {
                        inPMU = false;
                        // Dispatch is on the full name of the runtime type; calculated objects of
                        // any other type match no case and are never flagged.
                        System.Type _typeI = p_c_c.CalculatedObjects.Items[nCO].GetType();
                        switch (_typeI.ToString())
                        {
                            /// there is no Analog value, as calculated value are as input to calculated Analog
                            case "PDP_CONFIG.PDP_CONFIGCalculatedObjectsCalculatedAnalog":
                                PDP_CONFIG.PDP_CONFIGCalculatedObjectsCalculatedAnalog cocalculatedAnalog = (PDP_CONFIG.PDP_CONFIGCalculatedObjectsCalculatedAnalog)p_c_c.CalculatedObjects.Items[nCO];
                                for (int j = 0; j < cocalculatedAnalog.Function.Operand.Length; j++)
                                {
                                    PDP_CONFIG.tFunctionOperand fo = cocalculatedAnalog.Function.Operand[j];
                                    System.Type _typeq = fo.Item.GetType();

                                    // Only measurement-value operands are compared; the
                                    // measurement id is formatted with m_Ci into a string to match
                                    // against refID.
                                    if (_typeq.ToString() == "PDP_CONFIG.tFunctionOperandMeasurementValue")
                                    {
                                        PDP_CONFIG.tFunctionOperandMeasurementValue _tfmv = (PDP_CONFIG.tFunctionOperandMeasurementValue)fo.Item;
                                        if (_tfmv.refID == kvp.Value.ToString(m_Ci))
                                        {
                                            inPMU = true;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case "PDP_CONFIG.PDP_CONFIGCalculatedObjectsCalculatedDigital":
                                PDP_CONFIG.PDP_CONFIGCalculatedObjectsCalculatedDigital cocalculatedDigital = (PDP_CONFIG.PDP_CONFIGCalculatedObjectsCalculatedDigital)p_c_c.CalculatedObjects.Items[nCO];
                                for (int j = 0; j < cocalculatedDigital.Function.Operand.Length; j++)
                                {
                                    PDP_CONFIG.tFunctionOperand fo = cocalculatedDigital.Function.Operand[j];
                                    System.Type _typeq = fo.Item.GetType();

                                    if (_typeq.ToString() == "PDP_CONFIG.tFunctionOperandMeasurementValue")
                                    {
                                        PDP_CONFIG.tFunctionOperandMeasurementValue _tfmv = (PDP_CONFIG.tFunctionOperandMeasurementValue)fo.Item;
                                        if (_tfmv.refID == kvp.Value.ToString(m_Ci))
                                        {
                                            inPMU = true;
                                            break;
                                        }
                                    }
                                }

                                break;
                            case "PDP_CONFIG.PDP_CONFIGCalculatedObjectsCalculatedPhasor":
                                PDP_CONFIG.PDP_CONFIGCalculatedObjectsCalculatedPhasor cocalculatedPhasor = (PDP_CONFIG.PDP_CONFIGCalculatedObjectsCalculatedPhasor)p_c_c.CalculatedObjects.Items[nCO];

                                for (int j = 0; j < cocalculatedPhasor.Function.Operand.Length; j++)
                                {
                                    PDP_CONFIG.tFunctionOperand fo = cocalculatedPhasor.Function.Operand[j];
                                    System.Type _typeq = fo.Item.GetType();

                                    if (_typeq.ToString() == "PDP_CONFIG.tFunctionOperandMeasurementValue")
                                    {
                                        PDP_CONFIG.tFunctionOperandMeasurementValue _tfmv = (PDP_CONFIG.tFunctionOperandMeasurementValue)fo.Item;
                                        if (_tfmv.refID == kvp.Value.ToString(m_Ci))
                                        {
                                            inPMU = true;
                                            break;
                                        }
                                    }
                                }

                                break;
                        }
                        // A flagged object's id maps to the list of removed measurement ids it
                        // uses. An object that uses two removed measurements gets both ids in its
                        // list.
                        if (inPMU)
                        {
                            if (!deprecatedCalculatedObject.ContainsKey(p_c_c.CalculatedObjects.Items[nCO].id))
                            {
                                deprecatedCalculatedObject[p_c_c.CalculatedObjects.Items[nCO].id] = new List<long>();
                            }
                            deprecatedCalculatedObject[p_c_c.CalculatedObjects.Items[nCO].id].Add(kvp.Value);
                        }
                    }
                }

                /// now remove depreated measurements
                foreach (KeyValuePair<int, long> kvp in deprecatedMeasurements)
                {
                    // nM ends at the index of the matching measurement, because the inner break
                    // stops the count there.
                    int nM = -1;
                    foreach (PDP_CONFIG.tMeasurement m in p_c_c.Measurements.Items)
                    {
                        nM++;
                        if (m.id == kvp.Value)
                        {
                            break;
                        }
                    }
                    int nL = p_c_c.Measurements.Items.Length;
                    // Items after nM are shifted down one slot as deep copies, then the last slot
                    // is cleared and the array is shrunk by one. For example, with 5 items and nM
                    // = 2, items 3 and 4 move to 2 and 3, slot 4 becomes null and the array is
                    // resized to 4. Each removal rescans the array because the indices have
                    // changed.
                    for (int j = nM; j < nL - 1; j++)
                    {
                        p_c_c.Measurements.Items[j] = HCloner.DeepCopy(p_c_c.Measurements.Items[j + 1]);
                    }
                    p_c_c.Measurements.Items[nL - 1] = null;
                    p_c_c.Measurements.Items = HCloner.ResizeMe(p_c_c.Measurements.Items, nL - 1);
                }

                // Serialization happens only after all removals. The input file is deleted only
                // after the writer closes, so a failure at any earlier step leaves it in place.
                TmpTMLSerializer.Serialize(writer, p_c_c);
                writer.Close();
                System.IO.File.Delete(fn);
            }
            catch (Exception e)
            {
                // Any failure is shown to the user with its message and stack trace, then rethrown
                // unchanged, so the caller still sees the exception and no path is returned.
                ErrorInfoHandler.Show(e.Message + e.StackTrace.ToString(), " Error reading template information.  ");
                throw;
            }
            return tmpPersonnel;
        }
    }
}
