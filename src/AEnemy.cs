using UnityEngine;

public abstract class AEnemy : MonoBehaviour {

	[SerializeField]
	private float reachDistance = 1;

	public EnemyData EnemyData;

	public int KillingPoints {
		get { return EnemyData.Points; }
	}

	public void Spawn(EnemyData data, Vector3 position) {
		EnemyData = data;
		transform.position = position;
		Game.Roots.ActionRoot.SpawnManager.Enemies.Add(this);
	}

	private void Update() {
		var kitty = Game.Roots.ActionRoot.Kitty;
		var toKitty = kitty.transform.position - transform.position;
		if (toKitty.magnitude > reachDistance) {
			transform.position += toKitty.normalized * EnemyData.Speed * Time.deltaTime * Game.TimeScale.GetScale(TimeScaleLayer.Enemy);
			return;
		}
		if (EnemyData.Type == EnemyType.Destroyer) {
			kitty.Kill(this);
		} else {
			kitty.TakeDamage(this);
		}
		Kill(true);
	}

	public void Kill(bool ignoreScore) {
		Game.Roots.ActionRoot.SpawnManager.Enemies.Remove(this);
		gameObject.SetActive(false);
		Game.Events.EnemyKilled.Invoke(this, ignoreScore);
	}
}
