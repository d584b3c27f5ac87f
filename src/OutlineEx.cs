/*
 * Draws an outline by duplicating the text's vertices four times, shifted diagonally by
 * effectDistance in each direction, in effectColor, optionally multiplied by the Text's color.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
[AddComponentMenu("UI/Effects/OutlineEx")]
public class OutlineEx : Shadow
{
    public bool isEffectByTextColor;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive()) return;

        List<UIVertex> verts = ListPool<UIVertex>.Get();
        vh.GetUIVertexStream(verts);

        // Original plus four copies: a six-vertex glyph quad becomes 30 vertices.
        int neededCapacity = verts.Count * 5;
        if (verts.Capacity < neededCapacity)
        {
            verts.Capacity = neededCapacity;
        }

        int start = 0;
        int end = verts.Count;
        Color color = effectColor;
        if (isEffectByTextColor)
        {
            color *= GetComponent<Text>().color;
        }

        // Each pass covers the last n vertices, which the previous pass appended, so the unshifted
        // text ends up last and draws on top.
        ApplyShadowZeroAlloc(verts, color, start, verts.Count, effectDistance.x, effectDistance.y);

        start = end;
        end = verts.Count;
        ApplyShadowZeroAlloc(verts, color, start, verts.Count, effectDistance.x, -effectDistance.y);

        start = end;
        end = verts.Count;
        ApplyShadowZeroAlloc(verts, color, start, verts.Count, -effectDistance.x, effectDistance.y);

        start = end;
        ApplyShadowZeroAlloc(verts, color, start, verts.Count, -effectDistance.x, -effectDistance.y);

        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);
        ListPool<UIVertex>.Release(verts);
    }
}
