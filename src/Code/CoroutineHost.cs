using UnityEngine;

namespace Code
{
    /// <summary>
    /// Empty behaviour added to a scene object so plain ECS systems can run coroutines on it.
    /// </summary>
    public class CoroutineHost : MonoBehaviour
    {
    }
}
