/*==================================================================
file:    Btn_Edit.cs
brief:   编辑操作按钮事件触发文件
==================================================================*/
using UnityEngine;

/// <summary>
/// Each instance is set to one edit action through ClickEditType. On click, every branch except
/// Color hides the color panel before switching mode, so only one editing tool is shown at a time.
/// </summary>
public class Btn_Edit : MonoBehaviour {

    public enum EEditType
    {
        EET_Move = 0, // 移动
        EET_Rotate,   // 旋转
        EET_Scale,    // 缩放
        EET_Color,    // 颜色
        EET_Delete,   // 删除
        EET_Edit,     // 编辑
        EET_Screen    // 移动视角
    }

    /// <summary>
    /// This is chosen per button in the inspector. It decides the only branch OnClick runs.
    /// </summary>
    public EEditType ClickEditType;

    /// <summary>
    /// The tips label is refreshed after the mode call in each branch, so it reads the
    /// MainGameScript.currentAction that the new mode has just set.
    /// </summary>
    void OnClick()
    {
        switch (ClickEditType)
        {
            case EEditType.EET_Move:
                GUIManager.instance.SwitchColorPanel(false);
                GUIManager.instance.BeginMoveMode();
                GUIManager.instance.ChangeTipsLabel();
            break;

            case EEditType.EET_Rotate:
                GUIManager.instance.SwitchColorPanel(false);
                GUIManager.instance.BeginRotateMode();
                GUIManager.instance.ChangeTipsLabel();
            break;

            case EEditType.EET_Scale:
                GUIManager.instance.SwitchColorPanel(false);
                GUIManager.instance.BeginScaleMode();
                GUIManager.instance.ChangeTipsLabel();
            break;

            // The Color branch opens the color panel instead of starting a mode. It hides the
            // gizmo directly rather than going through GUIManager.SwitchHideGizmoButton, so the
            // hide-gizmo button's state is left as it was.
            case EEditType.EET_Color:
                GUIManager.instance.SwitchColorPanel(true);
                GUIManager.instance.ChangeTipsLabel();
                SGizmoController.Instance.Hide();
            break;

            case EEditType.EET_Delete:
                GUIManager.instance.SwitchColorPanel(false);
                GUIManager.instance.BeginDeleteMode();
                GUIManager.instance.ChangeTipsLabel();
            break;

            case EEditType.EET_Edit:
                GUIManager.instance.SwitchColorPanel(false);
                GUIManager.instance.BeginEditMode();
                GUIManager.instance.ChangeTipsLabel();
            break;

            case EEditType.EET_Screen:
                GUIManager.instance.SwitchColorPanel(false);
                GUIManager.instance.BeginScreenMode();
                GUIManager.instance.ChangeTipsLabel();
            break;
        }
    }
}
