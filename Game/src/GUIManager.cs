/*==================================================================
file:    GUIManager.cs
brief:   处理界面的工具UI和时间提示UI等。
==================================================================*/
using UnityEngine;

/// <summary>
/// Holds references to every NGUI widget of the editor screen. It turns button actions into panel
/// visibility changes and calls into MainGameScript. Most panel switches also write
/// MainGameScript.currentAction, and ChangeTipsLabel reads that same static field. Buttons reach
/// this class through the static instance, so it must be set up in Awake before any click arrives.
/// </summary>
public class GUIManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake and read by the button scripts and GameBack. It holds only the most recently
    /// awakened GUIManager.
    /// </summary>
    public static GUIManager instance = null;

	//ToolsUI
    public UILabel UILabelTips;

    public UIButton UIButton_HideGizmo;

    public UIPanel UIPanelColor;
    public UIScrollBar UISBarRed;
    public UIScrollBar UISBarGreen;
    public UIScrollBar UISBarBlue;
    /// <summary>
    /// oldColor holds the selected object's color, read when the color panel is switched. newColor
    /// collects the three slider values before they are sent to MainGameScript.
    /// </summary>
    private Color oldColor;
    private Color newColor;

	//OptionsUI
    public UIPanel UIPanelOptionsPanel;

    public UIPanel UIPanelSavePanel;
    public UILabel UILabelSceneSaveName;
    public UILabel UILabelSaveSlot01;
    public UILabel UILabelSaveSlot02;
    public UILabel UILabelSaveSlot03;
    public UILabel UILabelSaveSlot04;

    public UIPanel UIPanelLoadPanel;
    public UILabel UILabelLoadSlot01;
    public UILabel UILabelLoadSlot02;
    public UILabel UILabelLoadSlot03;
    public UILabel UILabelLoadSlot04;

    public UIPanel UIPanelExitPanel;

    //HelpUI
    public UIPanel UIPanelHelpPanel;
    public UI2DSprite UI2DSpriteHelpBG;
    public UIButton UIButtonHelpPre;
    public UIButton UIButtonHelpNext;
    public Sprite[] HelpSprites;
    /// <summary>
    /// The index of the help page on screen. ChangeHelpSprite keeps it clamped between 0 and
    /// HelpSprites.Length - 1.
    /// </summary>
    public int HelpIndex;

    public UIPanel UIPanelEveryplay;

	//Edit&PlayUI
    public UIPanel UIPanelEdit;
    public UIPanel UIPanelPlay;
    public UIPanel UIPlaySpeed;
    public UIScrollBar UISBarSpeed;
    public UILabel UILabelSpeed;

    public UISprite UISprite_SoundBan;
	
	void Awake()
    {
        instance = this;
    }

	void Start()
    {
        // Each RGB slider change calls ChangeColor. The speed slider calls ChangeSpeed.
        EventDelegate.Add(UISBarRed.onChange,ChangeColor);
        EventDelegate.Add(UISBarGreen.onChange, ChangeColor);
        EventDelegate.Add(UISBarBlue.onChange, ChangeColor);

        EventDelegate.Add(UISBarSpeed.onChange, ChangeSpeed);

        // The tips label, the time scale and the sound sprite are each set once at start, so the
        // UI matches the current state before any input.
        ChangeTipsLabel();
        ChangeSpeed();

        InitAudioUI();

        // PlayerPrefs persists between runs. The flag is read before it is set to 1, so the help
        // panel opens automatically only on the first launch.
        int notFirstRun = PlayerPrefs.GetInt("Not First Run", 0); //change tutorial to first launch only.
		if( notFirstRun == 0 )
		{
			SwitchHelpPanel(true); 			//Show tutorial when run for first time
		}
        PlayerPrefs.SetInt("Not First Run", 1);
	}

    /// <summary>
    /// 选择工具后，底部提示文字更新。
    /// </summary>
    public void ChangeTipsLabel()
    {
        // Only PLACE, DELETE, EDIT and SCREEN have their own text. Every other action, including
        // NULL, PUSH and the panel states, falls through to "Select a tool".
        if (MainGameScript.currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_PLACE)
        {
            UILabelTips.text = "Placing a Object";
        }
        else if(MainGameScript.currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_DELETE)
        {
            UILabelTips.text = "Currently deleting objects";
        }
        else if (MainGameScript.currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_EDIT)
        {
            UILabelTips.text = "Currently editing objects";
        }
        else if(MainGameScript.currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_SCREEN)
        {
            UILabelTips.text = "Currently moving and zooming screen";
        }
        else
        {
            UILabelTips.text = "Select a tool";
        }
    }

    /// <summary>
    /// 切换“坐标系转换”按钮状态。
    /// </summary>
    /// <param name="theB">The b.</param>
    public void SwitchHideGizmoButton(bool theB)
    {
        // Passing true shows the button. Passing false hides both the button and the gizmo through
        // MainGameScript.HideGizmo.
        UIButton_HideGizmo.gameObject.SetActive(theB);

        if (!theB)
        {
            MainGameScript.instance.HideGizmo();
        }
    }

    /// <summary>
    /// 开启移动模式
    /// </summary>
    public void BeginMoveMode()
    {
        // Each of the three gizmo modes shows the gizmo and then reveals the hide-gizmo button, so
        // the user can dismiss it.
        MainGameScript.instance.ShowGizmo(GIZMO_MODE.TRANSLATE);
        GUIManager.instance.SwitchHideGizmoButton(true);
    }

    /// <summary>
    /// 开启旋转模式
    /// </summary>
    public void BeginRotateMode()
    {
        MainGameScript.instance.ShowGizmo(GIZMO_MODE.ROTATE);
        GUIManager.instance.SwitchHideGizmoButton(true);
    }

    /// <summary>
    /// 开启缩放模式
    /// </summary>
    public void BeginScaleMode()
    {
        MainGameScript.instance.ShowGizmo(GIZMO_MODE.SCALE);
        GUIManager.instance.SwitchHideGizmoButton(true);
    }

    /// <summary>
    /// 切换颜色面板的显示状态
    /// </summary>
    public void SwitchColorPanel()
    {
        // Toggles by reading the panel's current active flag and passing the opposite to the bool
        // overload.
        SwitchColorPanel(!UIPanelColor.gameObject.active);
    }

    /// <summary>
    /// 切换颜色面板的显示状态
    /// </summary>
    public void SwitchColorPanel(bool theBool)
    {
        UIPanelColor.gameObject.SetActive(theBool);

        // The sliders are re-synced from the object's color on every call, whether the panel is
        // shown or hidden.
        oldColor = MainGameScript.instance.GetObjectColor();
        UISBarRed.value = oldColor.r;
        UISBarGreen.value = oldColor.g;
        UISBarBlue.value = oldColor.b;

    }

    /// <summary>
    /// 当滑块改变时，修改物体颜色。
    /// </summary>
    public void ChangeColor()
    {
        // Only r, g and b are taken from the sliders. The alpha of newColor is never assigned
        // here.
        newColor.r = UISBarRed.value;
        newColor.g = UISBarGreen.value;
        newColor.b = UISBarBlue.value;
        MainGameScript.instance.ChangeColor(newColor,1);
    }

    /// <summary>
    /// 开启删除模式
    /// </summary>
    public void BeginDeleteMode()
    {
        MainGameScript.instance.BeginDeleteMode();
    }

    /// <summary>
    /// 开启编辑模式
    /// </summary>
    public void BeginEditMode()
    {
        MainGameScript.instance.BeginEditMode();
    }

    /// <summary>
    /// 切换屏幕移动模式
    /// </summary>
    public void BeginScreenMode()
    {
        MainGameScript.instance.BeginScreenMode();
    }

    /// <summary>
    /// 切换选项面板显示状态
    /// </summary>
    public void SwitchOptionsPanel()
    {
        // Unlike the bool overload, this toggle leaves currentAction unchanged.
        UIPanelOptionsPanel.gameObject.SetActive(!UIPanelOptionsPanel.gameObject.active);
    }

    /// <summary>
    /// 切换选项面板显示状态
    /// </summary>
    public void SwitchOptionsPanel(bool theBool)
    {
        // Opening or closing through this overload always resets currentAction to ECAT_NULL.
        MainGameScript.currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_NULL;
        UIPanelOptionsPanel.gameObject.SetActive(theBool);
    }

    /// <summary>
    /// 切换存储界面显示状态
    /// </summary>
    public void SwitchSavePanel(bool theBool)
    {
        if (theBool)
        {
            MainGameScript.currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_SAVE;

            // Slot info is reloaded on every open, so the four labels show the latest saved names.
            MainGameScript.instance.LoadSaveSlotInfo();
            UILabelSaveSlot01.text = MainGameScript.instance.saveSlotInfo_1;
            UILabelSaveSlot02.text = MainGameScript.instance.saveSlotInfo_2;
            UILabelSaveSlot03.text = MainGameScript.instance.saveSlotInfo_3;
            UILabelSaveSlot04.text = MainGameScript.instance.saveSlotInfo_4;
        }
        else
        {
            MainGameScript.currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_NULL;
        }

        UIPanelSavePanel.gameObject.SetActive(theBool);
    }

    /// <summary>
    /// 存储场景
    /// </summary>
    public void SaveScene(int theSlotIndex)
    {
        // The scene name is taken from the label text as typed. Closing the panel afterwards also
        // resets currentAction to ECAT_NULL.
        MainGameScript.instance.SaveScene(theSlotIndex, UILabelSceneSaveName.text);
        SwitchSavePanel(false);
    }

    /// <summary>
    /// 切换载入界面显示状态
    /// </summary>
    public void SwitchLoadPanel(bool theBool)
    {
        if (theBool)
        {
            MainGameScript.currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_LOAD;

            // Fills the load labels from the same four saveSlotInfo strings that the save panel
            // uses.
            MainGameScript.instance.LoadSaveSlotInfo();
            UILabelLoadSlot01.text = MainGameScript.instance.saveSlotInfo_1;
            UILabelLoadSlot02.text = MainGameScript.instance.saveSlotInfo_2;
            UILabelLoadSlot03.text = MainGameScript.instance.saveSlotInfo_3;
            UILabelLoadSlot04.text = MainGameScript.instance.saveSlotInfo_4;
        }
        else
        {
            MainGameScript.currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_NULL;
        }

        UIPanelLoadPanel.gameObject.SetActive(theBool);

    }

    /// <summary>
    /// 载入场景
    /// </summary>
    public void LoadScene(int theSlotIndex)
    {
        // Loads first, then closes the panel, which resets currentAction to ECAT_NULL.
        MainGameScript.instance.LoadScene(theSlotIndex);
        SwitchLoadPanel(false);
    }

    /// <summary>
    /// 删除所有
    /// </summary>
    public void DeleteAll()
    {
        MainGameScript.instance.DeleteLevel();
    }

    /// <summary>
    /// 切换退出界面显示状态
    /// </summary>
    public void SwitchExitPanel(bool theBool)
    {
        // The exit panel is marked by currentAction = ECAT_EXIT while it is open, and by ECAT_NULL
        // once closed.
        if (theBool)
        {
            MainGameScript.currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_EXIT;
        }
        else
        {
            MainGameScript.currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_NULL;
        }

        UIPanelExitPanel.gameObject.SetActive(theBool);

    }

    /// <summary>
    /// 切换帮助界面显示状态
    /// </summary>
    public void SwitchHelpPanel()
    {
        SwitchHelpPanel(!UIPanelHelpPanel.gameObject.active);
    }

    /// <summary>
    /// 切换帮助界面显示状态
    /// </summary>
    public void SwitchHelpPanel(bool theBool)
    {
        if (theBool)
        {
            MainGameScript.currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_HELP;
            // Re-shows the page at the stored HelpIndex, so reopening help resumes where it was
            // left.
            ChangeHelpSprite(HelpIndex);

            UIPanelEdit.gameObject.SetActive(false);
            UIPanelPlay.gameObject.SetActive(false);
            UIPanelEveryplay.gameObject.SetActive(false);
        }
        else
        {
            MainGameScript.currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_NULL;

            // Closing help always returns to the edit toolbar with the play toolbar hidden,
            // whatever was on screen before.
            UIPanelEdit.gameObject.SetActive(true);
            UIPanelPlay.gameObject.SetActive(false);
            UIPanelEveryplay.gameObject.SetActive(true);
        }

        UIPanelHelpPanel.gameObject.SetActive(theBool);
    }

    private void ChangeHelpSprite(int theIndex)
    {
        // This check runs first and wins on ties. With five sprites, index -1 becomes 0 with Pre
        // hidden, and index 5 becomes 4 with Next hidden. With a single sprite, index 0 takes this
        // branch, so Next stays visible and pressing it clamps back to 0.
        if (0 >= theIndex)
        {
            HelpIndex = 0;
            UIButtonHelpPre.gameObject.SetActive(false);
            UIButtonHelpNext.gameObject.SetActive(true);
        }
        else if(theIndex >= (HelpSprites.Length-1))
        {
            HelpIndex = (HelpSprites.Length - 1);
            UIButtonHelpPre.gameObject.SetActive(true);
            UIButtonHelpNext.gameObject.SetActive(false);
        }
        else
        {
            HelpIndex = theIndex;
            UIButtonHelpPre.gameObject.SetActive(true);
            UIButtonHelpNext.gameObject.SetActive(true);
        }

        UI2DSpriteHelpBG.sprite2D = HelpSprites[HelpIndex];
    }

    /// <summary>
    /// 下一页
    /// </summary>
    public void HelpNext()
    {
        // This and HelpPre pass an index that may be out of range. ChangeHelpSprite does the
        // clamping.
        ChangeHelpSprite(HelpIndex + 1);   
    }

    /// <summary>
    /// 上一页
    /// </summary>
    public void HelpPre()
    {
        ChangeHelpSprite(HelpIndex - 1);
    }

    /// <summary>
    /// 进入播放模式
    /// </summary>
    public void GamePlay()
    {
        // The action is set to PUSH and the gizmo hidden before playing is set. playing must be
        // true before SwitchGameUI, because it branches on that flag.
        MainGameScript.currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_PUSH;

        SGizmoController.Instance.Hide();
        SwitchHideGizmoButton(false);
        MainGameScript.playing = true;
        SwitchGameUI();
    }

    /// <summary>
    /// 进入编辑模式
    /// </summary>
    public void GameEdit()
    {
        MainGameScript.currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_NULL;
        MainGameScript.playing = false;
        SwitchGameUI();
    }

    /// <summary>
    /// 切换Play和Edit界面
    /// </summary>
    private void SwitchGameUI()
    {
        if (MainGameScript.playing)
        {
            UIPanelEdit.gameObject.SetActive(false);
            UIPanelPlay.gameObject.SetActive(true);
            // The slider's time scale is re-applied on entering play, before
            // MainGameScript.StartPlaying.
            ChangeSpeed();
            MainGameScript.instance.StartPlaying();
        }
        else
        {
            UIPanelEdit.gameObject.SetActive(true);
            UIPanelPlay.gameObject.SetActive(false);
            MainGameScript.instance.StopPlaying();
        }
    }

    /// <summary>
    /// 滑块改变播放速度。
    /// </summary>
    public void ChangeSpeed()
    {
        // A slider value from 0 to 1 is scaled to 0 to 4 and floored to one decimal. For example,
        // 0.37 × 40 = 14.8, floored to 14, divided by 10 gives 1.4 and the label "Speed:1.4x". A
        // value of 0 gives timeScale 0, which freezes time.
        Time.timeScale = Mathf.Floor(UISBarSpeed.value * 4.0f * 10.0f) / 10.0f;
        UILabelSpeed.text = "Speed:" + Time.timeScale + "x";
    }

    /// <summary>
    /// 初始化声音开关的UI
    /// </summary>
    public void InitAudioUI()
    {
        // The sound sprite is synced to the saved audio state that AudioManager reports.
        SwitchAudio(AudioManager.IfAudioOpen());
    }

    public void SwitchAudio(bool theB)
    {
        // The sound-off sprite is made active when the flag says the sound is off.
        UISprite_SoundBan.gameObject.SetActive(!theB);
    }

    private void test()
    {
        Debug.Log("test");
    }
}
