/*
 * Static helpers that spawn and despawn pooled transforms through PoolManager, looking each pool
 * up by name.
 */
using UnityEngine;
using PathologicalGames;
public class MyPool : MonoBehaviour {

    public static Transform Spawn(string poolName, string ObjName)
    {
        return PoolManager.Pools[poolName].Spawn(ObjName); 
    }
    public static void Des(string poolName, Transform t)
    {
        PoolManager.Pools[poolName].Despawn(t); 
    }
}
