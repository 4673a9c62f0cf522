// Plain stand-in for Unity's Android Java bridge (AndroidJavaClass, AndroidJavaObject), written from the game's calls
// (not the vendor's code). No Java runs here: each object keeps what is called on it (action, type, extras), a static
// field gives its own name as its value, createChooser wraps the intent it is given, and startActivity prints the
// intent it was handed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        string accion, tipo;
        readonly List<string> extras = new List<string>();
        // the intent a chooser wraps
        internal AndroidJavaObject envuelto;

        public AndroidJavaObject(string className) { }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity")
            {
                System.Console.WriteLine("startActivity: " + args[0]);
            }
        }

        // The intent's setters keep their value and return the intent itself.
        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "setAction": accion = (string)args[0]; break;
                case "setType": tipo = (string)args[0]; break;
                case "putExtra": extras.Add(args[0] + "=" + args[1]); break;
            }
            return (T)(object)this;
        }

        public override string ToString()
        {
            return envuelto != null ? "chooser for " + envuelto
                : "action " + accion + ", type " + tipo + ", extras " + string.Join(", ", extras);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        // A field gives its own name; an object field (the current activity) is an object of that name.
        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(fieldName);
        }

        // createChooser: a new intent that wraps the one given.
        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(methodName) { envuelto = (AndroidJavaObject)args[0] };
        }
    }
}
