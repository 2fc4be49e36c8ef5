using System;
using System.Net.Sockets;
using System.IO;
using System.Globalization;
using System.Net;
using System.Threading;
using System.Diagnostics;
using Object = UnityEngine.Object;

namespace Crystal
{
    /// <summary>
    /// Fetches UTC time on a background thread and delivers it to a callback, retrying with a sleep
    /// between failures.
    /// </summary>
    public static class ServerTime
    {
        /* NTP packets could be spoofed so should not trust NTP nor rely too heavily on its accuracy
         * At the end of the day, we only need to surpress cheating so can get server time from a web tool (which comes via NTP, but gets popular with cheaters)
         */

        public static DateTime NtpBase { get { return new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc); } } // 1900-01-01T00:00:00
        public const string ServerAddr = "pool.ntp.org";
        public const string ServerAddrTcp = "time.nist.gov";
        public const int Timeout = 5000; // ms
        public const int AttemptLimit = 3;
        public const int AttemptSleep = 60000; // ms
        public static bool UseTcp = false;
        public static bool IsShuttingDown { get; private set; }

        /// <summary>
        /// The callback runs on the worker thread, so it must not touch Unity objects directly.
        /// serverAddr only applies to NTP.
        /// </summary>
        public static void Get(Action<DateTime> callback, string serverAddr = ServerAddr, int timeout = Timeout, int attemptLimit = AttemptLimit, int attemptSleep = AttemptSleep)
        {
            if (UseTcp)
            {
                Thread t = new Thread(() => GetTcp(callback, timeout, attemptLimit, attemptSleep));
                t.Start();
            }
            else
            {
                Thread t = new Thread(() => GetNtp(callback, serverAddr, timeout, attemptLimit, attemptSleep));
                t.Start();
            }
        }

        // TCP version uses the daytime protocol for time fetching, which is OK for development; when shipping a game, must use other methods
        private static void GetTcp(Action<DateTime> callback, int timeout, int attemptLimit, int attemptSleep)
        {
            // DateTime.MinValue marks "no time yet" for IsValid.
            DateTime svt = new DateTime();
            LogWrap logWrap = new LogWrap(LogCat.Crystal);
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // Fetch server time
            int attempts = 0;
            while (!IsValid(svt) && attempts < attemptLimit && !IsShuttingDown)
            {
                attempts++; // Count all attempts (pass and fail)
                logWrap.AppendFormat("Server time fetch attempt {0}. ", attempts);

                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.SendTimeout = timeout;
                        client.ReceiveTimeout = timeout;
                        // Port 13 is the daytime protocol, which sends one text line and closes.
                        client.Connect(ServerAddrTcp, 13);

                        using (NetworkStream stream = client.GetStream())
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                string response = reader.ReadToEnd(); // e.g. "\r\n56154 16-12-21 11:46:20 00 0 0 797.3 UTC(NIST) *\r\n"
                                // Fixed offsets assume the reply format shown; any other layout
                                // throws and counts as a failed attempt.
                                string timePart = response.Substring(7, 17); // e.g. "16-12-21 11:46:20"
                                svt = DateTime.ParseExact(timePart, "yy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                                logWrap.AppendFormat("Server time in UTC from {0} is {1}. ", ServerAddrTcp, svt.ToString("u"));
                                logWrap.AppendFormat("Trimmed server response text: '{0}'\n", response.Trim());
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    LogWrap.LogErrorFormat("Could not retrieve server time on attempt {0}.\n{1}", attempts, e);
                }

                if (!IsValid(svt) && !IsShuttingDown)
                {
                    logWrap.AppendFormat("Time fetch failed, sleeping for {0}ms...\n", attemptSleep);
                    // Worst case with defaults is 3 attempts, two 60s sleeps and each attempt's
                    // timeout before a result.
                    Thread.Sleep(attemptSleep); // Careful here, sleeping won't end if shutdown is called
                }
            }

            // No callback on shutdown, since the caller may already be gone.
            if (IsShuttingDown) { sw.Stop(); return; }

            // Log to console
            if (!IsValid(svt)) { logWrap.AppendFormat("Failed to get server time from {0}, returning default time of {1}\n", ServerAddrTcp, svt.ToString()); }
            sw.Stop();
            logWrap.AppendFormat("Get server time took {0}ms", sw.ElapsedMilliseconds);
            logWrap.Output();

            // Always return something to prevent blocking in host code
            callback(svt);
        }

