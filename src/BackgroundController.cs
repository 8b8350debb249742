using UnityEngine;

public class BackgroundController : MonoBehaviour {

	private void Awake() {
		Game.Roots.ActionRoot.BackController = this;
	}
}
