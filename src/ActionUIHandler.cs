using UnityEngine;

public class ActionUIHandler : MonoBehaviour {
}
