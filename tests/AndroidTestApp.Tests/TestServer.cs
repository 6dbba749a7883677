namespace AndroidTestApp.Tests
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using Server;

    /// <summary>
    /// The server replacement started in-process on a free loopback port, from a data file the
    /// test writes, with HttpClient.DefaultProxy pointed at it. Tests that use it change a process
    /// global (the proxy), so they belong to the "GlobalVariable" collection, which runs its tests
    /// one at a time.
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        readonly string dataFile;
        readonly IWebProxy previousProxy;

        public HttpServer Server { get; private set; }

        public ServiceState State
        {
            get { return Server.State; }
        }

        public TestServer(string dataJson)
        {
            dataFile = Path.Combine(Path.GetTempPath(), "server-data-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(dataFile, dataJson);
            Server = new HttpServer(ServiceState.Load(dataFile), 0);
            previousProxy = HttpClient.DefaultProxy;
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Server.Port);
        }

        public void Dispose()
        {
            HttpClient.DefaultProxy = previousProxy;
            Server.Dispose();
            File.Delete(dataFile);
        }
    }
}
