/*
 * Static helpers acting as the player: they reset and load scenes, step fixed 1/30 s frames, set
 * the pointer, find components and capture console output. Tests run one at a time because they
 * share this global state.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the program with no settings.
/// </summary>
public static class Run {
	public static void Scene(string name) {
		Player.Clear();
		PlayerPrefs.DeleteAll();
		Scenes.Register();
		if (name != "Loading") Scenes.MakeGame();
		SceneManager.LoadScene(name);
	}

	public static void Wait(float seconds) {
		// Seconds round to whole frames: 0.5 s is 15 updates.
		for (var i = Math.Round(seconds * 30); i > 0; i--) Player.Update(1 / 30f);
	}

	public static void Pointer(bool held, float x, float y) {
		Input.mousePosition = new Vector3(x, y);
		Input.held = held;
		// The new pointer state is seen during one 1/30 s update.
		Player.Update(1 / 30f);
	}

	public static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Log(Action action) {
		var output = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		action();
		Console.SetOut(output);
		return log.ToString();
	}
}
