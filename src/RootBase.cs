using UnityEngine;

public class RootBase : MonoBehaviour {

	protected void Awake() {
		Game.StateManager.CurrentRoot = this;
	}

	public virtual void Unload() {
		Destroy(gameObject);
	}
}
