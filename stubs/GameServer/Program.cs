// Stand-in for the game's backend, run on its own: dotnet run --project stubs/GameServer -- PORT
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            using var backend = Backend.Start(port);
            Console.WriteLine("backend: listening on " + backend.Url);
            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                done.Set();
            };
            // Standard input is watched when it is a pipe or a file; a terminal or /dev/null (a background job) is not read.
            if (Console.IsInputRedirected && !InputIsNull())
            {
                new Thread(() =>
                {
                    while (Console.In.ReadLine() != null)
                    {
                    }
                    done.Set();
                }) { IsBackground = true }.Start();
            }
            done.Wait();
        }

        static bool InputIsNull()
        {
            try
            {
                return File.ResolveLinkTarget("/proc/self/fd/0", false)?.FullName == "/dev/null";
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
