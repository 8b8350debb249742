using System.Collections.Generic;
using UnityEngine;

public enum ObjectPoolName { Arrow, Blob }

/// <summary>
/// An object goes back to its pool by deactivating itself.
/// </summary>
public class PoolManager {
	private readonly Dictionary<ObjectPoolName, List<GameObject>> pools = new Dictionary<ObjectPoolName, List<GameObject>>();

	public T Pop<T>(ObjectPoolName name) where T : MonoBehaviour, new() {
		List<GameObject> pool;
		if (!pools.TryGetValue(name, out pool)) {
			pool = pools[name] = new List<GameObject>();
		}
		var free = pool.Find(obj => !obj.activeSelf);
		if (free != null) {
			free.SetActive(true);
			return free.GetComponent<T>();
		}
		var created = new GameObject(name.ToString());
		pool.Add(created);
		return created.AddComponent<T>();
	}
}
