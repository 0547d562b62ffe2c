/*
 * Recolours a UI Text mesh with a two-colour gradient at an adjustable angle. As a mesh effect,
 * ModifyMesh runs whenever the text geometry is rebuilt and tints every vertex.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity UI Gradient Colors Script For Text
/// 
/// Instructions:
/// - Add this script in your project and then click and drag on UI Element with Unity Text Component you want to apply gradient
/// - Alignment of gradient colors is Vertical by default and can changed with "m_angle" parameter
/// </summary>

[AddComponentMenu("UI/Effects/Text Gradient")]
public class UITextGradient : BaseMeshEffect
{
    [Range(-180f, 180f)]
    public float m_angle;
    public Color m_color1 = Color.white;
    public Color m_color2 = Color.white;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (enabled)
        {
            Rect rect = graphic.rectTransform.rect;
            var dir = UIGradientUtils.RotationDir(m_angle);

            var localPositionMatrix = UIGradientUtils.LocalPositionMatrix(new Rect(0, 0, 1, 1), dir);

            UIVertex uiVertex = new UIVertex();
            for (int i = 0; i < vh.currentVertCount; i++)
            {
                vh.PopulateUIVertex(ref uiVertex, i);
                // Each vertex takes the normalised corner of its quad by index, four per glyph, so
                // every character carries the whole gradient.
                Vector2 originalPositionLocalNormal = UIGradientUtils.VerticePositions[i % 4];

                Vector2 localPositionNormal = localPositionMatrix * originalPositionLocalNormal;
                // Blends from m_color2 at rotated y 0 to m_color1 at y 1, so halfway mixes them
                // evenly. The blend multiplies the vertex's own colour, so white text shows the
                // gradient exactly.
                uiVertex.color = uiVertex.color * Color.Lerp(m_color2, m_color1, localPositionNormal.y);
  
                vh.SetUIVertex(uiVertex, i);
            }
        }
    }
}
