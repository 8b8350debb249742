/*
 * Scene root for the action phase. On Awake it registers itself in Game.Roots, caches sibling
 * components, zeroes the score, raises the action-started event and subscribes to the enemy-killed
 * and game-over events. Each scored kill adds points and can raise the stored best score. At game
 * over the score goes to tracking either as a max score or as a plain score.
 */
using UnityEngine;

public class ActionRoot : RootBase {

	[HideInInspector]
	public ActionData Data;

	[HideInInspector]
	public KittyController Kitty;

	[HideInInspector]
	public int Score;

	[HideInInspector]
	public MonstersSpawner SpawnManager;

	[HideInInspector]
	public DebugSettings DebugSettings;

	[HideInInspector]
	public ActionUIHandler ActionUI;

	[HideInInspector] public BackgroundController BackController;
    
	private void Awake() {
		base.Awake();
		Game.Roots.ActionRoot = this;
		Data = GetComponent<ActionData>();
	    DebugSettings = GetComponent<DebugSettings>();
	    SpawnManager = GetComponent<MonstersSpawner>();
	    ActionUI = GetComponentInChildren<ActionUIHandler>();
		Score = 0;

		Game.Events.ActionStarted.Invoke();
		Game.Events.EnemyKilled.Listen(OnBlobKilled);
		Game.Events.ActionGameOver.Listen(OnGameOver);
		Game.Tracking.ActionPhaseStarted.Send();
	}

	public override void Unload()
	{
		Game.Roots.ActionRoot = null;

		base.Unload();
	}

	private void OnBlobKilled(AEnemy enemy, bool ignoreScore = false) {
		if (enemy == null || enemy.EnemyData == null) {
			return;
		}

		if (ignoreScore) {
			return;
		}

		Score += enemy.KillingPoints;
		
		if (Score > Game.Settings.BestScore) {
			Game.Settings.BestScore = Score;
		}
	}

	private void OnGameOver()
	{
		// Equality means this run set or tied the best, because OnBlobKilled raises BestScore as
		// soon as Score passes it; for example, Score 120 over a best of 100 leaves both at 120.
		if (Score == Game.Settings.BestScore) {
			Game.Tracking.MaxScore.Send(Score);
		}
		else {
			Game.Tracking.Score.Send(Score);
		}
	}
}
