// Stands in for the add-in API server, which can't be had here: serves ApiServer on 127.0.0.1
// at the port given as the first argument until the process is stopped.
using System;
using System.Threading;

namespace TellazoApi
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var server = new ApiServer(int.Parse(args[0])))
            {
                server.Start();
                Console.WriteLine($"Tellazo API stand-in listening on http://127.0.0.1:{args[0]}/excel-addin/");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
