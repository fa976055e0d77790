// Stand-in for the CMM protocol side of the I++ DME server: it accepts I++ DME clients on a TCP
// port and answers each line "tag Command(args)" with the acknowledge "tag &", then for
// StartSession/EndSession/ClearAllErrors "tag %" (done), for GetDMEVersion the data line
// "tag # DMEVersion("1.4")" and "tag %", and for every other command an error line "tag ! Error(...)".
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace SYBETRO.IppDms
{
    public class IppDmeServer
    {
        private readonly TcpListener _listener;

        public IppDmeServer(int port)
        {
            _listener = new TcpListener(IPAddress.Any, port);
            _listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "I++ DME server" }.Start();
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        private void Accept()
        {
            while (true)
            {
                var client = _listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true })
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var m = Regex.Match(line, @"^(\d{5}) (\w+)\(");
                    if (!m.Success)
                        continue;
                    string tag = m.Groups[1].Value;
                    writer.WriteLine(tag + " &");
                    switch (m.Groups[2].Value)
                    {
                        case "StartSession":
                        case "EndSession":
                        case "ClearAllErrors":
                            break;
                        case "GetDMEVersion":
                            writer.WriteLine(tag + " # DMEVersion(\"1.4\")");
                            break;
                        default:
                            writer.WriteLine($"{tag} ! Error(3, 0500, \"{m.Groups[2].Value}\", \"Command not supported\")");
                            continue;
                    }

                    writer.WriteLine(tag + " %");
                }
            }
        }
    }
}
