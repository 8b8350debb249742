using UnityEngine;

public class Arrow : MonoBehaviour {

	[SerializeField]
	private float speed = 15;

	[SerializeField]
	private float hitDistance = 0.7f;

	[SerializeField]
	private float range = 20;

	private Vector3 direction;
	private Vector3 firedFrom;
	private bool isFlying;

	public void Initialize(Vector3 position, Vector3 direction) {
		isFlying = false;
		Follow(position, direction);
	}

	public void Follow(Vector3 position, Vector3 direction) {
		transform.position = position;
		this.direction = direction;
	}

	public void Fire(Vector3 direction) {
		this.direction = direction;
		firedFrom = transform.position;
		isFlying = true;
	}

	private void Update() {
		if (!isFlying) {
			return;
		}
		transform.position += direction * speed * Time.deltaTime * Game.TimeScale.GetScale(TimeScaleLayer.Common);
		var target = Game.Roots.ActionRoot.SpawnManager.Enemies.Find(enemy => Vector3.Distance(enemy.transform.position, transform.position) <= hitDistance);
		if (target != null) {
			target.Kill(false);
			gameObject.SetActive(false);
		} else if (Vector3.Distance(transform.position, firedFrom) > range) {
			gameObject.SetActive(false);
		}
	}
}
