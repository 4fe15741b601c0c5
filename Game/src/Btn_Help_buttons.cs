/*==================================================================
file:    Btn_Help_buttons.cs
brief:   帮助界面按钮点击触发文件
==================================================================*/
using UnityEngine;

/// <summary>
/// Sends help-screen button clicks to GUIManager. The ButtonType set in the inspector picks the
/// action.
/// </summary>
public class Btn_Help_buttons : MonoBehaviour {

    public enum EHelpButtonsType
    {
        EBT_Pre = 0,   //上一张图片
        EBT_Next,      //下一张图片
        EBT_Exit,      //退出帮助页
        EBT_OpenHelp,  //呼出帮助界面
        EBT_Vedio      //观看视频按钮
    }

    public EHelpButtonsType ButtonType;

    void OnClick()
	{
        switch (ButtonType)
        {
            // Pre and Next only step HelpIndex by one. GUIManager.ChangeHelpSprite clamps the
            // index to the sprite range and shows or hides these two buttons at either end.
            case EHelpButtonsType.EBT_Pre:
                GUIManager.instance.HelpPre();
            break;

            case EHelpButtonsType.EBT_Next:
                GUIManager.instance.HelpNext();
            break;

            case EHelpButtonsType.EBT_Exit:
                GUIManager.instance.SwitchHelpPanel(false);
            break;

            // Opening help also hides the edit and play toolbars and sets currentAction to
            // ECAT_HELP. Exit restores the edit toolbar.
            case EHelpButtonsType.EBT_OpenHelp:
                GUIManager.instance.SwitchHelpPanel(true);
            break;

			// Opens an external video page in the system browser.
			case EHelpButtonsType.EBT_Vedio:
				Application.OpenURL("https://www.youtube.com/watch?v=rPdm0yOnwHM");
			break;
        }
	}
}
