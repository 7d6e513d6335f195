/*
 * Deletes entries from the WinINet URL cache whose source URL contains a given host name, using
 * P/Invoke calls into wininet. Clear first runs a cache group search, but only to return early
 * when that search fails with error 259. It then walks the cache entries through one unmanaged
 * buffer, sized by a probing first call and enlarged whenever a later entry needs more room. Each
 * entry is read into INTERNET_CACHE_ENTRY_INFOA, tested, and possibly deleted before the next
 * entry is fetched into the same buffer. The buffer and the entry search handle are released after
 * the loop.
 */
using System;
using System.Runtime.InteropServices;

namespace Utility
{
    /// <summary>
    /// 清除IE缓存操作类
    /// </summary>
    public class ClearIECache
    {
        #region Nested Types
        /// <summary>
        /// Fields sit at fixed byte offsets inside an 80-byte block, with each IntPtr given a
        /// 4-byte slot; PtrToStructure in Clear reads the buffer the API filled through this
        /// layout.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 80)]
        public struct INTERNET_CACHE_ENTRY_INFOA
        {
            [FieldOffset(0)]
            public uint dwStructSize;
            [FieldOffset(4)]
            public IntPtr lpszSourceUrlName;
            [FieldOffset(8)]
            public IntPtr lpszLocalFileName;
            [FieldOffset(12)]
            public uint CacheEntryType;
            [FieldOffset(16)]
            public uint dwUseCount;
            [FieldOffset(20)]
            public uint dwHitRate;
            [FieldOffset(24)]
            public uint dwSizeLow;
            [FieldOffset(28)]
            public uint dwSizeHigh;
            [FieldOffset(32)]
            public System.Runtime.InteropServices.ComTypes.FILETIME LastModifiedTime;
            [FieldOffset(40)]
            public System.Runtime.InteropServices.ComTypes.FILETIME ExpireTime;
            [FieldOffset(48)]
            public System.Runtime.InteropServices.ComTypes.FILETIME LastAccessTime;
            [FieldOffset(56)]
            public System.Runtime.InteropServices.ComTypes.FILETIME LastSyncTime;
            [FieldOffset(64)]
            public IntPtr lpHeaderInfo;
            [FieldOffset(68)]
            public uint dwHeaderInfoSize;
            [FieldOffset(72)]
            public IntPtr lpszFileExtension;
            /// <summary>
            /// dwReserved and dwExemptDelta share offset 76, so both fields read the same four
            /// bytes.
            /// </summary>
            [FieldOffset(76)]
            public uint dwReserved;
            [FieldOffset(76)]
            public uint dwExemptDelta;
        } 
        #endregion

        #region DllImport

