// Starts the game in the engine stand-in and reads typed commands (see README).
using System;
using System.Linq;

public static class Program
{
	public static void Main (string[] args)
	{
		// `server [PORT] [CODE=GOOD_ID ...]`: only the game server stand-in, until Enter.
		if (args.Length > 0 && args [0] == "server") {
			int port = args.Length > 1 ? int.Parse (args [1]) : 0;
			using (GameServer server = new GameServer (port, args.Skip (2).ToArray ())) {
				Console.WriteLine ("Game server stand-in at " + server.Url + " (Enter stops it)");
				Console.ReadLine ();
			}
			return;
		}
		Host.Start ();
		Console.WriteLine ("Started scene UI2. Commands: wait S, click NAME, press NAME S, key NAME, drag X1 Y1 X2 Y2 S, slide NAME V, show, quit");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			if (!Host.Execute (line, Console.Out)) {
				break;
			}
		}
	}
}
