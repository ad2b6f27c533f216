// Stand-in for Stan's Assets' SA.Common.Pattern.Singleton (a MonoBehaviour singleton), written from the game's callers.
using UnityEngine;

namespace SA.Common.Pattern
{
    /// <summary>
    /// Instance is the scene's object of type T, or one made on first use and kept across scenes.
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = (T)FindObjectOfType(typeof(T));
                    if (instance == null)
                    {
                        var host = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(host);
                        instance = host.AddComponent<T>();
                    }
                }
                return instance;
            }
        }
    }
}
