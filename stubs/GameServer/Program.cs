// Stands in for the game's server when run on its own: starts GameServer.Server and prints its base URL.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Console.WriteLine(Server.Start(args.Length > 0 ? int.Parse(args[0]) : 0));
			ManualResetEvent quit = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
			quit.WaitOne();
			Server.Stop();
		}
	}
}
