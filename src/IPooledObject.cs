/*
 * Contract for pooled objects, giving each a hook when spawned.
 */
using UnityEngine;

public interface IPooledObject
{
    void OnObjectSpawn();
}