        private static void GetNtp(Action<DateTime> callback, string serverAddr, int timeout, int attemptLimit, int attemptSleep)
        {
            DateTime svt = new DateTime();
            LogWrap logWrap = new LogWrap(LogCat.Crystal);
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // Fetch server time
            int attempts = 0;
            while (!IsValid(svt) && attempts < attemptLimit && !IsShuttingDown)
            {
                attempts++; // Count all attempts (pass and fail)
                logWrap.AppendFormat("Server time fetch attempt {0}. ", attempts);

                try
                {
                    // Create packet
                    byte[] ntpData = new byte[48];
                    // 0x1B sets leap indicator 0, version 3, mode 3 (client).
                    ntpData[0] = 27; // 0x1B, might work without this, included anyway

                    // Get host and start socket
                    IPAddress[] addresses = Dns.GetHostEntry(serverAddr).AddressList;
                    // Only the first resolved address is tried on each attempt.
                    IPEndPoint ipEndPoint = new IPEndPoint(addresses[0], 123);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                    {
                        socket.Connect(ipEndPoint);
                        socket.ReceiveTimeout = timeout;

                        // Send and receive packets
                        socket.Send(ntpData);
                        socket.Receive(ntpData); // Overwrite data to save memory

                        logWrap.AppendLineFormat("Server response from {0} is {1}", serverAddr, Util.BytesToString(ntpData));
                    }

                    // Log time info
                    ulong intPart = BitConverter.ToUInt32(ntpData, 40); // Byte 40
                    ulong fractPart = BitConverter.ToUInt32(ntpData, 44); // Byte 44
                    intPart = SwapEndianness(intPart);
                    fractPart = SwapEndianness(fractPart);
                    // Fraction in units of 1/2^32 second, e.g. 0x80000000 gives 500 ms.
                    ulong millisecondsSinceNtpBase = (intPart * 1000) + ((fractPart * 1000) / 0x100000000L);
                    logWrap.AppendLineFormat("Secs {0:n0}. Fraction {1:n0}. Ms from NtpBase is {2:n0}.", intPart, fractPart, millisecondsSinceNtpBase);

                    // Construct time
                    if (millisecondsSinceNtpBase > 0) { svt = NtpBase.AddMilliseconds((long)millisecondsSinceNtpBase); }
                }
                catch (Exception e)
                {
                    LogWrap.LogErrorFormat("Could not retrieve server time on attempt {0}.\n{1}", attempts, e);
                }

                if (!IsValid(svt) && !IsShuttingDown)
                {
                    logWrap.AppendFormat("Time fetch failed, sleeping for {0}ms...\n", attemptSleep);
                    Thread.Sleep(attemptSleep); // Careful here, sleeping won't end if shutdown is called
                }
            }

            if(IsShuttingDown) { sw.Stop(); return; }

            // Log to console
            if (!IsValid(svt)) { logWrap.AppendFormat("Failed to get server time from {0}, returning default time of {1}\n", serverAddr, svt.ToString()); }
            sw.Stop();
            logWrap.AppendFormat("Get server time took {0}ms", sw.ElapsedMilliseconds);
            logWrap.Output();

            // Always return something to prevent blocking in host code
            callback(svt);
        }

        /// <summary>
        /// Reverses the byte order of the low 32 bits to turn the big-endian fields into host
        /// order.
        /// </summary>
        private static uint SwapEndianness(ulong x)
        {
            return (uint)(((x & 0x000000ff) << 24) +
                           ((x & 0x0000ff00) << 8) +
                           ((x & 0x00ff0000) >> 8) +
                           ((x & 0xff000000) >> 24));
        }

        // Helpers
        public static bool IsValid(DateTime dt)
        {
            return !dt.Equals(DateTime.MinValue);
        }

        /// <summary>
        /// Only a flag: threads notice it between attempts, not during a sleep or a blocking call.
        /// </summary>
        public static void Shutdown()
        {
            IsShuttingDown = true;
        }
    }
}
