using UnityEngine;
using PathologicalGames;

/// <summary>
/// Demonstrates using SpawnPool.AddOnCreatedDelegate(). This delegate runs when
/// the pool has been created and started.
/// </summary>
public class OnCreatedDelegateExample : MonoBehaviour {

	private void Awake() {
		// RunMe is called with the "Audio" pool once that pool has been created and started.
		PoolManager.Pools.AddOnCreatedDelegate("Audio", RunMe);
	}


	public void RunMe(SpawnPool pool) {
		Debug.Log("Delegate ran for pool " + pool.poolName);
	}

}
