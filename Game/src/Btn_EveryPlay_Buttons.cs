/*
 * Button component whose click, chosen by ButtonUIType, drives the Everyplay recorder and toggles
 * the shared GUIEveryplayManager panel. It relies on GUIEveryplayManager.instance being set in
 * that class's Awake. Flags on the manager are written before SwitchGUIPanel, because that method
 * reads bRecording and bHaveLastRec to pick which buttons to show.
 */
using UnityEngine;

public class Btn_EveryPlay_Buttons : MonoBehaviour
{
    public enum EEveryPlayUIType
    {
        EEPUT_StartRecord,
        EEPUT_StopRecord,
        EEPUT_ShowSharingModal,
        EEPUT_Show,
        EEPUT_PlayLastRecord,

        EEPUT_Switch
    };

    /// <summary>
    /// Set per button in the Inspector; it selects the single branch OnClick runs.
    /// </summary>
    public EEveryPlayUIType ButtonUIType;

    void OnClick()
    {
        // Every branch calls SwitchGUIPanel, which flips visibility, so clicking a button on the
        // open panel closes it.
        switch (ButtonUIType)
        {
            case EEveryPlayUIType.EEPUT_StartRecord:
                {
                    Everyplay.StartRecording();

                    // Set before SwitchGUIPanel so that when the panel is next shown it offers
                    // Stop rather than Start.
                    GUIEveryplayManager.instance.bRecording = true;

                    GUIEveryplayManager.instance.SwitchGUIPanel();

                    GUIEveryplayManager.instance.SwitchUIRec(true);
                }
                break;
            case EEveryPlayUIType.EEPUT_StopRecord:
                {
                    Everyplay.StopRecording();

                    GUIEveryplayManager.instance.bRecording = false;

                    // From here on, the Last button appears whenever the panel is shown while not
                    // recording.
                    GUIEveryplayManager.instance.bHaveLastRec = true;

                    GUIEveryplayManager.instance.SwitchGUIPanel();

                    Everyplay.PlayLastRecording();

                    GUIEveryplayManager.instance.SwitchUIRec(false);

                    Everyplay.SetMetadata("Game", "Mine Domino Show");
                }
                break;
            case EEveryPlayUIType.EEPUT_ShowSharingModal:
                {
                    Everyplay.ShowSharingModal();

                    GUIEveryplayManager.instance.SwitchGUIPanel();
                }
                break;
            case EEveryPlayUIType.EEPUT_Show:
                {
                    Everyplay.Show();

                    GUIEveryplayManager.instance.SwitchGUIPanel();
                }
                break;
            case EEveryPlayUIType.EEPUT_PlayLastRecord:
                {
                    Everyplay.PlayLastRecording();

                    GUIEveryplayManager.instance.SwitchGUIPanel();
                }
                break;
            case EEveryPlayUIType.EEPUT_Switch:
                {
                    // Only flips panel visibility; the recorder is not touched.
                    GUIEveryplayManager.instance.SwitchGUIPanel();
                }
                break;
        }
    }
}
