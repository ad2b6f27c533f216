using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets any thread queue work for Unity's main thread. Items go into a locked static queue, and the
/// dispatcher's Update starts each one as a coroutine. A plain Action is wrapped in a one-frame
/// coroutine, which needs an instance that has already run Awake.
/// </summary>
public class UnityMainThreadDispatcher : MonoBehaviour
{
    private static readonly Queue<IEnumerator> _executionQueue = new Queue<IEnumerator>();
    private static UnityMainThreadDispatcher _instance;

    public static void Enqueue(IEnumerator action)
    {
        lock (_executionQueue)
        {
            _executionQueue.Enqueue(action);
        }
    }

    public static void Enqueue(Action action)
    {
        Enqueue(_instance.ActionWrapper(action));
    }

    void Awake()
    {
        if (_instance != null)
        {
            // An extra dispatcher destroys its whole GameObject, so only the first one stays.
            Destroy(this.gameObject);
            return;
        }
        else
        {
            _instance = this;
        }
    }

    void Update()
    {
        lock (_executionQueue)
        {
            while (_executionQueue.Count > 0)
            {
                StartCoroutine(_executionQueue.Dequeue());
            }
        }
    }

    IEnumerator ActionWrapper(Action a)
    {
        a();
        yield return null;
    }
}
