/*
 * Pins down the finer rules behind the jobs: save format and chunking, load limits, slot titles,
 * how taps reach the placed object, gizmo snapping and space, camera height limits and collision
 * sounds. Save data is seeded straight into PlayerPrefs as '|'-ended records and loaded through
 * the options UI, so saved keys can be compared as whole strings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on.
public class RuleTests : GameTest
{
	/// <summary>
	/// Repeats one '|'-ended record, so counting bars in a saved string counts its records.
	/// </summary>
	static string Records(int count, string record = "1#0#2#0#0#0#1#1#1#0#0#1#1#|")
	{
		return string.Concat(Enumerable.Repeat(record, count));
	}

	static void LoadSlot(int slot) { Do("click Btn_Options", "click Btn_Load", "click Btn_LoadSlot" + slot); }

	[Fact]
	public void SaveRecordsAreCutToThreeDecimalsNewestFirst()
	{
		Start();
		PlayerPrefs.SetString("saveSlot_3_0", "-1.23456#0#2#0#0#0#1#2#1#0.5#0#1#1#|2.5#0#1#0#0#0#1#1#1#1#1#1#0#|");
		LoadSlot(3);
		Do("click Btn_Options", "click Btn_Save", "click Btn_SaveSlot1");
		// The newest object comes first, and -1.23456 is cut to -1.235 while shorter values stay
		// as written.
		Assert.Equal("2.5#0#1#0#0#0#1#1#1#1#1#1#0#|-1.235#0#2#0#0#0#1#2#1#0.5#0#1#1#|", PlayerPrefs.GetString("saveSlot_1_0"));
	}

	[Fact]
	public void SaveUses150ObjectsAKeyAndClearsOldChunks()
	{
		Start();
		// Stale chunks 0 to 2 are seeded in slot 1 so the save has to replace or remove them.
		for (int i = 0; i < 3; i++) PlayerPrefs.SetString("saveSlot_1_" + i, "stale");
		PlayerPrefs.SetString("saveSlot_3_0", Records(151));
		LoadSlot(3);
		Assert.Equal(151, Level.Length);
		Do("click Btn_Options", "click Btn_Save", "click Btn_SaveSlot1");
		// Of the 151 records, the first key holds 150, the second holds 1, and the stale third key
		// is deleted.
		Assert.Equal(150, PlayerPrefs.GetString("saveSlot_1_0").Count(c => c == '|'));
		Assert.Equal(1, PlayerPrefs.GetString("saveSlot_1_1").Count(c => c == '|'));
		Assert.False(PlayerPrefs.HasKey("saveSlot_1_2"));
	}

	[Fact]
	public void LoadStopsAtAnEmptyRecordAGapOrAThousandRecords()
	{
		Start();
		// The doubled bar leaves an empty record, so loading stops after one object. Chunk 2 is
		// never reached because chunk 1 is missing.
		PlayerPrefs.SetString("saveSlot_2_0", Records(1) + "|" + Records(1));
		PlayerPrefs.SetString("saveSlot_2_2", Records(5));
		LoadSlot(2);
		Assert.Single(Level);
		PlayerPrefs.SetString("saveSlot_4_0", "");
		LoadSlot(4);
		Do("frames 1");
		Assert.Empty(Level);
		// Of 1001 records only the first 1000 load.
		PlayerPrefs.SetString("saveSlot_4_0", Records(1001));
		LoadSlot(4);
		Assert.Equal(1000, Level.Length);
	}

	[Fact]
	public void SlotWithAnEmptyTitleShowsEmpty()
	{
		Start();
		Place(1);
		Do("click Btn_Options", "click Btn_Save", "type UILabelSceneSaveName", "click Btn_SaveSlot3", "click Btn_Options", "click Btn_Load");
		Assert.True(PlayerPrefs.HasKey("saveSlot_3_0"));
		// A slot whose title is empty shows "empty" even though its data key exists.
		Assert.Equal("Slot 3: empty", Label("UILabelLoadSlot03"));
	}

	[Fact]
	public void DeleteAndEditClimbToThePlacedObjectAndSkipTheGround()
	{
		Start();
		Transform block = Place(1);
		// The tap hits a child collider because the block's own collider is a trigger, so edit and
		// delete must climb from the child to the placed block.
		block.collider.isTrigger = true;
		block.Cast<Transform>().First().gameObject.AddComponent<BoxCollider>();
		// A tap on the ground leaves the gizmo hidden.
		Do("click Btn_Edit", "touch ended 100 100");
		Assert.True(SGizmoController.Instance.IsHidden());
		Do("touch ended " + At(block));
		Assert.Equal(block.position, SGizmoController.Instance.transform.position);
		Do("click Btn_Delete", "touch ended " + At(block));
		Assert.Empty(Level);
	}

	[Fact]
	public void SnappingMovesWholeStepsAndKeepsTheRest()
	{
		Start();
		Transform block = Place(1);
		Vector3 start = block.position;
		Do("click Btn_Move", "key S");
		Drag("X_Translate", -40);
		// With snapping on, the 40-pixel drag that moves about 0.667 units unsnapped moves a whole
		// unit.
		Near(start.x - 1, block.position.x);
		start = block.position;
		Drag("XZ", 200);
		float moved = block.position.x - start.x;
		// A plane drag moves x by a whole number of at least 1 while z stays where it was.
		Assert.True(moved >= 1 && moved == Mathf.Round(moved));
		Near(start.z, block.position.z);
	}

	[Fact]
	public void GizmoSpaceAndResets()
	{
		Start();
		Transform block = Place(1);
		block.rotation = Quaternion.Euler(0, 40, 0);
		Do("click Btn_Move", "key V");
		// V puts the gizmo into the block's local space, so it shows the block's 40-degree yaw.
		Near(40, SGizmoController.Instance.transform.eulerAngles.y);
		block.position = new Vector3(2, 0, 2);
		SGizmoController.Instance.ResetTransformToSelectedObject();
		Assert.Equal(block.position, SGizmoController.Instance.transform.position);
		// Passing false clears the rotation and keeps the position, and passing true also zeroes
		// the position.
		SGizmoController.Instance.ResetTransformations(false);
		Assert.Equal(new Vector3(2, 0, 2), block.position);
		Assert.Equal(0f, block.eulerAngles.y);
		SGizmoController.Instance.ResetTransformations(true);
		Assert.Equal(Vector3.zero, block.position);
	}

	[Fact]
	public void TouchCameraHeightIsNudgedBackIntoRange()
	{
		Start();
		Do("click Btn_Screen", "touch began 100 300 began 900 300", "touch moved 0 300 moved 1024 300");
		// A pinch widened by 224 pixels lifts the camera past its range to 29.4, and within three
		// frames it is pulled back to 27.4.
		Near(29.4f, Camera0.position.y);
		Do("frames 3");
		Near(27.4f, Camera0.position.y);
	}

	[Fact]
	public void CollisionSoundNeedsAnImpactAndASilentSource()
	{
		Start();
		Transform block = Place(1);
		// An impact of 0.05 is too weak for a sound.
		block.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0.05f, 0, 0) });
		Assert.False(block.audio.isPlaying);
		block.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0.5f, 0, 0) });
		// The 0.9 impact arrives while the source plays and doesn't replace it, so the volume
		// stays at the first impact's 0.5.
		block.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0.9f, 0, 0) });
		Assert.True(block.audio.isPlaying);
		Assert.Equal(0.5f, block.audio.volume);
	}
}
