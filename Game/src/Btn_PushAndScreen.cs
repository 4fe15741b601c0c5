/*
 * Toggles MainGameScript.currentAction between ECAT_PUSH and ECAT_SCREEN on each click. Any other
 * current action, such as ECAT_NULL or ECAT_EDIT, switches to ECAT_SCREEN.
 */
using UnityEngine;

public class Btn_PushAndScreen : MonoBehaviour {
	

	void OnClick ()
	{
		switch(MainGameScript.currentAction)
		{
		case MainGameScript.ECurrentAction_TYPE.ECAT_PUSH:
			MainGameScript.currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_SCREEN;
			break;
		case MainGameScript.ECurrentAction_TYPE.ECAT_SCREEN:
			MainGameScript.currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_PUSH;
			break;
		default:
			MainGameScript.currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_SCREEN;
			break;
		}
	}
}
