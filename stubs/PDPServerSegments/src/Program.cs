// Stand-in for the PDP server side of the PMU communication monitor (PDP.PMUCommUI): the base protocol of the PDP main service
// and the PDCServer service, which publish their connections in named shared memory and poll the action words.
// It creates both segments as files of the segment's name in a folder (first argument, default /dev/shm), writes a
// few rows, counts frames once a second and acts on an action word the monitor wrote (4 Start -> status 2 connected,
// 5 Stop -> status 0 idle), printing it and clearing it. Runs until stopped.
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Text;
using System.Threading;

static class Program
{
    const int PmuEntry = 52, PmuHeader = 4 + 8 + 24, PdcEntry = 48, PdcSlots = 10;

    static MemoryMappedViewAccessor Create(string folder, string name, int size)
    {
        FileStream file = new FileStream(Path.Combine(folder, name), FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
        file.SetLength(size);
        MemoryMappedViewAccessor view = MemoryMappedFile.CreateFromFile(file, null, size, MemoryMappedFileAccess.ReadWrite, null, HandleInheritability.None, false).CreateViewAccessor();
        view.Write(0, size);
        return view;
    }

    // {u16 ID, u16 port, char[16] IP, char[16] name} at the start of an entry of both segments.
    static void WriteConfig(MemoryMappedViewAccessor view, int at, ushort id, ushort port, string ip, string name)
    {
        view.Write(at, id);
        view.Write(at + 2, port);
        view.WriteArray(at + 4, Encoding.ASCII.GetBytes(ip.PadRight(16, '\0')), 0, 16);
        view.WriteArray(at + 20, Encoding.ASCII.GetBytes(name.PadRight(16, '\0')), 0, 16);
    }

    static short Act(MemoryMappedViewAccessor view, int statusAt, string row)
    {
        short action = view.ReadInt16(statusAt + 2);
        if (action != 0)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + row + ": action word " + action);
            if (action == 4 || action == 5)
                view.Write(statusAt, (short)(action == 4 ? 2 : 0));
            view.Write(statusAt + 2, (short)0);
        }
        return view.ReadInt16(statusAt);
    }

    static void Main(string[] args)
    {
        string folder = args.Length > 0 ? args[0] : "/dev/shm";
        string[] pmus = { "PMU_North", "PMU_South", "PMU_East" };
        int[] pdcSlots = { 0, 2 };
        MemoryMappedViewAccessor pmu = Create(folder, "SiemensEnergySiguardBaseProtocolMapFileUI", PmuHeader + pmus.Length * PmuEntry);
        MemoryMappedViewAccessor pdc = Create(folder, "SiemensEnergySiguardPDCServerMapFileUI", 4 + PdcSlots * PdcEntry);
        for (int i = 0; i < pmus.Length; i++)
        {
            WriteConfig(pmu, PmuHeader + i * PmuEntry, (ushort)(11 + i), (ushort)(4712 + i), "127.0.0.1", pmus[i]);
            pmu.Write(PmuHeader + i * PmuEntry + 48, (short)(i < 2 ? 2 : 0));
        }
        foreach (int slot in pdcSlots)
        {
            WriteConfig(pdc, 4 + slot * PdcEntry, (ushort)(100 + slot), (ushort)(4800 + slot), "127.0.0.1", "PDC_Client" + slot);
            pdc.Write(4 + slot * PdcEntry + 44, (short)2);
        }
        Console.WriteLine("Segments written in " + folder + ": " + pmus.Length + " PMU connections, " + pdcSlots.Length + " PDC clients");
        while (true)
        {
            long now = DateTime.UtcNow.ToFileTimeUtc();
            pmu.Write(4, now);
            for (int i = 0; i < pmus.Length; i++)
            {
                int at = PmuHeader + i * PmuEntry;
                if (Act(pmu, at + 48, pmus[i]) == 2)
                {
                    pmu.Write(at + 40, now);
                    pmu.Write(12, pmu.ReadInt32(12) + 10);          // frames received
                    pmu.Write(16, pmu.ReadInt32(16) + 10 * 40);     // bytes received
                }
            }
            foreach (int slot in pdcSlots)
            {
                int at = 4 + slot * PdcEntry;
                if (Act(pdc, at + 44, "PDC_Client" + slot) == 2)
                    pdc.Write(at + 40, pdc.ReadUInt32(at + 40) + 10);  // frames sent
            }
            Thread.Sleep(1000);
        }
    }
}
