/*==================================================================
file:    Btn_LoadScene.cs
brief:   载入游戏界面读取文件按钮
==================================================================*/
using UnityEngine;

public class Btn_LoadScene : MonoBehaviour {

    /// <summary>
    /// This is the slot passed to GUIManager.LoadScene, which loads that slot and then closes the
    /// load panel. It should match the slot label this button sits beside.
    /// </summary>
    public int SlotIndex;

	void OnClick ()
    {
        GUIManager.instance.LoadScene(SlotIndex);
	}
}
