/*
 * Runs the scene named on the command line through Host.Run, feeding it standard input line by
 * line; with no argument it prints usage and returns 2.
 */
using System;
using System.Collections.Generic;

// dotnet run --project host -- "<scene>" < commands.txt
public static class Program
{
	public static int Main (string[] args)
	{
		if (args.Length < 1) {
			Console.WriteLine ("usage: Host <scene> < commands.txt   (scenes: " + string.Join (", ", Scenes.Names ()) + ")");
			return 2;
		}
		Host.Run (args[0], ReadLines (), Console.WriteLine);
		return 0;
	}

	static IEnumerable<string> ReadLines ()
	{
		string line;
		while ((line = Console.ReadLine ()) != null)
			yield return line;
	}
}
