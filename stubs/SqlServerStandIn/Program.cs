// Stand-in for Microsoft SQL Server: starts the TDS server over SQLite from the command line.
using System;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: SqlServerStandIn <port> <dataFolder> [saPassword]");
                return 1;
            }
            TdsServer server = new TdsServer(int.Parse(args[0]), args[1], args.Length > 2 ? args[2] : "");
            server.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + server.Port + ", data in " + args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
