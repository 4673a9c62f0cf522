// Stand-in for the Unity engine's ScriptableObject: data objects made by CreateInstance (Awake and OnEnable sent),
// kept findable by Resources.FindObjectsOfTypeAll. Not Unity's source; written from the game's calls.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type) => CreateLoaded(type, null);

        // For Resources.LoadAll: the asset's fields are set (setFields) before Awake/OnEnable, as when Unity loads it.
        internal static ScriptableObject CreateLoaded(Type type, Action<ScriptableObject> setFields)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            FrameLoop.scriptables.Add(so);
            setFields?.Invoke(so);
            FrameLoop.Send(so, "Awake");
            FrameLoop.Send(so, "OnEnable");
            return so;
        }
    }
}
