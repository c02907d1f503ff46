// The start: does Unity's part for the game. It registers the scenes, loads level 0, then reads one
// command a line from standard input and runs one frame after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.StartGame(0);
		Engine.RunFrame();
		string line;
		while (!Engine.hasQuit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			Run(line.Trim());
			Engine.RunFrame();
		}
		if (!Engine.hasQuit)
			PlayerPrefs.Save();
	}

	static void Run(string line)
	{
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string argument = space < 0 ? "" : line.Substring(space + 1).Trim();
		switch (command)
		{
			case "click":
				Send(argument, "OnClick", null);
				break;
			case "press":
				Send(argument, "OnPress", true);
				break;
			case "release":
				Send(argument, "OnPress", false);
				break;
			case "slide":
				Slide(argument);
				break;
			case "wait":
				float seconds;
				if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					Console.WriteLine("Error: wait takes a number of seconds");
				for (int frame = 1; frame < (int)Math.Round(seconds * 60) && !Engine.hasQuit; frame++)
					Engine.RunFrame();
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("Error: unknown command '" + command + "'");
				break;
		}
	}

	static GameObject Find(string name)
	{
		GameObject found = Engine.Find(name);
		if (found == null)
			Console.WriteLine("Error: no active object named '" + name + "'");
		return found;
	}

	// NGUI delivers OnClick and OnPress to the object under the finger.
	static void Send(string name, string message, object value)
	{
		GameObject target = Find(name);
		if (target != null)
			target.SendMessage(message, value);
	}

	// As a drag does: "slide NAME VALUE".
	static void Slide(string argument)
	{
		int space = argument.LastIndexOf(' ');
		float value;
		if (space < 0 || !float.TryParse(argument.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
		{
			Console.WriteLine("Error: slide takes a name and a value");
			return;
		}
		GameObject target = Find(argument.Substring(0, space));
		UISlider slider = target == null ? null : target.GetComponent<UISlider>();
		if (slider != null)
			slider.sliderValue = value;
		else if (target != null)
			Console.WriteLine("Error: '" + target.name + "' is no slider");
	}

	// Each active, enabled label as "NAME: text", each sprite with a sprite name as "NAME [sprite]".
	static void Show()
	{
		foreach (GameObject go in Engine.LiveObjects().Where(go => go.activeInHierarchy))
		{
			foreach (UIWidget widget in go.GetComponents<UIWidget>().Where(widget => widget.enabled))
			{
				if (widget is UILabel)
					Console.WriteLine(go.name + ": " + ((UILabel)widget).text);
				else if (widget is UISprite && ((UISprite)widget).spriteName != "")
					Console.WriteLine(go.name + " [" + ((UISprite)widget).spriteName + "]");
			}
		}
	}
}
