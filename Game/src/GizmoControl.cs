/*
 * Clicking this object selects it in the shared SGizmoController and opens translate mode if the
 * gizmo is hidden.
 */
using UnityEngine;

public class GizmoControl : MonoBehaviour
{
    SGizmoController m_gizmoController;

    void Start()
    {
        m_gizmoController = SGizmoController.Instance;

        m_gizmoController.Hide();
    }

    void OnMouseDown()
    {
        if (m_gizmoController == null)
            return;

        // A press on an axis handle is ignored, so dragging the gizmo does not reselect.
        if (m_gizmoController.IsOverAxis())
            return;

        m_gizmoController.SetSelectedObject(transform);

        if (m_gizmoController.IsHidden())
        {
            m_gizmoController.Show(GIZMO_MODE.TRANSLATE);
        }
    }
}
