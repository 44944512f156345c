/*
 * Reads and steers PDC connection records that another process publishes in a named shared-memory
 * mapping. The constructor opens the existing mapping and maps a view of it. The first 32-bit
 * value of the view is read as the segment size, and 48-byte connection records follow it.
 * getConnCount scans the record slots and fills pdc2entry with the slots in use. The getters that
 * take a pdcIndx, and setAction, translate that index through pdc2entry, so getConnCount has to
 * run first.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.Threading;

namespace Siemens.Energy.Siguard.PDP.PMU_Comm_UI_cs
{
    public sealed class SegmentPDC : IDisposable
    {
        const string MAPFILENAME = "SiemensEnergySiguardPDCServerMapFileUI";
        /// <summary>
        /// Offsets inside one record: the 32-bit queued and sent counters are at 36 and 40, and the
        /// 16-bit status and action are at 44 and 46. The id is at 0, the port at 2, the address at
        /// 4 and the name at 20.
        /// </summary>
        const int offsetQueued = 32 + 4;
        const int offsetSent = 32 + 8;
        const int offsetStatus = 32 + 12;
        const int offsetAction = 32 + 14;
        
        int segmentSize;
        public int ConnDataSize() { return 2 + 2 + 16 + 16 + 4 + 4 + 2 + 2; } // Unit: Bytes // tagConnectionPDC
        Mutex guard;

        IntPtr nativeHandle = IntPtr.Zero;
        IntPtr nativePointer = IntPtr.Zero;
        string segmentName = String.Empty;

        /// <summary>
        /// Maps a compact connection index to a record slot. It is filled by getConnCount and is
        /// all zero before that, so any index then reads slot 0. Entries beyond the latest count
        /// keep their older values.
        /// </summary>
        int[] pdc2entry = new int[10]; // max pdc's: 10

        public SegmentPDC(SharedMemoryCreationFlag creationFlag, int size)
        {
            /* OpenFileMapping equivalent */
            guard = new Mutex(false, MAPFILENAME + "Mutex");
            nativeHandle = Win32Native.OpenFileMapping(Win32Native.FileMap.FILE_MAP_ALL_ACCESS, true, MAPFILENAME);
            if (nativeHandle == IntPtr.Zero)
            {
                // Get the error code.
                uint win32ErrorCode = Win32Native.GetLastError();
                if (win32ErrorCode == 6) { throw new SharedMemoryException("Shared memory segment PDC already in use"); }
                else { throw new SharedMemoryException("Unable to access shared memory segment PDC. GetLastError = " + win32ErrorCode); }
            }
            /* MapViewOfFile equivalent */
            nativePointer = Win32Native.MapViewOfFile(nativeHandle, Win32Native.FileMap.FILE_MAP_ALL_ACCESS, 0, 0, 0);
            if (nativePointer == IntPtr.Zero)
            {
                // Get the error code.
                uint win32ErrorCode = Win32Native.GetLastError();
                // The handle is closed and zeroed before the throw, so Dispose does not close it a
                // second time.
                Win32Native.CloseHandle(nativeHandle);
                nativeHandle = IntPtr.Zero;
                throw new SharedMemoryException("Unable to map shared memory segment PDC. GetLastError = " + win32ErrorCode);
            }
            segmentSize = Marshal.ReadInt32(nativePointer);
            this.segmentName = MAPFILENAME;
        }
        public int getSegmentSize()
        {
            // Reads offset 0 again on each call, so a size the writer changed after construction
            // is picked up.
            segmentSize = Marshal.ReadInt32(nativePointer);
            return segmentSize;
        }
        public int getConnCount()
        {
            int pdcCnt = 0;                                          //pdc counter
            {
                // Slots to scan are the segment size divided by 48, capped at the table's 10
                // entries; a size of 300 gives min(6, 10) = 6.
                int n = Math.Min(getSegmentSize() / ConnDataSize(), pdc2entry.Length); //max pdc counter ==10
                for (int i = 0; i < n; i++)
                {
                    if (isPDCAvail(i))
                    {
                        // Compacts the occupied slots: if only slots 0 and 3 are in use, pdc2entry
                        // starts [0, 3] and 2 is returned, so index 1 in the other methods reads
                        // slot 3.
                        pdc2entry[pdcCnt++] = i;
                    }
                }
            }
            return pdcCnt; //number pdc
        }
        public bool isPDCAvail(int Indx)
        {
            int offset = 4 + Indx * ConnDataSize();    //tagConnectionPDC.PDCID
            IntPtr ptr = nativePointer + offset + 2;    //PortNr
            // Reads four bytes starting at the port field, which also covers the first two bytes
            // of the address text. The slot counts as free only when all four bytes are zero.
            if (Marshal.ReadInt32(ptr) == 0)            //0==no data
            {
                
                return false;
            }
            return true;
        }
        public void getConnConfig(int pdcIndx, ref string strPDCName, ref string strPDCID, ref string strIPAddr, ref string strPort)
        {
            int offset = 4 + pdc2entry[pdcIndx] * ConnDataSize();       //tagConnectionPDC.PDCID
            IntPtr ptr;
            byte[] buffer = new byte[16];
            System.Text.Encoding ascii = System.Text.Encoding.GetEncoding(1252);

            ptr = nativePointer + offset;                               //+0
            // Four bytes are read, but the UInt16 cast keeps the low half, which on little-endian
            // Windows is the 2-byte field.
            strPDCID = ((UInt16)Marshal.ReadInt32(ptr)).ToString();     //-
            ptr = nativePointer + offset + 2;         			        //+2
            strPort = ((UInt16)Marshal.ReadInt32(ptr)).ToString();      //2Byte
            ptr = nativePointer + offset + 2 + 2;     			        //+4
            Marshal.Copy(ptr, buffer, 0, 16);                           //-
            // All 16 bytes become characters; the zero bytes that pad the text are cut off.
            strIPAddr = ascii.GetString(buffer).TrimEnd('\0');          //16Byte +4

            ptr = nativePointer + offset + 2 + 2 + 16;		            //+20
            Marshal.Copy(ptr, buffer, 0, 16);                           //-
            strPDCName = ascii.GetString(buffer).TrimEnd('\0');         //16Byte +4
        }
        public eConnStatPDC getConnStatus(int pdcIndx)
        {
            int offset = 4 + pdc2entry[pdcIndx] * ConnDataSize() + offsetStatus;
            IntPtr ptr = nativePointer + offset;
            return (eConnStatPDC)Marshal.ReadInt16(ptr);
        }
        public ulong getFramesQueued(int pdcIndx)
        {
            int offset = 4 + pdc2entry[pdcIndx] * ConnDataSize() + offsetQueued;   //+36
            IntPtr ptr = nativePointer + offset;
            return (ulong)Marshal.ReadInt32(ptr);                                   //UInt32
        }
        public ulong getFramesSent(int pdcIndx)
        {
            int offset = 4 + pdc2entry[pdcIndx] * ConnDataSize() + offsetSent;     //+40
            IntPtr ptr = nativePointer + offset;
            return (ulong)Marshal.ReadInt32(ptr);                                   //UInt32
        }
        public void setAction(int pdcIndx, eConnStatPDC Action)
        {
            int offset = 4 + pdc2entry[pdcIndx] * ConnDataSize() + offsetAction;   //+46
            IntPtr ptr = nativePointer + offset;
            // Writes straight into the shared view, so every process mapping the same object sees
            // the new action value.
            Marshal.WriteInt16(ptr, (short)Action);
        }
        ~SegmentPDC()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            // Explicit disposal also closes the mutex. The finalizer path skips the mutex, since
            // that object may already be finalized, and only releases the view and the mapping
            // handle.
            Dispose(true);
        }
        void Dispose(bool disposing)
        {
            if (disposing)
            {
                guard.Close();
            }
            if (nativePointer != IntPtr.Zero) { Win32Native.UnmapViewOfFile(nativePointer); }
            if (nativeHandle != IntPtr.Zero) { Win32Native.CloseHandle(nativeHandle); }
        }
    }
}
