using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Pools are keyed by the prefab name. Instances are renamed to that name so that Put can find
/// their pool again.
/// </summary>
public class ObjectPoolingManager : Singleton<ObjectPoolingManager>
{
    public PoolableDescription[] poolablePrefab;
    private Dictionary<string, Stack<PoolableObject>> _poolMap;
    private readonly Dictionary<string, Transform> _poolParentMap = new();
    private Dictionary<string, int> _maximumInstanceCountMap;
    private Dictionary<string, GameObject> _templateMap;

    /// <summary>
    /// Calling this twice with the same template name throws from _poolParentMap.Add, since the
    /// other maps simply overwrite.
    /// </summary>
    private void InitializePool(GameObject object_template, int initial_count)
    {
        Stack<PoolableObject> instances = new(initial_count);
        string pool_name = object_template.name;

        // Tracks the total created for this pool, starting at the initial count and raised by one
        // for each extra instance made on demand.
        _maximumInstanceCountMap[pool_name] = initial_count;

        // Creates the pool
        Transform pool_parent = new GameObject(pool_name).transform;
        _poolParentMap.Add(pool_name, pool_parent);

        pool_parent.SetParent(transform);

        _templateMap[object_template.name] = object_template;

        // Pushes items inside the pool
        for (int i = 0; i < initial_count; i++)
        {
            PoolableObject new_object = GenerateItem(object_template, pool_name);

            instances.Push(new_object);
        }

        _poolMap[pool_name] = instances;
    }

    private PoolableObject GenerateItem(string pool_name)
    {
        return GenerateItem(_templateMap[pool_name], pool_name);
    }

    private PoolableObject GenerateItem(GameObject object_template, string pool_name)
    {
        // Instantiates the pooled object
        PoolableObject pooled_object = object_template.GetComponent<PoolableObject>().GenerateObject();

        // Puts the item into the pool hierarchy entity
        if (_poolParentMap.TryGetValue(pool_name, out Transform pool_parent))
        {
            pooled_object.transform.SetParent(pool_parent);
        }

        pooled_object.name = pool_name;
        pooled_object.ResetForStorageFromPoolManager();

        return pooled_object;
    }

    /// <summary>
    /// Null or already-pooled objects are ignored, so returning the same object twice does not push
    /// it twice.
    /// </summary>
    public void Put(PoolableObject game_object)
    {
        if (!game_object || game_object.isPooled)
        {
            return;
        }

        // Lookup uses the object's name, so a renamed instance is treated as foreign and
        // destroyed.
        if (_poolMap.TryGetValue(game_object.name, out Stack<PoolableObject> instances))
        {
            // Puts the object back in the pool
            game_object.ResetForStorageFromPoolManager();

            instances.Push(game_object);
        }
        else
        {
            // Destroys the object if it does not belong to any pool
            // Should not happen
            Debug.LogError("No pool for object: " + game_object.name);

            Destroy(game_object.gameObject);
        }
    }

    /// <summary>
    /// A direct cast: it throws if the instance is not a T, and with a component type T it needs T
    /// to be the pooled class itself.
    /// </summary>
    public T Get<T>(PoolableObject prefab)
    {
        return (T)(object)Get(prefab.name);
    }

    /// <summary>
    ///     Gets an instance of a pooled object based on a pool name.
    /// </summary>
    /// <param name="pool_name">The pool name, aka instance name.</param>
    /// <param name="position">Position where to instantiate the object instance</param>
    /// <param name="rotation">Rotation the instance will have</param>
    /// <param name="auto_wake">should the object be waken up on retrieval, basically using this is the same as an Instantiate()</param>
    /// <returns>The instance of the object.</returns>
    public PoolableObject Get(string pool_name, Vector3 position = new(), Quaternion rotation = new(),
        bool auto_wake = true)
    {
        if (string.IsNullOrEmpty(pool_name))
        {
            Debug.LogError("Pool name is empty");
            return null;
        }

        if (_poolMap.TryGetValue(pool_name, out Stack<PoolableObject> instances))
        {
            PoolableObject instance;

            // Gets the object
            if (instances.Count == 0)
            {
                // Creates a new instance if pool is empty
                int max_count = _maximumInstanceCountMap[pool_name];
                max_count++;

                Debug.LogError($"Not enough {pool_name} in pool, current max count: {max_count}");

                _maximumInstanceCountMap[pool_name] = max_count;

                instance = GenerateItem(pool_name);
            }
            else
            {
                instance = instances.Pop();
            }

            // Move to destination and wake up
            instance.transform.position = position;
            instance.transform.rotation = rotation.Equals(default(Quaternion)) ? Quaternion.identity : rotation;

            if (auto_wake)
            {
                instance.WakeFromStorage();
            }

            return instance;
        }

        Debug.LogError($"<color=red>Pool {pool_name} does not exist</color>");

        return null;
    }

    /// <summary>
    /// A missing pool is created lazily with one instance, then the call is retried. The retry
    /// succeeds because the new pool is no longer empty.
    /// </summary>
    public PoolableObject Get(PoolableObject prefab, Vector3 position, Quaternion rotation = new(),
        bool auto_wake = true)
    {
        PoolableObject poolable_object = Get(prefab.name, position, rotation, auto_wake);

        if (!poolable_object)
        {
            // in case the pool doesn't exist, create it
            InitializePool(prefab.gameObject, 1);
            return Get(prefab.name, position, rotation, auto_wake);
        }

        return poolable_object;
    }

    /// <summary>
    /// Maps are built here before the pools, so pools exist for any Get issued from another
    /// component's Start.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        _poolMap = new Dictionary<string, Stack<PoolableObject>>();
        _templateMap = new Dictionary<string, GameObject>();
        _maximumInstanceCountMap = new Dictionary<string, int>();

        // Initialize all pools
        foreach (PoolableDescription poolable_description in poolablePrefab)
        {
            InitializePool(poolable_description.poolablePrefab, poolable_description.initialCount);
        }
    }
}
