// Starts the game at a scene and plays the commands read from standard input, one a line.
using System;

static class Program
{
	static void Main(string[] args)
	{
		var player = new Player(args.Length > 0 ? args[0] : "SpecialSplash");
		string line;
		while ((line = Console.ReadLine()) != null) {
			foreach (string output in player.Do(line.Trim()))
				Console.WriteLine(output);
			if (line.Trim() == "quit")
				return;
		}
		Player.Quit();
	}
}
