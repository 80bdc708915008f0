// Runs the display terminal stand-in (see TerminalAgent.cs) as a console program:
//   dotnet run --project stubs/TerminalAgent -- PORT FOLDER [NAME] [POSITION] [VERSION] [ADDRESS]
// (ADDRESS defaults to 127.0.0.1; Ctrl+C stops it)
using System;
using System.Net;
using System.Threading;

namespace Stubs.Terminal
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: TerminalAgent PORT FOLDER [NAME] [POSITION] [VERSION] [ADDRESS]");
                return 1;
            }
            var agent = new TerminalAgent { Log = (request, reply) => Console.WriteLine(request + " -> " + reply) };
            if (args.Length > 2) agent.Name = args[2];
            if (args.Length > 3) agent.Position = args[3];
            if (args.Length > 4) agent.Version = args[4];
            IPAddress address = args.Length > 5 ? IPAddress.Parse(args[5]) : IPAddress.Loopback;
            agent.Start(address, int.Parse(args[0]), args[1]);
            Console.WriteLine("TerminalAgent " + agent.Name + " listening on " + address + ":" + args[0] + ", files in " + agent.Folder + " (Ctrl+C to stop)");
            var quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                quit.Set();
            };
            quit.WaitOne();
            agent.Stop();
            return 0;
        }
    }
}
