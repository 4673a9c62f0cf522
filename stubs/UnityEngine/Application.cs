// Plain stand-ins for Unity's Application, Screen and Handheld, written from the game's calls (not the vendor's code).
namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        // No browser here: the address is printed.
        public static void OpenURL(string url) { System.Console.WriteLine("OpenURL: " + url); }
    }

    // A fixed landscape phone screen, in pixels.
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Handheld
    {
        public static void Vibrate() { System.Console.WriteLine("(vibrate)"); }
    }
}
