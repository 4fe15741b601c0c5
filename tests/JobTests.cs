/*
 * Drives each player-facing job of the game scene through xUnit facts on the shared GameTest base.
 * Every fact calls Start first. It then feeds scripted input through Do, such as clicks, touches,
 * keys, slider moves and frame advances, and checks UI state, PlayerPrefs, camera position and the
 * placed objects in Level. PlayerPrefs outlast a scene reload, so saving, sound and first-run
 * state are checked across Game.Start calls. The extern alias reaches SimulationObject in a
 * separately aliased assembly.
 */
extern alias Simulation;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job, driven through GameScene as the example builds it.
public class JobTests : GameTest
{
	[Fact]
	public void StartLoadsGameSceneAndOpensHelpOnFirstRunOnly()
	{
		// A first run opens the help panel and stores the first-run flag as 1 in PlayerPrefs.
		Start(firstRun: true);
		Assert.Null(Find("GoToStart"));
		Assert.Equal("Select a tool", Label("UILabelTips"));
		Assert.Equal("Speed:1x", Label("UILabelSpeed"));
		Assert.False(Find("UISprite_SoundBan").active);
		Assert.True(On("UIPanelHelpPanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Not First Run", 0));
		// Loading another scene must bring up the main script and leave the help panel closed.
		Game.Start("empty");
		Assert.NotNull(Find("MainGameScript"));
		Assert.False(On("UIPanelHelpPanel"));
	}

	[Fact]
	public void HelpPagesClampAndExit()
	{
		Start(firstRun: true);
		// The previous button is hidden on the first page.
		Assert.False(On("UIButtonHelpPre"));
		// Four Next clicks walk from the first page to Help5, where Next hides itself.
		Do("click UIButtonHelpNext", "click UIButtonHelpNext", "click UIButtonHelpNext", "click UIButtonHelpNext");
		Assert.False(On("UIButtonHelpNext"));
		Assert.Equal("Help5", Find("UI2DSpriteHelpBG").GetComponent<UI2DSprite>().sprite2D.name);
		// The extra Next does nothing once Next is hidden, so one Previous lands on Help4 and both
		// buttons show again.
		Do("click UIButtonHelpNext", "click UIButtonHelpPre");
		Assert.Equal("Help4", Find("UI2DSpriteHelpBG").GetComponent<UI2DSprite>().sprite2D.name);
		Assert.True(On("UIButtonHelpNext") && On("UIButtonHelpPre"));
		Do("click Btn_HelpVideo");
		Assert.Equal("https://www.youtube.com/watch?v=rPdm0yOnwHM", Application.lastURL);
		// Leaving help must reopen the edit and recording panels.
		Do("click Btn_HelpExit");
		Assert.False(On("UIPanelHelpPanel"));
		Assert.True(On("UIPanelEdit") && On("UIPanelEveryplay"));
	}

	[Fact]
	public void ChoosingAnObjectMakesARedGhost()
	{
		Start();
		Do("click Btn_Object1");
		GameObject ghost = Find("Block(Clone)");
		// Layer 2 is Unity's built-in Ignore Raycast layer, so taps meant for placed objects pass
		// through the ghost.
		Assert.Equal(2, ghost.layer);
		Assert.Equal(Color.red, ColorOf(ghost.transform));
		Assert.Equal("Placing a Object", Label("UILabelTips"));
		// The ghost follows the pointer but is not counted in Level until it is placed.
		Assert.Empty(Level);
	}

	[Fact]
	public void PlacingCopiesTheLastRotationAndScale()
	{
		Start();
		Transform first = Place(0);
		Assert.Equal("0", first.name);
		// Only z is rounded, to one decimal, so a placement depth near 2.7 passes despite float
		// noise.
		Assert.Equal(new Vector3(0, 0, 2.7f), new Vector3(first.position.x, first.position.y, Mathf.Round(first.position.z * 10) / 10));
		Assert.Equal(Color.red, ColorOf(first));
		Do("click Btn_Scale");
		// Dragging the X scale handle by 2 takes the first object's x scale from 1 to 3, and the
		// next line yaws it 30 degrees.
		Drag("X_Scale", 2);
		first.rotation = Quaternion.Euler(0, 30, 0);
		// This tap places the second object, which must pick up the (3,1,1) scale and 30-degree
		// yaw of the last object.
		Do("touch ended 700 320");
		Transform second = Level.Last();
		Assert.Equal(2, Level.Length);
		Assert.Equal(new Vector3(3, 1, 1), second.localScale);
		Near(30, second.eulerAngles.y);
		// The third object, placed with a different first argument, keeps unit scale.
		Assert.Equal(Vector3.one, Place(1, 300).localScale);
	}

