// Stand-in for the PoolManager package: named pools that reuse despawned copies of a prefab.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        public delegate void OnCreatedDelegate(SpawnPool pool);
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
        readonly Dictionary<string, OnCreatedDelegate> onCreated = new Dictionary<string, OnCreatedDelegate>();

        public SpawnPool this[string poolName] => pools[poolName];

        public void AddOnCreatedDelegate(string poolName, OnCreatedDelegate d)
        {
            onCreated[poolName] = onCreated.TryGetValue(poolName, out var old) ? old + d : d;
            if (pools.TryGetValue(poolName, out SpawnPool p)) d(p);
        }

        internal void Add(SpawnPool pool)
        {
            pools[pool.poolName] = pool;
            if (onCreated.TryGetValue(pool.poolName, out var d)) d(pool);
        }
        internal void Remove(SpawnPool pool) { if (pools.TryGetValue(pool.poolName, out var p) && p == pool) pools.Remove(pool.poolName); }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        /// <summary>The prefabs that Spawn(string) finds by name (set by the scene).</summary>
        public List<Transform> prefabs = new List<Transform>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        readonly List<Transform> despawned = new List<Transform>();

        void Awake()
        {
            if (poolName == "") poolName = name.Replace("Pool", "");
            PoolManager.Pools.Add(this);
        }

        public Transform Spawn(string prefabName) => Spawn(prefabs.First(p => p.name == prefabName), Vector3.zero, Quaternion.identity);
        public AudioSource Spawn(AudioSource prefab) => Spawn(prefab, Vector3.zero, Quaternion.identity);
        /// <summary>A spawned sound or effect plays (its callers wait for it to finish or stop it).</summary>
        public AudioSource Spawn(AudioSource prefab, Vector3 pos, Quaternion rot) { var a = Spawn(prefab.transform, pos, rot).GetComponent<AudioSource>(); a.Play(); return a; }
        /// <summary>
        /// A spawned particle system is played but not despawned when it finishes in this stub,
        /// whereas PoolManager despawns it on its own once its particles are gone.
        /// </summary>
        public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot) { var p = Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>(); p.Play(); return p; }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            Transform t = despawned.FirstOrDefault(d => d != null && prefabOf[d] == prefab);
            if (t != null)
            {
                despawned.Remove(t);
                t.position = pos;
                t.rotation = rot;
                t.gameObject.SetActive(true);
            }
            else
            {
                t = Instantiate(prefab.gameObject, pos, rot).transform;
                // The copy is named with "(Clone)" in this stub, whereas PoolManager names each
                // new instance by adding a running three-digit count to the prefab's name.
                t.name = prefab.name + "(Clone)";
                t.parent = transform;
                prefabOf[t] = prefab;
            }
            t.gameObject.SendMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return t;
        }

        public void Despawn(Transform t)
        {
            if (!prefabOf.ContainsKey(t) || despawned.Contains(t)) return;
            t.gameObject.SendMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
            t.gameObject.SetActive(false);
            despawned.Add(t);
        }

        public void Despawn(Transform t, float seconds) => StartCoroutine(DespawnLater(t, seconds));
        System.Collections.IEnumerator DespawnLater(Transform t, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Despawn(t);
        }
    }
}
