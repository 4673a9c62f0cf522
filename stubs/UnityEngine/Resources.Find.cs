// Stand-in for the Unity engine's Resources.FindObjectsOfTypeAll: every scene object of the type, inactive ones too,
// and every ScriptableObject in memory (prefab assets are left out). Not Unity's source; written from the game's calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var list = new List<T>();
            foreach (GameObject go in FrameLoop.objects)
            {
                if (go.isAsset || go.destroyed) continue;
                if (go is T tg) list.Add(tg);
                foreach (Component c in go.components) if (c is T t && !c.destroyed) list.Add(t);
            }
            foreach (ScriptableObject so in FrameLoop.scriptables) if (so is T t && !so.destroyed) list.Add(t);
            return list.ToArray();
        }
    }
}
