// The start: it plays the engine's part, building the scene, then reading input lines (README).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static GameController game;

	/// <summary>
	/// The GameObject constructor adds the object to Engine.scene, and setting activeSelf directly
	/// skips SetActive, so building the scene prints no shown or hidden lines.
	/// </summary>
	static GameObject Add(string name, bool active = true) => new GameObject(name) { activeSelf = active };

	public static GameController BuildScene()
	{
		// Clearing the scene and any waiting coroutines lets BuildScene run again, as one test
		// does, without the objects from the previous build.
		Engine.NewScene();
		game = Add("gameController").AddComponent<GameController>();
		// Each public GameObject field declared on GameController gets an object with the same
		// name, and only these four start active.
		foreach (var field in typeof(GameController).GetFields().Where(field => field.FieldType == typeof(GameObject) && field.DeclaringType == typeof(GameController)))
			field.SetValue(game, Add(field.Name, field.Name is "panelGame" or "rueda1Col" or "rueda2Col" or "monsterCar"));
		game.healthBarSlider = Add("healthBarSlider").AddComponent<Slider>();
		game.healthBarSlider.fillRect = Add("healthBarFill").AddComponent<RectTransform>();
		game.healthBarSlider.fillRect.gameObject.AddComponent<Image>();
		game.scoreText = Add("scoreText").AddComponent<Text>();
		game.hiScoreText = Add("hiScoreText").AddComponent<Text>();
		game.mainCamera = Add("mainCamera").AddComponent<Camera>();
		game.googleAnalytics = Add("googleAnalytics").AddComponent<GoogleAnalyticsV3>();
		foreach (var car in new[] { game.monsterCar, Add("secondCar") })
		{
			car.tag = "Player";
			car.AddComponent<RCCCarControllerV2>();
			car.AddComponent<Collider>();
		}
		for (int i = 1; i <= 3; i++) Add("cone" + i).AddComponent<LogroConos>().gameObject.AddComponent<MeshExploder>();
		Engine.Begin();
		return game;
	}

	public static void Play(string line)
	{
		// The appended empty word keeps words[1] in range for one-word commands such as esc.
		var words = line.Split(' ').Append("").ToArray();
		switch (words[0])
		{
			case "damage": game.healthBarSlider.value = float.Parse(words[1]); break;
			case "score": game.AddScore(int.Parse(words[1])); break;
			case "esc": Input.keyDown = KeyCode.Escape; break;
			case "click": game.gameObject.SendMessage(words[1]); break;
			// The hit goes to the first cone still in the scene, so once cone1 has been destroyed,
			// a second hit reaches cone2.
			case "hit": Engine.scene.FirstOrDefault(obj => obj.GetComponent<LogroConos>() != null)?.SendMessage("OnTriggerEnter", game.monsterCar.GetComponent<Collider>()); break;
			// Wait runs its own frames at 0.125 s each (wait 5 runs 40), so no extra frame
			// follows; every other line, unknown words included, runs exactly one frame.
			case "wait": Engine.Wait(float.Parse(words[1])); return;
		}
		Engine.Frame();
	}

	static void Main()
	{
		BuildScene();
		string line;
		while (Application.isPlaying && (line = Console.ReadLine()) != null) Play(line);
	}
}
