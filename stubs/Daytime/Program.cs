// Stand-in for a daytime server (RFC 867, NIST's line format): answers each connection with this machine's UTC time.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;

/// <summary>Listens on TCP port 13 (or the port given) and sends NIST's daytime line, then closes.</summary>
static class Program
{
    static void Main(string[] args)
    {
        var listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 13);
        listener.Start();
        while (true)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                DateTime now = DateTime.UtcNow;
                int mjd = (int)(now.Date - new DateTime(1858, 11, 17)).TotalDays;
                string line = string.Format(CultureInfo.InvariantCulture, "\n{0:00000} {1:yy-MM-dd HH:mm:ss} 00 0 0   0.0 UTC(NIST) *\n", mjd, now);
                byte[] bytes = Encoding.ASCII.GetBytes(line);
                try { client.GetStream().Write(bytes, 0, bytes.Length); }
                catch (Exception e) { Console.Error.WriteLine(e.Message); }
            }
        }
    }
}
