using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// A reall simple example of spawning particles.
/// </summary>
/// <remarks>
/// In this example we look up the pool by special key (the poolName string)
/// at a fixed interval to spawn particles.
/// </remarks>
public class ReallySimpleParticleSpawner : MonoBehaviour {
	public string poolName;
	public ParticleSystem prefab;
	public float spawnInterval = 1;

	private void Start() {
		StartCoroutine(ParticleSpawner());
	}


	private IEnumerator ParticleSpawner() {
		while (true) {
			// The pool is looked up by name on every spawn, so poolName must name a pool that
			// exists each time this runs.
			PoolManager.Pools[poolName].Spawn(this.prefab, transform.position,
											   transform.rotation);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
