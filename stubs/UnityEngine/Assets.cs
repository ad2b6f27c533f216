// Stand-in for Unity's UnityEngine.Resources, TextAsset and Sprite, written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Assets come from a registry the host fills:
    ///   Resources.Register(path, asset)      an asset made beforehand (Sprite, TextAsset, a prefab
    ///                                        built with Engine.BuildAsset);
    ///   Resources.Register(path, factory)    built on the first load inside Engine.BuildAsset, so
    ///                                        GameObjects it makes are prefabs; then cached.
    /// Load&lt;T&gt; of a component type returns that component of a registered GameObject.
    /// A path nobody registered (or of another type) gives a blank placeholder of the requested type,
    /// never null: an empty prefab GameObject (with the component when T is one), an empty TextAsset,
    /// a blank Sprite... Placeholders are cached per path and type.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Func<Object>> s_Factories = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<(string, Type), Object> s_Placeholders = new Dictionary<(string, Type), Object>();

        public static void Register(string _path, Object _asset)
        {
            s_Assets[_path] = _asset;
        }

        public static void Register(string _path, Func<Object> _factory)
        {
            s_Assets.Remove(_path);
            s_Factories[_path] = _factory;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!s_Assets.TryGetValue(path, out Object asset) && s_Factories.TryGetValue(path, out Func<Object> factory))
            {
                asset = Engine.BuildAsset(factory);
                s_Assets[path] = asset;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                asset = go.GetComponent(systemTypeInstance);
            }
            if (asset != null && systemTypeInstance.IsInstanceOfType(asset))
            {
                return asset;
            }
            if (!s_Placeholders.TryGetValue((path, systemTypeInstance), out Object placeholder))
            {
                placeholder = Engine.BuildAsset(() => MakePlaceholder(path, systemTypeInstance));
                s_Placeholders[(path, systemTypeInstance)] = placeholder;
            }
            return placeholder;
        }

        static Object MakePlaceholder(string _path, Type _type)
        {
            if (_type == typeof(Object) || _type == typeof(GameObject))
            {
                return new GameObject(_path);
            }
            if (typeof(Component).IsAssignableFrom(_type))
            {
                return new GameObject(_path).AddComponent(_type);
            }
            Object o = (Object)Activator.CreateInstance(_type, true);
            o.name = _path;
            return o;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            ResourceRequest request = new ResourceRequest();
            request.m_Asset = Load<T>(path);
            request.m_IsDone = true;
            return request;
        }
    }

    public class TextAsset : Object
    {
        [SerializeField] private string m_Text;

        public TextAsset() : this(string.Empty)
        {
        }

        public TextAsset(string text)
        {
            m_Text = text ?? string.Empty;
        }

        public string text
        {
            get { return m_Text; }
        }
    }

    /// <summary>
    /// Holds nothing to draw; the public constructor lets a host make sprites to register.
    /// </summary>
    public class Sprite : Object
    {
    }
}
