// Plain stand-ins for Unity UI's Slider and Image, written from the game's calls (not the vendor's code). Nothing is
// drawn; they keep the state the game sets and reads.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float m_MinValue = 0f;
        float m_MaxValue = 1f;
        float m_Value = 0f;

        // As in Unity: value stays within [minValue, maxValue], and changing either bound clamps it again.
        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value); } }
        public float value { get => m_Value; set => Set(value); }

        void Set(float v) { m_Value = Mathf.Clamp(v, m_MinValue, m_MaxValue); }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        float m_FillAmount = 1f;

        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }
}

namespace UnityEngine.UI
{
    using System.Collections.Generic;
    using UnityEngine.EventSystems;

    // Finds the UI elements under a screen point: the active RectTransforms below this object whose rectangle
    // (sizeDelta around the world position, scaled) holds the point, the topmost (drawn last) first.
    public class GraphicRaycaster : MonoBehaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var hits = new List<RaycastResult>();
            foreach (Transform child in transform.children) Collect(child, eventData.position, hits);
            hits.Reverse();
            resultAppendList.AddRange(hits);
        }

        static void Collect(Transform t, Vector2 point, List<RaycastResult> hits)
        {
            if (!t.gameObject.activeSelf) return;
            if (t is RectTransform r)
            {
                Vector3 c = r.position, s = r.lossyScale;
                if (Mathf.Abs(point.x - c.x) <= Mathf.Abs(r.sizeDelta.x * s.x) * 0.5f
                    && Mathf.Abs(point.y - c.y) <= Mathf.Abs(r.sizeDelta.y * s.y) * 0.5f)
                {
                    hits.Add(new RaycastResult { gameObject = r.gameObject });
                }
            }
            foreach (Transform child in t.children) Collect(child, point, hits);
        }
    }
}
