using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine player's part: loads the first scene, then runs frames and passes on input and the
/// buttons' calls, one command a line from standard input.
/// </summary>
public static class Program {
	private const float Frame = 1 / 30f;

	public static void Main() {
		Scenes.Register();
		SceneManager.LoadScene("Loading");
		string line;
		while ((line = Console.ReadLine()) != null) {
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try {
				if (!Run(words)) Console.WriteLine("unknown command: " + line);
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

	private static bool Run(string[] words) {
		var action = Game.Roots.ActionRoot;
		switch (words[0]) {
			case "wait":
				for (var i = Math.Round(Number(words[1]) / Frame); i > 0; i--) Player.Update(Frame);
				return true;
			case "down":
			case "move":
			case "up":
				Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]));
				if (words[0] != "move") Input.held = words[0] == "down";
				Player.Update(Frame);
				return true;
			case "click":
				typeof(MenuRoot).GetMethod("On" + words[1] + "Click").Invoke(Game.Roots.MenuRoot, null);
				return true;
			case "cola":
				Game.Settings.ColaAmount = int.Parse(words[1]);
				return true;
			case "lang":
				Game.Settings.Language = Enum.Parse<LanguageKind>(words[1]);
				return true;
			case "ultimate":
				action.Kitty.UltimateAttack();
				return true;
			case "revive":
				Game.Events.ActionResume.Invoke();
				return true;
			case "fake":
				action.Kitty.FakeAim(new Vector2(Number(words[1]), Number(words[2])));
				return true;
			case "fakedown":
				action.Kitty.FakePointerDown(Input.mousePosition);
				return true;
			case "fakeup":
				action.Kitty.FakePointerUp(Input.mousePosition);
				return true;
			case "state":
				State();
				return true;
		}
		var call = words.Length > 1 ? words[0] + " " + words[1] : words[0];
		var forest = action.BackController.GetComponent<ForestSwapper>();
		var fader = action.GetComponentInChildren<SpriteFader>();
		var laser = action.GetComponentInChildren<LaserBeamParticle>();
		switch (call) {
			case "forest out": forest.FadeOut(); return true;
			case "forest in": forest.FadeIn(); return true;
			case "forest specials": forest.ActivateSpecials(); return true;
			case "fader out": fader.FadeOut(); return true;
			case "fader in": fader.FadeIn(); return true;
			case "laser init": laser.Init(); return true;
			case "laser charge": laser.Charging(); return true;
			case "laser shoot": laser.Shoot(1); return true;
			case "laser stop": laser.StopAll(); return true;
			case "laser off": laser.Deactivate(); return true;
		}
		return false;
	}

	/// <summary>
	/// One line of what the screen shows; in the action it ends with the aim, through KittyAim's print.
	/// </summary>
	private static void State() {
		var settings = Game.Settings;
		var line = "scene " + Game.StateManager.CurrentRoot.gameObject.name + " best " + settings.BestScore + " cola " + settings.ColaAmount
			+ " sessions " + settings.SessionsPlayed + " language " + settings.Language;
		var action = Game.Roots.ActionRoot;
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
		var data = aim.GetAimData();
		aim.print(Text(data.Angle), Text(data.Distance), Text(action.Kitty.GetComponentInChildren<LineRenderer>().startWidth));
	}

	private static string Alpha(string name) {
		return Text(GameObject.Find(name).GetComponent<SpriteRenderer>().color.a);
	}

	private static bool Playing(string name) {
		return GameObject.Find(name).GetComponent<ParticleSystem>().isPlaying;
	}
}
