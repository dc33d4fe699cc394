using System;
using UnityEngine;

/// <summary>
/// The start: the engine host's part. It registers the two scenes, loads SceneMain and runs frames
/// from typed commands, one a line (see README). `--seed N` seeds Random.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length == 2 && args[0] == "--seed") UnityEngine.Random.InitState(int.Parse(args[1]));
		Scenes.Register();
		EngineHost.LoadScene("SceneMain");
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			try { Console.Write(Commands.Run(line)); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("? " + line.Trim() + ": tap X Y | drag X1 Y1 X2 Y2 | key escape | press NAME | wait S | screen | quit");
			}
		}
	}
}
