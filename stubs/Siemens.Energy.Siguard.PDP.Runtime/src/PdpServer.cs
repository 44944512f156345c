// Stand-in for the PDP server behind the native PDP runtime. It serves the channel samples and events of a data file
// (PdpDataFile) as if the server had started when the first client connected, and carries out the commands. Its work runs
// on one background thread every 100 ms: a request is answered at the next cycle (archived requests get what lies before
// now, then the request-finished message 5 with the handle); live requests (to = 1 or 2) then get the new samples or
// events of each cycle. Every client is told "connected" (1) and then "licence invalid" (6): the stand-in has no licence.
//
// All requests and commands are carried out on that thread, so the server's tables need no locks.
//
// The data file: the setting PdpStandInDataFile (environment variable, else app setting), else PdpStandInData.txt in the
// program's folder. Saved limits are written into the configuration (ConfigFile).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace Siemens.Energy.Siguard.PDP.Runtime
{
    public class PdpServer
    {
        public const string DataFileSetting = "PdpStandInDataFile";
        private const int Connected = 1;
        private const int Error = 4;
        private const int RequestFinished = 5;
        private const int InvalidLicense = 6;
        private const uint FirstUniqueId = 1000000;

        private class Job
        {
            public object Owner;
            public Action<long> First;
            public Action<long, long> Live;
            public long Next;
            public bool Started;
        }

        private class ClassBChannel
        {
            public CChannel.EType Type;
            public Function Function;
            public List<TOperand> Operands;
            public float Factor;
        }

        private static readonly List<PdpServer> s_Servers = new List<PdpServer>();
        private static readonly string[] s_ValueSections = { "Measurements", "CalculatedObjects", "StatisticObjects", "ApplicationResults" };
        private static readonly string[] s_LimitElements = { "Low3", "Low2", "Low1", "Nominal", "High1", "High2", "High3" };

        private readonly string m_Name;
        private readonly int m_Port;
        private readonly PdpDataFile m_Data;
        private readonly long m_Start;
        private readonly List<Job> m_Jobs = new List<Job>();
        private readonly List<CEvent> m_Raised = new List<CEvent>();
        private readonly HashSet<uint> m_UniqueIds = new HashSet<uint>();
        private readonly HashSet<string> m_ClassCNames = new HashSet<string>();
        private readonly Dictionary<uint, List<CLimitSettings>> m_Limits = new Dictionary<uint, List<CLimitSettings>>();
        private readonly Dictionary<uint, ClassBChannel> m_ClassB = new Dictionary<uint, ClassBChannel>();
        private readonly Dictionary<uint, string> m_Names = new Dictionary<uint, string>();
        private readonly List<CTimeSlice> m_TimeSlices = new List<CTimeSlice>();
        private uint m_LastHandle;
        private int m_LastTimeSlice;

        private PdpServer(string name, int port)
        {
            m_Name = name;
            m_Port = port;
            string file = Environment.GetEnvironmentVariable(DataFileSetting) ?? ConfigurationManager.AppSettings[DataFileSetting]
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PdpStandInData.txt");
            m_Data = PdpDataFile.Read(file);
            foreach (PdpDataFile.Channel channel in m_Data.Channels)
                m_Names[channel.Id] = channel.Name;
            m_Start = Now;
            Thread thread = new Thread(run);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Connects to the server with the name and port and returns its handle (the stand-in keeps one server for each).
        /// </summary>
        public static uint Connect(string name, int port)
        {
            lock (s_Servers)
            {
                int index = s_Servers.FindIndex(s => s.m_Name == name && s.m_Port == port);
                if (index < 0)
                {
                    s_Servers.Add(new PdpServer(name, port));
                    index = s_Servers.Count - 1;
                }
                return (uint)index + 1;
            }
        }

        public static PdpServer Get(uint handle)
        {
            lock (s_Servers)
                return s_Servers[(int)handle - 1];
        }

        /// <summary>
        /// The configuration the server serves: that of the program it runs in (its -xml: argument, else PDP_Config.xml
        /// beside it).
        /// </summary>
        private static string ConfigFile
        {
            get
            {
                string arg = Environment.GetCommandLineArgs().FirstOrDefault(a => a.StartsWith("-xml:", StringComparison.OrdinalIgnoreCase));
                return null != arg ? arg.Substring(5).Trim('"') : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PDP_Config.xml");
            }
        }

        public long Now
        {
            get { return DateTime.UtcNow.Ticks; }
        }

        /// <summary>
        /// Sends the connection messages to a new client.
        /// </summary>
        public void Register(object client, Action<int> message)
        {
            post(client, now => { message(Connected); message(InvalidLicense); }, null);
        }

        #region channel data

        /// <summary>
        /// Delivers the samples of the channels from from to to (1 or 2: until now, then live), then the finished message.
        /// </summary>
        internal uint RequestChannels(ChannelDataSession session, Func<IEnumerable<uint>> channels, long from, long to, long resolution)
        {
            uint handle = nextHandle();
            bool live = to == 1 || to == 2;
            // the session's earlier live request ends after its archived part: the new one streams the subscription
            if (live)
                lock (m_Jobs)
                    m_Jobs.FindAll(j => j.Owner == session).ForEach(j => j.Live = null);
            post(session, now =>
            {
                session.Send(Samples(channels(), from <= 2 ? now : from, live ? now : Math.Min(to, now), resolution));
                session.CallBack.OnResponseMessage(RequestFinished, handle, 0);
            }, live ? (a, b) => session.Send(Samples(session.Subscription, a, b, resolution)) : (Action<long, long>)null);
            return handle;
        }

        /// <summary>
        /// The samples in [from, to], one value per resolution interval (min, max and average over it) when resolution > 0.
        /// </summary>
        private List<CChannel> Samples(IEnumerable<uint> channels, long from, long to, long resolution)
        {
            List<CChannel> result = new List<CChannel>();
            foreach (uint id in channels.Distinct())
            {
                CChannel.EType type;
                if (!typeOf(id, out type))
                    continue;
                CChannel channel = new CChannel(id, type);
                int count = 0;
                foreach (KeyValuePair<long, PdpDataFile.Sample> sample in m_Data.Occurrences(m_Data.Samples, s => s.Offset, m_Start, from, to))
                {
                    CChannel.pdpData value;
                    if (!valueOf(id, sample.Value, out value))
                        continue;
                    value.Time = sample.Key;
                    value.State = limitState(id, value.Value);
                    int last = channel.Values.Count - 1;
                    if (resolution > 0 && last >= 0 && channel.Values[last].Time / resolution == value.Time / resolution)
                    {
                        CChannel.pdpData merged = channel.Values[last];
                        merged.Min = Math.Min(merged.Min, value.Value);
                        merged.Max = Math.Max(merged.Max, value.Value);
                        merged.Avg = (merged.Avg * count + value.Value) / (count + 1);
                        merged.State |= value.State;
                        channel.Values[last] = merged;
                        count++;
                        continue;
                    }
                    value.Min = value.Max = value.Avg = value.Value;
                    channel.Values.Add(value);
                    count = 1;
                }
                if (channel.Values.Count > 0)
                    result.Add(channel);
            }
            return result;
        }

        private bool typeOf(uint id, out CChannel.EType type)
        {
            PdpDataFile.Channel channel = m_Data.Channels.Find(c => c.Id == id);
            ClassBChannel classB;
            m_ClassB.TryGetValue(id, out classB);
            type = channel != null ? channel.Type : classB != null ? classB.Type : CChannel.EType.Analog;
            return channel != null || classB != null;
        }

        private bool valueOf(uint id, PdpDataFile.Sample sample, out CChannel.pdpData value)
        {
            ClassBChannel classB;
            m_ClassB.TryGetValue(id, out classB);
            if (null == classB)
                return sample.Values.TryGetValue(id, out value);
            value = new CChannel.pdpData();
            List<CChannel> args = new List<CChannel>();
            foreach (TOperand operand in classB.Operands)
            {
                CChannel.pdpData input;
                CChannel.EType type;
                if (operand.Constant != null)
                    args.Add(operand.Constant);
                else if (typeOf(operand.ChannelId, out type) && operand.ChannelId != id && valueOf(operand.ChannelId, sample, out input))
                    args.Add(new CChannel(operand.ChannelId, type, 0, input.Value, input.Angle));
                else
                    return false;
            }
            value = classB.Function.Calculate(args, classB.Factor).Values[0];
            return true;
        }

        // the limit bits of the SSI library's eChannelDataBits: LimitLow3Active (16) .. LimitHigh3Active (21), and the
        // matching LimitLow3Violated (40) .. LimitHigh3Violated (45)
        private long limitState(uint id, float value)
        {
            long state = 0;
            List<CLimitSettings> limits;
            if (!m_Limits.TryGetValue(id, out limits))
                return 0;
            foreach (CLimitSettings limit in limits.Where(l => l.Enabled && l.Level != 0))
            {
                int active = limit.Level < 0 ? 19 + limit.Level : 18 + limit.Level;
                state |= 1L << active;
                if (limit.Level < 0 ? value < limit.Value : value > limit.Value)
                    state |= 1L << (active + 24);
            }
            return state;
        }

        #endregion

        #region events

        /// <summary>
        /// Delivers the alarm list at the time (1 or 2: now): the events whose last transition up to then is appearing.
        /// </summary>
        public uint ReadAlarms(CEventDataCallBack client, long time)
        {
            uint handle = nextHandle();
            post(client, now =>
            {
                long at = time <= 2 ? now : Math.Min(time, now);
                // the file's events repeat: one cycle back is enough for them
                long from = m_Data.Cycle > 0 ? at - m_Data.Cycle + 1 : long.MinValue;
                Dictionary<string, CEvent> last = new Dictionary<string, CEvent>();
                foreach (CEvent e in m_Raised.Where(r => r.Time < from).Concat(Events(from, at)))
                    last[e.ElementType + "/" + e.Id + "/" + e.IncidenceKey] = e;
                client.OnReceiveEvent(last.Values.Where(e => e.Transition == 1).ToList(), handle);
                client.Status(RequestFinished, handle, 0);
            }, null);
            return handle;
        }

        /// <summary>
        /// Delivers the events from from to to (2: until now, then live), then the finished message.
        /// </summary>
        public uint RequestEvents(CEventDataCallBack client, long from, long to)
        {
            uint handle = nextHandle();
            bool live = to == 1 || to == 2;
            post(client, now =>
            {
                client.OnReceiveEvent(Events(from, live ? now : Math.Min(to, now)), handle);
                client.Status(RequestFinished, handle, 0);
            }, live ? (a, b) => { List<CEvent> events = Events(a, b); if (events.Count > 0) client.OnReceiveEvent(events, handle); } : (Action<long, long>)null);
            return handle;
        }

        private List<CEvent> Events(long from, long to)
        {
            List<CEvent> events = m_Data.Occurrences(m_Data.Events, e => e.Time, m_Start, from, to).Select(o =>
                new CEvent { Time = o.Key, Name = o.Value.Name, ElementType = o.Value.ElementType, Id = o.Value.Id, IncidenceKey = o.Value.IncidenceKey, Transition = o.Value.Transition, Text = o.Value.Text }).ToList();
            events.AddRange(m_Raised.Where(e => e.Time >= from && e.Time <= to));
            return events.OrderBy(e => e.Time).ToList();
        }

        #endregion

        #region commands

        public uint GetUniqueId(CCommandDataCallBack client)
        {
            return command(client, handle =>
            {
                uint id = FirstUniqueId;
                while (!m_UniqueIds.Add(id))
                    id++;
                client.OnUniqueId(id, handle);
                return 0;
            });
        }

        public uint FreeUniqueId(CCommandDataCallBack client, uint id)
        {
            return command(client, handle => { m_UniqueIds.Remove(id); return 0; });
        }

        /// <summary>
        /// Answers 0 and reserves the name when it is free, else 1.
        /// </summary>
        public uint CheckClassCName(CCommandDataCallBack client, string name)
        {
            return command(client, handle => m_Names.ContainsValue(name) || !m_ClassCNames.Add(name) ? 1u : 0u);
        }

        public uint FreeClassCName(CCommandDataCallBack client, string name)
        {
            return command(client, handle => { m_ClassCNames.Remove(name); return 0; });
        }

        /// <summary>
        /// Registers a channel computed on the server from the function and its operands at each sample time.
        /// </summary>
        public uint CreateClassBChannel(CCommandDataCallBack client, uint id, string name, CChannel.EType type, Function function, List<TOperand> operands, float factor)
        {
            return command(client, handle =>
            {
                if (!Enum.IsDefined(typeof(Function.eID), function.Id))
                    throw new ArgumentException("unknown function " + function.Id);
                m_ClassB[id] = new ClassBChannel { Type = type, Function = function, Operands = operands, Factor = factor };
                m_Names[id] = name;
                return 0;
            });
        }

        /// <summary>
        /// Keeps the limits (each in place of the kept one of its level) and writes them into the configuration the server
        /// serves, where the UI reads the limits again.
        /// </summary>
        public uint SetLimit(CCommandDataCallBack client, uint channelId, List<CLimitSettings> limits)
        {
            return command(client, handle =>
            {
                List<CLimitSettings> kept;
                if (!m_Limits.TryGetValue(channelId, out kept))
                    m_Limits[channelId] = kept = new List<CLimitSettings>();
                kept.RemoveAll(k => limits.Any(l => l.Level == k.Level));
                kept.AddRange(limits);
                if (File.Exists(ConfigFile))
                    saveLimits(channelId, limits);
                return 0;
            });
        }

        // the value's limit elements, by level: Low3..Low1 and High1..High3 in its Limits element, Nominal beside it
        private void saveLimits(uint channelId, List<CLimitSettings> limits)
        {
            XDocument config = XDocument.Load(ConfigFile, LoadOptions.PreserveWhitespace);
            string id = channelId.ToString(CultureInfo.InvariantCulture);
            XElement value = s_ValueSections.SelectMany(s => config.Root.Elements(s).Elements()).FirstOrDefault(e => (string)e.Attribute("id") == id);
            if (null == value)
                return;
            foreach (CLimitSettings limit in limits)
            {
                if (limit.Level != 0 && null == value.Element("Limits"))
                    value.AddFirst(new XElement("Limits"));
                XElement parent = limit.Level == 0 ? value : value.Element("Limits");
                string name = s_LimitElements[limit.Level + 3];
                if (null == parent.Element(name))
                    parent.Add(new XElement(name));
                parent.Element(name).SetAttributeValue("isActive", limit.Enabled);
                parent.Element(name).SetAttributeValue("value", limit.Value);
            }
            config.Save(ConfigFile, SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Writes the samples of all channels in [from, to] to a CSV file: Time;Id;Name;Value;Angle;State.
        /// </summary>
        public uint SaveToCsv(CCommandDataCallBack client, string fileName, long from, long to)
        {
            return command(client, handle =>
            {
                List<string> lines = new List<string> { "Time;Id;Name;Value;Angle;State" };
                List<CChannel> channels = Samples(m_Names.Keys.ToList(), from, Math.Min(to, Now), 0);
                foreach (var row in channels.SelectMany(c => c.Values.Select(v => new { c.Id, v })).OrderBy(r => r.v.Time).ThenBy(r => r.Id))
                    lines.Add(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff};{1};{2};{3};{4};{5}",
                        new DateTime(row.v.Time, DateTimeKind.Utc), row.Id, m_Names[row.Id], row.v.Value, row.v.Angle, row.v.State));
                File.WriteAllLines(fileName, lines);
                return 0;
            });
        }

        public uint ExportTimeSlice(CCommandDataCallBack client, string name, long from, long to)
        {
            return command(client, handle =>
            {
                m_TimeSlices.Add(new CTimeSlice { Id = ++m_LastTimeSlice, Name = name, From = from, To = to });
                return 0;
            });
        }

        /// <summary>
        /// Deletes the time slice with the id or name.
        /// </summary>
        public uint DeleteTimeSlice(CCommandDataCallBack client, string idOrName)
        {
            return command(client, handle =>
            {
                m_TimeSlices.RemoveAll(t => t.Name == idOrName || t.Id.ToString(CultureInfo.InvariantCulture) == idOrName);
                return 0;
            });
        }

        public uint GetTimeSlices(CCommandDataCallBack client)
        {
            return command(client, handle =>
            {
                client.OnReceive(m_TimeSlices.ToList(), handle);
                return 0;
            });
        }

        /// <summary>
        /// Starts or stops the connection of an element; stopping raises the event "communication stopped" (eCommStopped 5),
        /// starting clears it.
        /// </summary>
        public uint SetConnection(CCommandDataCallBack client, int elementType, uint id, bool start)
        {
            return command(client, handle =>
            {
                m_Raised.Add(new CEvent { Time = Now, ElementType = elementType, Id = id, Name = string.Empty, IncidenceKey = 5, Transition = start ? 0 : 1, Text = start ? "Communication started" : "Communication stopped" });
                return 0;
            });
        }

        // runs the command at the next cycle and answers 5 (4 if it fails) with its result as additional info
        private uint command(CCommandDataCallBack client, Func<uint, uint> work)
        {
            uint handle = nextHandle();
            post(client, now =>
            {
                uint result = 0;
                int status = RequestFinished;
                try
                {
                    result = work(handle);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("PDP stand-in: command " + handle + " failed: " + ex.Message);
                    status = Error;
                }
                client.OnResponseMessage(status, handle, result);
            }, null);
            return handle;
        }

        #endregion

        /// <summary>
        /// Drops the client's live requests and/or those not yet answered.
        /// </summary>
        public void Drop(object owner, bool live, bool pending)
        {
            lock (m_Jobs)
                m_Jobs.RemoveAll(j => j.Owner == owner && (j.Started ? live : pending));
        }

        private uint nextHandle()
        {
            lock (m_Jobs)
                return ++m_LastHandle;
        }

        private void post(object owner, Action<long> first, Action<long, long> live)
        {
            lock (m_Jobs)
                m_Jobs.Add(new Job { Owner = owner, First = first, Live = live });
        }

        private void run()
        {
            while (true)
            {
                Thread.Sleep(100);
                long now = Now;
                Job[] jobs;
                lock (m_Jobs)
                    jobs = m_Jobs.ToArray();
                foreach (Job job in jobs)
                {
                    lock (m_Jobs)
                        if (!m_Jobs.Contains(job))
                            continue;
                    try
                    {
                        if (!job.Started)
                            job.First(now);
                        else if (job.Live != null)
                            job.Live(job.Next + 1, now);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("PDP stand-in: " + ex);
                    }
                    job.Started = true;
                    job.Next = now;
                    lock (m_Jobs)
                        if (job.Live == null)
                            m_Jobs.Remove(job);
                }
            }
        }
    }

    /// <summary>
    /// The state of one channel data client: its subscription (the channels added without a time range) and its callback.
    /// </summary>
    public class ChannelDataSession
    {
        private readonly PdpServer m_Server;
        private readonly List<uint> m_Subscription = new List<uint>();

        public ChannelDataSession(PdpServer server)
        {
            m_Server = server;
        }

        public CChannelDataCallBack CallBack { get; private set; }

        public List<uint> Subscription
        {
            get { lock (m_Subscription) return m_Subscription.ToList(); }
        }

        public void SetCallBack(CChannelDataCallBack callBack)
        {
            CallBack = callBack;
            m_Server.Register(callBack, status => callBack.OnResponseMessage(status, 0, 0));
        }

        /// <summary>
        /// Adds the channels to the subscription; with a time range (not 0, 0) also requests their samples in it. A live
        /// request then streams the whole subscription.
        /// </summary>
        public uint Request(IList<uint> channels, long from, long to)
        {
            lock (m_Subscription)
                m_Subscription.AddRange(channels.Except(m_Subscription).ToList());
            if (0 == from && 0 == to)
                return 0;
            return m_Server.RequestChannels(this, () => channels, from, to, 0);
        }

        /// <summary>
        /// Requests the samples of the subscription in the time range (to = 1 or 2: then live), one value per resolution
        /// milliseconds (the channel data provider's milliseconds per pixel).
        /// </summary>
        public uint RequestRange(long from, long to, long resolution)
        {
            return m_Server.RequestChannels(this, () => Subscription, from, to, resolution * TimeSpan.TicksPerMillisecond);
        }

        /// <summary>
        /// Removes the channels from the subscription.
        /// </summary>
        public uint RequestInfo(IList<uint> channels)
        {
            lock (m_Subscription)
                m_Subscription.RemoveAll(channels.Contains);
            return 0;
        }

        public void Clear()
        {
            lock (m_Subscription)
                m_Subscription.Clear();
        }

        public void Stop()
        {
            m_Server.Drop(this, true, true);
        }

        public long GetTime()
        {
            return m_Server.Now;
        }

        internal void Send(List<CChannel> channels)
        {
            if (channels.Count > 0)
                CallBack.OnReceive(channels);
        }
    }
}
