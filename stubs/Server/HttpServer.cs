// Stand-in for the app's web service (the host behind http://catalog.example/Services/): a plain
// HTTP/1.1 loop on 127.0.0.1 that hands every request to ServiceHandler. The app reaches it
// through http_proxy, so requests may carry an absolute URI; only the path and query are used.
namespace Server
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// One HTTP request as read off the socket.
    /// </summary>
    public class HttpRequest
    {
        public string Method;
        public string Path;
        public Dictionary<string, string> Query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];
    }

    /// <summary>
    /// One HTTP reply.
    /// </summary>
    public class HttpReply
    {
        public int Status = 200;
        public string ContentType = "application/json; charset=utf-8";
        public byte[] Body = new byte[0];

        public static HttpReply Text(int status, string contentType, string text)
        {
            return new HttpReply { Status = status, ContentType = contentType, Body = Encoding.UTF8.GetBytes(text) };
        }
    }

    /// <summary>
    /// The listening loop: one task per connection, one request per connection.
    /// </summary>
    public class HttpServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly ServiceHandler handler;
        private readonly CancellationTokenSource stop = new CancellationTokenSource();

        /// <summary>
        /// Gets the state the server answers from.
        /// </summary>
        public ServiceState State { get; private set; }

        /// <summary>
        /// Gets the loopback port the server listens on.
        /// </summary>
        public int Port { get; private set; }

        /// <summary>
        /// Gets or sets where one line per request, and each one-time code and temporary password,
        /// is written (null: nowhere).
        /// </summary>
        public TextWriter Log
        {
            get { return handler.Service.Log; }
            set { handler.Service.Log = value; }
        }

        /// <summary>
        /// Starts listening on 127.0.0.1:port (0 picks a free port).
        /// </summary>
        public HttpServer(ServiceState state, int port)
        {
            State = state;
            handler = new ServiceHandler(state);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
        }

        private async Task AcceptLoop()
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync(stop.Token);
                }
                catch (Exception)
                {
                    return;
                }
                var unused = Task.Run(() => Serve(client));
            }
        }

        private async Task Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    HttpRequest request = await ReadRequest(stream);
                    if (request == null)
                    {
                        return;
                    }
                    HttpReply reply;
                    try
                    {
                        reply = handler.Handle(request);
                    }
                    catch (Exception ex)
                    {
                        reply = HttpReply.Text(500, "text/plain", ex.ToString());
                    }
                    TextWriter log = Log;
                    if (log != null)
                    {
                        lock (log)
                        {
                            log.WriteLine("server: " + request.Method + " " + request.Path + " -> " + reply.Status);
                            log.Flush();
                        }
                    }
                    string head = "HTTP/1.1 " + reply.Status + " " + (reply.Status == 200 ? "OK" : "Error") + "\r\n" +
                                  "Content-Type: " + reply.ContentType + "\r\n" +
                                  "Content-Length: " + reply.Body.Length + "\r\n" +
                                  "Connection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    await stream.WriteAsync(headBytes, 0, headBytes.Length);
                    await stream.WriteAsync(reply.Body, 0, reply.Body.Length);
                    await stream.FlushAsync();
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Reads the request line, the headers and the body (Content-Length or chunked).
        /// </summary>
        private static async Task<HttpRequest> ReadRequest(Stream stream)
        {
            var buffered = new BufferedReader(stream);
            string line = await buffered.ReadLine();
            if (string.IsNullOrEmpty(line))
            {
                return null;
            }
            string[] parts = line.Split(' ');
            var request = new HttpRequest { Method = parts[0] };
            string target = parts.Length > 1 ? parts[1] : "/";
            int scheme = target.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
            {
                int slash = target.IndexOf('/', scheme + 3);
                target = slash < 0 ? "/" : target.Substring(slash);
            }
            int mark = target.IndexOf('?');
            request.Path = Uri.UnescapeDataString(mark < 0 ? target : target.Substring(0, mark));
            if (mark >= 0)
            {
                foreach (string pair in target.Substring(mark + 1).Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    string key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                    request.Query[key] = eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
            }
            while (!string.IsNullOrEmpty(line = await buffered.ReadLine()))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }
            string value;
            if (request.Headers.TryGetValue("Transfer-Encoding", out value) && value.ToLowerInvariant().Contains("chunked"))
            {
                var body = new MemoryStream();
                while (true)
                {
                    string size = (await buffered.ReadLine()).Split(';')[0].Trim();
                    int length = Convert.ToInt32(size, 16);
                    if (length == 0)
                    {
                        await buffered.ReadLine();
                        break;
                    }
                    byte[] chunk = await buffered.ReadBytes(length);
                    body.Write(chunk, 0, chunk.Length);
                    await buffered.ReadLine();
                }
                request.Body = body.ToArray();
            }
            else if (request.Headers.TryGetValue("Content-Length", out value))
            {
                request.Body = await buffered.ReadBytes(int.Parse(value));
            }
            return request;
        }

        /// <summary>
        /// Stops listening.
        /// </summary>
        public void Dispose()
        {
            stop.Cancel();
            listener.Stop();
        }

        /// <summary>
        /// Reads CRLF lines and counted bytes from a stream through one buffer.
        /// </summary>
        private class BufferedReader
        {
            private readonly Stream stream;
            private readonly byte[] buffer = new byte[8192];
            private int start;
            private int end;

            public BufferedReader(Stream stream)
            {
                this.stream = stream;
            }

            private async Task<bool> Fill()
            {
                start = 0;
                end = await stream.ReadAsync(buffer, 0, buffer.Length);
                return end > 0;
            }

            public async Task<string> ReadLine()
            {
                var line = new StringBuilder();
                while (true)
                {
                    if (start >= end && !await Fill())
                    {
                        return line.Length == 0 ? null : line.ToString();
                    }
                    char c = (char)buffer[start++];
                    if (c == '\n')
                    {
                        return line.ToString().TrimEnd('\r');
                    }
                    line.Append(c);
                }
            }

            public async Task<byte[]> ReadBytes(int count)
            {
                var result = new byte[count];
                int done = 0;
                while (done < count)
                {
                    if (start >= end && !await Fill())
                    {
                        throw new IOException("The request body ended early.");
                    }
                    int n = Math.Min(count - done, end - start);
                    Array.Copy(buffer, start, result, done, n);
                    start += n;
                    done += n;
                }
                return result;
            }
        }
    }
}
