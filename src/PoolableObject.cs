/*
 * Base class for pooled objects. ResetForStorageFromPoolManager deactivates the object, marks it
 * pooled and raises ObjectStored; WakeFromStorage reverses this and raises ObjectAwakened.
 * GenerateObject clones this GameObject to make a new instance, and subclasses can raise
 * ObjectStored through InvokeObjectStored.
 */
using UnityEngine;

public abstract class PoolableObject : MonoBehaviour
{
    public bool isPooled { get; protected set; }

    public delegate void StoredHandler(PoolableObject poolable_object);
    public event StoredHandler ObjectStored;

    public delegate void AwakenedHandler(PoolableObject poolable_object);
    public event AwakenedHandler ObjectAwakened;

    public virtual void ResetForStorageFromPoolManager()
    {
        gameObject.SetActive(false);
        isPooled = true;

        ObjectStored?.Invoke(this);
    }

    protected virtual void InvokeObjectStored()
    {
        ObjectStored?.Invoke(this);
    }

    public virtual void WakeFromStorage()
    {
        gameObject.SetActive(true);
        isPooled = false;

        ObjectAwakened?.Invoke(this);
    }

    public virtual PoolableObject GenerateObject()
    {
        return Instantiate(gameObject).GetComponent<PoolableObject>();
    }
}
