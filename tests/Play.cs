using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene with its own empty PlayerPrefs folder, runs host commands and reads their output.
public static class Play
{
	public static Player Start(string scene, Action setup = null)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
		return new Player(scene, setup);
	}

	// Runs each command and returns all that they printed.
	public static List<string> Run(this Player player, params string[] commands)
	{
		return commands.SelectMany(player.Do).ToList();
	}

	public static string Scene(this Player player)
	{
		return player.Do("show").First(l => l.StartsWith("scene: ")).Substring(7);
	}
}
