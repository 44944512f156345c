/*
 * Builds segment images by hand as files in the temp folder and opens them with SegmentPMU and
 * SegmentPDC. The tests check that rows are parsed and that setAction writes an action word back
 * into the file. Entry lays out the fields both row types share. Each test adds its row-specific
 * counters and status, writes the file under the name the segment opens, disposes the segment, and
 * then reads the short at the action offset.
 */
using System;
using System.IO;
using System.Text;
using Siemens.Energy.Siguard.PDP.PMU_Comm_UI_cs;
using Xunit;

// PDP.PMUCommUI reads and writes the PDP server's segments; without a SharedMemoryFolder setting they are files in the temp folder.
public class SegmentTests
{
    /// <summary>
    /// Shared row layout: a ushort ID at 0, a ushort port at 2, the IP as ASCII from 4 and the name
    /// as ASCII from 20. This leaves 16 bytes for the IP, and unused bytes stay zero.
    /// </summary>
    static byte[] Entry(int size, ushort id, ushort port, string ip, string name)
    {
        byte[] e = new byte[size];
        BitConverter.GetBytes(id).CopyTo(e, 0);
        BitConverter.GetBytes(port).CopyTo(e, 2);
        Encoding.ASCII.GetBytes(ip).CopyTo(e, 4);
        Encoding.ASCII.GetBytes(name).CopyTo(e, 20);
        return e;
    }

    static string Path(string name) { return System.IO.Path.Combine(System.IO.Path.GetTempPath(), name); }

    [Fact]
    public void PmuRowsAreReadAndActionWordWritten()
    {
        // A 36-byte header followed by two 52-byte rows. The header holds the total length at 0
        // and a long time reference at 4.
        byte[] seg = new byte[36 + 2 * 52];
        BitConverter.GetBytes(seg.Length).CopyTo(seg, 0);
        BitConverter.GetBytes(777L).CopyTo(seg, 4);
        BitConverter.GetBytes(5).CopyTo(seg, 12 + 20);                        // last transfer counter
        byte[] e = Entry(52, 12, 4713, "127.0.0.1", "PMU_South");
        // In a PMU row the error count sits at 36, the timestamp at 40, the status short at 48 and
        // the action short at 50.
        BitConverter.GetBytes(3).CopyTo(e, 36);
        BitConverter.GetBytes(123456789L).CopyTo(e, 40);
        BitConverter.GetBytes((short)eConnStat.Connected).CopyTo(e, 48);
        // Only row 1, at offset 88, is filled, yet getConnCount reports both rows.
        e.CopyTo(seg, 36 + 52);
        File.WriteAllBytes(Path("SiemensEnergySiguardBaseProtocolMapFileUI"), seg);

        string name = null, id = null, ip = null, port = null;
        using (SegmentPMU pmu = new SegmentPMU(SharedMemoryCreationFlag.Open, 0))
        {
            Assert.Equal(2, pmu.getConnCount());
            pmu.getConnConfig(1, ref name, ref id, ref ip, ref port);
            Assert.Equal(new[] { "PMU_South", "12", "127.0.0.1", "4713" }, new[] { name, id, ip, port });
            Assert.Equal(eConnStat.Connected, pmu.getConnStatus(1));
            Assert.Equal(123456789L, pmu.getTimeStamp(1));
            Assert.Equal(3UL, pmu.getRcvErrCnt(1));
            Assert.Equal(777L, pmu.getTimeStampRef());
            // Six ints read from offset 12. The counter at 32 is the sixth, since 12 + 5 * 4 = 32.
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 5 }, pmu.getTransData());
            pmu.setAction(1, eConnStat.Stop);
        }
        // Read after the using block, so the segment is already disposed when the file is checked.
        Assert.Equal((short)eConnStat.Stop, BitConverter.ToInt16(File.ReadAllBytes(Path("SiemensEnergySiguardBaseProtocolMapFileUI")), 36 + 52 + 50));
    }

    [Fact]
    public void PdcRowsAreCompactedAndActionWordWritten()
    {
        File.Delete(Path("SiemensEnergySiguardPDCServerMapFileUI"));
        // With the file deleted, opening throws SharedMemoryException rather than creating the
        // segment.
        Assert.Throws<SharedMemoryException>(() => new SegmentPDC(SharedMemoryCreationFlag.Open, 0));

        // A 4-byte length header followed by ten 48-byte rows, of which only rows 0 and 2 are
        // filled.
        byte[] seg = new byte[4 + 10 * 48];
        BitConverter.GetBytes(seg.Length).CopyTo(seg, 0);
        Entry(48, 100, 4800, "127.0.0.1", "Client0").CopyTo(seg, 4);
        byte[] e = Entry(48, 102, 4802, "127.0.0.1", "Client2");
        // In a PDC row, frames queued sit at 36, frames sent at 40, the status short at 44 and the
        // action short at 46.
        BitConverter.GetBytes(7).CopyTo(e, 36);
        BitConverter.GetBytes(210).CopyTo(e, 40);
        BitConverter.GetBytes((short)eConnStatPDC.Connected).CopyTo(e, 44);
        e.CopyTo(seg, 4 + 2 * 48);
        File.WriteAllBytes(Path("SiemensEnergySiguardPDCServerMapFileUI"), seg);

        string name = null, id = null, ip = null, port = null;
        using (SegmentPDC pdc = new SegmentPDC(SharedMemoryCreationFlag.Open, 0))
        {
            Assert.Equal(2, pdc.getConnCount());
            pdc.getConnConfig(1, ref name, ref id, ref ip, ref port);
            // The empty slot 1 is skipped, so Client2 in slot 2 comes back as connection 1.
            Assert.Equal(new[] { "Client2", "102", "127.0.0.1", "4802" }, new[] { name, id, ip, port });
            Assert.Equal(eConnStatPDC.Connected, pdc.getConnStatus(1));
            Assert.Equal(7UL, pdc.getFramesQueued(1));
            Assert.Equal(210UL, pdc.getFramesSent(1));
            pdc.setAction(1, eConnStatPDC.Start);
        }
        // The action lands in slot 2's bytes, which means setAction maps the compacted index back
        // to its slot.
        Assert.Equal((short)eConnStatPDC.Start, BitConverter.ToInt16(File.ReadAllBytes(Path("SiemensEnergySiguardPDCServerMapFileUI")), 4 + 2 * 48 + 46));
    }
}
