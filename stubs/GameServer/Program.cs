// Stand-in for the game's server: the console start of GameServer.Server (the port, then the farm file every new farm starts as, from the command line).
using System;
using System.IO;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Server server = new Server(args.Length > 0 ? int.Parse(args[0]) : 8080, args.Length > 1 ? Path.GetFullPath(args[1]) : null);
			server.Start();
			Console.WriteLine("game server stand-in on " + server.Url);
			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		}
	}
}
