namespace C37Simulator
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;

    /// <summary>Kind of a channel in the simulator file.</summary>
    public enum INTERNAL_DATA
    {
        CSV_ANALOG,
        CSV_PHASOR,
        CSV_STATUS
    }

    /// <summary>
    /// A channel of the simulator file (type, name, unit t), and in SimulationData its value in one
    /// sample: V1 = magnitude (or real part), analog value or status 0/1; V2 = phasor angle (or imaginary part).
    /// </summary>
    public class SimValue
    {
        public INTERNAL_DATA type;
        public string name;
        public string t;
        public float V1;
        public float V2;
    }

    /// <summary>
    /// Reads the simulator file: fields split by ';', '.' as decimal point, empty lines and lines
    /// starting with '#' skipped.
    ///   KEY;VALUE              settings NAME, ID, IPADDR, PORT, FNOM, TIMEBASE, REPRATE, IPTYPE (TCP or UDP)
    ///   CHANNEL;TYPE;NAME;UNIT one line per channel, TYPE = PHASOR, ANALOG or STATUS. A phasor in unit "A"
    ///                          is a current; the sample values of unit "HZ" and "HZ/S" are sent as FREQ and DFREQ
    ///   DATA;v;v;...           one sample, one value per channel in CHANNEL order, two for a phasor
    /// The samples are sent one per data frame, in turn; without DATA lines SimulationData stays null.
    /// </summary>
    public static class CSVData
    {
        public static Dictionary<string, string> SettingsDict = new Dictionary<string, string>();
        public static List<SimValue> DataList = new List<SimValue>();
        public static List<SimValue[]> SimulationData;

        public static void ReadFile(string path)
        {
            SettingsDict = new Dictionary<string, string>();
            DataList = new List<SimValue>();
            SimulationData = null;
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] f = line.Split(';');
                if (f[0] == "CHANNEL")
                {
                    DataList.Add(new SimValue { type = (INTERNAL_DATA)Enum.Parse(typeof(INTERNAL_DATA), "CSV_" + f[1]), name = f[2], t = f[3] });
                }
                else if (f[0] == "DATA")
                {
                    SimValue[] sample = new SimValue[DataList.Count];
                    int k = 1;
                    for (int i = 0; i < DataList.Count; i++)
                    {
                        sample[i] = new SimValue { type = DataList[i].type, name = DataList[i].name, t = DataList[i].t };
                        sample[i].V1 = float.Parse(f[k++], CultureInfo.InvariantCulture);
                        if (DataList[i].type == INTERNAL_DATA.CSV_PHASOR)
                        {
                            sample[i].V2 = float.Parse(f[k++], CultureInfo.InvariantCulture);
                        }
                    }
                    if (SimulationData == null)
                    {
                        SimulationData = new List<SimValue[]>();
                    }
                    SimulationData.Add(sample);
                }
                else
                {
                    SettingsDict[f[0]] = f[1];
                }
            }
        }
    }
}
