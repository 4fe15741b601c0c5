/*
 * Handles the Escape key. While editing, it opens the options panel and closes the save, load and
 * exit panels. While playing, it returns to edit mode.
 */
using UnityEngine;

public class GameBack : MonoBehaviour {
	
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!MainGameScript.playing)
			{
				GUIManager.instance.SwitchOptionsPanel(true);
				GUIManager.instance.SwitchSavePanel(false);
				GUIManager.instance.SwitchLoadPanel(false);
				GUIManager.instance.SwitchExitPanel(false);
			}
			else
			{
				GUIManager.instance.GameEdit();
			}
		}
	}
}
