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
	/// <summary>
	/// One frame is 1/30 s, so a "wait" of 1 second runs 30 frames.
	/// </summary>
	public const float FrameTime = 1f / 30f;
	/// <summary>
	/// Holds the text last printed for each label, while drawn holds the texts captured at the most
	/// recent draw.
	/// </summary>
	static Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();
	static Dictionary<UILabel, string> drawn = new Dictionary<UILabel, string>();
	static string level;

	public static void Main()
	{
		// Texts are captured when the cameras draw, so a report shows what the last frame drew,
		// not text changed after it.
		Host.Drawn += () => drawn = Object.FindObjectsOfType<UILabel>().ToDictionary(l => l, l => l.text);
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
		float number;
		switch (words[0])
		{
		case "wait":
			if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
				goto default;
			// The frame count is rounded: "wait 0.5" gives 15 frames and "wait 0.01" gives 0, so
			// nothing runs. A level change is printed after the frame it happens in, not once at
			// the end.
			for (int i = (int)Math.Round(number / FrameTime); i > 0; i--)
			{
				Host.Step(FrameTime);
				if (Application.loadedLevelName != level)
					Console.WriteLine("level: " + (level = Application.loadedLevelName));
			}
			break;
		case "click":
			GameButton button = Object.FindObjectsOfType<GameButton>().FirstOrDefault(b => b.bType.ToString() == rest);
			// A button whose collider is disabled counts as missing, the same as a type with no
			// active button.
			if (button == null || !button.collider.enabled)
				Console.WriteLine("no button " + rest + " to click here");
			else
				button.gameObject.SendMessage("OnClick");
			break;
		case "send":
			string[] target = rest.Split(' ');
			GameObject receiver = GameObject.Find(target[0]);
			// When no message word follows the object name, this also prints "no object".
			if (receiver == null || target.Length < 2)
				Console.WriteLine("no object " + target[0] + " here");
			else
				receiver.SendMessage(target[1]);
			break;
		case "axis":
			if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
				goto default;
			Host.SetAxis("Horizontal", number);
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

	/// <summary>Prints the level when it changed and each label whose drawn text changed.</summary>
	static void Report()
	{
		if (Application.loadedLevelName != level)
			Console.WriteLine("level: " + (level = Application.loadedLevelName));
		foreach (KeyValuePair<UILabel, string> label in drawn)
		{
			string old;
			// A label seen for the first time is printed only when its text is not empty; after
			// that, it is printed on each change.
			if (shown.TryGetValue(label.Key, out old) ? old != label.Value : label.Value != "")
				Console.WriteLine(label.Key.name + ": " + label.Value);
			shown[label.Key] = label.Value;
		}
	}
}
