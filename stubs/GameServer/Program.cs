// The game server stand-in as a program: GameServer PORT [FOLDER].
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
			using (Server server = new Server(args.Length > 1 ? args[1] : null))
			{
				server.Start(port);
				Console.WriteLine("game server on http://127.0.0.1:" + port + "/");
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
