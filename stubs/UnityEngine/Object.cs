// Stand-in for the Unity engine's base object UnityEngine.Object: name, Instantiate (copies a hierarchy and re-points
// references inside it), deferred Destroy, FindObjectOfType, and "destroyed counts as null".
// Not Unity's source; written from the game's calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && destroyed);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        // ---- Instantiate ----
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            Transform t = TransformOf(original);
            if (worldPositionStays || parent == null) return Copy(original, parent, t.position, t.rotation, true);
            return Copy(original, parent, t.localPosition, t.localRotation, false);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Copy(original, null, position, rotation, true);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Copy(original, parent, position, rotation, true);

        static Transform TransformOf(Object o)
        {
            if (o is GameObject g) return g.transform;
            if (o is Component c) return c.transform;
            throw new ArgumentException("Instantiate: the stand-in copies GameObjects and Components only");
        }

        static T Copy<T>(T original, Transform parent, Vector3 pos, Quaternion rot, bool world) where T : Object
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component src, Component dst)>();
            GameObject copy;
            FrameLoop.BeginCreate(parent != null ? parent.gameObject : null, out var saved);
            try
            {
                copy = CopyTree(srcRoot, map, pairs);
            }
            finally { FrameLoop.EndCreate(saved); }
            copy.name = srcRoot.name + "(Clone)";
            Transform ct = copy.transform;
            if (parent != null) ct.AttachTo(parent);
            if (world) { ct.position = pos; ct.rotation = rot; }
            else { ct.localPosition = pos; ct.localRotation = rot; }
            foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
            FrameLoop.Born(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, src.transform.GetType());
            go.tag = src.tag;
            go.activeSelfField = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            src.transform.CopyLocalTo(go.transform);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                if (c is Behaviour b) ((Behaviour)n).enabledField = b.enabledField;
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                if (child.gameObject.destroyed) continue;
                CopyTree(child.gameObject, map, pairs).transform.AttachTo(go.transform);
            }
            return go;
        }

        // Game scripts: the fields Unity serializes (public, not [NonSerialized], no delegates).
        // Engine stand-in components: all their fields except [NonSerialized] (the engine keeps its own state).
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            bool engine = src.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (NotSerialized(f) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic) continue;
                    if (!engine && !Serialized(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        static bool NotSerialized(FieldInfo f) => f.IsDefined(typeof(NonSerializedAttribute), false);

        static bool Serialized(Type t)
        {
            if (t.IsArray) return Serialized(t.GetElementType());
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            return v;
        }

        // ---- Destroy and find ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) FrameLoop.ScheduleDestroy(obj, t); }
        public static void DestroyObject(Object obj) => Destroy(obj, 0f);

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in FrameLoop.objects)
            {
                if (go.isAsset || go.destroyed || !go.activeInHierarchy) continue;
                if (go is T tg) return tg;
                foreach (Component c in go.components) if (c is T t && !c.destroyed) return t;
            }
            return null;
        }
    }
}
