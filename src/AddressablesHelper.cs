using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;

/// <summary>
/// Script containing a script for helping to handle asynchronous loading/unloading coroutines
/// </summary>
public class AddressablesHelper : MonoBehaviour
{
    /// <summary>
    /// Yields until the list is non-empty and every handle is done; an empty list that never fills
    /// keeps the coroutine waiting forever.
    /// </summary>
    public static IEnumerator WaitForHandles<T>(List<AsyncOperationHandle<T>> handles)
    {
        while (handles.Count == 0)
        {
            yield return null;
        }
        
        foreach (var handle in handles)
        {
            while (!handle.IsDone)
            {
                yield return null;
            }
        }    
    }
}
