/*
 * Generic base that gives each MonoBehaviour type T one shared instance. Awake registers the
 * component as it wakes. The Instance getter falls back to searching the scene, and if it finds
 * nothing it creates a persistent GameObject holding a new T. Static fields are separate for each
 * closed generic type, so every Singleton<X> has its own instance and quit flags.
 */
using UnityEngine;

namespace Code.Lib
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static readonly object _lock = new object();

        private static bool applicationIsQuitting = false;
        /// <summary>
        /// True only while the current instance is one the Instance getter created itself; finding
        /// one in the scene resets it to false.
        /// </summary>
        private static bool reactToQuit = false; // works only for lazy times

        private static T _instance;

        public virtual void Awake()
        {
            var thisOne = GetComponent<T>();
            // A second component logs an error but still replaces the stored instance, so the last
            // one to wake wins.
            if (_instance != null && thisOne != _instance)
            {
                Debug.LogError("Multiple singleton instances of " + typeof(T));
            }

            _instance = thisOne;
        }

        public static T Instance
        {
            get
            {
                // Nothing in this class clears this flag, so once it is set every later access
                // returns null.
                if (applicationIsQuitting)
                {
                    Debug.LogWarning("[Singleton] Instance '" + typeof(T) +
                                     "' already destroyed on application quit." +
                                     " Won't create again - returning null.");
                    return null;
                }

                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = (T)FindObjectOfType(typeof(T));

                        if (FindObjectsOfType(typeof(T)).Length > 1)
                        {
                            Debug.LogError("[Singleton] Something went really wrong " +
                                           " - there should never be more than 1 singleton!" +
                                           " Reopening the scene might fix it.");
                            return _instance;
                        }

                        if (_instance == null)
                        {
                            GameObject singleton = new GameObject();
                            _instance = singleton.AddComponent<T>();
                            singleton.name = "(singleton) " + typeof(T);

                            DontDestroyOnLoad(singleton);

                            // only delete sigleton created by this
                            reactToQuit = true;
                        }
                        else
                        {
                            reactToQuit = false;
                        }
                    }

                    return _instance;
                }
            }
        }

        public virtual void OnDestroy()
        {
            if (reactToQuit)
            {
                // Destroying a getter-created instance sets the quitting flag, which stops
                // Instance from creating another one afterwards.
                applicationIsQuitting = true;
            }
        }
    }
}
