// The start: does the host's part. Starts the game server stand-in (unless GAME_SERVER_URL names one),
// registers the scene builders, loads the first scene and runs the frame loop, playing the device from
// the commands of the script file or standard input, one a line, until "quit" or the end of input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		if(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.Server.Start());
		Console.WriteLine("game server: " + Environment.GetEnvironmentVariable("GAME_SERVER_URL"));
		Scenes.Register();
		Application.LoadLevel(Scenes.First);
		Engine.RunFrame();
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		string line;
		while((line = input.ReadLine()) != null && line.Trim() != "quit")
		{
			Run(line.Trim().Split(' ', 2));
			Engine.RunFrame();
		}
		GameServer.Server.Stop();
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Run(string[] c)
	{
		string[] a = c.Length > 1 ? c[1].Split(' ') : new string[0];
		switch(c[0])
		{
		case "": case "#": break;
		case "wait": Engine.RunSeconds(F(a[0])); break;
		case "tap":
			// A touch lands on something with a collider; other objects of that name are containers.
			GameObject go = Engine.AllGameObjects.Where(o => o.active && o.name == c[1]).OrderBy(o => o.GetComponent<Collider>() == null).FirstOrDefault();
			if(go == null) Console.WriteLine("> no active object named " + c[1]);
			else Device.Tap(go);
			break;
		case "touch":
			Device.Touch(int.Parse(a[0]), (TouchPhase)Enum.Parse(typeof(TouchPhase), a[1], true), new Vector2(F(a[2]), F(a[3])));
			break;
		case "key" when a.Length > 0 && char.IsLetter(a[0][0]) && Enum.TryParse(a[0], true, out KeyCode key): Device.Key(key); break;
		case "click": Device.Click(new Vector2(F(a[0]), F(a[1]))); break;
		case "scroll": Device.Scroll(new Vector2(F(a[0]), F(a[1])), F(a[2])); break;
		case "type": Device.Type(c.Length > 1 ? c[1] : ""); break;
		case "screen": PrintScreen(); break;
		default: Console.WriteLine("> unknown command: " + string.Join(" ", c)); break;
		}
	}

	// What a player would see: the forms, visible texts and buttons under the GUI camera that it shows,
	// then the IMGUI labels of the last frame.
	static void PrintScreen()
	{
		Console.WriteLine("> screen");
		Camera gui = GlobalManager.GetOrthoCamera();
		if(gui != null)
			Show(gui, gui.transform);
		foreach(string s in Device.GuiTexts)
			Console.WriteLine(">   gui: " + s);
		Console.WriteLine("> end screen");
	}

	static void Show(Camera gui, Transform t)
	{
		if(!t.gameObject.active)
			return;
		bool seen = Device.Shows(gui, t.gameObject, out _);
		if(seen && t.GetComponent<GuiItemContainer>())
			Console.WriteLine(">   form: " + t.name);
		if(seen && t.GetComponent<ObderexUIButton>())
			Console.WriteLine(">   button: " + t.name);
		TextMesh text = t.GetComponent<TextMesh>();
		if(seen && text && t.renderer && t.renderer.enabled && !string.IsNullOrEmpty(text.text))
			Console.WriteLine(">   text: " + text.text.Replace("\n", " "));
		for(int i = 0; i < t.childCount; i++)
			Show(gui, t.GetChild(i));
	}
}
