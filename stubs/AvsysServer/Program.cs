// Runs the Avsys video-wall controller stand-in (see AvsysServer.cs) as a console program:
//   dotnet run --project stubs/AvsysServer -- [port]     (default 8765; Ctrl+C stops it)
using System;
using System.Threading;

namespace Stubs.Avsys
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            var server = new AvsysServer { Log = (method, reply) => Console.WriteLine(method + " -> " + reply) };
            server.Start(port);
            Console.WriteLine("AvsysServer listening on http://127.0.0.1:" + port + "/cgi_bin/ws_client_menu.cgi (Ctrl+C to stop)");
            var quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                quit.Set();
            };
            quit.WaitOne();
            server.Stop();
        }
    }
}
