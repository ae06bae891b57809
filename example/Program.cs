// The start: does Unity's part, from typed lines.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// Register has to fill Application.levels before the first LoadLevel, because LoadLevel looks the
// name up in that dictionary.
Scenes.Register();
bool quit = false;
Application.quitting += () => quit = true;
Application.LoadLevel("titlescreen");
// An empty line only runs the title screen's first second and prints its status before any input
// is read.
Scenes.Type("");
string line;
while (!quit && (line = Console.ReadLine()) != null) Scenes.Type(line);

public static class Scenes {

	public static void Register() {
		Application.levels["titlescreen"] = () => {
			Sounds(new GameObject().AddComponent<MainMenu>());
			new GameObject().AddComponent<TitleJitter>();
			new GameObject().AddComponent<DontDestroyOnLoad>();
		};
		Application.levels["easy"] = () => Level(1);
		Application.levels["med"] = () => Level(2);
		Application.levels["hard"] = () => Level(3);
		Application.levels["veryhard"] = () => Level(4);
	}

	/// Does a typed line, runs a second, and prints where the game stands.
	public static void Type(string line) {
		MainMenu menu = Object.FindObjectOfType<MainMenu>();
		GameController game = Object.FindObjectOfType<GameController>();
		// Only "click N" with N a whole number picks a candle; an index outside 0..4, or no game
		// in the scene, gives null, so no click is made.
		Candle candle = line.StartsWith("click ") && int.TryParse(line[6..], out int n) ? game?.candles.ElementAtOrDefault(n) : null;
		// A plain click aims at the screen origin, the pentagram's centre, where no candle's
		// collider reaches; the press lasts one frame because RunFrame clears it.
		if (line == "click" || candle) (Input.mouseDown, Input.mousePosition) = (true, candle ? candle.transform.position : Vector3.zero);
		if (line == "b") Input.keyDown = KeyCode.B;
		if (line == "menu") game?.ReturnToMenu();
		if (line == "easy") menu?.LoadEasy();
		if (line == "med") menu?.LoadMed();
		if (line == "hard") menu?.LoadHard();
		if (line == "veryhard") menu?.LoadEvil();
		if (line == "exit" && menu) {
			menu.ExitGame();
			return;
		}
		// Thirty frames of 1/30 second each move the clock on one second per typed line.
		for (int i = 0; i < 30; i++) MonoBehaviour.RunFrame();
		game = Object.FindObjectOfType<GameController>();
		// Prints the scene name and, in a level, one digit per candle (1 if lit), the move count
		// and a win mark, e.g. "easy 00000 moves 1 won".
		Console.WriteLine(Application.loadedLevelName + (game ? $" {string.Concat(game.candles.Select(c => c.isLit() ? 1 : 0))} moves {game.moves}{(game.wonGame ? " won" : "")}" : ""));
	}

	/// Five candles on a pentagram, candle i joined to i+2 and i+3: the lit lines draw the star.
	private static void Level(int candlesToPutOut) {
		Candle[] candles = new Candle[5];
		for (int i = 0; i < 5; i++) {
			candles[i] = new GameObject().AddComponent<Candle>();
			// An angle of i times 1.2566 radians puts the five candles on a circle of radius 2
			// about the origin, with candle 0 at (0, 2, 0).
			candles[i].transform.position = new(2 * MathF.Sin(i * 1.2566f), 2 * MathF.Cos(i * 1.2566f), 0);
			candles[i].gameObject.AddComponent<Collider>();
			GameObject flame = new();
			flame.AddComponent<ParticleSystem>().transform.parent = candles[i].transform;
			flame.AddComponent<Light>();
		}
		// Joins are mutual: candle 0 links to 2 and 3, and candles 2 and 3 each list 0 back.
		for (int i = 0; i < 5; i++) candles[i].connectedCandles = new[] { candles[(i + 2) % 5], candles[(i + 3) % 5] };
		new GameObject().AddComponent<Camera>().transform.position = new(0, 0, -10);

		// These fields are all set before the next RunFrame gives the controller its Awake and
		// Start.
		GameController game = new GameObject().AddComponent<GameController>();
		game.candlesToPutOut = candlesToPutOut;
		game.fireRing = new GameObject().AddComponent<ParticleSystem>();
		game.catParticles = new GameObject().AddComponent<ParticleSystem>();
		game.cameraEndPosition = new GameObject().transform;
		game.pentagrandma = new GameObject();
		new GameObject().AddComponent<Light>().transform.parent = game.pentagrandma.transform;
		game.pentagrandma.SetActive(false);
		game.gameEndText = new[] { new GameObject().transform };
		game.gameEndText[0].gameObject.SetActive(false);
		game.brightLight = new GameObject().AddComponent<Light>().gameObject;
		Sounds(new GameObject().AddComponent<GameAudio>()).fireCrackleSource.Play();
		new GameObject().AddComponent<ClickChecker>();
	}

	/// Fills sound fields with sources and clips named after them.
	private static T Sounds<T>(T behaviour) where T : MonoBehaviour {
		foreach (var field in typeof(T).GetFields()) {
			// Each field gets a clip named after it, minus any "Source", so endMusicSource plays
			// as "endMusic".
			AudioClip clip = new() { name = field.Name.Replace("Source", "") };
			if (field.FieldType == typeof(AudioClip)) field.SetValue(behaviour, clip);
			if (field.FieldType == typeof(AudioSource)) {
				AudioSource source = behaviour.gameObject.AddComponent<AudioSource>();
				source.clip = clip;
				field.SetValue(behaviour, source);
			}
		}
		return behaviour;
	}
}