	[Fact]
	public void DeleteModeRemovesTappedObjectsButNotTheGround()
	{
		Start();
		Transform block = Place(1);
		// A tap at 100,100 lands on the ground, which delete mode must leave in place.
		Do("click Btn_Delete", "touch ended 100 100");
		Assert.NotNull(Find("Ground"));
		Do("touch ended " + At(block));
		Assert.Empty(Level);
		Assert.Equal("Currently deleting objects", Label("UILabelTips"));
	}

	[Fact]
	public void EditModeSelectsTheTappedObject()
	{
		Start();
		Transform a = Place(1, 300);
		Place(1, 700);
		// Of the two blocks, only the tapped one at x 300 may get the gizmo.
		Do("click Btn_Edit", "touch ended " + At(a));
		Assert.False(SGizmoController.Instance.IsHidden());
		Assert.Equal(a.position, SGizmoController.Instance.transform.position);
		Assert.True(On("UIButton_HideGizmo"));
	}

	[Fact]
	public void GizmoMovesRotatesAndScales()
	{
		Start();
		Transform block = Place(1);
		Vector3 start = block.position;
		Do("click Btn_Move");
		Assert.True(On("UIButton_HideGizmo"));
		Drag("X_Translate", -40);
		// A 40-pixel drag to the left moves the block 40/60, about 0.667 units, along x.
		Near(start.x - 40f / 60f, block.position.x);
		Do("click Btn_Rotate");
		Drag("Y_Rotate", 6);
		Near(100, block.eulerAngles.y);
		Do("click Btn_Scale");
		Drag("X_Scale", 2);
		// A scale drag of 2 adds 2 to the starting x scale of 1.
		Near(3, block.localScale.x);
		Do("key W");
		// W swaps the scale handles for the translate handles, including the XZ plane handle.
		Assert.True(Handle("XZ").renderer.enabled && !Handle("X_Scale").renderer.enabled);
		Do("key Escape");
		Assert.True(SGizmoController.Instance.IsHidden());
		// Escape in the middle of a drag ends it: the next drag starts afresh.
		Do("click Btn_Move", "touch began " + At(Handle("X_Translate").position), "touch moved " + At(Handle("X_Translate").position, -10), "key Escape", "click Btn_Move");
		// After Escape ends the drag and Move is chosen again, the same 40-pixel drag must give
		// the same 0.667-unit move.
		Vector3 before = block.position;
		Drag("X_Translate", -40);
		Near(before.x - 40f / 60f, block.position.x);
		// Escape in mid-drag must not log an error.
		Assert.DoesNotContain("Error", log.ToString());
	}

	[Fact]
	public void HideGizmoButtonHidesItselfAndTheGizmo()
	{
		Start();
		Place(1);
		Do("click Btn_Move", "click UIButton_HideGizmo");
		Assert.False(On("UIButton_HideGizmo"));
		Assert.True(SGizmoController.Instance.IsHidden());
	}

	[Fact]
	public void ColourSlidersRecolourGhostAndSelection()
	{
		Start();
		Transform block = Place(1);
		// Choosing an object and then the colour tool hides the gizmo that Move showed.
		Do("click Btn_Move", "click Btn_Object1", "click Btn_Color");
		Assert.True(On("UIPanelColor"));
		Assert.True(SGizmoController.Instance.IsHidden());
		// The red bar starts at 1, which matches the red default.
		Assert.Equal(1f, Find("UISBarRed").GetComponent<UIScrollBar>().value);
		Do("slider UISBarGreen 1");
		// Raising green to 1 on a red block gives yellow. Alpha is left out of the comparison.
		Assert.Equal(new Color(1, 1, 0), new Color(ColorOf(block).r, ColorOf(block).g, ColorOf(block).b));
		// The new ghost takes the slider colour as well.
		Assert.Equal(1f, ColorOf(Find("Block(Clone)").transform).g);
	}

	[Fact]
	public void TappingAnObjectSelectsItWithTheTranslateGizmo()
	{
		Start();
		Transform a = Place(1, 300);
		Place(1, 700);
		// Two Options clicks open the panel and close it again. With no tool chosen, a tap then
		// selects the block with the translate handles.
		Do("click Btn_Options", "click Btn_Options", "touch began " + At(a), "touch ended " + At(a));
		Assert.False(SGizmoController.Instance.IsHidden());
		Assert.Equal(a.position, SGizmoController.Instance.transform.position);
		Assert.True(Handle("X_Translate").renderer.enabled);
	}

