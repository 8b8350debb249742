using System.Collections.Generic;
using Assets.Scripts.Actions;
using UnityEngine;

namespace Assets.Scripts.Actions {
	public enum ComboAllowedCheck { forbidCombo, allowComboNoText }
	public enum ScoreCheck { forbidAddScore, allowAddScore }
	public enum EnemyMeomiImmunityCheck { respectImmunity }
}

public class MonstersSpawner : MonoBehaviour {

	[SerializeField]
	private float spawnDelay = 1;

	[SerializeField]
	private float spawnWidth = 4;

	[SerializeField]
	private float spawnHeight = 5.5f;

	public List<AEnemy> Enemies = new List<AEnemy>();
	public int CurrentBlockIndex;

	private int waveIndex;
	private float sinceSpawn;

	public Wave CurrentWave {
		get { return Game.Roots.ActionRoot.Data.Waves[waveIndex]; }
	}

	private void Update() {
		if (!Game.Roots.ActionRoot.Kitty.IsAlive) {
			return;
		}
		sinceSpawn += Time.deltaTime * Game.TimeScale.GetScale(TimeScaleLayer.Enemy);
		if (sinceSpawn < spawnDelay) {
			return;
		}
		sinceSpawn -= spawnDelay;

		var position = new Vector3(Random.Range(-spawnWidth / 2, spawnWidth / 2), spawnHeight);
		Game.PoolManager.Pop<Blob>(ObjectPoolName.Blob).Spawn(CurrentWave.Blocks[CurrentBlockIndex], position);
		CurrentBlockIndex++;
		if (CurrentBlockIndex == CurrentWave.Blocks.Count) {
			CurrentBlockIndex = 0;
			if (waveIndex < Game.Roots.ActionRoot.Data.Waves.Count - 1) {
				waveIndex++;
			}
		}
	}

	/// <summary>
	/// Nothing here counts combos: the combo check is not used.
	/// </summary>
	public void KillAll(ComboAllowedCheck combo, ScoreCheck score, EnemyMeomiImmunityCheck immunity) {
		foreach (var enemy in Enemies.ToArray()) {
			if (immunity == EnemyMeomiImmunityCheck.respectImmunity && enemy.EnemyData.IsMeomiImmune) {
				continue;
			}
			enemy.Kill(score == ScoreCheck.forbidAddScore);
		}
	}
}
