/*
 * Reads per-connection PMU receive data that another process publishes in a named shared-memory
 * mapping, and writes action requests back into it. The view starts with the 32-bit segment size
 * at 0, a 64-bit reference timestamp at 4 and a tTransferInfo block at 12. Connection records of
 * 52 bytes follow and are indexed directly from 0. getConnCount derives the record count from the
 * size cached at construction or by the latest getSegmentSize call. Each per-record accessor
 * computes 12 + sizeof(tTransferInfo) + index * 52, plus a field offset.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.Threading;

namespace Siemens.Energy.Siguard.PDP.PMU_Comm_UI_cs
{
    public sealed class SegmentPMU : IDisposable
    {
        const string MAPFILENAME = "Global\\SiemensEnergySiguardBaseProtocolMapFileUI";
        /// <summary>
        /// Field offsets inside a 52-byte record: the receive error counter is at 36 (4 bytes) and
        /// the timestamp at 40 (8 bytes). Status is at 48 and action at 50, 2 bytes each.
        /// </summary>
        const int offsetRcvErr = 0x24;// == tagConnection.RcvErrCnt
        const int offsetTimeStamp = 0x28;
        const int offsetStatus = 0x30;
        const int offsetAction = 0x32;

        /// <summary>
        /// unsafe is required because sizeof on a struct type is only allowed in an unsafe context.
        /// </summary>
        unsafe int TransDataSize() { return ( sizeof (tTransferInfo)); } // Unit: Bytes

        int segmentSize;
        public int ConnDataSize() { return 2 + 2 + 16 + 16 + 4 + 8 + 2 + 2; } // Unit: Bytes
        Mutex guard;

        IntPtr nativeHandle = IntPtr.Zero;
        IntPtr nativePointer = IntPtr.Zero;
        string segmentName = String.Empty;

        public SegmentPMU(SharedMemoryCreationFlag creationFlag, int size)
        {
            /* OpenFileMapping equivalent */
            guard = new  Mutex(false, MAPFILENAME + "Mutex");
            // Only opens a mapping that already exists. The Global\ prefix names it in the
            // namespace shared across sessions, so it must match the name the creator used
            // exactly.
            nativeHandle = Win32Native.OpenFileMapping(Win32Native.FileMap.FILE_MAP_ALL_ACCESS, true, MAPFILENAME);
            if (nativeHandle == IntPtr.Zero)
            {
                // Get the error code.
                uint win32ErrorCode = Win32Native.GetLastError();
                if (win32ErrorCode == 6) { throw new SharedMemoryException("Shared memory segment already in use"); }
                else                     { throw new SharedMemoryException("Unable to access shared memory segment. GetLastError = " + win32ErrorCode); }
            }
            /* MapViewOfFile equivalent */
            nativePointer =  Win32Native.MapViewOfFile(nativeHandle, Win32Native.FileMap.FILE_MAP_ALL_ACCESS, 0, 0, 0);
            if (nativePointer == IntPtr.Zero)
            {
                // Get the error code.
                uint win32ErrorCode = Win32Native.GetLastError();
                // Zeroing the handle keeps Dispose from closing it again.
                Win32Native.CloseHandle(nativeHandle);
                nativeHandle = IntPtr.Zero;
                throw new SharedMemoryException("Unable to map shared memory segment. GetLastError = " + win32ErrorCode);
            }
            this.segmentSize = Marshal.ReadInt32(nativePointer);
            this.segmentName = MAPFILENAME;
        }
        public int getSegmentSize()
        {
            this.segmentSize = Marshal.ReadInt32(nativePointer);
            return this.segmentSize;
        }
        public int getConnCount()
        {
            // Uses the cached size, so call getSegmentSize first to see changes. With a 24-byte
            // transfer block, a size of 140 gives (140 - 12 - 24) / 52 = 2, and a size smaller
            // than the header gives 0.
            int n = (this.segmentSize - 4 - 8 - TransDataSize()) / ConnDataSize();
            if (n > 0)
            {
                return n;
		    }
            return 0;
        }
	    public void getConnConfig(int Indx, ref string strPMUName, ref string strPMUID, ref string strIPAddr, ref string strPort)
	    {
            // Indx is not checked against getConnCount. With a 24-byte transfer block, record 1
            // starts at 12 + 24 + 52 = 88.
            int offset = 12 + TransDataSize() + Indx * ConnDataSize(); //tagConnection.PMUID
            IntPtr ptr;
            byte[] buffer = new byte[16];
            System.Text.Encoding ascii = System.Text.Encoding.GetEncoding(1252);

            ptr = nativePointer + offset;                               //+0
            strPMUID = ((UInt16)Marshal.ReadInt32(ptr)).ToString();     //-
            ptr = nativePointer + offset + 2;         			      //+2
            strPort = ((UInt16) Marshal.ReadInt32(ptr)).ToString();     //2Byte
            ptr = nativePointer + offset + 2 + 2;     			      //+4
            Marshal.Copy(ptr, buffer, 0, 16);                           //-
            // Code page 1252 turns all 16 bytes into characters; the zero bytes that pad the
            // text are cut off.
            strIPAddr = ascii.GetString(buffer).TrimEnd('\0');          //16Byte +4

            ptr = nativePointer + offset + 2 + 2 + 16;		          //+20
            Marshal.Copy(ptr, buffer, 0, 16);                           //-
            strPMUName = ascii.GetString(buffer).TrimEnd('\0');         //16Byte +4
	    }
        public eConnStat getConnStatus(int Indx)
        {
            int offset = 12 + TransDataSize() + Indx * ConnDataSize() + offsetStatus;
            IntPtr ptr = nativePointer + offset;
            return (eConnStat)Marshal.ReadInt16(ptr);
        }
        public long getTimeStamp(int Indx)
        {
            int offset = 12 + TransDataSize() + Indx * ConnDataSize() + offsetTimeStamp;
            IntPtr ptr = nativePointer + offset;
            // Returns the raw 64-bit value in the writer's unit, the same way getTimeStampRef
            // returns the reference value stored at offset 4.
            return Marshal.ReadInt64(ptr);
        }
        public long getTimeStampRef()
        {
            int offset = 4;
            IntPtr ptr = nativePointer + offset;
            return Marshal.ReadInt64(ptr);
        }
        public ulong getRcvErrCnt(int Indx)
        {
            int offset = 12 + TransDataSize() + Indx * ConnDataSize() + offsetRcvErr;
            IntPtr ptr = nativePointer + offset;
            return (ulong)Marshal.ReadInt32(ptr);
        }

        public int[] getTransData()
        {
            IntPtr ptr = nativePointer + 4 + 8;
            int[] data = new int[6];
            // Copies TransDataSize()/4 ints into a six-int array, so the copy fits only while
            // tTransferInfo is at most 24 bytes. Any ints left unfilled stay zero.
            Marshal.Copy(ptr, data, 0, TransDataSize()/4);
            return data;
        }

        public void setAction(int Indx, eConnStat Action)
        {
            int offset = 12 + TransDataSize() + Indx * ConnDataSize() + offsetAction;
            IntPtr ptr = nativePointer + offset;
            // Writes into the shared view, so other processes mapping the object see the action at
            // once.
            Marshal.WriteInt16(ptr, (short)Action);
        }
        ~SegmentPMU()
        {
            Dispose(false);
        }
        public void Dispose() 
        {
            GC.SuppressFinalize (this);
            Dispose (true);
        }
        void Dispose(bool disposing) 
        {
            // The mutex is closed only on explicit disposal. The finalizer releases just the view
            // and the mapping handle.
            if (disposing) 
            {
                guard.Close();
            }
            if(nativePointer != IntPtr.Zero) { Win32Native.UnmapViewOfFile(nativePointer); }
            if(nativeHandle  != IntPtr.Zero) { Win32Native.CloseHandle(nativeHandle); }
        }
    }
}