	[Fact]
	public void ScreenModePansPinchesAndRecentres()
	{
		Start();
		Vector3 home = Camera0.position;
		Do("click Btn_Screen", "touch began 500 300", "touch moved 550 300");
		// A 50-pixel pan moves the camera 5 units along x, or 0.1 units per pixel.
		Near(home.x + 5, Camera0.position.x);
		// Spreading two fingers from 200 to 220 pixels apart raises the camera by 2.
		Do("touch began 400 300 began 600 300", "touch moved 390 300 moved 610 300");
		Near(home.y + 2, Camera0.position.y);
		// A second click on the screen button recentres the camera, which is checked after one
		// frame.
		Do("click Btn_Screen", "frames 1");
		Assert.Equal(home, Camera0.position);
	}

	[Fact]
	public void OptionsPanelToggles()
	{
		Start();
		Do("click Btn_Options", "click Btn_Save");
		Assert.True(On("UIPanelSavePanel") && !On("UIPanelOptionsPanel"));
		// Opening Options from the save panel closes the save panel.
		Do("click Btn_Options");
		Assert.True(On("UIPanelOptionsPanel") && !On("UIPanelSavePanel"));
		Do("click Btn_Close");
		Assert.False(On("UIPanelOptionsPanel"));
		// With every panel closed, Escape opens the options panel.
		Do("key Escape");
		Assert.True(On("UIPanelOptionsPanel"));
	}

	[Fact]
	public void SaveWritesEveryObjectUnderTheTypedName()
	{
		Start();
		Place(1, 300);
		Place(0, 700);
		// The typed name goes in as the slot title, and slot 2's objects go under the key suffixed
		// _0.
		Do("click Btn_Options", "click Btn_Save", "type UILabelSceneSaveName First row", "click Btn_SaveSlot2");
		Assert.False(On("UIPanelSavePanel"));
		Assert.Equal("First row", PlayerPrefs.GetString("saveSlotInfo_2"));
		// Each saved record ends in '|', so two placed objects give two bars.
		Assert.Equal(2, PlayerPrefs.GetString("saveSlot_2_0").Count(c => c == '|'));
		Do("click Btn_Options", "click Btn_Save");
		Assert.Equal("Slot 2: First row", Label("UILabelSaveSlot02"));
		// A slot with nothing saved is labelled empty.
		Assert.Equal("Slot 1: empty", Label("UILabelSaveSlot01"));
	}

	[Fact]
	public void LoadRebuildsTheLevelAndSlotOneLoadsAtStart()
	{
		Start();
		Transform block = Place(1, 300);
		// A non-unit scale set by hand must come back through save and load.
		block.localScale = new Vector3(2, 1, 1);
		// Nothing is typed, so the slot keeps the title field's starting text, "My level". The
		// level is checked after one frame of Delete All.
		Do("click Btn_Options", "click Btn_Save", "click Btn_SaveSlot1", "click Btn_Options", "click Btn_DeleteAll", "frames 1");
		Assert.Empty(Level);
		Do("click Btn_Load");
		Assert.Equal("Slot 1: My level", Label("UILabelLoadSlot01"));
		Do("click Btn_LoadSlot1");
		Assert.Single(Level);
		Assert.Equal(new Vector3(2, 1, 1), Level[0].localScale);
		Assert.Equal(Color.red, ColorOf(Level[0]));
		// Starting from StartScene loads slot 1 on its own, and the object keeps the name "1" it
		// was placed under.
		Game.Start("StartScene");
		Assert.Single(Level);
		Assert.Equal("1", Level[0].name);
	}

	[Fact]
	public void DeleteAllClearsTheLevel()
	{
		Start();
		Place(1, 300);
		Place(1, 700);
		Do("click Btn_Options", "click Btn_DeleteAll", "frames 1");
		Assert.Empty(Level);
	}

