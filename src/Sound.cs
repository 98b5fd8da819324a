/*
 * One wave sound, read whole from a stream (Settings.PlayTone passes an embedded
 * EvteTo.Resources.Waves.* resource) and played from memory by the device's PlaySound, without
 * waiting for it to finish. A new sound stops the one playing, so only the buffer of the latest
 * sound needs to stay in place while the device reads it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace EvteTo
{
    public class Sound
    {
        [DllImport("coredll.dll", SetLastError = true)]
        private extern static int PlaySound(byte[] szSound, IntPtr hMod, int flags);

        /// <summary>
        /// The whole wave file, header included, as PlaySound reads it with SND_MEMORY.
        /// </summary>
        private byte[] m_soundBytes;

        /// <summary>
        /// Pins the buffer of the sound last played, because the device goes on reading it after
        /// the asynchronous PlaySound returns. Freed when the next sound starts.
        /// </summary>
        static private GCHandle ms_playing;

        /// <summary>
        /// Reads the stream to its end and closes it.
        /// </summary>
        public Sound(Stream a_stream)
        {
            m_soundBytes = new byte[a_stream.Length];
            int read = 0;
            while (read < m_soundBytes.Length)
            {
                int n = a_stream.Read(m_soundBytes, read, m_soundBytes.Length - read);
                if (n <= 0)
                {
                    break;
                }
                read += n;
            }
            a_stream.Close();
        }

        /// <summary>
        /// Starts the sound and returns at once.
        /// </summary>
        public void Play()
        {
            GCHandle previous = ms_playing;
            ms_playing = GCHandle.Alloc(m_soundBytes, GCHandleType.Pinned);
            PlaySound(m_soundBytes, IntPtr.Zero, (int)(Settings.Flags.SND_ASYNC | Settings.Flags.SND_MEMORY));
            if (previous.IsAllocated)
            {
                previous.Free();
            }
        }
    }
}
