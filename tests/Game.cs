using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene through the example's own commands.
/// </summary>
public abstract class Game {
	protected GameManager gm;

	protected static void Do(params string[] lines) {
		foreach (var line in lines) Program.Run(line);
	}

	protected static void Until(float gameTime) {
		while (Time.time < gameTime) Do("wait 0.02");
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static string Output(System.Action act) {
		var console = System.Console.Out;
		var output = new StringWriter();
		System.Console.SetOut(output);
		try {
			act();
		}
		finally {
			System.Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// A game folder holding only the named images of the example's fsdata.
	/// </summary>
	protected static string Folder(params string[] images) {
		string folder = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(Path.Combine(folder, "fsdata"));
		foreach (var image in images) File.Copy(Path.Combine(System.AppContext.BaseDirectory, "fsdata", image), Path.Combine(folder, "fsdata", image));
		return folder;
	}

	/// <summary>
	/// With no images the intro is one fade; the game then starts, and after 1.1 s the first
	/// throw and pause are allowed, 1.3 s before the first ball comes.
	/// </summary>
	protected void Play() {
		gm = Scene.Build(Folder());
		Do("wait 1.2", "send Code StartGameButton", "wait 1.1");
	}

	protected static int Current {
		get { return System.Array.IndexOf(new[] { "", "BlueSmall", "GreenSmall", "RedSmall", "YellowSmall" }, Find("FirstSprite").GetComponent<UISprite>().spriteName); }
	}

	/// <summary>
	/// Puts balls of the given colours, front to back, on the spiral as the chain.
	/// </summary>
	protected void Chain(string colours) {
		for (int i = 0; i < colours.Length; i++) {
			var ball = ((GameObject)Object.Instantiate(gm.ballPrefabs[colours[i] - '0'], new Vector3(0, 24.9f, -10), Quaternion.identity)).GetComponent<BallMovement>();
			ball.id = 1000 + i;
			gm.ballStats.Add(ball);
		}
		gm.ballStats[gm.ballStats.Count - 1].distance = 2;
		gm.NormalizePositions();
		Do("wait 0.1");
	}

	protected string Colours { get { return string.Concat(gm.ballStats.Select(b => b.color)); } }
}
