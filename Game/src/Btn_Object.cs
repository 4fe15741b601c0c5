/*
 * Selects the placeable tool at ObjectIndex in MainGameScript, then refreshes the tips label so it
 * reflects the resulting action.
 */
using UnityEngine;

public class Btn_Object : MonoBehaviour {

    public int ObjectIndex;

	void OnClick ()
    {
        MainGameScript.instance.SelectTool(ObjectIndex);
        GUIManager.instance.ChangeTipsLabel();
	}
}
