/*
 * Wraps native coredll calls for memory status, system time, display queries and free disk space,
 * and keeps an in-memory trace log shared by the application. Trace appends timestamped lines to
 * m_log under a lock and drops the oldest once MAX_LOG_ENTRIES is reached, while GetLogSize and
 * GetLog let a caller size a buffer and copy the lines out. GetMD5Sum and VerifyChecksum support
 * download checks, and a byte mismatch is reported through MessageMgr as an Event message.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.IO;

namespace EvteTo
{
    internal static class SystemManager
    {
        [DllImport("CoreDll.dll")]
        public static extern void GlobalMemoryStatus(
            ref MEMORYSTATUS lpBuffer
            );

        /// <summary>
        /// Sequential layout keeps the eight uint fields in the order the native call fills them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MEMORYSTATUS
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public uint dwTotalPhys;
            public uint dwAvailPhys;
            public uint dwTotalPageFile;
            public uint dwAvailPageFile;
            public uint dwTotalVirtual;
            public uint dwAvailVirtual;
        }

        [DllImport("CoreDll.dll")]
        public extern static int
        GetSystemMemoryDivision(
            ref uint lpdwStorePages,
            ref uint lpdwRamPages,
            ref uint lpdwPageSize
            );

        [DllImport("coredll.dll")]
        public static extern void
        GetSystemTime(
           ref SYSTEMTIME lpSystemTime
           );

        [DllImport("coredll.dll")]
        private static extern
        UInt32 SetSystemTime(
            ref SYSTEMTIME lpSystemTime);

        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern
        IntPtr
        GetDC(IntPtr hwnd);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern
        int
        ReleaseDC(IntPtr hwnd, IntPtr hdc);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern
        int
        GetDeviceCaps(IntPtr hdc, int index);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern
        int
        ChangeDisplaySettingsEx(string deviceName, ref DeviceMode deviceMode, IntPtr hwnd, int flags, IntPtr param);

        /// <summary>
        /// Capability index passed to GetDeviceCaps in GetColorDepth.
        /// </summary>
        const int BitsPerPixel = 12;

        /// <summary>
        /// Each name is spelled out as 32 separate char fields, so the sequential struct holds the
        /// names inline at fixed positions rather than as references, and the fields after them
        /// line up with the native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct DeviceMode
        {
            public char DeviceName0;
            public char DeviceName1;
            public char DeviceName2;
            public char DeviceName3;
            public char DeviceName4;
            public char DeviceName5;
            public char DeviceName6;
            public char DeviceName7;
            public char DeviceName8;
            public char DeviceName9;

            public char DeviceName10;
            public char DeviceName11;
            public char DeviceName12;
            public char DeviceName13;
            public char DeviceName14;
            public char DeviceName15;
            public char DeviceName16;
            public char DeviceName17;
            public char DeviceName18;
            public char DeviceName19;

            public char DeviceName20;
            public char DeviceName21;
            public char DeviceName22;
            public char DeviceName23;
            public char DeviceName24;
            public char DeviceName25;
            public char DeviceName26;
            public char DeviceName27;
            public char DeviceName28;
            public char DeviceName29;

            public char DeviceName30;
            public char DeviceName31;

            public short SpecVersion;
            public short DriverVersion;
            public short Size;
            public short DriverExtra;
            public int Fields;
            public short Orientation;
            public short PaperSize;
            public short PaperLength;
            public short PaperWidth;
            public short Scale;
            public short Copies;
            public short DefaultSource;
            public short PrintQuality;
            public short Color;
            public short Duplex;
            public short YResolution;
            public short TTOption;
            public short Collate;

            public char FormName0;
            public char FormName1;
            public char FormName2;
            public char FormName3;
            public char FormName4;
            public char FormName5;
            public char FormName6;
            public char FormName7;
            public char FormName8;
            public char FormName9;

            public char FormName10;
            public char FormName11;
            public char FormName12;
            public char FormName13;
            public char FormName14;
            public char FormName15;
            public char FormName16;
            public char FormName17;
            public char FormName18;
            public char FormName19;

            public char FormName20;
            public char FormName21;
            public char FormName22;
            public char FormName23;
            public char FormName24;
            public char FormName25;
            public char FormName26;
            public char FormName27;
            public char FormName28;
            public char FormName29;

            public char FormName30;
            public char FormName31;

            public short LogPixels;
            public int BitsPerPel;
            public int PelsWidth;
            public int PelsHeight;
            public int DisplayFlags;
            public int DisplayFrequency;
            public int DisplayOrientation;
        }

        static int DisplayQueryOrientation = 0x01000000;

        static int ChangeDisplaySettingsTest = 0x00000002;

        [DllImport("Coredll.dll")]
        public static extern bool GetDiskFreeSpaceEx(
           string a_drive,
           out ulong FreeBytesAvailable, 
           out ulong TotalBytesAvailable, 
           out ulong TotalFreeBytes
           );

        [DllImport("ntlmssp.dll")]
        public static extern bool NTLMSetUserInfo(
           string pszUser,
           string pszPassword
           );


        /// <summary>
        /// Returns the free bytes available to the caller on the Hard Disk volume.
        /// </summary>
        public static ulong CFAvailableInBytes()
        {
            ulong FreeAvailable;
            ulong TotalBytesAvailable;
            ulong TotalFreeBytes;
            GetDiskFreeSpaceEx("\\.\\Hard Disk\\", out FreeAvailable, out TotalBytesAvailable, out TotalFreeBytes);
            return FreeAvailable;
        }

        /// <summary>
        /// Calls ChangeDisplaySettingsEx with the ChangeDisplaySettingsTest flag and only
        /// DisplayQueryOrientation requested, so it can fill DisplayOrientation. A zero result
        /// counts as success, and a non-zero orientation then counts as rotation support. Either
        /// outcome is shown in a message box.
        /// </summary>
        public static void GetDisplaySettings()
        {
            String message;
            bool supportsrotation = false;

            DeviceMode newSettings;
            newSettings = new DeviceMode();
            newSettings.Size = (short)Marshal.SizeOf(newSettings);

            newSettings.Fields = DisplayQueryOrientation;

            int result = ChangeDisplaySettingsEx(null, ref newSettings, IntPtr.Zero, ChangeDisplaySettingsTest, IntPtr.Zero);

            if (result == 0)
            {
                if (newSettings.DisplayOrientation != 0)
                {
                    supportsrotation = true;
                }

                message = String.Format("Screen rotation supported: {0}", supportsrotation);

            }
            else
            {
                message = String.Format("ChangeDisplaySettingsEx failed with error code: {0}", result);
            }


            MessageBox.Show(message, "Screen rotation check");
        }


        /// <summary>
        /// Takes the screen device context via GetDC(IntPtr.Zero), reads the BitsPerPixel
        /// capability, releases the context, and shows the primary screen size with that depth,
        /// e.g. "240 x 320 16 bpp". A failed GetDC shows a message and returns early; a failed
        /// release is reported, but the result is still shown.
        /// </summary>
        public static void GetColorDepth()
        {
            // Get size of primary screen
            Rectangle rectPrimaryScreen = Screen.PrimaryScreen.Bounds;

            IntPtr hdc = GetDC(IntPtr.Zero);

            if (IntPtr.Zero == hdc)
            {
                MessageBox.Show("Failed to get device handle");
               return;
            }


            int colorDepth = GetDeviceCaps(hdc, BitsPerPixel);

            if (ReleaseDC(IntPtr.Zero, hdc) == 0)
            {
                MessageBox.Show("Failed to release the device handle");
            }

            string message = String.Format("{0} x {1} {2} bpp", rectPrimaryScreen.Width, rectPrimaryScreen.Height, colorDepth);

            MessageBox.Show(message, "Screen information");
        }

        public static void ShowMemory()
        {
            uint dwStorePages = 0;
            uint dwRamPages = 0;
            uint dwPageSize = 0;
            SystemManager.GetSystemMemoryDivision(ref dwStorePages, 
                ref dwRamPages, 
                ref dwPageSize);

            MEMORYSTATUS ms = new MEMORYSTATUS();
            SystemManager.GlobalMemoryStatus(ref ms);
            
            StringBuilder stb = new StringBuilder();
            stb.Append("Memory Load: " + ms.dwMemoryLoad.ToString() + "\n");
            stb.Append("Total Physical: " + ms.dwTotalPhys.ToString() + "\n");
            stb.Append("Avail Physical: " + ms.dwAvailPhys.ToString() + "\n");
            stb.Append("Total Page File: " + ms.dwTotalPageFile.ToString() + "\n");
            stb.Append("Avail Page File: " + ms.dwAvailPageFile.ToString() + "\n");
            stb.Append("Total Virtual: " + ms.dwTotalVirtual.ToString() + "\n");
            stb.Append("Avail Virtual: " + ms.dwAvailVirtual.ToString() + "\n");
        }

        /// <summary>
        /// Returns dwAvailVirtual as filled by GlobalMemoryStatus.
        /// </summary>
        public static uint GetAvailVirtualMemory()
        {
            uint dwStorePages = 0;
            uint dwRamPages = 0;
            uint dwPageSize = 0;
            SystemManager.GetSystemMemoryDivision(ref dwStorePages,
                ref dwRamPages,
                ref dwPageSize);
            MEMORYSTATUS ms = new MEMORYSTATUS();
            SystemManager.GlobalMemoryStatus(ref ms);
            return ms.dwAvailVirtual;
        }

        /// <summary>
        /// Returns dwAvailPhys as filled by GlobalMemoryStatus, the figure GetLogSize traces.
        /// </summary>
        public static uint GetAvailPhysicalMemory()
        {
            uint dwStorePages = 0;
            uint dwRamPages = 0;
            uint dwPageSize = 0;
            SystemManager.GetSystemMemoryDivision(ref dwStorePages,
                ref dwRamPages,
                ref dwPageSize);
            MEMORYSTATUS ms = new MEMORYSTATUS();
            SystemManager.GlobalMemoryStatus(ref ms);
            return ms.dwAvailPhys;
        }

        /// This function retrieves the system time (same as UTC) 
        /// and converts it to a SYSTEMTIME structure.
        public static void GetSysTime(ref SYSTEMTIME a_systime)
        {
            GetSystemTime(ref a_systime);
        }

        /// This function sets the system time
        public static void SetSysTime(SYSTEMTIME a_systime)
        {
            SetSystemTime(ref a_systime);
        }

        /// <summary>
        /// Cap on stored log lines: once the count reaches it, Trace removes the oldest line before
        /// adding. Being a mutable public static, a change applies to all later Trace calls.
        /// </summary>
        public static int MAX_LOG_ENTRIES = 5000;

        /// <summary>
        /// Encodes at most the first 128 bytes as two uppercase hex digits each, with no
        /// separators, giving at most 256 characters. Example: {0x1F, 0xA0} gives "1FA0", high
        /// nibble (b &gt;&gt; 4) first.
        /// </summary>
        public static string ToHexString(Byte[] a_bytes)
        {

            int endofarray = 0;
            if (a_bytes.Length <= 128)
            {
                endofarray = a_bytes.Length;
            }
            else
            {
                endofarray = 128;
            }

            char[] charArray = new char[endofarray * 2];

            for (int i = 0; i < endofarray; i++)
            {
                int b = a_bytes[i];
                charArray[i * 2] = hexDigits[b >> 4];
                charArray[i * 2 + 1] = hexDigits[b & 0xF];
            }
            return new string(charArray);
        }

        public static char[] hexDigits = {
                 '0', '1', '2', '3', '4', '5', '6', '7',
                 '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };

        /// <summary>
        /// Set when the class is first initialized; Trace stamps each line with the time elapsed
        /// since then rather than clock time.
        /// </summary>
        private static DateTime m_startOfTime = DateTime.Now;
        /// <summary>
        /// Shared log store, also used as the lock object by Trace, GetLog and GetLogSize, so their
        /// accesses from different threads do not interleave.
        /// </summary>
        static List<string> m_log = new List<string>();

        /// <summary>
        /// Copies lines as ASCII into a_buffer back to back and stops at the first line that would
        /// overflow it. The buffer therefore receives whole lines only, and bytes after the last
        /// copied line stay as they were. Size it with GetLogSize; lines traced in between may not
        /// fit.
        /// </summary>
        public static void GetLog(ref Byte[] a_buffer)
        {
            int i = 0;
            ASCIIEncoding enc = new ASCIIEncoding();
            Byte[] line;
            lock (m_log)
            {
                foreach (string logline in m_log)
                {
                    line = enc.GetBytes(logline);
                    if (i + line.Length > a_buffer.Length)
                    {
                        break;
                    }
                    Array.Copy(line, 0, a_buffer, i, line.Length);
                    i += line.Length;
                }
            }
        }
  

        /// <summary>
        /// Traces available physical memory first, then sums line lengths under the lock, so the
        /// result includes that new line. Each character becomes one ASCII byte in GetLog, so the
        /// sum is the byte count GetLog needs.
        /// </summary>
        public static int GetLogSize()
        {
            int size = 0;
            string str = "AvailPhysicalMemory = ";
            uint uiFree = SystemManager.GetAvailPhysicalMemory();
            SystemManager.Trace(str + uiFree.ToString());
            lock (m_log)
            {
                foreach (string logline in m_log)
                {
                    size += logline.Length;
                }
            }
            return size;
        }

        /// <summary>
        /// Prefixes the elapsed time and appends CRLF, cutting any longer message to 255 characters
        /// and adding a fresh CRLF, so a stored line is at most 257 characters. Example: 1 h 2 min
        /// 3 s 45 ms gives "01:02:03:45 .... text\r\n". TimeSpan.Hours drops whole days, and
        /// milliseconds of 100 or more print three digits.
        /// </summary>
        public static void Trace(string str)
        {
            DateTime Now = DateTime.Now;
            TimeSpan timeSpan = Now - m_startOfTime;
            string curTime = string.Format("{0:00}:{1:00}:{2:00}:{3:00}",
                timeSpan.Hours,
                timeSpan.Minutes,
                timeSpan.Seconds,
                timeSpan.Milliseconds);

            string message;
            lock (m_log)
            {
                // At the cap, the oldest entry goes before the new one is added, keeping the count
                // at MAX_LOG_ENTRIES.
                if (m_log.Count >= MAX_LOG_ENTRIES)
                {
                    m_log[0] = null;
                    m_log.RemoveAt(0);
                }
                message = curTime + " .... " + str + "\r\n";
                if (message.Length > 255)
                {
                    message = message.Substring(0, 255);
                    message += "\r\n";
                }
                m_log.Add(message);
                System.Diagnostics.Trace.WriteLine(message);
            }
        }

        /// <summary>
        /// Runs MD5Init, MD5Update over the whole array and MD5Final, in that order, on one
        /// context, writing the 16-byte digest into Output and tracing the time taken.
        /// </summary>
        public static Byte[] GetMD5Sum(Byte[] a_data)
        {
            Byte[] Output = new Byte[16];
            Md5 ComputeMD5 = new Md5();
            MD5_CTX ComputeMD5CTX = new MD5_CTX();
            DateTime stbTime = DateTime.Now;
            Trace("Start MD5Sum computation");
            ComputeMD5.MD5Init(ref ComputeMD5CTX);
            ComputeMD5.MD5Update(ref ComputeMD5CTX, a_data, (uint)(a_data.Length));
            ComputeMD5.MD5Final(Output, ref ComputeMD5CTX);
            DateTime endTime = DateTime.Now;
            TimeSpan scanTime = endTime - stbTime;
            Trace("End MD5Sum computation");
            Trace("MD5Sum time = " + scanTime.Hours + ":" + scanTime.Minutes + ":" + scanTime.Seconds + ":" + scanTime.Milliseconds);
            ComputeMD5CTX = null;
            ComputeMD5 = null;
            return Output;
        }

        ///Verify passed download checksum with local download checksum
        public static bool VerifyChecksum(byte[] a_hostcomputed, byte[] a_computed)
        {
            // The host bytes become an uppercase hex string. If it contains NO_COMPUTED_CHECKSUM,
            // true returns without comparing. Otherwise a length difference returns false, and the
            // first differing byte sends an Event message with 4002 for OCPClient.IPB, traces and
            // returns false. An empty host array returns true.
            string hostcomputed = System.BitConverter.ToString(a_hostcomputed).Replace("-", "");

            if (hostcomputed.Contains(NO_COMPUTED_CHECKSUM))
            {
                return true;
            }
            for (int i = 0; i < a_hostcomputed.Length; i++)
            {
                if (a_hostcomputed.Length != a_computed.Length)
                {
                    return false;
                }
                if (a_hostcomputed[i] != a_computed[i])
                {
                    MessageMgr.SendMessage(new InternalMsg(ScannerMessage.Event, OCPClient.IPB, 4002));
                    Trace("Checksum mismatch, report download failed");
                    return false;
                }
            }
            return true;
        }


        public static string NO_COMPUTED_CHECKSUM = "00000000000000000000000000000000";

    }
}
