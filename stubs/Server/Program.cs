// Stand-in for the app's web service (http://catalog.example/Services/…): a console program that
// answers the app's service calls on 127.0.0.1. The app keeps its URLs and reaches it through
// http_proxy=http://127.0.0.1:PORT.
//
//     dotnet stubs/Server/bin/Debug/net10.0/Server.dll PORT [DATAFILE]
//
// DATAFILE defaults to the sample-data.json copied beside the program.
namespace Server
{
    using System;
    using System.IO;
    using System.Threading;

    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: Server PORT [DATAFILE]");
                return 2;
            }
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "sample-data.json");
            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stopped.Set();
            };
            using (var server = new HttpServer(ServiceState.Load(dataFile), port))
            {
                server.Log = Console.Out;
                Console.WriteLine("server: listening on 127.0.0.1:" + server.Port + ", data from " + dataFile);
                stopped.WaitOne();
            }
            return 0;
        }
    }
}
