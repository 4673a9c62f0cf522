// Plain stand-in for Unity's Canvas component (the root of a UI), written from the game's calls (not the vendor's code).
namespace UnityEngine
{
    public class Canvas : Behaviour { }
}
