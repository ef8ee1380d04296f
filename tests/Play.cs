using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's levels as the host does.</summary>
static class Play
{
	public static GameManager Boot()
	{
		Levels.Start();
		return GameManager.Instance;
	}

	/// <summary>Boots into the Game level and waits out the countdown; without rows no blocks come.</summary>
	public static Ship Game(Action<GameManager> setUp = null, bool rows = true)
	{
		GameManager manager = Boot();
		if (setUp != null)
			setUp(manager);
		Host.Load("Game");
		foreach (BlockManager row in Object.FindObjectsOfType<BlockManager>())
			row.enabled = rows;
		Wait(5.1f);
		return One<Ship>();
	}

	public static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Program.Run(line);
	}

	public static void Wait(float seconds) { Program.Run("wait " + seconds.ToString(CultureInfo.InvariantCulture)); }
	public static T One<T>() where T : Component { return Object.FindObjectsOfType<T>().First(); }
	public static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

	/// <summary>Makes a block or pickup of the rows' prefabs at a lane and depth.</summary>
	public static GameObject Spawn(string name, float x, float z)
	{
		BlockManager row = Object.FindObjectsOfType<BlockManager>().First();
		GameObject prefab = row.blockPrefabs.Concat(row.pickupPrefabs).First(p => p.name == name);
		return (GameObject)Object.Instantiate(prefab, new Vector3(x, 0.55f, z), Quaternion.identity);
	}

	public static void Shoot(float x, float z)
	{
		Object.Instantiate(One<Weapon>().bullet, new Vector3(x, 0.55f, z), Quaternion.identity);
	}

	public static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}
}
