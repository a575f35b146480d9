// dotnet run --project host [-- --amazon]: starts at the scene Loading and plays what is typed, one
// command a line (see README).
using System;
using UnityEngine;

namespace Host
{
	static class Program
	{
		static void Main (string[] args)
		{
			GamePrefManager.isAmazonBuild = Array.IndexOf (args, "--amazon") >= 0;
			Game.Start ();
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null)
				if (!Game.Execute (line))
					break;
		}
	}
}
