/*==================================================================
file:    Btn_SaveScene.cs
brief:   保存界面UI上按钮触发事件
==================================================================*/
using UnityEngine;

public class Btn_SaveScene : MonoBehaviour {

    /// <summary>
    /// This is the slot passed to GUIManager.SaveScene, which saves under the typed scene name and
    /// then closes the save panel.
    /// </summary>
    public int SlotIndex;

	void OnClick ()
    {
        GUIManager.instance.SaveScene(SlotIndex);
	}
}
