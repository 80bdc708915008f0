// Runs the upgradable device stand-in (see UpgradeDevice.cs) as a console program:
//   dotnet run --project stubs/UpgradeDevice -- PORT FOLDER [KIND] [ADDRESS]
// (KIND 1 by default: 1 all-in-one, 7 M1 main board, 9 relay, 10 cloudlink; it always reports authorisation level 0; ADDRESS 0.0.0.0, so that
// the search broadcast reaches it; Ctrl+C stops it)
using System;
using System.Net;
using System.Threading;

namespace Stubs.Upgrade
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: UpgradeDevice PORT FOLDER [KIND] [ADDRESS]");
                return 1;
            }
            var device = new UpgradeDevice { Log = Console.WriteLine };
            if (args.Length > 2) device.Kind = byte.Parse(args[2]);
            IPAddress address = args.Length > 3 ? IPAddress.Parse(args[3]) : IPAddress.Any;
            device.Start(address, int.Parse(args[0]), args[1]);
            Console.WriteLine("UpgradeDevice (kind " + device.Kind + ", auth " + device.AuthLevel + ") on udp " + address + ":" + args[0] + ", packages in " + device.Folder + " (Ctrl+C to stop)");
            var quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                quit.Set();
            };
            quit.WaitOne();
            device.Stop();
            return 0;
        }
    }
}
