using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The engine player's part: loads the first scene, then runs each command of standard input (README).
/// </summary>
public static class Program {
	private const float Frame = 1 / 30f;

	public static void Main() {
		Scenes.Register();
		SceneManager.LoadScene("Loading");
		string line;
		while ((line = Console.ReadLine()) != null) {
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				if (words.Length > 0 && !Run(words, words.Length > 1 ? words[1] : "")) Console.WriteLine("unknown command: " + line);
			} catch (Exception e) {
				Console.WriteLine("cannot run '" + line + "': " + e.Message);
			}
		}
	}

	private static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	private static string Text(float value) {
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	private static bool Run(string[] words, string argument) {
		var action = Game.Roots.ActionRoot;
		switch (words[0]) {
			case "wait": for (var i = Math.Round(Number(argument) / Frame); i > 0; i--) Player.Update(Frame); break;
			case "down":
			case "move":
			case "up":
				Input.mousePosition = new Vector3(Number(argument), Number(words[2]));
				if (words[0] != "move") Input.held = words[0] == "down";
				Player.Update(Frame);
				break;
			case "click": typeof(MenuRoot).GetMethod("On" + argument + "Click").Invoke(Game.Roots.MenuRoot, null); break;
			case "cola": Game.Settings.ColaAmount = int.Parse(argument); break;
			case "lang": Game.Settings.Language = Enum.Parse<LanguageKind>(argument); break;
			case "ultimate": action.Kitty.UltimateAttack(); break;
			case "revive": Game.Events.ActionResume.Invoke(); break;
			case "fake": action.Kitty.FakeAim(new Vector2(Number(argument), Number(words[2]))); break;
			case "fakedown": action.Kitty.FakePointerDown(Input.mousePosition); break;
			case "fakeup": action.Kitty.FakePointerUp(Input.mousePosition); break;
			case "state": State(action); break;
			default: return Effect(action, words[0] + " " + argument);
		}
		return true;
	}

	private static bool Effect(ActionRoot action, string call) {
		var forest = action.BackController.GetComponent<ForestSwapper>();
		var fader = action.GetComponentInChildren<SpriteFader>();
		var laser = action.GetComponentInChildren<LaserBeamParticle>();
		switch (call) {
			case "forest out": forest.FadeOut(); break;
			case "forest in": forest.FadeIn(); break;
			case "forest specials": forest.ActivateSpecials(); break;
			case "fader out": fader.FadeOut(); break;
			case "fader in": fader.FadeIn(); break;
			case "laser init": laser.Init(); break;
			case "laser charge": laser.Charging(); break;
			case "laser shoot": laser.Shoot(1); break;
			case "laser stop": laser.StopAll(); break;
			case "laser off": laser.Deactivate(); break;
			default: return false;
		}
		return true;
	}

	/// <summary>
	/// One line; in the action it ends with the aim, through KittyAim's print.
	/// </summary>
	private static void State(ActionRoot action) {
		var settings = Game.Settings;
		var line = "scene " + Game.StateManager.CurrentRoot.gameObject.name + " best " + settings.BestScore + " cola " + settings.ColaAmount + " sessions " + settings.SessionsPlayed;
		if (action == null) {
			Console.WriteLine(line);
			return;
		}
		var spawner = action.SpawnManager;
		var laser = GameObject.Find("Laser") == null ? "off" : "charge " + Playing("Charge") + " shot " + Playing("Shot");
		Console.Write(line + " score " + action.Score + " alive " + action.Kitty.IsAlive + " enemies " + spawner.Enemies.Count
			+ " wave " + spawner.CurrentWave.Index + " block " + spawner.CurrentBlockIndex + " camera " + Text(Camera.main.orthographicSize)
			+ " enemyTime " + Text(Game.TimeScale.GetScale(TimeScaleLayer.Enemy)) + " back " + Alpha("Back") + " fog " + Alpha("Fog")
			+ " leaves " + Playing("Leaves") + " specials " + (GameObject.Find("Fireflies1") != null) + " fader " + Alpha("Fader")
			+ " laser " + laser + " aim ");
		var aim = action.Kitty.GetComponent<KittyAim>();
		aim.print(Text(aim.GetAimData().Angle), Text(aim.GetAimData().Distance), Text(action.Kitty.GetComponentInChildren<LineRenderer>().startWidth));
	}

	private static string Alpha(string name) {
		return Text(GameObject.Find(name).GetComponent<SpriteRenderer>().color.a);
	}

	private static bool Playing(string name) {
		return GameObject.Find(name).GetComponent<ParticleSystem>().isPlaying;
	}
}