	[Fact]
	public void ExitButtonQuits()
	{
		Start();
		Do("click Btn_Options", "click Btn_Exit");
		Assert.True(On("UIPanelExitPanel"));
		// Run's false result comes with the quit request asserted on the next line.
		Assert.False(Game.Run("click Btn_ExitGame"));
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void SoundToggleIsKeptAndRestored()
	{
		Start();
		Do("click Btn_Options", "click Btn_Audio");
		Assert.Equal(0f, AudioListener.volume);
		// The muted volume is stored as 0, so it must survive the restart below.
		Assert.Equal(0f, PlayerPrefs.GetFloat("AudioVolume", 1f));
		Assert.True(On("UISprite_SoundBan"));
		Game.Start("StartScene");
		Assert.Equal(0f, AudioListener.volume);
		Do("click Btn_Options", "click Btn_Audio");
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(Find("UISprite_SoundBan").active);
		// One-shot plays go through the audio manager and are logged by clip name.
		AudioManager.instance.PlayOneShot(new AudioClip { name = "Click" });
		Assert.Contains("one shot Click", log.ToString());
	}

	[Fact]
	public void PlaySimulatesAndStopRestoresPoses()
	{
		Start();
		Transform block = Place(1);
		Vector3 start = block.position;
		Do("click Btn_Move", "click Btn_Play");
		Assert.True(On("UIPanelPlay") && !On("UIPanelEdit"));
		// Play removes the ghost and hides the gizmo.
		Assert.Null(Find("Block(Clone)"));
		Assert.True(SGizmoController.Instance.IsHidden());
		Assert.False(block.rigidbody.isKinematic);
		// The block is moved by hand during play, and Stop must put it back to its pose from
		// before play.
		block.position = start + Vector3.right;
		Do("click Btn_Stop");
		Assert.Equal(start, block.position);
		Assert.True(block.rigidbody.isKinematic && On("UIPanelEdit"));
		// Escape during play stops the simulation.
		Do("click Btn_Play", "key Escape");
		Assert.False(MainGameScript.playing);
	}

	[Fact]
	public void SpeedSliderSetsTimeScale()
	{
		Start();
		Do("click Btn_Play", "slider UISBarSpeed 0.537");
		// A slider value of 0.537 gives a time scale of 2.1, and the label shows it to one
		// decimal.
		Assert.Equal(2.1f, Time.timeScale);
		Assert.Equal("Speed:2.1x", Label("UILabelSpeed"));
	}

	[Fact]
	public void SwipePushesTheObjectAlongIt()
	{
		Start();
		Transform block = Place(1);
		float x = block.position.x;
		Do("click Btn_Play");
		Swipe(block);
		Do("frames 10");
		// After ten frames the swiped block moves at about 6 units per second and has travelled
		// more than 1 unit along x.
		Near(6, block.rigidbody.velocity.magnitude);
		Assert.True(block.position.x > x + 1);
	}

	[Fact]
	public void PushScreenButtonToggles()
	{
		Start();
		Do("click Btn_Play", "click Btn_PushScreen");
		// In play, the button flips between screen mode and push mode.
		Assert.Equal(MainGameScript.ECurrentAction_TYPE.ECAT_SCREEN, MainGameScript.currentAction);
		Do("click Btn_PushScreen");
		Assert.Equal(MainGameScript.ECurrentAction_TYPE.ECAT_PUSH, MainGameScript.currentAction);
	}

	[Fact]
	public void ImpactPlaysTheObjectsSound()
	{
		Start();
		Transform a = Place(1);
		Place(1, 700);
		Do("click Btn_Play");
		Swipe(a);
		Do("frames 40");
		// Splitting on the log text and subtracting one counts its occurrences, so exactly two
		// impact sounds at full volume are expected.
		Assert.Equal(2, log.ToString().Split("play Knock at volume 1").Length - 1);
		Assert.True(a.audio.isPlaying);
	}

	[Fact]
	public void KeyboardCameraPansZoomsAndStaysInBounds()
	{
		Start();
		Vector3 home = Camera0.position;
		Do("key UpArrow");
		Assert.True(Camera0.position.z > home.z);
		// Two hundred left presses run the camera into its x bound of -5.
		for (int i = 0; i < 200; i++) Do("key LeftArrow");
		Near(-5, Camera0.position.x);
		// A large scroll stops at the lowest camera height of 1.
		Do("scroll 100");
		Near(1, Camera0.position.y);
		// On the web-player platform a fresh start ignores the scroll wheel, so the camera stays
		// at home.
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		Start();
		Do("scroll 1");
		Assert.Equal(home, Camera0.position);
		// At speed 0x the keys still pan.
		Do("click Btn_Play", "slider UISBarSpeed 0", "key UpArrow");
		Assert.True(Camera0.position.z > home.z);
	}

	[Fact]
	public void EveryplayPanelRecordsAndShows()
	{
		Start();
		Do("click Btn_EP_Switch");
		// Before recording, Start and Show are offered and Last is hidden.
		Assert.True(On("UIBtn_EP_Start") && On("UIBtn_EP_Show") && !On("UIBtn_EP_Last"));
		Do("click UIBtn_EP_Start");
		Assert.True(Everyplay.IsRecording && On("UISprite_Rec") && !On("UIBtn_EP_Start"));
		Do("click Btn_EP_Switch");
		Assert.True(On("UIBtn_EP_Stop") && !On("UIBtn_EP_Show"));
		Do("click UIBtn_EP_Stop");
		Assert.False(Everyplay.IsRecording || On("UISprite_Rec"));
		// Stopping attaches the game's name as metadata and replays the last recording.
		Assert.Equal("Mine Domino Show", Everyplay.Metadata["Game"]);
		Assert.Equal("playing the last recording", Everyplay.LastShown);
		Do("click Btn_EP_Switch", "click UIBtn_EP_Last");
		Assert.False(On("UIBtn_EP_Last"));
		Do("click Btn_EP_Share");
		Assert.Equal("showing the sharing dialog", Everyplay.LastShown);
		Do("click UIBtn_EP_Show");
		Assert.Equal("showing the Everyplay page", Everyplay.LastShown);
		GameObject kept = Find("MyEveryplay");
		// One ready listener is registered, and the recording object outlives a reload of the game
		// scene.
		Assert.Equal(1, Everyplay.ReadyListeners);
		Engine.LoadScene("GameScene");
		Assert.True(kept);
	}

	[Fact]
	public void CameraCapturesAFrameBeforeEachRender()
	{
		Start();
		int before = Kamcord.FramesCaptured;
		Do("frames 10");
		// One frame is captured for each rendered frame.
		Assert.Equal(before + 10, Kamcord.FramesCaptured);
	}

	[Fact]
	public void AdsBannerAndInterstitials()
	{
		Start();
		Assert.True(GoogleMobileAdsPlugin.BannerRequested && GoogleMobileAdsPlugin.BannerVisible);
		Assert.Equal("Banner VTop HCenter", GoogleMobileAdsPlugin.BannerPlace);
		AdInOne.DisplayInterstitial();
		// Of two interstitial requests, one is shown.
		AdInOne.DisplayInterstitial();
		Assert.Equal(1, GoogleMobileAdsPlugin.InterstitialsShown);
		AdInOne.SetBannerVisible(false);
		Assert.False(GoogleMobileAdsPlugin.BannerVisible);
		AdInOne.SetBannerVisible(true);
		// Once the banner-hide object is active, the banner is hidden after a frame, although it
		// was last set visible.
		Find("AdmobBannerHide").SetActive(true);
		Do("frames 1");
		Assert.False(GoogleMobileAdsPlugin.BannerVisible);
	}

	[Fact]
	public void LayoutPlacesTexturesFromTheScreenSize()
	{
		Start();
		Rect Inset(string name) { return Find(name).guiTexture.pixelInset; }
		// These insets come from the screen size used by the test scene.
		Assert.Equal(212f, Inset("GUIButtomMiddle").x);
		Assert.Equal(956f, Inset("GUIButtomRight").x);
		Assert.Equal(95f, Inset("GUILeftMiddle").y);
		Assert.Equal(190f, Inset("GUILeftTop").y);
		Assert.Equal(new Rect(80, 80, 512, 512), Inset("GUITextureScaler"));
		Assert.Equal(new Rect(10, 0, 64, 64), Inset("GUILeftTopScaler"));
	}

	[Fact]
	public void TreesStayInFrontOfTheCamera()
	{
		Start();
		Do("key UpArrow");
		Transform trees = Find("Trees").transform;
		// After the camera moves, the trees sit 5.5 units ahead along its forward axis and face
		// the same way.
		Assert.Equal(Camera0.position + Camera0.forward * 5.5f, trees.position);
		Assert.Equal(Camera0.forward, trees.forward);
	}

	[Fact]
	public void NoColoringKeepsTheColour()
	{
		Start();
		Transform block = Place(1);
		Simulation::SimulationObject sim = block.GetComponent<Simulation::SimulationObject>();
		// The transparent mode switches the renderer to Transparent/Diffuse and paints it white.
		sim.SetTransparant();
		Assert.Equal(Color.white, ColorOf(block));
		Assert.Equal("Transparent/Diffuse", block.GetComponentsInChildren(typeof(Renderer))[0].GetComponent<Renderer>().material.shader.name);
		// With NoColoring set, Colorize leaves the white in place.
		sim.NoColoring = true;
		sim.Colorize(Color.blue);
		Assert.Equal(Color.white, ColorOf(block));
	}
}
