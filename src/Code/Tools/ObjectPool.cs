using System.Collections.Generic;
using UnityEngine;

namespace Code.Tools
{
    /// <summary>
    /// A pool of inactive copies of a prefab under one parent. Get returns an inactive object; the
    /// caller activates it and hands it back with Return.
    /// </summary>
    public class ObjectPool
    {
        readonly GameObject prefab;
        readonly Transform parent;
        readonly Stack<GameObject> free = new Stack<GameObject>();

        public ObjectPool(GameObject _prefab, Transform _parent)
        {
            prefab = _prefab;
            parent = _parent;
        }

        public void Preallocate(int _count)
        {
            for (int i = 0; i < _count; ++i)
            {
                free.Push(Create());
            }
        }

        public GameObject Get()
        {
            return free.Count > 0 ? free.Pop() : Create();
        }

        public void Return(GameObject _gameObject)
        {
            _gameObject.SetActive(false);
            free.Push(_gameObject);
        }

        GameObject Create()
        {
            var instance = Object.Instantiate(prefab);
            instance.transform.SetParent(parent, false);
            instance.SetActive(false);
            return instance;
        }
    }
}
