using UnityEngine;
using PathologicalGames;

/// <summary>

/// Sample scrip to place on a prefab to see OnSpawned and OnDespawned working.
/// </summary>
public class OnSpawnedExample : MonoBehaviour {


	/// <summary>
	/// The pool calls this on every spawn, so per-use setup for a reused instance belongs here
	/// rather than in Start.
	/// </summary>
	private void OnSpawned(SpawnPool pool) {
		Debug.Log(string.Format(	"OnSpawnedExample | OnSpawned running for "
									+ "'{0}' in pool '{1}'.",
									this.name, pool.poolName));
	}


	private void OnDespawned(SpawnPool pool) {
		Debug.Log(string.Format(	"OnSpawnedExample | OnDespawned unning for "
									+ "'{0}' in pool '{1}'.",
									this.name, pool.poolName));
	}

}
