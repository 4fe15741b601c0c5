/*==================================================================
file:    Btn_Options_buttons.cs
brief:   选项UI上的按钮触发事件
==================================================================*/
using UnityEngine;

/// <summary>
/// Handles the buttons inside the options panel. ButtonUIType, set in the inspector, picks which
/// panel swap or action a click performs.
/// </summary>
public class Btn_Options_buttons : MonoBehaviour {

    public enum EOptionsUIType
    {
        EOUT_Save = 0,
        EOUT_Load,
        EOUT_DeleteAll,
        EOUT_Exit,
        EOUT_Close,
        EOUT_Audio
    }

    public EOptionsUIType ButtonUIType;

    void OnClick()
    {
        switch (ButtonUIType)
        {
            // Save and Load close the options panel first, then open their own panel. Opening it
            // sets currentAction and reloads the four slot labels from MainGameScript.
            case EOptionsUIType.EOUT_Save:
                GUIManager.instance.SwitchOptionsPanel(false);
                GUIManager.instance.SwitchSavePanel(true);
            break;

            case EOptionsUIType.EOUT_Load:
                GUIManager.instance.SwitchOptionsPanel(false);
                GUIManager.instance.SwitchLoadPanel(true);
            break;

            // The level is deleted and the options panel stays open.
            case EOptionsUIType.EOUT_DeleteAll:
                GUIManager.instance.DeleteAll();
            break;

            // Exit only opens the exit panel and sets currentAction to ECAT_EXIT. Quitting is left
            // to the exit panel's own buttons.
            case EOptionsUIType.EOUT_Exit:
                GUIManager.instance.SwitchOptionsPanel(false);
                GUIManager.instance.SwitchExitPanel(true);
            break;

            case EOptionsUIType.EOUT_Close:
                GUIManager.instance.SwitchOptionsPanel(false);
            break;

            // AudioManager.SwitchAudio flips the sound setting and returns the new on/off state.
            // GUIManager uses it to show the sound-off sprite when sound is off.
            case EOptionsUIType.EOUT_Audio:
                bool bFlag = AudioManager.SwitchAudio();
                GUIManager.instance.SwitchAudio(bFlag);
            break;
        }
    }
}
