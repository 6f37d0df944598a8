// Starts the game in the engine stand-in and reads typed commands (see README).
using System;

public static class Program
{
	public static void Main (string[] args)
	{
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
