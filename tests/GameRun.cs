using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	// the tests that run the game share its one set of statics: they run one at a time
	[CollectionDefinition("game", DisableParallelization = true)]
	public class GameCollection
	{
	}

	// Runs the game as host/Program.cs does, typed command by typed command, in a save folder of its own.
	public static class GameRun
	{
		// boots the game with a new save folder; returns the screen after the boot
		public static string Boot()
		{
			// A new folder per boot, so no test reads another test's saves.
			string dir = Path.Combine(Path.GetTempPath(), "gametests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
			Program.Start();
			// The wait lets the title appear before the screen is read.
			return Run("wait 20", "screen");
		}

		// boots, then starts a new park named name from the title (スタート, the empty slot twice)
		public static string NewPark(string name)
		{
			Boot();
			return Run("tap 120 200", "wait 15", "text " + name, "tap 120 170", "wait 2", "tap 120 170", "wait 20", "screen");
		}

		public static string Run(params string[] commands)
		{
			string output = string.Empty;
			foreach (string c in commands)
			{
				// Output is joined across commands, so an assert can match text printed by any
				// command in the run.
				output += Program.Command(c);
			}
			return output;
		}
	}
}
