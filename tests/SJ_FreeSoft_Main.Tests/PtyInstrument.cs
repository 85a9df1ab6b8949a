/*
 * Opens a pseudo-terminal master, publishes its slave path in the RSDLL_PORT environment variable,
 * and runs a background thread that answers whatever arrives there. The thread polls the master,
 * hands each chunk read to Device.Feed, and writes back every reply. When Canned is set, it
 * replaces those replies. Dispose stops the thread, then closes the master.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using SJ_FreeSoft_Main.Stubs;

namespace SJ_FreeSoft_Main.Tests
{
    /// <summary>
    /// Serves the instrument stand-in on a pseudo-terminal and points the RSDLL stand-in's port
    /// setting at it, so that SjDll → Rs → RSDLL → tty is the program's own path.
    /// </summary>
    public sealed class PtyInstrument : IDisposable
    {
        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc")] private static extern int setenv(string name, string value, int overwrite);
        [DllImport("libc")] private static extern int close(int fd);
        [DllImport("libc")] private static extern unsafe nint read(int fd, byte* buf, nint count);
        [DllImport("libc")] private static extern unsafe nint write(int fd, byte* buf, nint count);
        [DllImport("libc")] private static extern unsafe int poll(int* fds, ulong nfds, int timeout);

        private readonly int m_master;
        private readonly Thread m_thread;
        private volatile bool m_stop;

        /// <summary>The instrument that answers; null keeps silent.</summary>
        public volatile Instrument Device = new Instrument();
        /// <summary>When set, answers every frame with these bytes instead.</summary>
        public volatile byte[] Canned;

        public PtyInstrument()
        {
            m_master = posix_openpt(2 | 0x100); // O_RDWR | O_NOCTTY
            grantpt(m_master);
            unlockpt(m_master);
            // Overwrite flag 1 replaces any existing RSDLL_PORT value, and it is set before the
            // serving thread starts.
            setenv("RSDLL_PORT", Marshal.PtrToStringAnsi(ptsname(m_master)), 1);
            m_thread = new Thread(Serve) { IsBackground = true };
            m_thread.Start();
        }

        private unsafe void Serve()
        {
            byte[] buff = new byte[4096];
            int* pfd = stackalloc int[2];
            while (!m_stop)
            {
                pfd[0] = m_master; pfd[1] = 1; // POLLIN
                // A timeout or error just loops again, so the 50 ms timeout bounds how long the
                // thread takes to notice m_stop.
                if (poll(pfd, 1, 50) <= 0) continue;
                nint n;
                fixed (byte* p = buff) n = read(m_master, p, buff.Length);
                // A zero or negative read backs off 10 ms instead of spinning.
                if (n <= 0) { Thread.Sleep(10); continue; }
                // Device is read once into a local, so a concurrent change cannot swap instruments
                // between the null check and Feed.
                Instrument device = Device;
                List<byte[]> replies = device == null ? new List<byte[]>() : device.Feed(buff, (int)n);
                if (Canned != null) replies = new List<byte[]> { Canned };
                // Each reply is written in a loop because write may accept only part of it; a
                // failed write retries without advancing.
                foreach (byte[] r in replies)
                    fixed (byte* p = r) for (nint done = 0; done < r.Length;) { nint w = write(m_master, p + done, r.Length - done); if (w > 0) done += w; }
            }
        }

        public void Dispose()
        {
            m_stop = true;
            // Joining before close keeps the thread from touching a closed descriptor.
            m_thread.Join();
            close(m_master);
        }
    }
}
