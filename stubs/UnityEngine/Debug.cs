// Plain stand-in for Unity's Debug logging: prints to the console. Written from the game's calls (not the vendor's code).
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }
}
