// Start of the game-server stand-in: Server [port, default 18080] [data folder, default data/ beside it].
using System;
using System.IO;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 18080;
            var data = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
            using (new GameServer(data, port))
            {
                Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/ serving " + Path.GetFullPath(data));
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
