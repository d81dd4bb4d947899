// Stand-in for the game's server: the console start of GameServer.Server (port from the command line).
using System;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Server server = new Server(args.Length > 0 ? int.Parse(args[0]) : 8080);
			server.Start();
			Console.WriteLine("game server stand-in on " + server.Url);
			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		}
	}
}
