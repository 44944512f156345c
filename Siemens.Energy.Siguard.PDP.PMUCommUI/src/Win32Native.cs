/*
 * Offers kernel32-style names and return conventions while doing the work with managed
 * memory-mapped files. A caller opens a named mapping, maps a view to get a raw pointer, and later
 * unmaps that pointer and closes the handle. Handles are counters and pointers are view addresses;
 * both serve as keys into the two tables. Failures return IntPtr.Zero and leave a code for
 * GetLastError on the calling thread, and one lock guards both tables and the counter.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.MemoryMappedFiles;

namespace Siemens.Energy.Siguard.PDP.PMU_Comm_UI_cs
{
    /// <summary>
    /// The kernel32 file mapping calls of SegmentPMU and SegmentPDC. A named segment is the file of
    /// that name (without the Global\ prefix) in the folder of the SharedMemoryFolder setting,
    /// mapped with MemoryMappedFile; handles and view pointers are kept in tables.
    /// </summary>
    static class Win32Native
    {
        public enum FileMap : uint
        {
            FILE_MAP_ALL_ACCESS = 0xF001F
        }

        const uint ERROR_FILE_NOT_FOUND = 2;
        const uint ERROR_INVALID_HANDLE = 6;

        /// <summary>
        /// Falls back to the temp folder when the setting is missing.
        /// </summary>
        static readonly string folder = ConfigurationManager.AppSettings["SharedMemoryFolder"] ?? Path.GetTempPath();
        static readonly Dictionary<IntPtr, MemoryMappedFile> mappings = new Dictionary<IntPtr, MemoryMappedFile>();
        static readonly Dictionary<IntPtr, MemoryMappedViewAccessor> views = new Dictionary<IntPtr, MemoryMappedViewAccessor>();
        /// <summary>
        /// Pre-incremented, so the first handle is 1 and a valid handle is never IntPtr.Zero, which
        /// means failure.
        /// </summary>
        static int lastHandle;
        /// <summary>
        /// Kept per thread, like the Win32 last error, so it must be read on the thread that made
        /// the failing call.
        /// </summary>
        [ThreadStatic] static uint lastError;

        public static IntPtr OpenFileMapping(FileMap access, bool inheritHandle, string name)
        {
            // "Global\\" is seven characters long, so "Global\\X" and "X" both name file X in the
            // folder.
            string path = Path.Combine(folder, name.StartsWith("Global\\") ? name.Substring(7) : name);
            MemoryMappedFile mapping;
            try
            {
                // FileMode.Open requires the file to exist; any IOException, including a missing
                // file or folder, is reported as ERROR_FILE_NOT_FOUND.
                FileStream file = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                // Capacity 0 takes the file's own size; leaveOpen false means disposing the
                // mapping also closes the stream.
                mapping = MemoryMappedFile.CreateFromFile(file, null, 0, MemoryMappedFileAccess.ReadWrite, null, HandleInheritability.None, false);
            }
            catch (IOException)
            {
                lastError = ERROR_FILE_NOT_FOUND;
                return IntPtr.Zero;
            }
            lock (mappings)
            {
                IntPtr handle = new IntPtr(++lastHandle);
                mappings[handle] = mapping;
                return handle;
            }
        }

        public static IntPtr MapViewOfFile(IntPtr handle, FileMap access, uint offsetHigh, uint offsetLow, uint bytes)
        {
            lock (mappings)
            {
                MemoryMappedFile mapping;
                if (!mappings.TryGetValue(handle, out mapping))
                {
                    lastError = ERROR_INVALID_HANDLE;
                    return IntPtr.Zero;
                }
                // The offset joins the two halves: high 1 and low 16 give 4294967312. A size of 0
                // maps from the offset to the end of the file.
                MemoryMappedViewAccessor view = mapping.CreateViewAccessor(((long)offsetHigh << 32) | offsetLow, bytes);
                // The view handle points at an aligned base; adding PointerOffset gives the
                // address of the requested offset.
                IntPtr pointer = view.SafeMemoryMappedViewHandle.DangerousGetHandle() + (int)view.PointerOffset;
                // Keyed by the returned address, so UnmapViewOfFile must get exactly that value.
                views[pointer] = view;
                return pointer;
            }
        }

        public static bool UnmapViewOfFile(IntPtr pointer)
        {
            lock (mappings)
            {
                MemoryMappedViewAccessor view;
                // An unknown pointer returns false without setting lastError.
                if (!views.TryGetValue(pointer, out view))
                    return false;
                view.Dispose();
                return views.Remove(pointer);
            }
        }

        public static bool CloseHandle(IntPtr handle)
        {
            lock (mappings)
            {
                MemoryMappedFile mapping;
                if (!mappings.TryGetValue(handle, out mapping))
                    return false;
                // Disposing the mapping also closes its file stream, since leaveOpen was false.
                mapping.Dispose();
                return mappings.Remove(handle);
            }
        }

        public static uint GetLastError()
        {
            return lastError;
        }
    }
}
