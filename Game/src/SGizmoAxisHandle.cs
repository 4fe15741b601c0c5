using UnityEngine;

/// <summary>
/// One handle of the gizmo. Its renderer shows the handle's state: its own colour when NORMAL, the
/// highlight colour while hovered or dragged.
/// </summary>
public class SGizmoAxisHandle : MonoBehaviour
{
    public Color HighlightColor = Color.yellow;

    private Color m_normalColor;
    private bool m_hasNormalColor = false;

    public void SetAxisState(AXIS_STATE state)
    {
        if (!renderer)
            return;

        if (!m_hasNormalColor)
        {
            m_normalColor = renderer.material.color;
            m_hasNormalColor = true;
        }

        renderer.material.color = (state == AXIS_STATE.NORMAL) ? m_normalColor : HighlightColor;
    }
}
