using UnityEngine;

public class MenuAnimationController : MonoBehaviour {

	[SerializeField]
	private GameObject gearMenu;

	public void OnGearClick() {
		gearMenu.SetActive(!gearMenu.activeSelf);
	}
}
