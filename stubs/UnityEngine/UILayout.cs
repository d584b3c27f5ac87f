// Stand-in for the Unity engine (UnityEngine.UI): ScrollRect, layout groups and mesh effects (VertexHelper,
// UIVertex, Shadow), plain: content geometry, values and vertex lists; nothing is drawn or laid out.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [Serializable]
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Scrolls content inside the viewport (its own rect when none is set). A drag moves content with the
    /// pointer; after release, content springs back into bounds and keeps its drag velocity, slowing by
    /// decelerationRate per second.
    /// </summary>
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public float elasticity { get; } = 0.1f;
        public float decelerationRate { get; } = 0.135f;
        public Vector2 velocity { get; set; }

        bool m_dragging;
        Vector2 m_pointerStart, m_dragPrev;
        Vector3 m_contentStart;

        RectTransform ViewRect { get { return viewport ? viewport : (RectTransform)transform; } }

        /// <summary>Content's rectangle in the view's local space.</summary>
        Rect ContentBounds
        {
            get
            {
                var c = new Vector3[4];
                content.GetWorldCorners(c);
                Vector2 min = ViewRect.InverseTransformPoint(c[0]), max = ViewRect.InverseTransformPoint(c[2]);
                return new Rect(min, max - min);
            }
        }

        void MoveContent(Vector2 viewDelta)
        {
            content.position += ViewRect.TransformPoint(viewDelta) - ViewRect.TransformPoint(Vector3.zero);
        }

        /// <summary>0 with content's start at the view's start, 1 with its end at the view's end.</summary>
        float GetNormalized(int axis)
        {
            if (!content) return 0;
            Rect v = ViewRect.rect, c = ContentBounds;
            float hidden = c.size[axis] - v.size[axis];
            if (hidden <= 0) return v.min[axis] > c.min[axis] ? 1 : 0;
            return (v.min[axis] - c.min[axis]) / hidden;
        }

        void SetNormalized(float value, int axis)
        {
            if (!content) return;
            Rect v = ViewRect.rect, c = ContentBounds;
            var d = Vector2.zero;
            d[axis] = v.min[axis] - value * (c.size[axis] - v.size[axis]) - c.min[axis];
            MoveContent(d);
            var vel = velocity;
            vel[axis] = 0;
            velocity = vel;
        }

        public float horizontalNormalizedPosition { get { return GetNormalized(0); } set { SetNormalized(value, 0); } }


        /// <summary>How far content must move (view space) to sit within the view on the scrolled axes.</summary>
        Vector2 Offset()
        {
            Rect v = ViewRect.rect, c = ContentBounds;
            var o = Vector2.zero;
            for (int a = 0; a < 2; a++)
            {
                if (a == 0 && !horizontal) continue;
                if (c.min[a] > v.min[a] || c.size[a] < v.size[a]) o[a] = v.min[a] - c.min[a];
                else if (c.max[a] < v.max[a]) o[a] = v.max[a] - c.max[a];
            }
            return o;
        }

        Vector2 PointerInView(PointerEventData e)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(ViewRect, e.position, e.pressEventCamera, out var p);
            return p;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !content) return;
            m_pointerStart = PointerInView(eventData);
            m_contentStart = content.position;
            m_dragPrev = ContentBounds.min;
            velocity = Vector2.zero;
            m_dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            var d = PointerInView(eventData) - m_pointerStart;
            if (!horizontal) d.x = 0;
            content.position = m_contentStart;
            MoveContent(d);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) m_dragging = false;
        }

        protected virtual void LateUpdate()
        {
            if (!content) return;
            float dt = Time.unscaledDeltaTime;
            if (m_dragging)
            {
                velocity = Vector2.Lerp(velocity, (ContentBounds.min - m_dragPrev) / dt, dt * 10);
                m_dragPrev = ContentBounds.min;
            }
            else
            {
                Vector2 off = Offset(), v = velocity, move = Vector2.zero;
                for (int a = 0; a < 2; a++)
                {
                    if (off[a] != 0) { move[a] = Mathf.Abs(off[a]) < 0.5f ? off[a] : off[a] * Mathf.Min(1, dt / elasticity); v[a] = 0; }
                    else { v[a] *= Mathf.Pow(decelerationRate, dt); if (Mathf.Abs(v[a]) < 1) v[a] = 0; move[a] = v[a] * dt; }
                }
                velocity = v;
                if (move != Vector2.zero) MoveContent(move);
            }
        }
    }

    public abstract class LayoutGroup : UIBehaviour { }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    /// <summary>A mesh under construction: vertices and the triangle indices into them.</summary>
    public class VertexHelper
    {
        readonly List<UIVertex> m_verts = new List<UIVertex>();
        readonly List<int> m_indices = new List<int>();

        public int currentVertCount { get { return m_verts.Count; } }
        public void Clear() { m_verts.Clear(); m_indices.Clear(); }
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            m_verts.Add(new UIVertex { position = position, color = color, uv0 = uv0 });
        }
        public void AddTriangle(int idx0, int idx1, int idx2) { m_indices.Add(idx0); m_indices.Add(idx1); m_indices.Add(idx2); }

        /// <summary>One vertex per triangle corner, in index order.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in m_indices) stream.Add(m_verts[i]);
        }

        /// <summary>Adds the vertices and a triangle of each three, in order.</summary>
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            int b = m_verts.Count;
            m_verts.AddRange(verts);
            for (int i = 0; i < verts.Count; i++) m_indices.Add(b + i);
        }
    }

    public interface IMeshModifier { void ModifyMesh(VertexHelper verts); }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        public Graphic graphic { get { return GetComponent<Graphic>(); } }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    /// <summary>Draws the graphic again under itself, offset by effectDistance, in effectColor.</summary>
    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
        public bool useGraphicAlpha { get; set; } = true;

        /// <summary>
        /// Appends a copy of each vertex in [start, end), then moves the one in place by (x, y) in the
        /// shadow colour (its alpha scaled by the vertex's own when useGraphicAlpha): the copies, added
        /// later, draw on top.
        /// </summary>
        protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                var v = verts[i];
                verts.Add(v);
                var c = color;
                if (useGraphicAlpha) c.a = (byte)(c.a * v.color.a / 255);
                v.position += new Vector3(x, y);
                v.color = c;
                verts[i] = v;
            }
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            ApplyShadowZeroAlloc(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }
}
