namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Timers;
    using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
    using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
    using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

    /// <summary>
    /// Simulates the PSS curve with the changed limits: the samples of the window are exported by
    /// the PDP to a sim file (IDPService.SaveToCsv, lines "Time;Id;...;Value;..."), and each PSS
    /// value is corrected by the measurements whose limit violation the changed limits turn on or
    /// off. The UI configuration holds no PSS factors, so each measurement counts one, as with the
    /// PDP's default factors. The result goes to PSSService.ReceivePSSSimulationValues.
    /// </summary>
    public class PSSSimulation
    {
        private ILimitService _LimitService;
        private IDPService _DPService;
        private PSSService _PSSService;

        /// <summary>
        /// Checks for the finished export; the PDP writes the file after the request returns.
        /// </summary>
        private Timer _ExportTimer;
        private string _SimFile;
        private List<string> _SimFiles = new List<string>();
        private List<LimitTable> _ChangedLimits = new List<LimitTable>();

        public PSSSimulation(ILimitService limitService, IDPService dpService, PSSService pssService)
        {
            _LimitService = limitService;
            _DPService = dpService;
            _PSSService = pssService;
            _ExportTimer = new Timer(250);
            _ExportTimer.Elapsed += new ElapsedEventHandler(OnExportTimer);
        }

        public void StartSimulation()
        {
            _ChangedLimits = _LimitService.GetChangedLimits();
            _SimFile = Path.Combine(Path.GetTempPath(), "PSSSimulation" + DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture) + ".csv");
            _SimFiles.Add(_SimFile);
            _DPService.SaveToCsv(_SimFile);
            _ExportTimer.Start();
        }

        public void StopSimulation()
        {
            _ExportTimer.Stop();
        }

        public void DeleteFiles()
        {
            foreach (string file in _SimFiles)
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            _SimFiles.Clear();
        }

        private void OnExportTimer(object source, ElapsedEventArgs e)
        {
            Dictionary<long, SortedDictionary<double, double>> samples;
            lock (_SimFiles)
            {
                samples = _ExportTimer.Enabled ? ReadSimFile(_SimFile) : null;
                if (samples == null)
                {
                    return;
                }
                _ExportTimer.Stop();
            }

            SortedDictionary<double, IxChannelData> simValues = new SortedDictionary<double, IxChannelData>();
            foreach (KeyValuePair<double, IxChannelData> pss in _PSSService.PSSWindowValues)
            {
                double value = pss.Value.Value;
                foreach (LimitTable table in _ChangedLimits)
                {
                    double sample;
                    if (samples.ContainsKey(table.MeasId) && LastSample(samples[table.MeasId], pss.Key, out sample))
                    {
                        value += Violated(table.NewLimits, sample) - Violated(table.ConfigLimits, sample);
                    }
                }
                AnalogChannelData simValue = new AnalogChannelData();
                simValue.Id = pss.Value.Id;
                simValue.Time = pss.Value.Time;
                simValue.Value = value;
                simValues.Add(pss.Key, simValue);
            }
            _PSSService.ReceivePSSSimulationValues(simValues);
        }

        /// <summary>
        /// Samples per channel id and time; null while the file is missing or still being written.
        /// </summary>
        private static Dictionary<long, SortedDictionary<double, double>> ReadSimFile(string file)
        {
            string[] lines;
            try
            {
                using (StreamReader reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None)))
                {
                    lines = reader.ReadToEnd().Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
            catch (IOException)
            {
                return null;
            }

            Dictionary<long, SortedDictionary<double, double>> samples = new Dictionary<long, SortedDictionary<double, double>>();
            if (lines.Length == 0)
            {
                return samples;
            }
            List<string> header = new List<string>(lines[0].Split(';'));
            int time = header.IndexOf("Time");
            int id = header.IndexOf("Id");
            int value = header.IndexOf("Value");
            for (int i = 1; i < lines.Length; i++)
            {
                string[] fields = lines[i].Split(';');
                long channelId = long.Parse(fields[id], CultureInfo.InvariantCulture);
                DateTime utc = DateTime.Parse(fields[time], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                if (!samples.ContainsKey(channelId))
                {
                    samples.Add(channelId, new SortedDictionary<double, double>());
                }
                samples[channelId][SiguardTimeConverter.UtcDoubleFromUtcDateTime(utc)] = double.Parse(fields[value], CultureInfo.InvariantCulture);
            }
            return samples;
        }

        /// <summary>
        /// The last sample at or before the time.
        /// </summary>
        private static bool LastSample(SortedDictionary<double, double> samples, double time, out double sample)
        {
            bool found = false;
            sample = 0;
            foreach (KeyValuePair<double, double> item in samples)
            {
                if (item.Key > time)
                {
                    break;
                }
                sample = item.Value;
                found = true;
            }
            return found;
        }

        /// <summary>
        /// 1 when the value lies below an enabled low limit or above an enabled high limit.
        /// </summary>
        private static int Violated(List<LimitData> limits, double value)
        {
            foreach (LimitData limit in limits)
            {
                if (limit.Enabled && ((limit.Type < eLimitType.NOMINAL && value < limit.Value) || (limit.Type > eLimitType.NOMINAL && value > limit.Value)))
                {
                    return 1;
                }
            }
            return 0;
        }
    }
}
