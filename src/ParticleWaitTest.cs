using UnityEngine;
using System.Collections;
using PathologicalGames;


/// <summary>

/// Sample script to test how to wait until a currently playing particle system
/// is finished.
/// </summary>
/// <remarks>
/// First the particle system is pooled. Then we run a coroutine. We spawn
/// a particle system, record the instance, then wait until it is not IsAlive
/// anymore. See the loop coroutine for details.
/// </remarks>

public class ParticleWaitTest : MonoBehaviour {
	public string particlesPoolName;
	public ParticleSystem particleSystemPrefab;
	public float spawnInterval = 0.25f;


	/// <summary>
	/// Position and rotation are read once from the prefab, and every spawn below uses them.
	/// </summary>
	private IEnumerator Start() {
		SpawnPool pool = PoolManager.Pools[particlesPoolName];
		ParticleSystem prefab = particleSystemPrefab;
		Vector3 prefabXform = particleSystemPrefab.transform.position;
		Quaternion prefabRot = particleSystemPrefab.transform.rotation;
		// Runs for the life of this object; each pass spawns three instances.
		while (true) {
			yield return new WaitForSeconds(spawnInterval);

			// Spawn a particle
			ParticleSystem emitter = pool.Spawn(prefab, prefabXform, prefabRot);

			// Now wait until the particle system is done playing.
			while (emitter.IsAlive(true)) {
				// IsAlive(true) also checks child systems. Polling every 3 s means the next step
				// can begin up to 3 s after the particles finish.
				yield return new WaitForSeconds(3f);
			}

			// Test despawning in different ways
			ParticleSystem inst = pool.Spawn(prefab, prefabXform, prefabRot);
			// Despawn in 2 secs
			pool.Despawn(inst.transform, 2f);

			// Wait two seconds - check to make sure the particle was despawned
			yield return new WaitForSeconds(2f);

			// Here we will just spawn without keeping a reference - for the 
			// sake of this test!
			pool.Spawn(prefab, prefabXform, prefabRot);
		}

	}

}
