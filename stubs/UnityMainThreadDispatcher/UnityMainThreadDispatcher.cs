// Stand-in for the third-party UnityMainThreadDispatcher script (a singleton MonoBehaviour that runs work
// queued from other threads on Unity's main thread): each queued coroutine starts in the next frame's Update.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    static UnityMainThreadDispatcher instance;
    readonly Queue<IEnumerator> queue = new Queue<IEnumerator>();

    /// <summary>The dispatcher, made on an object that lives across scenes when there is none.</summary>
    public static UnityMainThreadDispatcher Instance()
    {
        if (!instance)
        {
            var go = new GameObject("UnityMainThreadDispatcher");
            instance = go.AddComponent<UnityMainThreadDispatcher>();
            DontDestroyOnLoad(go);
        }
        return instance;
    }

    public void Enqueue(IEnumerator action) { queue.Enqueue(action); }

    void Update()
    {
        while (queue.Count > 0) StartCoroutine(queue.Dequeue());
    }
}
