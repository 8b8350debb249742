using System.Collections.Generic;
using UnityEngine;

public enum EnemyType { Blob, Destroyer }

public class ActionData : MonoBehaviour {
	public int KittyStartingHealth = 3;
	public float KittyShootCooldown = 0.5f;
	public float ShowReviveDelay = 1;
	public List<Wave> Waves = new List<Wave>();
}

[System.Serializable]
public class Wave {
	public int Index;
	public List<EnemyData> Blocks = new List<EnemyData>();
}

[System.Serializable]
public class EnemyData {
	public EnemyType Type;
	public int Points = 10;
	public float Speed = 1;
	public bool IsMeomiImmune;
}
