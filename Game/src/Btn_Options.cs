/*==================================================================
file:    Btn_Options.cs
brief:   UI上选项按钮点击后触发动作
==================================================================*/
using UnityEngine;

public class Btn_Options : MonoBehaviour {
	
	void OnClick ()
    {
        // The parameterless overload toggles the options panel without touching currentAction. The
        // three close calls that follow each set currentAction back to ECAT_NULL.
        GUIManager.instance.SwitchOptionsPanel();
        GUIManager.instance.SwitchSavePanel(false);
        GUIManager.instance.SwitchLoadPanel(false);
        GUIManager.instance.SwitchExitPanel(false);
	}
}
