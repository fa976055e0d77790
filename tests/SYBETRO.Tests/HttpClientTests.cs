/*
 * Exercises the HTTP_CLIENT script commands against a real HttpListener on a free loopback port.
 * Each case configures a client named "t" against that listener, runs script lines through the Run
 * imported from StringCommandTests, and compares the return code and result variable. The server
 * echoes the method, path, X-Key header, content type and body, so each request's shape can be
 * read back through LAST_RESPONSE. Every RunAgainstServer call builds and disposes its own server,
 * so only the Upload temp path is shared between tests.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PolyWorks;
using Xunit;
using static SYBETRO.Tests.StringCommandTests;

namespace SYBETRO.Tests
{
    /// <summary>The HTTP_CLIENT commands against an HTTP server on 127.0.0.1 that lives for one test.</summary>
    public class HttpClientTests
    {
        /// <summary>Answers "METHOD /path X-Key content-type body"; /json a JSON object, /missing 404, /slow after a second.</summary>
        sealed class Server : IDisposable
        {
            readonly HttpListener _listener = new HttpListener();
            public readonly string Url;

            public Server()
            {
                // Binding to port 0 makes the OS pick a free port, which is read back and released
                // so the HttpListener prefix can claim it.
                var free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                Url = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}/";
                free.Stop();
                _listener.Prefixes.Add(Url);
                _listener.Start();
                // The accept loop runs on a pool thread so the constructor returns at once; each
                // request gets its own task, so a /slow request does not hold up the others.
                Task.Run(() =>
                {
                    while (_listener.IsListening)
                    {
                        var c = _listener.GetContext();
                        Task.Run(() => Answer(c));
                    }
                });
            }

            static void Answer(HttpListenerContext c)
            {
                // The body is read in full for every request; for a GET it is simply empty.
                string path = c.Request.Url.AbsolutePath, body = new StreamReader(c.Request.InputStream).ReadToEnd();
                // The one-second delay keeps a /slow request in flight long enough for the
                // IS_RUNNING case to see "Yes".
                if (path == "/slow")
                    Thread.Sleep(1000);
                c.Response.StatusCode = path == "/missing" ? 404 : 200;
                // For GET /a with no header, content type or body, the echo is "GET /a" followed
                // by three spaces, trimmed to "GET /a". For a POST without X-Key, that slot stays
                // empty, which gives the double space in "POST /p  text/plain; charset=utf-8 hi".
                byte[] reply = Encoding.UTF8.GetBytes(path == "/json" ? "{ 'a': 5 }"
                    : $"{c.Request.HttpMethod} {path} {c.Request.Headers["X-Key"]} {c.Request.ContentType} {body}".TrimEnd());
                c.Response.OutputStream.Write(reply, 0, reply.Length);
                // Closing the response sends it; without this the client would keep waiting.
                c.Response.Close();
            }

            /// <summary>
            /// Closing the listener makes IsListening false and ends the accept loop.
            /// </summary>
            public void Dispose() => _listener.Close();
        }

        /// <summary>Runs the lines with a new client "t" whose base address is the server's.</summary>
        static (int rc, string r) RunAgainstServer(string lines)
        {
            // CLOSE runs first so any client "t" left by an earlier run is dropped before
            // CONFIGURE gives it this server's URL as its base address.
            using (var server = new Server())
                return Run($"SYBETRO HTTP_CLIENT CLOSE ( \"t\" )\nSYBETRO HTTP_CLIENT CONFIGURE ( \"t\", \"{server.Url}\", \"On\", \"On\" )\n" + lines);
        }

        /// <summary>
        /// GetTempFileName creates an empty file once per class; the header test writes its content
        /// before uploading it.
        /// </summary>
        static readonly string Upload = Path.GetTempFileName();

        /// <summary>
        /// In these cases, a 404 makes AS_STRING fail with 1, and a failed PUT FILE fails the run
        /// but still leaves IS_SUCCESS answerable as "No". CLOSE on an unknown name succeeds, while
        /// LAST_RESPONSE on one fails. IS_RUNNING read after IS_SUCCESS on /slow gives "No".
        /// </summary>
        [Theory]
        [InlineData("SYBETRO HTTP_CLIENT GET ( \"t\", \"a\" )\nSYBETRO HTTP_CLIENT LAST_RESPONSE AS_STRING ( \"t\", r )", 0, "GET /a")]
        [InlineData("SYBETRO HTTP_CLIENT DELETE ( \"t\", \"a/7\" )\nSYBETRO HTTP_CLIENT LAST_RESPONSE AS_STRING ( \"t\", r )", 0, "DELETE /a/7")]
        [InlineData("SYBETRO HTTP_CLIENT POST STRING ( \"t\", \"p\", \"hi\", \"text/plain\" )\nSYBETRO HTTP_CLIENT LAST_RESPONSE AS_STRING ( \"t\", r )", 0, "POST /p  text/plain; charset=utf-8 hi")]
        [InlineData("SYBETRO HTTP_CLIENT GET ( \"t\", \"json\" )\nSYBETRO HTTP_CLIENT LAST_RESPONSE AS_JSON ( \"t\", j )\nSYBETRO JSON TOKEN TO_STRING ( $j, \"a\", r )", 0, "5")]
        [InlineData("SYBETRO HTTP_CLIENT GET ( \"t\", \"slow\" )\nSYBETRO HTTP_CLIENT LAST_RESPONSE IS_RUNNING ( \"t\", r )", 0, "Yes")]
        [InlineData("SYBETRO HTTP_CLIENT GET ( \"t\", \"slow\" )\nSYBETRO HTTP_CLIENT LAST_RESPONSE IS_SUCCESS ( \"t\", r )\nSYBETRO HTTP_CLIENT LAST_RESPONSE IS_RUNNING ( \"t\", r )", 0, "No")]
        [InlineData("SYBETRO HTTP_CLIENT GET ( \"t\", \"a\" )\nSYBETRO HTTP_CLIENT LAST_RESPONSE IS_SUCCESS ( \"t\", r )", 0, "Yes")]
        [InlineData("SYBETRO HTTP_CLIENT GET ( \"t\", \"missing\" )\nSYBETRO HTTP_CLIENT LAST_RESPONSE IS_SUCCESS ( \"t\", r )", 0, "No")]
        [InlineData("SYBETRO HTTP_CLIENT GET ( \"t\", \"missing\" )\nSYBETRO HTTP_CLIENT LAST_RESPONSE AS_STRING ( \"t\", r )", 1, "")]
        [InlineData("SYBETRO HTTP_CLIENT GET ( \"t\", \"a\" )\nSYBETRO HTTP_CLIENT PUT FILE ( \"t\", \"a\", \"/no/such/file\" )", 1, "")]
        [InlineData("SYBETRO HTTP_CLIENT GET ( \"t\", \"a\" )\nSYBETRO HTTP_CLIENT PUT FILE ( \"t\", \"a\", \"/no/such/file\" )\nSYBETRO HTTP_CLIENT LAST_RESPONSE IS_SUCCESS ( \"t\", r )", 0, "No")]
        [InlineData("SYBETRO HTTP_CLIENT GET ( \"t\", \"a\" )\nSYBETRO HTTP_CLIENT CLOSE ( \"t\" )\nSYBETRO HTTP_CLIENT LAST_RESPONSE AS_STRING ( \"t\", r )", 1, "")]
        [InlineData("SYBETRO HTTP_CLIENT CLOSE ( \"never used\" )", 0, "")]
        [InlineData("SYBETRO HTTP_CLIENT LAST_RESPONSE IS_RUNNING ( \"never used\", r )", 1, "")]
        public void RequestsAndTheirLastResponse(string lines, int rc, string r)
        {
            // Every case starts with "DECLARE j" because the AS_JSON case writes into j.
            Assert.Equal((rc, r), RunAgainstServer("DECLARE j\n" + lines));
        }

        [Fact]
        public void HeadersGoWithEveryRequestAndPutSendsTheFile()
        {
            // The file's text reaches the server as the PUT body and comes back in the echo.
            File.WriteAllText(Upload, "file body");
            string saved = Path.GetTempFileName();

            // The X-Key header is added once as a default header, yet it shows up as "k" on the
            // later PUT.
            var result = RunAgainstServer("SYBETRO HTTP_CLIENT DEFAULT_REQUEST_HEADERS ADD ( \"t\", \"X-Key\", { \"k\" } )\n" +
                                          $"SYBETRO HTTP_CLIENT PUT FILE ( \"t\", \"up\", \"{Upload}\" )\n" +
                                          $"SYBETRO HTTP_CLIENT LAST_RESPONSE AS_FILE ( \"t\", \"{saved}\" )\n" +
                                          "SYBETRO HTTP_CLIENT CLOSE ( \"t\" )");

            Assert.Equal((0, ""), result);
            // The fields are method, path, X-Key, the empty content type (hence two spaces) and
            // the file's text.
            Assert.Equal("PUT /up k  file body", File.ReadAllText(saved));
        }
    }
}
