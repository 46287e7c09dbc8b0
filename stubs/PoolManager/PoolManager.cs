// Stand-in for the pool manager package (PathologicalGames): named pools of instances that are
// spawned, despawned and reused instead of created and destroyed.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public delegate void OnCreatedDelegate(SpawnPool pool);

	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
		Dictionary<string, OnCreatedDelegate> waiting = new Dictionary<string, OnCreatedDelegate>();

		public SpawnPool this[string poolName] { get { return pools[poolName]; } }

		/// <summary>Runs the delegate once the named pool is created, or now if it is there.</summary>
		public void AddOnCreatedDelegate(string poolName, OnCreatedDelegate createdDelegate) {
			SpawnPool pool;
			if (pools.TryGetValue(poolName, out pool) && pool) {
				createdDelegate(pool);
				return;
			}
			OnCreatedDelegate old;
			waiting.TryGetValue(poolName, out old);
			waiting[poolName] = old + createdDelegate;
		}

		internal void Add(SpawnPool pool) {
			pools[pool.poolName] = pool;
			OnCreatedDelegate created;
			if (waiting.TryGetValue(pool.poolName, out created)) {
				waiting.Remove(pool.poolName);
				created(pool);
			}
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName;
		Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		List<Transform> despawned = new List<Transform>();

		void Awake() {
			PoolManager.Pools.Add(this);
		}

		/// <summary>Reuses a despawned instance of the prefab, or makes one; plays a particle system and sends OnSpawned.</summary>
		public T Spawn<T>(T prefab, Vector3 pos, Quaternion rot) where T : Component {
			Transform inst = despawned.Find(t => prefabOf[t] == prefab.transform);
			bool reused = inst;
			if (reused) {
				despawned.Remove(inst);
			} else {
				inst = ((Component)Instantiate(prefab, pos, rot)).transform;
				inst.parent = transform;
				prefabOf[inst] = prefab.transform;
			}
			inst.position = pos;
			inst.rotation = rot;
			inst.gameObject.SetActive(true);
			ParticleSystem particles = inst.GetComponent<ParticleSystem>();
			if (particles) particles.Play();
			Debug.Log("Pool " + poolName + (reused ? ": reused " : ": spawned ") + inst.name);
			inst.gameObject.SendMessage("OnSpawned", this);
			return inst.GetComponent<T>();
		}

		public void Despawn(Transform instance) {
			instance.gameObject.SendMessage("OnDespawned", this);
			instance.gameObject.SetActive(false);
			despawned.Add(instance);
			Debug.Log("Pool " + poolName + ": despawned " + instance.name);
		}

		public void Despawn(Transform instance, float seconds) {
			StartCoroutine(DespawnLater(instance, seconds));
		}

		IEnumerator DespawnLater(Transform instance, float seconds) {
			yield return new WaitForSeconds(seconds);
			Despawn(instance);
		}
	}
}
