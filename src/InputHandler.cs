using UnityEngine;

public class InputHandler {
	public Signal<Vector3> OnDownSignal = new Signal<Vector3>();
	public Signal<Vector3> OnUpSignal = new Signal<Vector3>();

	public void Update() {
		if (Input.GetMouseButtonDown(0)) {
			OnDownSignal.Invoke(Input.mousePosition);
		}
		if (Input.GetMouseButtonUp(0)) {
			OnUpSignal.Invoke(Input.mousePosition);
		}
	}
}
