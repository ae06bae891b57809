/*
 * Plays the game through Scenes.Type, as the example does, checking the printed status and sound
 * lines and the objects left in the shared static scene. The constructor registers the scenes,
 * captures console output and loads the title. xUnit builds a new instance for each test, but kept
 * objects outlive that load. Helpers read the live GameController: Lit predicts the lit pattern
 * from a set of switched candles, and Level checks that a fresh level matches it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

//	The stand-in's scene is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	private readonly StringWriter printed = new();

	public GameTests() {
		Scenes.Register();
		Console.SetOut(printed);
		Application.LoadLevel("titlescreen");
	}

	/// Types lines; returns what the game printed, lines ended by '|'.
	private string Type(params string[] lines) {
		foreach (string line in lines) Scenes.Type(line);
		string text = printed.ToString().Replace("sound: ", "").Replace(Environment.NewLine, "|");
		printed.GetStringBuilder().Clear();
		return text;
	}

	/// The candles lit (1) after switching these and their joined ones.
	private static string Lit(params int[] switched) {
		Candle[] candles = Object.FindObjectOfType<GameController>().candles;
		// A candle is lit when it was toggled an even number of times, by itself or by a joined
		// candle; switching candle 0 alone gives 01001.
		return string.Concat(candles.Select(c => switched.Count(n => candles[n] == c || candles[n].connectedCandles.Contains(c)) % 2 == 0 ? 1 : 0));
	}

	/// Opens a level; returns the candles it logged putting out.
	private int[] Level(string name) {
		string[] lines = Type(name).Split('|');
		int[] putOut = lines.Where(l => int.TryParse(l, out _)).Select(int.Parse).ToArray();
		// Split leaves an empty last piece after the final newline, so ^2 is the status line.
		Assert.Equal($"{name} {Lit(putOut)} moves 0", lines[^2]);
		return putOut;
	}

	/// Lines stand only between two lit joined candles.
	private static void AssertLines() {
		Candle[] candles = Object.FindObjectOfType<GameController>().candles;
		LineRenderer[] lines = Object.FindObjectsOfType<LineRenderer>();
		for (int i = 0; i < 10; i++) Assert.Equal(candles[i / 2].isLit() && candles[i / 2].connectedCandles[i % 2].isLit(), lines[i].enabled);
	}

	/// Over a second the value stays in range, and changes.
	private static void Varies(Func<float> value, float min, float max) {
		float[] seen = Enumerable.Range(0, 30).Select(_ => { MonoBehaviour.RunFrame(); return value(); }).ToArray();
		Assert.True(seen.All(v => v >= min && v <= max) && seen.Distinct().Count() > 1);
	}

	[Fact]
	public void TitleScreen() {
		Assert.Equal("titlescreen|voiceAudio|titlescreen|", Type("", ""));
		Transform title = Object.FindObjectOfType<TitleJitter>().transform;
		Varies(() => title.rotation.eulerAngles.z, -2, 2);

		// Objects are listed in the order they were made, so Last is the newest one.
		DontDestroyOnLoad kept = Object.FindObjectsOfType<DontDestroyOnLoad>().Last();
		Type("easy");
		Assert.Contains(kept, Object.FindObjectsOfType<DontDestroyOnLoad>());
		Assert.Null(Object.FindObjectOfType<TitleJitter>());
	}

	[Fact]
	public void TitleButtons() {
		Assert.StartsWith("clickSound|", Type("veryhard"));
		bool quit = false;
		Application.quitting += () => quit = true;
		Application.LoadLevel("titlescreen");
		Assert.Equal(("clickSound|", true), (Type("exit"), quit));
	}

	[Fact]
	public void LevelStart() {
		int[] putOut = Level("hard");
		Assert.Equal(3, putOut.Distinct().Count());
		AssertLines();
		Varies(() => Object.FindObjectOfType<Light>().intensity, 1, 2);
		//	Any candle may be put out, the first one too.
		Assert.Contains(0, Enumerable.Range(0, 30).SelectMany(i => { Application.LoadLevel("titlescreen"); return Level("veryhard"); }));
	}

	[Fact]
	public void CandleClick() {
		int[] putOut = Level("med");
		Assert.Equal($"med {Lit(putOut)} moves 0|", Type("click"));
		// Switching putOut[0] again cancels its first switch, leaving only putOut[1]'s effect, as
		// Lit's parity count shows.
		Assert.Equal($"flameOut|med {Lit(putOut[1])} moves 1|", Type("click " + putOut[0]));
		AssertLines();
	}

	[Fact]
	public void Win() {
		int[] putOut = Level("easy");
		// The three later empty lines run the ending; the status lines are stripped so only the
		// logged text and sounds remain.
		Assert.Equal("flameOut|YOU WIN IN 1 MOVES.|completeSound|" + string.Concat(Enumerable.Repeat("flameOut|", 5)) + "fireBurst|catsOuttaHell|fireRoaring|endMusic|grandmaCackle|",
			Type("click " + putOut[0], "", "", "").Replace("easy 00000 moves 1 won|", ""));
		GameController game = Object.FindObjectOfType<GameController>();
		Assert.True(game.fireRing.isPlaying && game.catParticles.isPlaying && game.pentagrandma.activeSelf && game.pentagrandma.transform.position.y > -1 && game.gameEndText[0].position.z < 1000);
		Assert.Equal("titlescreen|", Type("click 0"));
	}

	[Fact]
	public void KeyB() {
		Type("easy");
		int lights = Object.FindObjectsOfType<Light>().Length;
		Type("b");
		Assert.Equal(lights + 1, Object.FindObjectsOfType<Light>().Length);
	}

	[Fact]
	public void MenuButton() {
		Type("easy");
		Assert.Equal("clickSound|titlescreen|", Type("menu"));
	}
}
