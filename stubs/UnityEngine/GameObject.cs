// Stand-in for the Unity engine's GameObject: components, active state with OnEnable/OnDisable, tags.
// Not Unity's source; written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal FrameLoop.Scene scene;     // null for assets
        internal bool isAsset;              // a prefab asset: no messages, no finds
        internal bool loading;              // made by a scene builder that has not returned yet

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when setting a tag that
        /// is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)Activator.CreateInstance(transformType, true);
            Attach(transform);
            FrameLoop.Register(this);
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public GameObject gameObject => this;

        internal void Attach(Component c)
        {
            c.gameObjectField = this;
            components.Add(c);
            if (c is MonoBehaviour mb) FrameLoop.behaviours.Add(mb);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            // RequireComponent attributes on the type are ignored in this stub, unlike Unity,
            // which adds the required components along with it.
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb && FrameLoop.IsLive(this) && activeInHierarchy) FrameLoop.AwakeAndEnable(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return;
            foreach (Component c in go.components) if (c is T t && !c.destroyed) list.Add(t);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }

        public bool activeSelf => activeSelfField;

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfField) return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value || destroyed) return;
            bool wasActive = activeInHierarchy;
            activeSelfField = value;
            FrameLoop.ActiveChanged(this, wasActive);
        }

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws for a tag not defined in
        /// the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in FrameLoop.objects)
                if (!go.isAsset && !go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }
}
