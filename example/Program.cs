// The start: registers the scenes and prefabs with the engine stand-in, loads the first scene, then
// reads commands from standard input, one a line, until the end of input, quit or Application.Quit.
//   dotnet run --project example [-- SCENE [WIDTHxHEIGHT]]
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string scene = args.Length > 0 ? args[0] : "Loader_Scene";
		if (args.Length > 1)
		{
			string[] size = args[1].ToLowerInvariant().Split('x');
			Screen.SetResolution(int.Parse(size[0]), int.Parse(size[1]), true);
		}
		Scenes.Register();
		Host.LoadScene(scene);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (!Commands.Run(line)) break;
		}
		PlayerPrefs.Save();
		return 0;
	}
}
