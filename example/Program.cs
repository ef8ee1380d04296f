// The start: plays the engine's part on the stand-in and the player's through typed commands,
// one a line on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	public const float FrameTime = 1f / 30f;
	static Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();
	static string level;

	public static void Main()
	{
		Levels.Start();
		Report();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "")
				continue;
			Run(line);
			Report();
		}
	}

	/// <summary>Carries out one command: wait, click, send, axis or type.</summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
		case "wait":
			for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / FrameTime); i > 0; i--)
			{
				Host.Step(FrameTime);
				if (Application.loadedLevelName != level)
					Console.WriteLine("level: " + (level = Application.loadedLevelName));
			}
			break;
		case "click":
			GameButton button = Object.FindObjectsOfType<GameButton>().FirstOrDefault(b => b.bType.ToString() == rest);
			if (button == null || !button.collider.enabled)
				Console.WriteLine("no button " + rest + " to click here");
			else
				button.gameObject.SendMessage("OnClick");
			break;
		case "send":
			string[] target = rest.Split(' ');
			GameObject receiver = GameObject.Find(target[0]);
			if (receiver == null || target.Length < 2)
				Console.WriteLine("no object " + target[0] + " here");
			else
				receiver.SendMessage(target[1]);
			break;
		case "axis":
			Host.SetAxis("Horizontal", float.Parse(rest, CultureInfo.InvariantCulture));
			break;
		case "type":
			UIInput input = Object.FindObjectsOfType<UIInput>().FirstOrDefault();
			if (input == null)
				Console.WriteLine("no name entry here");
			else
			{
				input.text = rest;
				input.gameObject.SendMessage("OnSubmit");
			}
			break;
		default:
			Console.WriteLine("commands: wait SECONDS, click TYPE, send OBJECT MESSAGE, axis VALUE, type TEXT");
			break;
		}
	}

	/// <summary>Prints the level when it changed and each label whose text changed.</summary>
	static void Report()
	{
		if (Application.loadedLevelName != level)
			Console.WriteLine("level: " + (level = Application.loadedLevelName));
		foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
		{
			string old;
			if (shown.TryGetValue(label, out old) ? old != label.text : label.text != "")
				Console.WriteLine(label.name + ": " + label.text);
			shown[label] = label.text;
		}
	}
}
