// Stand-in for the device: it does what Android does to start the app (creates its
// [Application] class, starts its launcher activity) and lets a person use it by typed commands,
// one a line on standard input, printing what the screen shows after each.
//
//     http_proxy=http://127.0.0.1:PORT dotnet stubs/Device/bin/Debug/net10.0/Device.dll DATAFOLDER [offline]
//
// DATAFOLDER is the app's private data folder (database, preferences, image cache); "offline"
// starts the device without a network connection.
namespace Device
{
    using System;

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2 || (args.Length == 2 && args[1] != "offline"))
            {
                Console.Error.WriteLine("usage: Device DATAFOLDER [offline]");
                return 2;
            }
            using (var shell = new Shell(typeof(AndroidTestApp.MainApplication).Assembly, args[0]))
            {
                Console.Write(shell.Start(args.Length == 1));
                while (!shell.Ended)
                {
                    if (!Console.IsInputRedirected)
                        Console.Write("> ");
                    string line = Console.ReadLine();
                    if (line == null)
                        break;
                    if (Console.IsInputRedirected)
                        Console.WriteLine("> " + line);
                    Console.Write(shell.Run(line));
                }
            }
            return 0;
        }
    }
}
