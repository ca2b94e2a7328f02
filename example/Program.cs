using System;
using UnityEngine;

/// <summary>
/// The start: `dotnet run --project example -- <level> <input...>` (or `editor` for the level editor's scene). Builds the scene, opens the
/// boost screen of the level, feeds the player's input (tap:x,y  drag:x1,y1:x2,y2[:seconds]
/// wait:seconds; screen pixels, origin bottom-left, screen 960 x 640), prints the game's log as
/// it runs and the state at the end.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length == 0)
		{
			Console.WriteLine("usage: dotnet run --project example -- <level> [tap:x,y] [drag:x1,y1:x2,y2[:seconds]] [wait:seconds] ...");
			Console.WriteLine("       screen " + Screen.width + " x " + Screen.height + " pixels, origin bottom-left");
			return 2;
		}

		bool editor = args[0] == "editor";
		if (editor)
			Scene.BuildEditor();
		else
		{
			Scene.Build();
			Scene.Start(args[0]);
		}
		Engine.Run(0.5f);

		for (int i = 1; i < args.Length; i++)
		{
			Console.WriteLine("> " + args[i]);
			Scene.Play(args[i]);
		}

		Console.WriteLine("---");
		Console.WriteLine(editor ? Scene.EditorState() : Scene.State());
		return 0;
	}
}
