// Stand-in for the native PDP runtime: the data the stand-in server serves, read from a text file.
//
// Format (one entry per line; fields separated by ';'; numbers with '.'; empty lines and lines starting with '#' are skipped):
//   CHANNEL;<id>;<name>;ANALOG|DIGITAL|PHASOR   a channel; the SAMPLE lines give its values in the order of these lines
//   CYCLE;<period s>;<history s>                 samples and events repeat every period, from <history> seconds before the
//                                                start on (without CYCLE each SAMPLE and EVENT line occurs once)
//   SAMPLE;<offset s>;<value>;<value>;...        one field per channel: a number (0/1 for DIGITAL), <magnitude>@<angle in
//                                                degrees> for PHASOR, or empty for no sample
//   EVENT;<offset s>;<element type>;<element id>;<element name>;<incidence>;<transition 1 appearing|0 disappearing>;<text>
// Offsets are seconds from the stand-in's start (negative: before it). Element types and incidences are the numbers of the
// SSI library's eEventElement and eEventIncidence.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Siemens.Energy.Siguard.PDP.Runtime
{
    public class PdpDataFile
    {
        public const long TicksPerSecond = 10000000;

        public class Channel
        {
            public uint Id;
            public string Name;
            public CChannel.EType Type;
        }

        public class Sample
        {
            public long Offset;
            public Dictionary<uint, CChannel.pdpData> Values = new Dictionary<uint, CChannel.pdpData>();
        }

        public readonly List<Channel> Channels = new List<Channel>();
        public readonly List<Sample> Samples = new List<Sample>();
        // events with Time holding the offset
        public readonly List<CEvent> Events = new List<CEvent>();
        public long Cycle;
        public long History;

        private static readonly CultureInfo ci = CultureInfo.InvariantCulture;

        public static PdpDataFile Read(string fileName)
        {
            PdpDataFile data = new PdpDataFile();
            foreach (string line in File.ReadAllLines(fileName))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split(';');
                switch (f[0].Trim().ToUpperInvariant())
                {
                    case "CHANNEL":
                        data.Channels.Add(new Channel { Id = uint.Parse(f[1], ci), Name = f[2].Trim(), Type = (CChannel.EType)Enum.Parse(typeof(CChannel.EType), f[3].Trim(), true) });
                        break;
                    case "CYCLE":
                        data.Cycle = seconds(f[1]);
                        data.History = seconds(f[2]);
                        break;
                    case "SAMPLE":
                        Sample sample = new Sample { Offset = seconds(f[1]) };
                        for (int i = 0; i < data.Channels.Count && i + 2 < f.Length; i++)
                        {
                            string[] v = f[i + 2].Split('@');
                            if (v[0].Trim().Length > 0)
                                sample.Values[data.Channels[i].Id] = new CChannel.pdpData { Value = float.Parse(v[0], ci), Angle = v.Length > 1 ? float.Parse(v[1], ci) : 0f };
                        }
                        data.Samples.Add(sample);
                        break;
                    case "EVENT":
                        data.Events.Add(new CEvent { Time = seconds(f[1]), ElementType = int.Parse(f[2], ci), Id = uint.Parse(f[3], ci), Name = f[4], IncidenceKey = int.Parse(f[5], ci), Transition = int.Parse(f[6], ci), Text = f[7] });
                        break;
                }
            }
            return data;
        }

        /// <summary>
        /// The times in [from, to] at which the items occur, in time order, for a stand-in started at start.
        /// </summary>
        public IEnumerable<KeyValuePair<long, T>> Occurrences<T>(IEnumerable<T> items, Func<T, long> offset, long start, long from, long to)
        {
            List<T> sorted = items.OrderBy(offset).ToList();
            long k0 = 0, k1 = 0;
            if (Cycle > 0)
            {
                from = Math.Max(from, start - History);
                k0 = (long)Math.Floor((double)(from - start) / Cycle) - 1;
                k1 = (long)Math.Floor((double)(to - start) / Cycle) + 1;
            }
            for (long k = k0; k <= k1; k++)
            {
                foreach (T item in sorted)
                {
                    long time = start + offset(item) + k * Cycle;
                    if (time >= from && time <= to)
                        yield return new KeyValuePair<long, T>(time, item);
                }
            }
        }

        private static long seconds(string text)
        {
            return (long)(double.Parse(text, ci) * TicksPerSecond);
        }
    }
}
