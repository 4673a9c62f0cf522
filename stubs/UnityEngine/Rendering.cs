// Plain stand-ins for Unity's Renderer, MeshRenderer, SkinnedMeshRenderer, Material, Sprite and LayerMask, written from
// the game's calls (not the vendor's code). Nothing is drawn; a material only keeps its colour.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        internal Renderer owner;

        internal Material() { }
        public Material(Material source) { color = source.color; name = source.name; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;

        // As in Unity, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (sharedMaterial == null || sharedMaterial.owner != this)
                {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    sharedMaterial.owner = this;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; if (value != null) value.owner = this; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Sprite : Object { }

    public struct LayerMask
    {
    }
}
