/*
 * Holds the Everyplay buttons and the recording sprite. SwitchGUIPanel toggles the panel and picks
 * the visible buttons from bRecording and bHaveLastRec, which callers set first. instance is
 * assigned in Awake, and the last instance to wake wins.
 */
using UnityEngine;

public class GUIEveryplayManager : MonoBehaviour
{
    public static GUIEveryplayManager instance;

    public UIButton UIBtn_EP_Start;
    public UIButton UIBtn_EP_Stop;
    public UIButton UIBtn_EP_Last;
    public UIButton UIBtn_EP_Show;
    public UISprite UISprite_Rec;

    /// <summary>
    /// Set to true in Start, so the first SwitchGUIPanel call shows the panel.
    /// </summary>
    bool bHide;

    /// <summary>
    /// Kept out of serialization; Start resets both flags.
    /// </summary>
    [System.NonSerialized]
    public bool bRecording;

    [System.NonSerialized]
    public bool bHaveLastRec;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        bHide = true;

        bRecording = false;

        bHaveLastRec = false;
    }

    /// <summary>
    /// When hidden, all four buttons are off. When shown while recording, only Stop is on.
    /// Otherwise Start and Show are on, and Last is on only if a recording exists. The Rec sprite
    /// is left untouched.
    /// </summary>
    public void SwitchGUIPanel()
    {
        bHide = !bHide;

        if (bHide)
        {
            UIBtn_EP_Start.gameObject.SetActive(false);
            UIBtn_EP_Stop.gameObject.SetActive(false);
            UIBtn_EP_Last.gameObject.SetActive(false);
            UIBtn_EP_Show.gameObject.SetActive(false);
        }
        else
        {
            if (bRecording == true)
            {
                UIBtn_EP_Start.gameObject.SetActive(false);
                UIBtn_EP_Stop.gameObject.SetActive(true);
                UIBtn_EP_Last.gameObject.SetActive(false);
                UIBtn_EP_Show.gameObject.SetActive(false);
            }
            else
            {
                UIBtn_EP_Start.gameObject.SetActive(true);
                UIBtn_EP_Stop.gameObject.SetActive(false);
                UIBtn_EP_Last.gameObject.SetActive(bHaveLastRec);
                UIBtn_EP_Show.gameObject.SetActive(true);
            }
        }            
    }

    /// <summary>
    /// Works independently of whether the panel is hidden.
    /// </summary>
    public void SwitchUIRec(bool theB)
    {
        UISprite_Rec.gameObject.SetActive(theB);
    }
}
