// Stand-in for UIGradient (Unity UI Extensions): holds the two gradient colours; the mesh is not recoloured.
using UnityEngine;
using UnityEngine.UI;

public class UIGradient : BaseMeshEffect
{
    public Color m_color1 = Color.white;
    public Color m_color2 = Color.white;

    public override string ToString()
    {
        return $"UIGradient[color1={m_color1} color2={m_color2} enabled={enabled}]";
    }
}
