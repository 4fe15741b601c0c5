/*
 * One script serves both the play and the stop button. The EPlayType value set on each button
 * chooses between GUIManager.GamePlay and GUIManager.GameEdit.
 */
using UnityEngine;

public class Btn_PlayAndStop : MonoBehaviour {

    public enum EPlayType
    {
        EPT_Play = 0,  //开始播放
        EPT_Stop
    }

    public EPlayType ButtonType;

	void OnClick () {
        switch (ButtonType)
        {
            case EPlayType.EPT_Play:
                GUIManager.instance.GamePlay();
                break;

            case EPlayType.EPT_Stop:
                GUIManager.instance.GameEdit();
                break;
        }
	}
}
