/*
 * Simulates a PMU that speaks the IEEE C37.118 frame format over TCP or UDP. Start launches two
 * threads. ThreadProc binds the endpoint, waits for a client and parses its command frames; it
 * answers with configuration frames or switches reporting on and off. SendTaskProc sleeps on a
 * one-slot semaphore that SendDataFrame releases; on each wake-up CreateTimeStamp decides which
 * frames are due, and for each one the snapshot tables are refreshed, serialised, optionally
 * corrupted and given a CRC. Both threads share the sockets, the remote endpoint and the
 * m_Connected, Reporting and stopWork flags; Stop closes the sockets and wakes the sender so both
 * threads can be joined.
 */
using System;
using System.IO;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace C37Simulator
{
    public class ProtokolWorker
    {
        /// <summary>
        /// Frames are built in place in these fixed 4096-byte buffers, so every computed frame size
        /// must stay within 4096 or the writes run past the array and throw. Each digital word
        /// alone costs 260 configuration bytes.
        /// </summary>
        private byte[] ConfigFrame = new byte[4096];
        private byte[] DataFrame = new byte[4096];
        /// <summary>
        /// Local endpoint that ThreadProc binds for both TCP and UDP.
        /// </summary>
        public IPAddress IPAddr;
        public UInt16 Port;
        public String PMUName;
        /// <summary>
        /// Written as IDCODE in the header of every frame. The configuration frame's station block
        /// uses PMUID+1, and CheckCmdFrame accepts commands addressed to either value.
        /// </summary>
        public UInt16 PMUID;
        /// <summary>
        /// Nominal frequency in Hz. Only 50 is told apart in the configuration frame (any other
        /// value sends the 60 Hz code). It also centres the integer frequency encoding and sets the
        /// range of the random frequency noise.
        /// </summary>
        public ushort FNom;
        public ushort CnfCount = 1;
        /// <summary>
        /// Fractional-second resolution: FRACSEC counts in units of 1/TimeBase s, so 1,000,000
        /// gives microseconds. Zero skips the carry step in CreateTimeStamp.
        /// </summary>
        public UInt32 TimeBase;
        /// <summary>
        /// Time-stamp offset in 100 ns units (nsecDiv per second), split into whole seconds and a
        /// TimeBase fraction; for example 15,000,000 shifts stamps by +1.5 s.
        /// </summary>
        public Int64 TOffsethnSec;
        /// <summary>
        /// Added directly to FRACSEC, in TimeBase units, after the TOffsethnSec fraction.
        /// </summary>
        public Int64 FOffset;
        /// <summary>
        /// FileTime ticks per second (100 ns units). It converts FileTime to seconds and scales the
        /// offsets.
        /// </summary>
        private const Int64 nsecDiv = 10000000;
        /// <summary>
        /// Positive: frames per second. Negative: one frame every -RepRate seconds, aligned to
        /// multiples of that period. It is sent as the signed DATA_RATE field.
        /// </summary>
        public Int16 RepRate;
        public UInt16 Format;
        /// <summary>
        /// Copied into the STAT word of every data frame.
        /// </summary>
        public UInt16 PMUStatus;
        // Starts at the default FNom (50 Hz); the FNom combo and the frequency bar change it.
        public float FreqAct = 50;
        private float FreqRand;
        /// <summary>
        /// These four flags set both the FORMAT bits of the configuration frame and the field sizes
        /// of the data frame. A data frame built after changing them no longer matches a
        /// configuration frame sent earlier.
        /// </summary>
        public bool AnalogFloat = true;
        public bool PhasorFloat = true;
        public bool FreqFloat = true;
        public bool PhasorPolar = true;
        /// <summary>
        /// In UDP mode replies go to whichever address sent the most recent command.
        /// </summary>
        public bool IsUDP;

        /// <summary>
        /// Live tables, refreshed by UpdateData. When simulation data is loaded, CreateConfigFrame
        /// copies them into the Tmp snapshots; otherwise the Tmp fields point at these same
        /// objects.
        /// </summary>
        public Phasor.PhasorDataTable PhasorsTable;
        private Phasor.PhasorDataTable PhasorsTableTmp;
        public Analog.AnalogDataTable AnalogTable;
        private Analog.AnalogDataTable AnalogTableTmp;
        public Digital.DigitalDataTable DigitalTable;
        private Digital.DigitalDataTable DigitalTableTmp;
        /// <summary>
        /// Counters of SocketExceptions during data sends and configuration sends; Start resets
        /// them.
        /// </summary>
        public int m_DataEx;
        public int m_ConfigEx;
        public int m_FrameEx;

        /// <summary>
        /// Counters are reset after the threads are started. timeIndexMax is only set when
        /// simulation data exists, otherwise it keeps its earlier value (0 at first), which keeps
        /// timeIndex at 0.
        /// </summary>
        public void Start()
        {
            m_Connected = false;
            if (CSVData.SimulationData != null)
            {
                timeIndexMax = CSVData.SimulationData.Count;
            }
            workerTask = new Thread(ThreadProc);
            workerTask.Name = "MY_WORKER";
            sendTask = new Thread(SendTaskProc);
            sendTask.Name = "MY_SENDER";
            stopWork = false;
            workerTask.Start();
            sendTask.Start();
            m_ConfigEx = 0;
            m_DataEx = 0;
            m_FrameEx = 0;
        }

        /// <summary>
        /// stopWork is set first so both loops end. Closing the sockets makes a blocking Accept,
        /// Receive or ReceiveFrom in ThreadProc return with an exception, and the release wakes
        /// SendTaskProc from WaitOne. Only then are the threads joined, because a thread still
        /// blocked would keep Join waiting.
        /// </summary>
        public void Stop()
        {
            stopWork = true;
            m_Connected = false;
            if (m_ConSocket != null)
            {
                m_ConSocket.Close();
            }
            if (m_LisSocket != null)
            {
                m_LisSocket.Close();
            }
            StopReporting();

            try
            {
                // Throws SemaphoreFullException if a signal is already pending; the sender wakes
                // in that case too.
                Semaphore.Release();
            }
            catch
            {
                Console.WriteLine("SemExeption");
            }

            workerTask.Join();
            sendTask.Join();
        }

        /// <summary>
        /// CRC-16-CCITT (polynomial 0x1021, start value 0xFFFF, no final XOR) over the first size
        /// bytes, using the shift-and-XOR form instead of a table. Callers pass the frame size
        /// minus 2 and store the result big-endian in the last two bytes.
        /// </summary>
        private UInt16 ComputeCRC(ref byte[] buff, int size)
        {
            ushort crc;
            ushort temp;
            ushort quick;
            int i;

            crc = 0xFFFF;
            for (i = 0; i < size; i++)
            {
                temp = buff[i];
                quick = (ushort)((crc >> 8) ^ temp);
                crc <<= 8;
                temp = (ushort)(quick ^ (quick >> 4));
                crc ^= temp;
                temp <<= 5;
                crc ^= temp;
                temp <<= 7;
                crc ^= temp;
            }
            return crc;
        }

        /// <summary>
        /// Overwrites one random byte in [startindex, startindex+size) with a random value, which
        /// can equal the old one, and returns its position.
        /// </summary>
        private int ManipilateDataFrame(ref byte[] buff, int startindex, int size)
        {
            int index;
            index = m_Random.Next(startindex, startindex + size);
            buff[index] = (byte)m_Random.Next(0, 256);
            return index;
        }

        /// <summary>
        /// Rebuilds ConfigFrame and sets ConfigFrameSize. cfgNum 2 selects the CFG-2 sync byte
        /// 0x31; any other value selects CFG-1 (0x21). With simulation data the live tables are
        /// snapshotted here, so channel changes reach data frames only after the next configuration
        /// frame, keeping data frames matched to the layout the client last received.
        /// </summary>
        public void CreateConfigFrame(int cfgNum)
        {
            if (CSVData.SimulationData != null)
            {
                PhasorsTableTmp = (Phasor.PhasorDataTable)PhasorsTable.Copy();
                AnalogTableTmp = (Analog.AnalogDataTable)AnalogTable.Copy();
                DigitalTableTmp = (Digital.DigitalDataTable)DigitalTable.Copy();
            }
            else
            {
                PhasorsTableTmp = PhasorsTable;
                AnalogTableTmp = AnalogTable;
                DigitalTableTmp = DigitalTable;
            }

            // 54 fixed bytes: 14 common header, TIME_BASE 4, NUM_PMU 2, station name 16, IDCODE 2,
            // FORMAT 2, three counts 6, then FNOM, CFGCNT, DATA_RATE and CHK at 2 each.
            ConfigFrameSize = 54;
            #region New ConfigFrame Format with Factor
            int phNum = PhasorsTableTmp.Rows.Count;
            int analogNum = AnalogTableTmp.Rows.Count;
            int DigNum = DigitalTableTmp.Rows.Count;
            // Each phasor and each analog channel takes a 16-byte name plus a 4-byte unit entry.
            ConfigFrameSize = ConfigFrameSize + phNum * 20;
            ConfigFrameSize = ConfigFrameSize + analogNum * 20;

            // Digitals are counted in 16-bit words, each with 16 names of 16 bytes and a 4-byte
            // unit. For example, 20 digitals give 2 words, 512 name bytes and 8 unit bytes.
            int DigMask = DigNum / 16;
            if ((DigNum % 16) > 0)
            {
                DigMask++;
            }
            int DigInt = DigMask * 16;
            ConfigFrameSize = ConfigFrameSize + DigInt * 16;
            ConfigFrameSize = ConfigFrameSize + DigMask * (2 + 2);


            ConfigFrame[0] = 0xAA;

            if (cfgNum == 2)
            {
                ConfigFrame[1] = 0x31;
            }
            else
            {
                ConfigFrame[1] = 0x21;
            }

            // Multi-byte fields are big-endian throughout.
            ConfigFrame[2] = (byte)((ConfigFrameSize >> 8) & 0xFF);
            ConfigFrame[3] = (byte)(ConfigFrameSize & 0xFF);
            ConfigFrame[4] = (byte)((PMUID >> 8) & 0xFF);
            ConfigFrame[5] = (byte)(PMUID & 0xFF);
            // FileTime counts 100 ns ticks since 1601. Dividing by 10^7 gives seconds, and
            // subtracting 11644473600 s moves the epoch to 1970. The fraction bytes 10 to 13 stay
            // 0.
            DateTime now = DateTime.UtcNow;
            long nowTotalFiletime = now.ToFileTimeUtc();
            long nowTotalSeconds = (nowTotalFiletime / nsecDiv);
            UInt32 sec = (UInt32)(nowTotalSeconds - 11644473600);

            // The bytes of BitConverter are reversed, which yields big-endian order on a
            // little-endian host; the helper methods below do the same.
            byte[] arr = BitConverter.GetBytes(sec);
            ConfigFrame[6] = arr[3];
            ConfigFrame[7] = arr[2];
            ConfigFrame[8] = arr[1];
            ConfigFrame[9] = arr[0];
            ConfigFrame[10] = 0;
            ConfigFrame[11] = 0;
            ConfigFrame[12] = 0;
            ConfigFrame[13] = 0;

            ConfigFrame[14] = (byte)((TimeBase >> 24) & 0xFF);
            ConfigFrame[15] = (byte)((TimeBase >> 16) & 0xFF);
            ConfigFrame[16] = (byte)((TimeBase >> 8) & 0xFF);
            ConfigFrame[17] = (byte)(TimeBase & 0xFF);

            // NUM_PMU = 1: exactly one station block follows.
            ConfigFrame[18] = 0;
            ConfigFrame[19] = 1;

            // The station name is cut or space-padded to exactly 16 bytes.
            for (int i = 0; i < 16; i++)
            {
                if (i < PMUName.Length)
                {
                    try
                    {
                        // Convert.ToByte throws for characters above 255, and those get '.'
                        // instead, as in the channel names below.
                        ConfigFrame[20 + i] = Convert.ToByte(PMUName[i]);
                    }
                    catch
                    {
                        ConfigFrame[20 + i] = Convert.ToByte('.');
                    }
                }
                else
                {
                    ConfigFrame[20 + i] = (byte)' ';
                }
            }

            // The station block's IDCODE is PMUID+1, separate from the header IDCODE.
            UInt16 id = (UInt16)(PMUID + 1);
            ConfigFrame[36] = (byte)((id >> 8) & 0xFF);
            ConfigFrame[37] = (byte)(id & 0xFF);
            ConfigFrame[38] = 0;
            ConfigFrame[39] = 0;

            // FORMAT bits: 8 frequency float, 4 analog float, 2 phasor float, 1 polar.
            if (FreqFloat)
            {
                ConfigFrame[39] |= 8;
            }
            if (AnalogFloat)
            {
                ConfigFrame[39] |= 4;
            }
            if (PhasorFloat)
            {
                ConfigFrame[39] |= 2;
            }
            if (PhasorPolar)
            {
                ConfigFrame[39] |= 1;
            }

            // DGNMR carries the number of 16-bit digital words, not the number of digital
            // channels.
            ConfigFrame[40] = Convert.ToByte(((phNum) >> 8) & 0xFF);
            ConfigFrame[41] = Convert.ToByte((phNum) & 0xFF);
            ConfigFrame[42] = Convert.ToByte((analogNum >> 8) & 0xFF);
            ConfigFrame[43] = Convert.ToByte((analogNum) & 0xFF);
            ConfigFrame[44] = Convert.ToByte((DigMask >> 8) & 0xFF);
            ConfigFrame[45] = Convert.ToByte((DigMask) & 0xFF);

            // Names go in the order phasors, analogs, digitals, the same order as the unit entries
            // that follow and the values in CreateDataFrame.
            int index = 46;
            foreach (DataRow row in PhasorsTableTmp.Rows)
            {
                String Name = row["Name"].ToString();
                for (int i = 0; i < 16; i++)
                {
                    if (i < Name.Length)
                    {
                        ConfigFrame[index] = Name[i] > 255 ? Convert.ToByte('.') : Convert.ToByte(Name[i]);
                    }
                    else
                    {
                        ConfigFrame[index] = (byte)' ';
                    }
                    index++;
                }
            }

            foreach (DataRow row in AnalogTableTmp.Rows)
            {
                String Name = row["Name"].ToString();
                for (int i = 0; i < 16; i++)
                {
                    if (i < Name.Length)
                    {
                        ConfigFrame[index] = Name[i] > 255 ? Convert.ToByte('.') : Convert.ToByte(Name[i]);
                    }
                    else
                    {
                        ConfigFrame[index] = (byte)' ';
                    }
                    index++;
                }
            }

            foreach (DataRow row in DigitalTableTmp.Rows)
            {
                String Name = row["Name"].ToString();
                for (int i = 0; i < 16; i++)
                {
                    if (i < Name.Length)
                    {
                        ConfigFrame[index] = Name[i] > 255 ? Convert.ToByte('.') : Convert.ToByte(Name[i]);
                    }
                    else
                    {
                        ConfigFrame[index] = (byte)' ';
                    }
                    index++;
                }
            }
            // Blank names fill the unused bits of the last digital word; for example, 20 digitals
            // get 12 blank names.
            for (int i = DigNum; i < DigInt; i++)
            {
                for (int ii = 0; ii < 16; ii++)
                {
                    ConfigFrame[index] = (byte)' ';
                    index++;
                }
            }

            // PHUNIT: one type byte (1 when Typ is "I", else 0), then a 24-bit factor. The factor
            // text is parsed as a float with the current culture and truncated. Text that fails to
            // parse gives 0, and only the low 24 bits are kept, so 16,777,216 is sent as 0.
            foreach (DataRow row in PhasorsTableTmp.Rows)
            {
                string fct = row["Factor"].ToString();
                float f = 0;
                try
                {
                    f = Convert.ToSingle(fct);

                }
                catch { }
                UInt32 factor = (UInt32)(f);
                String typ = row["Typ"].ToString();
                ConfigFrame[index] = 0;

                if (typ == "I")
                {
                    ConfigFrame[index] = 1;
                }
                index++;
                ConfigFrame[index++] = Convert.ToByte((factor >> 16) & 0xFF);
                ConfigFrame[index++] = Convert.ToByte((factor >> 8) & 0xFF);
                ConfigFrame[index++] = Convert.ToByte((factor >> 0) & 0xFF);
            }

            // ANUNIT: the type byte is 0, 1 or 2 for Typ S, R or P. The factor is parsed as an
            // unsigned integer, so text such as "1.5" or "-2" fails and sends 0.
            foreach (DataRow row in AnalogTableTmp.Rows)
            {
                String fct = row["Factor"].ToString();
                String typ = row["Typ"].ToString();

                if (typ == "S")
                {
                    ConfigFrame[index++] = 0;
                }
                if (typ == "R")
                {
                    ConfigFrame[index++] = 1;
                }
                if (typ == "P")
                {
                    ConfigFrame[index++] = 2;
                }

                UInt32 f = 0;
                try
                {
                    f = Convert.ToUInt32(fct);

                }
                catch { }

                ConfigFrame[index++] = Convert.ToByte((f >> 16) & 0xFF);
                ConfigFrame[index++] = Convert.ToByte((f >> 8) & 0xFF);
                ConfigFrame[index++] = Convert.ToByte((f >> 0) & 0xFF);
            }

            // DIGUNIT per word: a 16-bit normal-state mask of 0, then the valid-bit mask.
            for (int i = 0; i < DigMask; i++)
            {
                ConfigFrame[index++] = 0x00;
                ConfigFrame[index++] = 0x00;
                // Every word except the last is marked fully valid. Example: 20 digitals give
                // 0xFFFF for the first word and (1<<4)-1 = 0x000F for the second; a full last word
                // is 0xFFFF.
                if ((i + 1) < DigMask)
                {
                    ConfigFrame[index++] = 0xFF;
                    ConfigFrame[index++] = 0xFF;
                }
                else
                {
                    int valid = DigNum - i * 16;
                    int tmp = (1 << valid);
                    tmp--;
                    ConfigFrame[index++] = Convert.ToByte((tmp >> 8) & 0xFF);
                    ConfigFrame[index++] = Convert.ToByte((tmp >> 0) & 0xFF);
                }
            }
            // FNOM: the low bit is 1 for 50 Hz and 0 for 60 Hz.
            ConfigFrame[index++] = 0;

            if (FNom == 50)
            {
                ConfigFrame[index++] = 0x01;
            }
            else
            {
                ConfigFrame[index++] = 0x00;
            }
            ConfigFrame[index++] = Convert.ToByte((CnfCount >> 8) & 0xFF);
            ConfigFrame[index++] = Convert.ToByte((CnfCount >> 0) & 0xFF);

            // RepRate is sent as signed 16-bit two's complement; for example -5 becomes 0xFF 0xFB.
            ConfigFrame[index++] = Convert.ToByte((RepRate >> 8) & 0xFF);
            ConfigFrame[index++] = Convert.ToByte((RepRate >> 0) & 0xFF);
            // Left zero for the CRC that SendConfigFrame writes.
            ConfigFrame[index++] = 0;
            ConfigFrame[index++] = 0;

            // A mismatch here is only logged; the frame is still sent.
            if (index != ConfigFrameSize)
            {
                Console.WriteLine("Invalid ConfigFrame");
            }

            #endregion

        }


        /// <summary>
        /// Converts to a 16-bit integer: fractions are cut off, negative values wrap into the
        /// unsigned field (two's complement), so fixed-point callers are expected to pass values in range.
        /// </summary>
        public Int32 FloatToIntBuf(float fVal, ref byte[] buf, int index)
        {
            UInt16 val = (ushort)(int)fVal;
            byte[] b_arr = BitConverter.GetBytes(val);
            buf[index++] = b_arr[1];
            buf[index++] = b_arr[0];
            return 2;
        }

        /// <summary>
        /// Writes an IEEE 754 single in big-endian order. Each helper returns the bytes written so
        /// callers can advance with pos +=.
        /// </summary>
        public Int32 FloatToBuf(float fVal, ref byte[] buf, int index)
        {
            byte[] b_arr = BitConverter.GetBytes(fVal);
            buf[index++] = b_arr[3];
            buf[index++] = b_arr[2];
            buf[index++] = b_arr[1];
            buf[index++] = b_arr[0];
            return 4;
        }

        /// <summary>
        /// Writes 16 bits big-endian.
        /// </summary>
        public Int32 Int16ToBuf(UInt16 val, ref byte[] buf, int index)
        {
            byte[] b_arr = BitConverter.GetBytes(val);
            buf[index++] = b_arr[1];
            buf[index++] = b_arr[0];
            return 2;
        }

        public Int32 Int32ToBuf(UInt32 val, ref byte[] buf, int index)
        {
            byte[] b_arr = BitConverter.GetBytes(val);
            buf[index++] = b_arr[3];
            buf[index++] = b_arr[2];
            buf[index++] = b_arr[1];
            buf[index++] = b_arr[0];
            return 4;
        }

        /// <summary>
        /// Starts at -1 so the first UpdateData call always applies sample 0.
        /// </summary>
        private int actTimeIndex = -1;

        /// <summary>
        /// Applies sample timeIndex to the live tables once per index change. Each row scans every
        /// value of the sample by name; the last match wins, and rows with no match keep their
        /// values. A digital is on for any non-zero V1.
        /// </summary>
        public void UpdateData()
        {
            if (actTimeIndex == timeIndex) return;
            actTimeIndex = timeIndex;
            if (CSVData.SimulationData != null)
            {
                PhasorsTable.BeginLoadData();
                foreach (DataRow row in PhasorsTable.Rows)
                {
                    SimValue[] tmpSim = CSVData.SimulationData[actTimeIndex];
                    for (int j = 0; j < tmpSim.Length; j++)
                    {
                        if (tmpSim[j].name == row["Name"].ToString())
                        {
                            row["Value_1"] = tmpSim[j].V1;
                            row["Value_2"] = tmpSim[j].V2;
                        }
                    }
                }
                PhasorsTable.EndLoadData();

                AnalogTable.BeginLoadData();
                foreach (DataRow row in AnalogTable.Rows)
                {
                    SimValue[] tmpSim = CSVData.SimulationData[actTimeIndex];
                    for (int j = 0; j < tmpSim.Length; j++)
                    {
                        if (tmpSim[j].name == row["Name"].ToString())
                        {
                            row["Value"] = tmpSim[j].V1;
                        }
                    }
                }
                AnalogTable.EndLoadData();

                DigitalTable.BeginLoadData();
                foreach (DataRow row in DigitalTable.Rows)
                {
                    SimValue[] temSim = CSVData.SimulationData[actTimeIndex];
                    for (int j = 0; j < temSim.Length; j++)
                    {
                        if (temSim[j].name == row["Name"].ToString())
                        {
                            row["On"] = temSim[j].V1 == 0 ? false : true;
                        }
                    }
                }
                DigitalTable.EndLoadData();
            }
        }

        /// <summary>
        /// Same copy as UpdateData, but into the snapshot tables that CreateDataFrame serialises,
        /// and on every call. The sender passes timeIndex, which CreateDataFrame advances
        /// afterwards.
        /// </summary>
        public void UpdateDataTmp(int tIndex)
        {
            if (CSVData.SimulationData != null)
            {
                PhasorsTableTmp.BeginLoadData();
                foreach (DataRow row in PhasorsTableTmp.Rows)
                {
                    SimValue[] tmpSim = CSVData.SimulationData[tIndex];
                    for (int j = 0; j < tmpSim.Length; j++)
                    {
                        if (tmpSim[j].name == row["Name"].ToString())
                        {
                            row["Value_1"] = tmpSim[j].V1;
                            row["Value_2"] = tmpSim[j].V2;
                        }
                    }
                }
                PhasorsTableTmp.EndLoadData();

                AnalogTableTmp.BeginLoadData();
                foreach (DataRow row in AnalogTableTmp.Rows)
                {
                    SimValue[] tmpSim = CSVData.SimulationData[tIndex];
                    for (int j = 0; j < tmpSim.Length; j++)
                    {
                        if (tmpSim[j].name == row["Name"].ToString())
                        {
                            row["Value"] = tmpSim[j].V1;
                        }
                    }
                }
                AnalogTableTmp.EndLoadData();

                DigitalTableTmp.BeginLoadData();
                foreach (DataRow row in DigitalTableTmp.Rows)
                {
                    SimValue[] temSim = CSVData.SimulationData[tIndex];
                    for (int j = 0; j < temSim.Length; j++)
                    {
                        if (temSim[j].name == row["Name"].ToString())
                        {
                            row["On"] = temSim[j].V1 == 0 ? false : true;
                        }
                    }
                }
                DigitalTableTmp.EndLoadData();
            }
        }


        /// <summary>
        /// Serialises the snapshots as header, STAT, phasors, FREQ and DFREQ, analogs, digital
        /// words and a CRC placeholder, with sizes from the same flags as the configuration frame.
        /// Example: 3 float phasors, 2 float analogs, float frequency and 20 digitals give 18 + 24
        /// + 8 + 8 + 4 = 62 bytes.
        /// </summary>
        public void CreateDataFrame()
        {
            // 18 bytes = 14 common header bytes + STAT 2 + CHK 2.
            DataFrameSize = 18;

            int phNum = PhasorsTableTmp.Rows.Count;
            int analogNum = AnalogTableTmp.Rows.Count;
            int DigNum = DigitalTableTmp.Rows.Count;
            #region New DataFrame Format

            if (PhasorFloat)
            {
                DataFrameSize = DataFrameSize + phNum * 8;
            }
            else
            {
                DataFrameSize = DataFrameSize + phNum * 4;
            }

            if (AnalogFloat)
            {
                DataFrameSize = DataFrameSize + analogNum * 4;
            }
            else
            {
                DataFrameSize = DataFrameSize + analogNum * 2;
            }

            if (FreqFloat)
            {
                DataFrameSize = DataFrameSize + 8;
            }
            else
            {
                DataFrameSize = DataFrameSize + 4;
            }

            int DigMask = DigNum / 16;

            if ((DigNum % 16) > 0)
            {
                DigMask++;
            }

            DataFrameSize = DataFrameSize + DigMask * 2;

            DataFrame[0] = 0xAA;
            DataFrame[1] = 0x01;

            // SOC and FRACSEC come from the most recent successful CreateTimeStamp call.
            Int16ToBuf((UInt16)(DataFrameSize), ref DataFrame, 2);
            Int16ToBuf(PMUID, ref DataFrame, 4);
            Int32ToBuf(m_TelegramSeconds, ref DataFrame, 6);
            Int32ToBuf(m_TelegramFracSec, ref DataFrame, 10);
            Int16ToBuf(PMUStatus, ref DataFrame, 14);

            int pos = 16;

            // The casts unbox, so Value_1 and Value_2 must hold float or they throw
            // InvalidCastException. The values are sent as stored; the polar FORMAT bit tells the
            // client how to read them.
            foreach (DataRow row in PhasorsTableTmp.Rows)
            {
                if (PhasorFloat)
                {
                    pos += FloatToBuf((float)row["Value_1"], ref DataFrame, pos);
                    pos += FloatToBuf((float)row["Value_2"], ref DataFrame, pos);
                }
                else
                {
                    pos += FloatToIntBuf((float)row["Value_1"], ref DataFrame, pos);
                    pos += FloatToIntBuf((float)row["Value_2"], ref DataFrame, pos);
                }
            }

            float freq = 0;
            float dfreq = 0;

            // Takes the sample entries whose t is "HZ" and "HZ/S". If an entry is missing, its
            // value is sent as 0.
            if (CSVData.SimulationData != null)
            {
                SimValue[] tmpSim = CSVData.SimulationData[timeIndex];
                for (int j = 0; j < tmpSim.Length; j++)
                {
                    if (tmpSim[j].t == "HZ")
                    {
                        freq = tmpSim[j].V1;
                    }
                    if (tmpSim[j].t == "HZ/S")
                    {
                        dfreq = tmpSim[j].V1;
                    }
                }
            }
            else
            {
                // For FNom 50, r lies in [-500, 499] and f = r/30000 stays within about ±0.0167
                // Hz. The same deviation f is sent as DFREQ.
                int r = m_RrandomFreq.Next((FNom * -10), (FNom * 10));
                float f = (1.0f * r) / 30000.0f;
                FreqRand = FreqAct + f;
                freq = FreqRand;
                dfreq = f;
            }
            if (FreqFloat)
            {
                pos += FloatToBuf(freq, ref DataFrame, pos);
                pos += FloatToBuf(dfreq, ref DataFrame, pos);
            }
            else
            {
                // Integer mode sends the deviation from FNom in mHz and DFREQ in 0.01 Hz/s; for
                // example 50.012 Hz with FNom 50 gives 12. Negative values wrap to two's
                // complement.
                UInt16 ifreq = (UInt16)(int)((freq - FNom) * 1000.0f);
                pos += Int16ToBuf(ifreq, ref DataFrame, pos);
                pos += Int16ToBuf((UInt16)(int)((dfreq) * 100.0f), ref DataFrame, pos);
            }
            // The frequency above comes from the sample UpdateDataTmp used; the next frame takes the next one.
            timeIndex++;// index for SimulationData
            // The index wraps to the first sample. Without simulation data timeIndexMax is 0, so
            // the index stays 0.
            if (timeIndex >= timeIndexMax)
            {
                timeIndex = 0;
            }

            foreach (DataRow row in AnalogTableTmp.Rows)
            {
                if (AnalogFloat)
                {
                    pos += FloatToBuf((float)row["Value"], ref DataFrame, pos);
                }
                else
                {
                    pos += FloatToIntBuf((float)row["Value"], ref DataFrame, pos);
                }
            }

            // Digital row k goes to bit k % 16. A word is written after 16 rows or after the last
            // row, which is detected by reference comparison. For 20 digitals the first word holds
            // bits 0 to 15 and the second holds 4 bits. With no digitals the loop body never runs.
            int mask = 0;
            UInt16 intVal = 0;
            UInt16 val = 0;
            foreach (DataRow row in DigitalTableTmp.Rows)
            {
                val = (UInt16)((1) << (mask));
                // A boolean column prints "True"; DBNull prints "" and counts as off.
                string b = row["On"].ToString();
                if (b == "True" || b == "true")
                {
                    intVal = (UInt16)(intVal | val);
                }
                mask++;
                if (mask == 16 || row == DigitalTableTmp.Rows[DigNum - 1])
                {
                    mask = 0;
                    pos += Int16ToBuf(intVal, ref DataFrame, pos);
                    intVal = 0;
                }
            }

            // CRC placeholder, filled by SendTaskProc.
            DataFrame[pos++] = 0;
            DataFrame[pos++] = 0;

            if (pos != DataFrameSize)
            {
                Console.WriteLine("Invalid DataFrame");
            }
            #endregion
        }

        /// <summary>
        /// SOC and FRACSEC for the next frame; m_NextSecond is the Unix second in which the next
        /// frame falls due; m_ActSecond is the second of the current rate cycle, 0 until the first
        /// cycle completes.
        /// </summary>
        private uint m_TelegramSeconds = 0;
        private UInt32 m_NextSecond = 0;
        private UInt32 m_ActSecond = 0;
        private UInt32 m_TelegramFracSec = 0;

        /// <summary>
        /// Seconds since 1601 at the last CreateTimeStamp call.
        /// </summary>
        private long m_LastTime = 0;

        /// <summary>
        /// m_Ticks counts frames in the current cycle; m_NextTickAt is the 100 ns offset within
        /// m_NextSecond at which the next frame is due.
        /// </summary>
        private UInt32 m_Ticks = 0;
        private long m_NextTickAt = 0;

        /// <summary>
        /// Written by ThreadProc through Start/StopReporting, read by the sender thread.
        /// </summary>
        private bool Reporting = false;

        /// <summary>
        /// Scheduler and time stamper. It returns 0 when a frame is due, after setting SOC and
        /// FRACSEC, and -1 when nothing should be sent. Each 0 result advances the schedule by one
        /// frame, so SendTaskProc loops on it and sends every frame that fell due since its last
        /// wake-up. start=true only initialises the schedule.
        /// </summary>
        private int CreateTimeStamp(bool start)
        {
            DateTime now = DateTime.UtcNow;
            long nowTotalFiletime = now.ToFileTimeUtc();
            long nowTotalSeconds = (nowTotalFiletime / nsecDiv);
            // Offset inside the current second, 0 to 9,999,999 in 100 ns units.
            Int64 nowAddFSec = nowTotalFiletime % nsecDiv;
            m_LastTime = nowTotalSeconds;
            nowTotalSeconds = nowTotalSeconds - 11644473600;
            #region Start
            if (start)
            {
                m_NextSecond = (UInt32)nowTotalSeconds;

                // Example: at second 1,000,003 with RepRate -5, rest is 3, so the first frame
                // falls at 1,000,005. An exact multiple also moves one full period ahead.
                if (RepRate <= -1)
                {
                    UInt32 rep = (UInt32)(RepRate * (-1));
                    UInt32 rest = m_NextSecond % rep;
                    m_NextSecond = m_NextSecond - rest;
                    m_NextSecond = m_NextSecond + rep;
                    m_NextTickAt = 0;
                }
                else
                {
                    m_NextTickAt = 0;
                }

                // m_ActSecond 0 marks that no rate cycle has completed yet.
                m_ActSecond = 0;
                return -1;
            }
            #endregion Start

            #region active
            // The due second has not come yet.
            if (m_NextSecond > nowTotalSeconds)
            {
                return -1;
            }

            // Same second, but the next frame's offset has not been reached.
            if (m_NextSecond == nowTotalSeconds)
            {
                if (m_NextTickAt > nowAddFSec)
                {
                    return -1;
                }
            }

            long new_offset = TOffsethnSec;
            long secrosses = 0;
            long fracsec = 0;
            long offsetFrac10ns = 0;

            // Spreads the offset randomly over (-T, T]; for example T = 10,000,000 gives stamps
            // anywhere within ±1 s.
            if (DoCreateInvalidTime)
            {
                new_offset = TOffsethnSec - (long)(2L * TOffsethnSec * m_Random.NextDouble());
            }

            // Example: T = 15,000,000 and TimeBase 1,000,000 give secrosses 1 and fraction
            // 5,000,000, so fracsec is 500,000. Negative offsets give negative parts, which the
            // carry step below handles.
            offsetFrac10ns = new_offset % nsecDiv;
            secrosses = new_offset / nsecDiv;
            fracsec = (offsetFrac10ns * TimeBase) / nsecDiv;

            if (RepRate >= 1)
            {
                // Example: RepRate 50 and TimeBase 1,000,000 give tick 3 a fraction of 60,000 plus
                // the offsets.
                m_Ticks++;
                UInt16 rep = (UInt16)RepRate;
                if (m_Ticks < rep)
                {
                    // Until m_Ticks first reaches the rate, m_ActSecond is 0, so SOC becomes 0 and
                    // no frame is sent.
                    if (m_ActSecond != 0)
                    {
                        m_TelegramSeconds = (UInt32)(m_ActSecond + secrosses);
                        m_TelegramFracSec = (TimeBase * m_Ticks) / rep;
                        m_TelegramFracSec += (UInt32)(FOffset + fracsec);
                    }
                    else
                    {
                        m_TelegramSeconds = 0;
                    }
                }
                else
                {
                    // The tick that completes the rate falls due at the end of m_NextSecond, so it opens the second now running.
                    m_ActSecond = m_NextSecond = (UInt32)nowTotalSeconds;
                    m_Ticks = 0;
                    m_TelegramSeconds = (UInt32)(m_ActSecond + secrosses);
                    m_TelegramFracSec = (UInt32)(FOffset + fracsec);
                }
                // Example: rate 50 and 0 ticks give 200,000 (20 ms). After tick rate-1 the value
                // reaches 10,000,000, so the tick that completes the cycle waits for the next
                // second.
                m_NextTickAt = (m_Ticks + 1) * nsecDiv / RepRate;
            }
            else if (RepRate <= -1)
            {
                // SOC is the scheduled second rather than the current time, so a late wake-up
                // still stamps the frame on the period grid.
                UInt16 rep = (UInt16)(RepRate * (-1));
                m_ActSecond = m_NextSecond;
                m_TelegramSeconds = (UInt32)(m_ActSecond + secrosses);
                m_TelegramFracSec = (UInt32)(FOffset + fracsec);
                m_NextSecond += rep;
                m_Ticks = 0;
                m_NextTickAt = 0;
            }
            // Zero is not sent; this covers the warm-up before the first cycle.
            if (m_TelegramSeconds == 0)
            {
                return -1;
            }
            // The offsets may carry the fraction over a whole second, forward or back (a negative sum wrapped in UInt32).
            if (TimeBase > 0)
            {
                // Floor division. Example with TimeBase 1,000,000: a fraction of -200,000 gives
                // carry -1 and fraction 800,000; a fraction of 1,300,000 gives carry 1 and
                // fraction 300,000.
                long frac = (int)m_TelegramFracSec, carry = (frac < 0 ? frac - TimeBase + 1 : frac) / TimeBase;
                m_TelegramSeconds = (UInt32)(m_TelegramSeconds + carry);
                m_TelegramFracSec = (UInt32)(frac - carry * TimeBase);
            }
            #endregion active
            return 0;
        }

        /// <summary>
        /// The schedule is reset before Reporting opens the sender's gate; m_Ticks is cleared so
        /// the first rate cycle counts from zero.
        /// </summary>
        public void StartReporting()
        {
            CreateTimeStamp(true);
            Reporting = true;
            m_Ticks = 0;
        }

        public void StopReporting()
        {
            Reporting = false;
        }

        /// <summary>
        /// Returns 0 on success, else the number of failed attempts (3). Rebuilding also
        /// re-snapshots the tables when simulation data is loaded, which changes the data frame
        /// layout too.
        /// </summary>
        public int SendConfigFrame(int cnfNum)
        {
            CreateConfigFrame(cnfNum);
            UInt16 crc = ComputeCRC(ref ConfigFrame, ConfigFrameSize - 2);
            ConfigFrame[ConfigFrameSize - 2] = (byte)((crc >> 8) & 0xFF);
            ConfigFrame[ConfigFrameSize - 1] = (byte)((crc >> 0) & 0xFF);

            // Up to 3 attempts 1 ms apart, retrying only on SocketException. In UDP mode the frame
            // goes to the last command sender.
            int retryCount = 3;
            int result = 0;
            while (retryCount > 0)
            {
                try
                {
                    if (IsUDP)
                    {
                        m_LisSocket.SendTo(ConfigFrame, ConfigFrameSize, SocketFlags.None, m_RemoteEndPoint);
                    }
                    else
                    {
                        m_ConSocket.Send(ConfigFrame, ConfigFrameSize, SocketFlags.None);
                    }
                    retryCount=0;
                    result = 0;

                }
                catch (SocketException)
                {
                    Thread.Sleep(1);
                    retryCount--;
                    result++;
                    m_ConfigEx++;
                }
            }
            return result;
        }

        /// <summary>
        /// Wakes the sender for one scheduling pass. The semaphore holds at most one signal, so a
        /// release while one is pending throws SemaphoreFullException, which is logged and dropped.
        /// Extra calls therefore merge, and the catch-up loop in SendTaskProc sends whatever is
        /// due.
        /// </summary>
        public void SendDataFrame()
        {
            if (!stopWork)
            {
                try
                {
                    Semaphore.Release();
                }
                catch
                {
                    Console.WriteLine("SemExeption");
                }
            }
        }

        /// <summary>
        /// Parses one command frame at offset within the first size bytes. It returns the low
        /// nibble of byte 15 (ThreadProc acts on 1 off, 2 on, 4 CFG-1 and 5 CFG-2), -2 for a bad
        /// sync byte and -1 for short or foreign frames. On success usedSize is FRAMESIZE. On -1 or
        /// -2 it stays 33333, so the caller's cursor jumps past the buffer and the rest of that
        /// read is dropped.
        /// </summary>
        public int CheckCmdFrame(ref byte[] cmdframe, int offset, int size, out int usedSize)
        {
            usedSize = 33333;
            if ((offset + 15) > size)
            {
                return -1;
            }

            UInt16 id = 0;
            id = cmdframe[4 + offset];
            id = (UInt16)(id << 8);
            id |= cmdframe[5 + offset];
            if (cmdframe[offset] != 0xAA)
            {
                return -2;
            }
            if ((id != PMUID) && (id != (UInt16)(PMUID + 1)))
            {
                return -1;
            }
            else
            {
                usedSize = cmdframe[2 + offset] << 8;
                usedSize = usedSize + cmdframe[3 + offset];
                // A zero FRAMESIZE consumes the rest of the read.
                if (usedSize <= 0)
                {
                    usedSize = size - offset;
                    return -1;
                }
                UInt16 type = 0;

                type = cmdframe[15 + offset];
                return (type & 0xF);
            }
        }

        #region SendTaskProc

        /// <summary>
        /// Current sample index, advanced by CreateDataFrame on the sender thread and read by
        /// UpdateData.
        /// </summary>
        public int timeIndex = 0;

        /// <summary>
        /// Number of simulation samples, set in Start.
        /// </summary>
        private int timeIndexMax;

        public void SendTaskProc()
        {
            int retryCount = 0;
            // One counter per kind of corruption. With DoManipulateX = N every Nth frame is hit;
            // for example 10 hits frames 10, 20 and so on.
            uint corruptEveryDataframe = 0;
            uint corruptEveryTime = 0;
            uint corruptEveryCRC = 0;
            uint corruptEveryHeader = 0;
            while (!stopWork)
            {
                Semaphore.WaitOne();
                if (m_Connected && Reporting)
                {
                    try
                    {
                        while (CreateTimeStamp(false) == 0)
                        {
                            UpdateDataTmp(timeIndex);  // update DataFrame by Simulation
                            CreateDataFrame();  // new DataFrame from Tmp-Table
                            // Header, time and payload bytes are changed before the CRC is
                            // computed, so the CRC still matches and only the field values are
                            // wrong.
                            if (DoManipulateHeader > 0)
                            {
                                corruptEveryHeader++;
                                if (corruptEveryHeader >= DoManipulateHeader)
                                {
                                    corruptEveryHeader = 0;
                                    // Bytes 0 to 5: SYNC, FRAMESIZE and IDCODE.
                                    ManipilateDataFrame(ref DataFrame, 0, 6);
                                }
                            }
                            if (DoManipulateTime > 0)
                            {
                                corruptEveryTime++;
                                if (corruptEveryTime >= DoManipulateTime)
                                {
                                    corruptEveryTime = 0;
                                    // Bytes 6 to 13: SOC and FRACSEC.
                                    ManipilateDataFrame(ref DataFrame, 6, 8);
                                }
                            }
                            if (DoManipulateDataFrame > 0)
                            {
                                corruptEveryDataframe++;
                                if (corruptEveryDataframe >= DoManipulateDataFrame)
                                {
                                    corruptEveryDataframe = 0;
                                    // Bytes 16 to size-3: measurement values and digital words;
                                    // STAT is not touched.
                                    ManipilateDataFrame(ref DataFrame, 16, DataFrameSize - 18);
                                }
                            }
                            ushort crc = ComputeCRC(ref DataFrame, DataFrameSize - 2);
                            DataFrame[DataFrameSize - 2] = (byte)((crc >> 8) & 0xFF);
                            DataFrame[DataFrameSize - 1] = (byte)((crc >> 0) & 0xFF);
                            // Applied after the CRC is written, so the checksum itself fails.
                            if (DoManipulateCRC > 0)
                            {
                                corruptEveryCRC++;
                                if (corruptEveryCRC >= DoManipulateCRC)
                                {
                                    corruptEveryCRC = 0;
                                    ManipilateDataFrame(ref DataFrame, DataFrameSize - 2, 2);
                                }
                            }
                            if (IsUDP)
                            {
                                m_LisSocket.SendTo(DataFrame, DataFrameSize, SocketFlags.None, m_RemoteEndPoint);
                            }
                            else
                            {
                                m_ConSocket.Send(DataFrame, DataFrameSize, SocketFlags.None);
                            }
                            // Counts consecutive failed passes; a successful send resets it.
                            retryCount = 0;
                        }
                    }
                    catch (SocketException)
                    {
                        // On the 11th failure in a row m_Connected is cleared, which stops data
                        // sends; ThreadProc drops the connection after its next read.
                        retryCount++;
                        if (retryCount > 10)
                        {
                            m_Connected = false;
                        }
                        m_DataEx++;
                    }
                    catch (ObjectDisposedException)
                    {
                        // Stop or ThreadProc closed the socket between two sends.
                    }
                }
            }
        }
        #endregion SendTaskProc

        #region ThreadProc

        /// <summary>
        /// The outer loop builds one listening socket per pass, the middle loop serves one client
        /// per pass and the inner loop handles one read per pass.
        /// </summary>
        public void ThreadProc()
        {
            IPEndPoint EP = new IPEndPoint(IPAddr, Port);
            while (!stopWork)
            {
                #region Prepeare Connection

                if (IsUDP)
                {
                    // A new socket is made on each pass because finally closes the previous one.
                    m_LisSocket = new Socket(EP.Address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
                }
                else
                {
                    m_LisSocket = new Socket(EP.Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                }
                #endregion Prepeare Connection
                try
                {
                    m_LisSocket.Bind(EP);
                    Byte[] bytes = new Byte[4096];
                    bool obError = false;
                    while (!stopWork && !obError)
                    {
                        #region Wait for Connection
                        // Each new client starts with reporting off until it sends a start
                        // command.
                        StopReporting();
                        m_Connected = false;

                        if (!IsUDP)
                        {
                            m_LisSocket.Listen(10);
                            // Blocks until a client connects; Stop closing m_LisSocket ends the
                            // wait with an exception.
                            m_ConSocket = m_LisSocket.Accept();
                            m_RemoteEndPoint = m_ConSocket.RemoteEndPoint;
                        }
                        else
                        {
                            // Placeholder endpoint; ReceiveFrom overwrites it with the sender's
                            // address, which then becomes the destination for frames.
                            IPEndPoint tmpep = new IPEndPoint(IPAddress.Any, 0);
                            m_RemoteEndPoint = tmpep;
                        }
                        #endregion Wait for Connection
                        #region Connection Thread

                        try
                        {
                            int rcv = 0;
                            // Loops until a read returns 0 (for TCP, the peer closed). Each read
                            // is parsed on its own, so a command split over two reads is not
                            // joined.
                            while ((!IsUDP && (rcv = m_ConSocket.Receive(bytes)) != 0) || (IsUDP && (rcv = m_LisSocket.ReceiveFrom(bytes, ref m_RemoteEndPoint)) != 0))
                            {
                                // Any received data marks the client as connected and lets the
                                // sender send.
                                m_Connected = true;

                                int usedSize = 0;
                                int cursor = 0;

                                // Several command frames in one read are handled back to back by
                                // advancing the cursor by usedSize.
                                while (cursor < rcv)
                                {
                                    int cmd = CheckCmdFrame(ref bytes, cursor, rcv, out usedSize);
                                    cursor += usedSize;

                                    Console.WriteLine("Command {0} received", cmd);

                                    // Other codes, including -1 and -2, are ignored.
                                    switch (cmd)
                                    {
                                        case 2:
                                            StartReporting();
                                            break;

                                        case 1:
                                            StopReporting();
                                            break;

                                        case 4:
                                            // A failed configuration send drops this connection.
                                            if (SendConfigFrame(1) != 0)
                                            {
                                                obError = true;
                                            }
                                            break;

                                        case 5:
                                            if (SendConfigFrame(2) != 0)
                                            {
                                                obError = true;
                                            }
                                            break;
                                    }
                                }

                                // The sender may have cleared m_Connected after repeated send
                                // failures.
                                if (!m_Connected)
                                {
                                    obError = true;
                                }
                            }
                        }
                        catch (System.IO.IOException)
                        {
                            obError = true;
                        }
                        #endregion Connection Thread
                    }

                    m_Connected = false;

                    if (m_ConSocket != null)
                    {
                        m_ConSocket.Close();
                    }
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                    // Stop closed the socket between two reads or during a configuration frame.
                }
                finally
                {
                    #region Close Socket

                    // The listening socket is replaced on the next pass, so it is closed for UDP too.
                    if (!IsUDP)
                    {
                        if (m_ConSocket != null)
                        {
                            m_ConSocket.Close();
                        }
                        m_Connected = false;
                        StopReporting();
                    }
                    m_LisSocket.Close();

                    #endregion Close Socket
                }
            }
        }

        #endregion ThreadProc

        private Thread workerTask;
        private Thread sendTask;
        private bool stopWork;

        /// <summary>
        /// Starts unsignalled with room for one signal; SendDataFrame and Stop release it.
        /// </summary>
        private Semaphore Semaphore = new Semaphore(0, 1);
        private Semaphore SemaphoreUI = new Semaphore(0, 1);
        /// <summary>
        /// m_Random drives frame corruption and invalid times; frequency noise uses its own
        /// generator.
        /// </summary>
        private Random m_Random = new Random();
        private Random m_RrandomFreq = new Random();
        private Socket m_ConSocket;
        private Socket m_LisSocket;
        private EndPoint m_RemoteEndPoint;
        /// <summary>
        /// Sizes of the last built frames; the CRC and send calls use them.
        /// </summary>
        private int ConfigFrameSize = 0;
        private int DataFrameSize = 0;
        public bool DoCreateInvalidTime = false;
        public Socket m_Socket;
        /// <summary>
        /// Set by ThreadProc and cleared by either thread; the sender only sends while it is true.
        /// </summary>
        public bool m_Connected;
        /// <summary>
        /// 0 turns a corruption off; N corrupts every Nth data frame.
        /// </summary>
        public uint DoManipulateDataFrame = 0;
        public uint DoManipulateCRC = 0;
        public uint DoManipulateTime = 0;
        public uint DoManipulateHeader = 0;

        public ProtokolWorker()
        {
        }
    }
}
