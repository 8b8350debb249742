using UnityEngine;

public class DebugSettings : MonoBehaviour {
	public bool IsImmortal;
}
