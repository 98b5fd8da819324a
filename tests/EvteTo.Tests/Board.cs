/*
 * Simulates one board on loopback for tests. The constructor starts listening and an accept
 * thread, and each accepted connection gets its own reader thread. That thread splits the byte
 * stream into messages framed by an 8-byte header: a command word, then a total-length word, both
 * big-endian. Readers append each message to a shared list under its lock and pulse it, and
 * WaitFor and Received read that list under the same lock. Sending uses a separate outgoing socket
 * that exists only after Connect succeeds, so Connect must come before Send or SendRaw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace EvteTo.Tests
{
    /// <summary>
    /// One board as the panel sees it, on loopback: listens where the panel sends, connects to
    /// where the panel listens, records every message the panel sends and sends what a test asks.
    /// </summary>
    public sealed class Board
    {
        readonly TcpListener m_listener;
        readonly int m_panelPort;
        /// <summary>
        /// Null until Connect succeeds, and assigned only there.
        /// </summary>
        Socket m_toPanel;
        /// <summary>
        /// Holds the framed messages from all accepted connections in arrival order. It is also the
        /// monitor that readers pulse and WaitFor waits on.
        /// </summary>
        readonly List<byte[]> m_received = new List<byte[]>();

        public Board(int boardPort, int panelPort)
        {
            m_panelPort = panelPort;
            m_listener = new TcpListener(IPAddress.Loopback, boardPort);
            m_listener.Start();
            // The thread is a background thread, so a blocked AcceptSocket does not keep the test
            // process alive.
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Connect()
        {
            // Tries up to 200 times with 100 ms pauses, about 20 seconds, because the panel may
            // not be listening yet. A refused connect throws SocketException and the loop retries.
            for (int i = 0; i < 200 && m_toPanel == null; i++)
            {
                try
                {
                    Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    s.Connect(IPAddress.Loopback, m_panelPort);
                    m_toPanel = s;
                }
                catch (SocketException) { Thread.Sleep(100); }
            }
            if (m_toPanel == null) throw new TimeoutException("panel port " + m_panelPort);
        }

        void AcceptLoop()
        {
            while (true)
            {
                Socket s = m_listener.AcceptSocket();
                // Each connection is read on its own thread, so a Receive blocked on one socket
                // does not stall the others.
                new Thread(() => ReadLoop(s)) { IsBackground = true }.Start();
            }
        }

        void ReadLoop(Socket s)
        {
            byte[] header = new byte[8];
            while (ReadAll(s, header, 8))
            {
                // Example: a length of 12 gives a 12-byte buffer, with the 8 header bytes copied
                // in and 4 more read at offset 8. A length below 8, negative included, gives an
                // 8-byte message and nothing more is read.
                int length = Word(header, 4);
                byte[] msg = new byte[Math.Max(length, 8)];
                Array.Copy(header, msg, 8);
                // If the peer closes in mid-message, the partial message is dropped and this
                // reader ends.
                if (length > 8 && !ReadAll(s, msg, length - 8, 8)) return;
                // PulseAll wakes every WaitFor blocked on the list so it can rescan.
                lock (m_received) { m_received.Add(msg); Monitor.PulseAll(m_received); }
            }
        }

        /// <summary>
        /// Loops because Receive may return fewer bytes than asked for. A return of 0 means the
        /// peer closed, which gives false.
        /// </summary>
        static bool ReadAll(Socket s, byte[] buffer, int count, int offset = 0)
        {
            int read = 0;
            while (read < count)
            {
                int n = s.Receive(buffer, offset + read, count - read, SocketFlags.None);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        public static int Word(byte[] msg, int offset)
        {
            // BitConverter reads in host order, and NetworkToHostOrder turns the big-endian wire
            // value into a host int. Put does the reverse.
            return IPAddress.NetworkToHostOrder(BitConverter.ToInt32(msg, offset));
        }

        /// <summary>Sends one message: header words, then fields at their byte offsets.</summary>
        public void Send(ScannerMessage cmd, int length, params (int offset, int value)[] fields)
        {
            // The length is the total size and is also written at offset 4. Bytes not set by a
            // field stay zero, and a field offset past length - 4 throws.
            byte[] msg = new byte[length];
            Put(msg, 0, (int)cmd);
            Put(msg, 4, length);
            foreach (var f in fields) Put(msg, f.offset, f.value);
            SendRaw(msg);
        }

        public void SendRaw(byte[] msg)
        {
            m_toPanel.Send(msg);
        }

        public static void Put(byte[] msg, int offset, int value)
        {
            Array.Copy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value)), 0, msg, offset, 4);
        }

        public static void PutText(byte[] msg, int offset, string text)
        {
            // Writes UTF-16 big-endian, two bytes per character, with no length or terminator; the
            // caller writes any length word itself.
            byte[] b = System.Text.Encoding.BigEndianUnicode.GetBytes(text);
            Array.Copy(b, 0, msg, offset, b.Length);
        }

        public List<byte[]> Received(ScannerMessage cmd)
        {
            // Returns a copy, so the caller can enumerate it while readers keep adding.
            lock (m_received) return m_received.Where(m => Word(m, 0) == (int)cmd).ToList();
        }

        public void Clear()
        {
            lock (m_received) m_received.Clear();
        }

        /// <summary>Waits for the panel to send cmd and returns the first such message.</summary>
        public byte[] WaitFor(ScannerMessage cmd, int timeoutMs = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            lock (m_received)
            {
                while (true)
                {
                    // Also matches messages that arrived before the call, which is why tests call
                    // Clear first. The message is not removed, so repeated calls return the same
                    // one.
                    byte[] m = m_received.FirstOrDefault(x => Word(x, 0) == (int)cmd);
                    if (m != null) return m;
                    int left = (int)(end - DateTime.Now).TotalMilliseconds;
                    if (left <= 0) throw new TimeoutException("panel did not send " + cmd);
                    // Wait releases the lock so readers can add. It returns on PulseAll or after
                    // the remaining time, then the list is scanned again.
                    Monitor.Wait(m_received, left);
                }
            }
        }
    }
}
