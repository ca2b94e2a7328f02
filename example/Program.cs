using System;
using UnityEngine;

/// <summary>
/// The start: `dotnet run --project example -- <level> <input...>` (or `editor` for the level editor's scene). Builds the scene, opens the
/// boost screen of the level (after any leading "fresh" / "save:field=value", which set the saved
/// game), feeds the player's input (see Scene.Play; screen pixels, origin bottom-left, screen 960 x
/// 640), prints the game's log as it runs, then sends the quit and prints the state.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length == 0)
		{
			Console.WriteLine("usage: dotnet run --project example -- <level> [fresh] [save:field=value] ... [tap:x,y] [drag:x1,y1:x2,y2[:seconds]]");
			Console.WriteLine("       [pinch:x1,y1:x2,y2:d[:seconds]] [wait:seconds] [pause] [resume] ...");
			Console.WriteLine("       screen " + Screen.width + " x " + Screen.height + " pixels, origin bottom-left");
			return 2;
		}

		bool editor = args[0] == "editor";
		int first = 1;
		if (editor)
			Scene.BuildEditor();
		else
		{
			Scene.Build();
			// "fresh" and "save:field=value" set the saved game before the boost screen opens.
			while (first < args.Length && Scene.Save(args[first]))
				Console.WriteLine("> " + args[first++]);
			Scene.Start(args[0]);
		}
		Engine.Run(0.5f);

		for (int i = first; i < args.Length; i++)
		{
			Console.WriteLine("> " + args[i]);
			Scene.Play(args[i]);
		}

		if (!editor)
			Scene.ApplicationQuit();
		Console.WriteLine("---");
		Console.WriteLine(editor ? Scene.EditorState() : Scene.State());
		return 0;
	}
}
