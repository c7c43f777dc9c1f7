using System;
using UnityEngine;

// The start: boots the game on the stand-in host and reads typed commands until quit,
// end of input or Application.Quit, its frames in step with the clock. Options: --lang ja|en,
// --prefs FILE, --game NAME (the game whose record the server is asked for).
public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = null;
		string game = "sample_puzzle";
		SystemLanguage? language = null;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--prefs") prefs = args[i + 1];
			else if (args[i] == "--lang") language = GameHost.ParseLanguage(args[i + 1]);
			else if (args[i] == "--game") game = args[i + 1];
		}
		EngineHost.RealTime = true;
		using (var host = new GameHost(prefs, language, game)) {
			string line;
			while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null) {
				if (!host.Run(line))
					break;
			}
		}
		return 0;
	}
}
