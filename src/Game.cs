using UnityEngine;

public class Game : MonoBehaviour {
	public static Roots Roots;
	public static GameEvents Events;
	public static Tracking Tracking;
	public static Settings Settings;
	public static TimeScale TimeScale;
	public static TimerManager TimerManager;
	public static PoolManager PoolManager;
	public static AudioManager AudioManager;
	public static InputHandler InputHandler;
	public static StateManager StateManager;
	public static UiManager UiManager;

	private void Awake() {
		DontDestroyOnLoad(gameObject);
		Roots = new Roots();
		Events = new GameEvents();
		Tracking = new Tracking();
		Settings = new Settings();
		TimeScale = new TimeScale();
		TimerManager = new TimerManager();
		PoolManager = new PoolManager();
		AudioManager = new AudioManager();
		InputHandler = new InputHandler();
		StateManager = new StateManager();
		UiManager = new UiManager();
	}

	private void Update() {
		InputHandler.Update();
		TimerManager.Update();
	}
}
