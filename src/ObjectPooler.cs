/*
 * Keeps one instance holding a queue of pre-made, inactive objects per tag. Start fills each queue
 * with `size` instances of its prefab. SpawnFromPool takes the oldest object, activates and places
 * it, notifies it through IPooledObject, and puts it back at the tail. Objects are therefore
 * reused in rotation even if the one handed out earlier is still on screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ObjectPooler : MonoBehaviour
{
    public static ObjectPooler Instance;
    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> poolDictionary;

    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;
    }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
        }


    }
    void Start()
    {
        poolDictionary = new Dictionary<string, Queue<GameObject>>();

        foreach (Pool pool in pools)
        {
            Queue<GameObject> objectPool = new Queue<GameObject>();

            for (int i = 0; i < pool.size; i++)
            {
                GameObject obj = Instantiate(pool.prefab);
                obj.SetActive(false);
                objectPool.Enqueue(obj);
            }

            // Dictionary.Add throws if two pools share a tag.
            poolDictionary.Add(pool.tag, objectPool);
        }
    }

    public GameObject SpawnFromPool(string tag, Vector3 position, Quaternion rotation)
    {
      
        if (!poolDictionary.ContainsKey(tag))
        {
            Debug.LogWarning("Pool with tag " + tag + " doesn't exist");
            return null;
        }

      
            // Queue.Dequeue throws when a pool was built with size 0.
            GameObject objectToSpawn = poolDictionary[tag].Dequeue();

            objectToSpawn.SetActive(true);
            objectToSpawn.transform.position = position;
            objectToSpawn.transform.rotation = rotation;

            IPooledObject pooledObject = objectToSpawn.GetComponent<IPooledObject>();

            if (pooledObject != null)
            {
                pooledObject.OnObjectSpawn();
            }

            // Re-enqueuing right away keeps the object in the pool, so spawning never runs the
            // pool dry.
            poolDictionary[tag].Enqueue(objectToSpawn);

            return objectToSpawn;
       
    }
   
    /// <summary>
    /// Empties both the pool list and the dictionary, then logs the scene name and load mode.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        pools.Clear();
        poolDictionary.Clear();
        Debug.Log("OnSceneLoaded: " + scene.name);
        Debug.Log(mode);
    }
}
