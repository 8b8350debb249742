using UnityEngine;

public enum PopupId { Settings, Info, Help, GetCola }

/// <summary>
/// The popups' views are not part of this code: each is a blank placeholder named after its id.
/// </summary>
public class UiManager {
	public void Open(PopupId id) {
		new GameObject(id.ToString());
		Debug.Log("Popup " + id);
	}
}