        /// <summary>
        /// Declared but used by Clear only to open a group search whose handle is closed straight
        /// away.
        /// </summary>
        [DllImport("wininet", EntryPoint = "FindFirstUrlCacheGroup", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr FindFirstUrlCacheGroup(int dwFlags, int dwFilter, IntPtr lpSearchCondition, Int32 dwSearchCondition, ref Int64 lpGroupId, IntPtr lpReserved);

        [DllImport("wininet", EntryPoint = "FindNextUrlCacheGroup", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool FindNextUrlCacheGroup(IntPtr hFind, ref Int64 lpGroupId, IntPtr lpReserved);

        [DllImport("wininet", EntryPoint = "DeleteUrlCacheGroup", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool DeleteUrlCacheGroup(Int64 GroupId, int dwFlags, IntPtr lpReserved);

        /// <summary>
        /// Uses the ANSI entry point, which is why Clear reads URL strings with PtrToStringAnsi.
        /// </summary>
        [DllImport("wininet", EntryPoint = "FindFirstUrlCacheEntryA", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr FindFirstUrlCacheEntry([MarshalAs(UnmanagedType.LPTStr)] string lpszUrlSearchPattern, IntPtr lpFirstCacheEntryInfo, ref int lpdwFirstCacheEntryInfoBufferSize);

        [DllImport("wininet", EntryPoint = "FindNextUrlCacheEntryA", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool FindNextUrlCacheEntry(IntPtr hFind, IntPtr lpNextCacheEntryInfo, ref int lpdwNextCacheEntryInfoBufferSize);

        /// <summary>
        /// Takes the URL as a raw pointer, so Clear can pass the pointer straight from the entry
        /// struct while the buffer holding that string is still alive.
        /// </summary>
        [DllImport("wininet", EntryPoint = "DeleteUrlCacheEntryA", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool DeleteUrlCacheEntry(IntPtr lpszUrlName); 

        [DllImport("wininet", EntryPoint = "FindCloseUrlCache", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool FindCloseUrlCache(IntPtr hEnumHandle);
        #endregion

        /// <summary>
        /// 清除指定主机名的缓存
        /// </summary>
        /// <param name="hostName"></param>
        public static void Clear(string hostName)
        {
            Int64 iCacheDir = 0;
            int iEntryInfoSize = 0;
            int iBufferSize = 0;
            IntPtr hCacheDir = IntPtr.Zero;
            IntPtr pEntry = IntPtr.Zero;
            IntPtr hCacheEntry;
            INTERNET_CACHE_ENTRY_INFOA oCacheEntryInfo;
            bool retVal = false;

            // The group id written into iCacheDir is not used afterwards; this call only decides
            // whether to return early.
            hCacheDir = FindFirstUrlCacheGroup(0, 0, IntPtr.Zero, 0, ref iCacheDir, IntPtr.Zero);
            // The last error is read only when the search failed: after a success it may still
            // hold 259 from an earlier call.
            if (hCacheDir == IntPtr.Zero && System.Runtime.InteropServices.Marshal.GetLastWin32Error() == 259) return;
            if (hCacheDir != IntPtr.Zero) FindCloseUrlCache(hCacheDir);


            // Probing call with no buffer and a size of 0: the API writes the byte count the first
            // entry needs into iEntryInfoSize, and that count sizes the allocation below.
            hCacheEntry = FindFirstUrlCacheEntry(null, IntPtr.Zero, ref iEntryInfoSize);
            if (hCacheEntry == IntPtr.Zero && System.Runtime.InteropServices.Marshal.GetLastWin32Error() == 259) return;

            // iBufferSize tracks the real allocation size, while iEntryInfoSize is overwritten by
            // every API call.
            iBufferSize = iEntryInfoSize;
            pEntry = Marshal.AllocHGlobal(iBufferSize);
            // The same search starts again, now with a buffer large enough for the first entry;
            // the handle from the probing call is replaced without being used.
            hCacheEntry = FindFirstUrlCacheEntry(null, pEntry, ref iEntryInfoSize);
            if (hCacheEntry == IntPtr.Zero)
            {
                // The buffer holds no entry when the second call fails.
                Marshal.FreeHGlobal(pEntry);
                return;
            }

            do
            {
                // The struct copy holds pointers into pEntry, so the URL pointer stays valid only
                // until the next fetch overwrites or reallocates the buffer.
                oCacheEntryInfo = (INTERNET_CACHE_ENTRY_INFOA)Marshal.PtrToStructure(pEntry, typeof(INTERNET_CACHE_ENTRY_INFOA));
                // The size argument is reset to the true buffer size before each fetch, because
                // the previous call left it holding the size it used or needed.
                iEntryInfoSize = iBufferSize;

                string sourceUrl = Marshal.PtrToStringAnsi(oCacheEntryInfo.lpszSourceUrlName);
                if (sourceUrl.IndexOf(hostName) != -1
                    && (oCacheEntryInfo.CacheEntryType & 0x00100000) == 0)
                {
                    retVal = DeleteUrlCacheEntry(oCacheEntryInfo.lpszSourceUrlName);
                }

                // Fetching the next entry overwrites pEntry, which is why the delete above must
                // happen before this call.
                retVal = FindNextUrlCacheEntry(hCacheEntry, pEntry, ref iEntryInfoSize);

                // Error 259 from the next-entry call is taken as the end of the enumeration.
                if ((!retVal) && 259 == System.Runtime.InteropServices.Marshal.GetLastWin32Error())
                {
                    break;
                }
                else if ((!retVal) && (iEntryInfoSize > iBufferSize))
                {
                    iBufferSize = iEntryInfoSize;
                    // ReAllocHGlobal may move the block, so pEntry is reassigned before the retry
                    // uses it.
                    pEntry = Marshal.ReAllocHGlobal(pEntry, (IntPtr)iBufferSize);
                    retVal = FindNextUrlCacheEntry(hCacheEntry, pEntry, ref iEntryInfoSize);
                }
            } while (true);
            // The buffer is freed and the search closed only here, after the loop exits.
            Marshal.FreeHGlobal(pEntry);
            FindCloseUrlCache(hCacheEntry);
        }
    }
}
