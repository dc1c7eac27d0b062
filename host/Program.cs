// The host: the engine's part for the game. It registers the scenes, opens the first one (SplashScene, or the scene
// named by the first argument), runs the frame loop and reads the player's typed commands from standard input.
using System;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			LinkSdk.Install();
			Scenes.RegisterAll();
			string first = args.Length > 0 ? args[0] : Scenes.First;
			if (!EngineLoop.HasScene(first))
			{
				Console.Error.WriteLine("no scene named " + first);
				return 2;
			}
			EngineLoop.LoadScene(first);
			EngineLoop.Run(Console.In);
			return 0;
		}
	}
}
