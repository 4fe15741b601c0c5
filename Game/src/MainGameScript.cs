using UnityEngine;

/// <summary>
/// Terra Creator main game script.
/// - Begins the game, applies settings from menu etc
/// - Has functions for placement, deletion, editing, show gizmo etc - essential things
/// - Also has a clunky function setup to input.. it' ll work good enough in the editor at least 
/// </summary>

public class MainGameScript : MonoBehaviour
{
	// Singleton
	public static MainGameScript instance = null;
	
	public enum ECurrentAction_TYPE
	{
		ECAT_NULL = 0,
		ECAT_PLACE = 1,	
		ECAT_EDIT = 2,	
		ECAT_SCREEN = 3,
		ECAT_SAVE = 4,
		ECAT_LOAD = 5,
		ECAT_DELETE = 6,
		ECAT_HELP = 7,
		ECAT_EXIT = 8,
		ECAT_PUSH = 9
	}
	
	void Awake()
	{
		instance = this;
		// The editor starts on the help screen.
		currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_HELP;
		
		// Set up colors
		ColorNames = new string[9];
		ColorArray = new Color[9];
		ColorNames[0] = "Random";
		ColorArray[0] = Color.white;		
		ColorNames[1] = "Red";
		ColorArray[1] = Color.red;
		ColorNames[2] = "Black";
		ColorArray[2] = Color.black;
		ColorNames[3] = "Blue";
		ColorArray[3] = Color.blue;
		ColorNames[4] = "White";
		ColorArray[4] = Color.white;
		ColorNames[5] = "Green";
		ColorArray[5] = Color.green;
		ColorNames[6] = "Yellow";
		ColorArray[6] = Color.yellow;
		ColorNames[7] = "Magenta";
		ColorArray[7] = Color.magenta;
		ColorNames[8] = "Cyan";
		ColorArray[8] = Color.cyan;
		currentColor = Color.red;
		currentColorNr = 1;
		
		// Load the game if a save exists
		if(PlayerPrefs.HasKey("saveSlotInfo_1"))
		{
			LoadScene(1);
		}
	}
	
	public Transform LevelObjectsParent;
	
	private Color currentColor = Color.red;
	
	
	private int lastRotation;
	private Transform lastSpawned;
	private bool wasRotating;
	
	
	private float ObjectRotate_Speed = 0.08f;
	
	private int currentPlacement;
	private int lastPlacement;
	
	private Transform ghostObject;
	private float objectScaling;
	
	public Transform[] placementPrefabs;
	public string[] placementNames;

	public static ECurrentAction_TYPE currentAction;
	
	public static bool playing = false;
	
	// Color stuff
	private Color[] ColorArray;
	private string[] ColorNames;
	private int currentColorNr;
	
	/// <summary>
	/// Destroys the ghost so it does not take part in the simulation, then tells every level object
	/// to start its own simulation code.
	/// </summary>
	public void StartPlaying()
	{
		playing = true;
		currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_PUSH;
		
		if (ghostObject)
		{
			Destroy(ghostObject.gameObject);
		}
		
		// Send a message to all children, to begin their Simulation, basically run their onEnable() code
		LevelObjectsParent.BroadcastMessage("BeginSimulation",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Action goes to NULL, so no tool is active until one is picked again.
	/// </summary>
	public void StopPlaying()
	{
		currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_NULL;
		playing = false;
		
		// Send a message to all children, to end their Simulation
		LevelObjectsParent.BroadcastMessage("EndSimulation",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Clears the level, then reads keys saveSlot_N_0, saveSlot_N_1 and so on until the first
	/// missing index. A gap in the numbering drops every chunk after it.
	/// </summary>
	public void LoadScene(int saveSlot)
	{
		// Destroy old
		DeleteLevel();
		
		Debug.Log("LoadScene: Loading slot:" + saveSlot);
		
		int currentKey = 0;
		
		if(PlayerPrefs.HasKey("saveSlot_" + saveSlot + "_" + currentKey))
		{
			while(PlayerPrefs.HasKey("saveSlot_" + saveSlot + "_" + currentKey))
			{
				string importString = PlayerPrefs.GetString("saveSlot_" + saveSlot + "_" + currentKey);
				
				Debug.Log(importString);
				
				ImportString(importString);
				currentKey++;
			}
		}
	}
	
	/// <summary>
	/// Splits a stored chunk into object records, each ending in '|', and builds one object per
	/// record. The loop stops once no '|' is left after the first character, so an empty chunk or
	/// one starting with '|' loads nothing. At most 1000 records are read from one chunk.
	/// </summary>
	private void ImportString(string importString)
	{
		int counter = 0;
		
		// IndexOf must be at least 1, so a zero-length record between two '|' also ends the loop.
		while(importString.IndexOf('|') >= 1)
		{
			counter ++;
		
			// Read the line
			string s = importString.Substring(0,importString.IndexOf('|'));
			
			ImportLine(s);
			
			// Remove these values from the string
			importString = importString.Substring(importString.IndexOf('|') + 1);
			
			if(counter >= 1000)
			{
				Debug.LogError("ERROR, clearly a loop!");
				break;
			}
		}
		
		Debug.Log("ImportString: Loaded " + counter + " objects");
	}
	
	/// <summary>
	/// A record has 13 '#'-terminated fields in this order: position x,y,z, Euler angles x,y,z,
	/// local scale x,y,z, colour r,g,b, and the prefab index. Each field is cut off the front of
	/// the string in turn, so changing the order here means changing SaveScene too. float.Parse and
	/// int.Parse use the current culture, as does the float-to-string concatenation in SaveScene.
	/// </summary>
	private void ImportLine(string line)
	{
		float posX			= 0f;
		float posY			= 0f;
		float posZ			= 0f;
		float rotX			= 0f;
		float rotY			= 0f;
		float rotZ			= 0f;
		float scaleX		= 0f;
		float scaleY		= 0f;
		float scaleZ		= 0f;
		float colR			= 0f;
		float colG			= 0f;
		float colB			= 0f;
		
		int prefab			= 0;
		
		
		// PosX
		posX = float.Parse(line.Substring(0,line.IndexOf('#')));
		// Remove these values from the string
		line = line.Substring(line.IndexOf('#') + 1);
		
		// PosY
		posY = float.Parse(line.Substring(0,line.IndexOf('#')));
		// Remove these values from the string
		line = line.Substring(line.IndexOf('#') + 1);
		
		
		// posZ
		posZ = float.Parse(line.Substring(0,line.IndexOf('#')));
		// Remove these values from the string
		line = line.Substring(line.IndexOf('#') + 1);
		
		// RotX
		rotX = float.Parse(line.Substring(0,line.IndexOf('#')));
		// Remove these values from the string
		line = line.Substring(line.IndexOf('#') + 1);
		
		// RotY
		rotY = float.Parse(line.Substring(0,line.IndexOf('#')));
		// Remove these values from the string
		line = line.Substring(line.IndexOf('#') + 1);
	
		// RotZ
		rotZ = float.Parse(line.Substring(0,line.IndexOf('#')));
		// Remove these values from the string
		line = line.Substring(line.IndexOf('#') + 1);
	
		// SC X
		scaleX = float.Parse(line.Substring(0,line.IndexOf('#')));
		// Remove these values from the string
		line = line.Substring(line.IndexOf('#') + 1);
		
				// SC Y
		scaleY = float.Parse(line.Substring(0,line.IndexOf('#')));
		// Remove these values from the string
		line = line.Substring(line.IndexOf('#') + 1);
		
				// SC Z
		scaleZ = float.Parse(line.Substring(0,line.IndexOf('#')));
		// Remove these values from the string
		line = line.Substring(line.IndexOf('#') + 1);
	

		// COL R
		colR = float.Parse(line.Substring(0,line.IndexOf('#')));
		// Remove these values from the string
		line = line.Substring(line.IndexOf('#') + 1);
		
		
				// COL G
		colG = float.Parse(line.Substring(0,line.IndexOf('#')));
		// Remove these values from the string
		line = line.Substring(line.IndexOf('#') + 1);
		
		
				// COL B
		colB = float.Parse(line.Substring(0,line.IndexOf('#')));
		// Remove these values from the string
		line = line.Substring(line.IndexOf('#') + 1);
	
	

		// PREFAB
		prefab = int.Parse(line.Substring(0,line.IndexOf('#')));
	
	
		// Create it
		Transform temp = Instantiate(placementPrefabs[prefab], new Vector3(posX,posY,posZ), Quaternion.identity) as Transform;
		// Rotation is stored and applied as Euler angles, not as a quaternion.
		temp.eulerAngles = new Vector3(rotX,rotY,rotZ);
		temp.localScale = new Vector3(scaleX,scaleY,scaleZ);
		// The object's name is its prefab index, which SaveScene writes back out as the last
		// field, so the name must stay a number for a later load to work.
		temp.name = string.Empty + prefab;
		
		temp.BroadcastMessage("Colorize",new Color(colR,colG,colB));
		
		// Only children of LevelObjectsParent are saved and deleted, so every loaded object must
		// be parented here.
		temp.parent = LevelObjectsParent;
	}
	
	// Loads save info into strings
	public void LoadSaveSlotInfo()
	{
		saveSlotInfo_1 = "Slot 1: " + PlayerPrefs.GetString("saveSlotInfo_1");
		saveSlotInfo_2 = "Slot 2: " + PlayerPrefs.GetString("saveSlotInfo_2");
		saveSlotInfo_3 = "Slot 3: " + PlayerPrefs.GetString("saveSlotInfo_3");
		saveSlotInfo_4 = "Slot 4: " + PlayerPrefs.GetString("saveSlotInfo_4");
		
		// "Slot 1: " is 8 characters, so a length of 8 or less means the stored title was empty or
		// missing.
		if(saveSlotInfo_1 == null || saveSlotInfo_1.Length <= 8)
			saveSlotInfo_1 = "Slot 1: empty";
		if(saveSlotInfo_2 == null || saveSlotInfo_2.Length <= 8)
			saveSlotInfo_2 = "Slot 2: empty";
		if(saveSlotInfo_3 == null || saveSlotInfo_3.Length <= 8)
			saveSlotInfo_3 = "Slot 3: empty";
		if(saveSlotInfo_4 == null || saveSlotInfo_4.Length <= 8)
			saveSlotInfo_4 = "Slot 4: empty";
			
			
		
		newSlotTitle = string.Empty;
		readyToSave = false;
		hasSaved = false;
	}
	
	// Cuts a value down to three decimals
	float CutOffPrecision (float value)
	{
		// Floors to three decimals, e.g. 1.23456 becomes 1.234 and -1.23456 becomes -1.235.
		// Negative values round away from zero.
		return Mathf.Floor(value * 1000.0f) / 1000.0f;
	}
	
	
	// Save the scene, in encoded strings
	public void SaveScene(int saveSlot, string title)
	{
		// clear playerprefs
		int clearkeys = 0;
		// Old chunk keys are deleted first. Otherwise a shorter save would leave stale chunks that
		// LoadScene would read after the new ones.
		while(PlayerPrefs.HasKey("saveSlot_" + saveSlot + "_" + clearkeys))
		{
			PlayerPrefs.DeleteKey("saveSlot_" + saveSlot + "_" + clearkeys);
			Debug.Log("Deleting key..  saveSlot_" + saveSlot + "_" + clearkeys);
			clearkeys++;
		}
		
		PlayerPrefs.SetString("saveSlotInfo_" + saveSlot,title);
		
		string saveString = string.Empty;
		
		// Save all objects under the level parent
		int keyIndex = 0;	// Number of entries so far
		
		int objectsSaved = 0;	// How many objects saved so far
		
		foreach (Transform child in LevelObjectsParent)
		{
			string prefabName = child.gameObject.name;
			objectsSaved++;
			
			// Get color if there is one
			Renderer[] theRenderers = child.gameObject.GetComponentsInChildren<Renderer>();
			// The second renderer is preferred when there are two or more. An object with no
			// renderer would fail here.
			Renderer theRenderer = theRenderers[0];
			if(theRenderers.Length >= 2)
				theRenderer = theRenderers[1];
			
			Color col = theRenderer.material.color;
			
			// New records are put in front of the string, so the objects in each chunk are stored
			// in reverse order.
			saveString = string.Empty + CutOffPrecision(child.position.x) + "#" + CutOffPrecision(child.position.y) + "#" + CutOffPrecision(child.position.z) + "#" +
				CutOffPrecision(child.rotation.eulerAngles.x) + "#" + CutOffPrecision(child.rotation.eulerAngles.y) + "#" + CutOffPrecision(child.rotation.eulerAngles.z) + "#" +
				CutOffPrecision(child.localScale.x) + "#" + CutOffPrecision(child.localScale.y) + "#" + CutOffPrecision(child.localScale.z) + "#" +
				CutOffPrecision(col.r) + "#" + CutOffPrecision(col.g) + "#" + CutOffPrecision(col.b) + "#" + prefabName + "#|" + saveString;
			
			// Since playerPrefs has a max character count for each key, enter a new key when the limit is about to be reached
			float theKey = Mathf.Floor(objectsSaved/150);
			if(keyIndex != theKey)
			{
				PlayerPrefs.SetString("saveSlot_" + saveSlot + "_" + keyIndex,saveString);
				Debug.Log("Saved to:  saveSlot_" + saveSlot + "_" + keyIndex);
				
				// And start a new string
				saveString = string.Empty;
			}
			// Kept in step with theKey so the last, partly filled string goes to the correct index
			// after the loop.
			keyIndex = (int)theKey;
		}
	
		// Finally save
		PlayerPrefs.SetString("saveSlot_" + saveSlot + "_" + keyIndex,saveString);
	}
	
	
	
	////////////////////////////////////////////////////////////////////////////////
	/// Show or hide gizmos
	public void ShowGizmo(GIZMO_MODE theMode)
	{
		if(SGizmoController.Instance.IsOverAxis())
			return;
	
		// Gizmo for the gizmo position.. //
		if (null != lastSpawned)
		{
			SGizmoController.Instance.SetSelectedObject(lastSpawned);
			SGizmoController.Instance.Show(theMode);
		}
	}
	
	/// <summary>
	/// The gizmo is only shown when it is hidden, so a mode the user has already chosen is kept.
	/// </summary>
	public void ShowGizmo(GameObject theGO)
	{
		if(SGizmoController.Instance.IsOverAxis())
			return;
	
		SGizmoController.Instance.SetSelectedObject(theGO.transform);
		if (SGizmoController.Instance.IsHidden()) 
		{
			SGizmoController.Instance.Show(GIZMO_MODE.TRANSLATE);
		}
	}

	public void HideGizmo()
	{
		SGizmoController.Instance.Hide();
	}
	
	
	/// <summary>
	/// Replaces any current ghost with a new one of the chosen prefab at scale 1, coloured with the
	/// current colour.
	/// </summary>
	public void SelectTool(int i)
	{
		GUIManager.instance.SwitchHideGizmoButton(false);
		
		currentPlacement = i;
		currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_PLACE;
		
		// Destroy ghost
		objectScaling = 1.0f;
		if(ghostObject)
			Destroy(ghostObject.gameObject);
		
		// Instanciate new ghost obj
		ghostObject = Instantiate (placementPrefabs[currentPlacement], new Vector3(0, 0, 0), Quaternion.identity) as Transform;
	
		// Color it
		ghostObject.BroadcastMessage("Colorize",currentColor);
		
		// Layer 2 is Unity's built-in Ignore Raycast layer, so touch rays pass through the ghost
		// and hit the surface under it. Only the root, its children and its grandchildren are
		// changed, so deeper parts would still block rays.
		ghostObject.gameObject.layer = 2;
		foreach(Transform t in ghostObject)
		{
			t.gameObject.layer = 2;
			foreach(Transform q in t)
			{
				q.gameObject.layer = 2;
			}
		}
		
		
	}
	
	public void BeginDeleteMode()
	{
		currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_DELETE;
		
		// Destroy ghost
		if(ghostObject)
			Destroy(ghostObject.gameObject);
	}
	
	public void BeginEditMode()
	{
		currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_EDIT;
		
		// Destroy ghost
		if(ghostObject)
			Destroy(ghostObject.gameObject);
	}
	
	public void BeginScreenMode()
	{
		// Center if clicked again
		if(currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_SCREEN)
			CameraControl.InitPosition();
	
		// Begin
		currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_SCREEN;
		
		// Destroy ghost
		if(ghostObject)
			Destroy(ghostObject.gameObject);
	}
	
	
		// GUI stuff
	[System.NonSerialized]
	public string saveSlotInfo_1;
	[System.NonSerialized]
	public string saveSlotInfo_2;
	[System.NonSerialized]
	public string saveSlotInfo_3;
	[System.NonSerialized]
	public string saveSlotInfo_4;
	
	private string newSlotTitle = string.Empty;
	private bool readyToSave = false;
	private bool hasSaved = false;
	
	
	/// <summary>
	/// Returns the colour of the first child, or else grandchild, tagged "ColorFul" of the selected
	/// object. It is black when nothing is selected or no such part exists.
	/// </summary>
	public Color GetObjectColor()
	{
		Color theColor = Color.black;
		
		if(null != lastSpawned)
		{
			MeshRenderer rend = null;
			foreach (Transform child in lastSpawned)
			{
				if ("ColorFul" == child.tag)
				{
					rend = child.GetComponent<MeshRenderer>();
				}
				if(null != rend)
				break;
			}
			
			if(null == rend)
			{
				foreach (Transform child in lastSpawned)
				{
					foreach (Transform grandChild in child)
					{
						if ("ColorFul" == grandChild.tag)
						{
							rend = grandChild.GetComponent<MeshRenderer>();
						}
						if(null != rend)
						break;
					}
					if(null != rend)
					break;
				}
			}
			
			if(null != rend)
			{
				theColor = rend.sharedMaterial.color;
			}
		}
	
	
		return theColor;
	}
	
	
	public GUIStyle customButton;
	
	/// <summary>
	/// Recolours the ghost, and in place or edit mode also the selected object. With colour 0 the
	/// selected object gets a random colour.
	/// </summary>
	public void ChangeColor(Color col,int i)
	{
		currentColorNr = i;
		currentColor = col;
		
		if(null != ghostObject)
		{
			ghostObject.BroadcastMessage("Colorize",col);
		}
		
		if(currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_PLACE && lastSpawned)
			SetSpawnedColor(lastSpawned);
		
		else if(currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_EDIT && lastSpawned)
			SetSpawnedColor(lastSpawned);
	}
	
	
	/// <summary>
	/// Destroy is deferred until the end of the frame, so objects loaded in the same frame are not
	/// removed by this.
	/// </summary>
	public void DeleteLevel()
	{
		foreach (Transform child in LevelObjectsParent)
		{
			Destroy(child.gameObject);
		}
	}
	
	
	/////////////////////////////////////////////////////////////////////////////////////
	/// Some misc functions 
	private void SetSpawnedRotate(Transform theSpawned)
	{
		if(theSpawned)
		{
			theSpawned.rotation = Quaternion.AngleAxis(AxisRotate,Vector3.up);
		}
	}
	
		// Adds a color, done after instancing etc. to represent 
	private void SetSpawnedColor(Transform theSpawned)
	{
		if(theSpawned)
		{
			
						
			Color col = currentColor;
			if(currentColorNr == 0)
			{
				// Random.Range with ints excludes the upper bound, so this picks indices 1 to 8.
				// Index 0 is "Random" itself.
				int randomCol = Random.Range(1, ColorArray.Length);

				col = ColorArray[randomCol];
			}
		
			theSpawned.BroadcastMessage("Colorize",col);		
		}
	}
	
	private void SetSpawnedScale(Transform theSpawned)
	{
		if(theSpawned)
		{
			theSpawned.localScale = new Vector3(objectScaling,objectScaling,objectScaling);
		}
	}
	
	
	
	
	/////////////////////////////////////////////////////////////////////////////////////
	/// Input handling
	
	private float AxisRotate;
	void Update()
	{
		// Back or menu key opens the exit prompt
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
		{
			// The exit prompt is not opened over the help screen or while the simulation runs.
			if(currentAction != MainGameScript.ECurrentAction_TYPE.ECAT_HELP && !playing)
				currentAction = MainGameScript.ECurrentAction_TYPE.ECAT_EXIT;
		}
		
		InputHandleTouch();
	}
	
	Vector3 TouchStart;
	Vector3 TouchEnd;
	
	Transform ObjectToPush;

	private void InputHandleTouch()
	{
		if(!playing)
		{
			// Send raycast, do before anything else so everything below can use these variables
			bool rayHasHit = false;
			RaycastHit rayHit;
			
			// if we have touched
			if(0 < Input.touchCount)
			{
				// get the new touch
				Touch newTouch = Input.GetTouch(0);
				
				// Send the ray out
				Ray ray = Camera.main.ScreenPointToRay(newTouch.position);
				if(Physics.Raycast(ray,out rayHit,100))
				{
					rayHasHit = true;
				}
			}
			else
			{
				return;
			}
			
			
			// Do placements
			if(currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_PLACE)
			{
				// on touch down
				if(0 < Input.touchCount)
				{		
					// Check if NGUI is clicked
					if(null == UICamera.hoveredObject)
					{
						// if we are hovering over axis 
						if(SGizmoController.Instance.IsOverAxis())
						{
							// show the gizmo on the last position
							ShowGizmo(lastSpawned.gameObject);
						
							// Drops the ghost 100 units down to hide it while the gizmo is being
							// dragged, without destroying it.
							ghostObject.position = ghostObject.position + new Vector3(0,-100,0);
							return;
						}
						
						if(rayHasHit)
							ghostObject.position = rayHit.point;
					
						// A repeated placement of the same prefab copies the last object's
						// rotation and scale, so a row of objects can be built with matching
						// settings.
						if(currentPlacement == lastPlacement && null != lastSpawned)
						{
							ghostObject.rotation = lastSpawned.rotation;
							ghostObject.localScale = lastSpawned.localScale;
						}	
						else
						{
							ghostObject.rotation = Quaternion.identity;
							ghostObject.localScale = new Vector3(1,1,1);
						}
						
					
						
						if(rayHasHit)
						{
							// on touch up
							if(Input.GetTouch(0).phase == TouchPhase.Ended)
							{	
								// Save last spawned
								lastSpawned = Instantiate (placementPrefabs[currentPlacement], ghostObject.position, ghostObject.rotation) as Transform;
								lastSpawned.localScale = ghostObject.localScale;
								
								lastSpawned.name = string.Empty + currentPlacement;
								
								// Color it
								Color col = currentColor;
								if(currentColorNr == 0)
								{
									// Same colour pick as in SetSpawnedColor: indices 1 to 8 only.
									int randomCol = Random.Range(1, ColorArray.Length);
						
									col = ColorArray[randomCol];
								}
	
								lastSpawned.BroadcastMessage("Colorize",col);	
								
								
								lastSpawned.parent = LevelObjectsParent;
								
								// Its spawned here, show the gizmo
								// If we have gizmos disabled (true), do nothing
								if(!SGizmoController.Instance.IsHidden())
								if(null != lastSpawned)
								{
									SGizmoController.Instance.SetSelectedObject(lastSpawned);
								
								}
								
								lastPlacement = currentPlacement;
							}
						}
					}
				}
			}
			// delete
			else if(currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_DELETE)
			{
				if(0 < Input.touchCount)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						if (rayHasHit && rayHit.transform)
						{
							// Check that it is not the root obj, or the level obj
							if(("SceneItem" != rayHit.transform.tag))
							{
								if(rayHit.transform.parent && rayHit.transform.parent != LevelObjectsParent)
								{
									if(rayHit.transform.parent.parent && rayHit.transform.parent.parent != LevelObjectsParent)
										Destroy(rayHit.transform.parent.parent.gameObject);
									else
										Destroy(rayHit.transform.parent.gameObject);
								}
								else
								{
									Destroy(rayHit.transform.gameObject);
								}
							}
						}
					}
				}
			}
			// Edit
			else if(currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_EDIT)
			{
				if(0 < Input.touchCount)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						// if we are hovering over axis 
						if(SGizmoController.Instance.IsOverAxis())
						{
							// show the gizmo on the last position
							ShowGizmo(lastSpawned.gameObject);
							return;
						}
	
						
						if (rayHasHit && rayHit.transform)
						{
							// Check that it is not the root obj, or the level obj
							if(("SceneItem" != rayHit.transform.tag))
							{
							
								// Same climb as in delete mode, so the gizmo selects the whole
								// placed object.
								if(rayHit.transform.parent && rayHit.transform.parent != LevelObjectsParent)
								{
									if(rayHit.transform.parent.parent && rayHit.transform.parent.parent != LevelObjectsParent)
										lastSpawned = rayHit.transform.parent.parent;
									else
										lastSpawned = rayHit.transform.parent;
								}
								else
								{
									lastSpawned = rayHit.transform;
								}
								
								
								if(null != lastSpawned)
								{
									// Set gizmo, lastspawned is the GO selected
									ShowGizmo(lastSpawned.gameObject);
									
									// Tells the GUI that an object is selected, so its hide-gizmo
									// button can show.
									GUIManager.instance.SwitchHideGizmoButton(true);
								}
							}
						}
					}
				}
			}
			else if(currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_SCREEN)
			{
			}
		}
		if(playing && currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_PUSH)
		{
			
			bool rayHasHit = false;
			if(0 < Input.touchCount)
			{
				RaycastHit rayHit;
			
				// get the new touch
				Touch newTouch = Input.GetTouch(0);
				
				// Send the ray out
				Ray ray = Camera.main.ScreenPointToRay(newTouch.position);
				if(Physics.Raycast(ray,out rayHit,100))
				{
					rayHasHit = true;
				}
				
				// ObjectToPush is reset at the start of every swipe. The first object the ray hits
				// during the swipe is then kept until the finger lifts.
				if(newTouch.phase == TouchPhase.Began)
				{
					TouchStart = newTouch.position;
					ObjectToPush = null;
				}
				if(newTouch.phase == TouchPhase.Moved || newTouch.phase == TouchPhase.Ended || newTouch.phase == TouchPhase.Canceled)
				{
					TouchEnd = newTouch.position;
				
					if(rayHasHit && null == ObjectToPush)
					{
						if(rayHit.transform && "SceneItem" != rayHit.transform.tag)
						{
							if(rayHit.transform.parent && rayHit.transform.parent != LevelObjectsParent)
							{
								if(rayHit.transform.parent.parent && rayHit.transform.parent.parent != LevelObjectsParent)
								
									ObjectToPush = rayHit.transform.parent.parent;
								else
									ObjectToPush = rayHit.transform.parent;
							}
							else
							{
								ObjectToPush = rayHit.transform;
							}
						}
					}
				}
				if(newTouch.phase == TouchPhase.Ended)
				{
					TouchEnd = newTouch.position;
				
					if(null != ObjectToPush)
					{
						// Both ends are projected at the same depth of 18 units from the camera.
						// Only the direction is used, since the vector is normalised.
						Vector3 startPoint = Camera.main.ScreenToWorldPoint(new Vector3(TouchStart.x,TouchStart.y,18f));
						Vector3 endPoint = Camera.main.ScreenToWorldPoint(new Vector3(TouchEnd.x,TouchEnd.y,18f));
						
						float theMass = ObjectToPush.gameObject.rigidbody.mass;
						// The force is mass times 300, so every object gets the same change of
						// speed whatever its mass. This needs a rigidbody on the top-level object.
						ObjectToPush.gameObject.rigidbody.AddForce((endPoint-startPoint).normalized * theMass * 300f);
					}
				}
			}
		
		}
	}
	
	
	/// <summary>
	/// Mouse version of InputHandleTouch. Placing and picking act on button down here, not on
	/// release as with touch.
	/// </summary>
	private void InputHandle()
	{
		if(!playing)
		{
			// Send raycast, do before anything else so everything below can use these variables
			bool rayHasHit = false;
			RaycastHit rayHit;
			
			Ray ray = Camera.allCameras[0].ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out rayHit,100))
			{
				rayHasHit = true;
			}
			
			
			if(currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_PLACE)
			{
				
				// on touch down
				if (Input.GetButtonDown("Fire1") || Input.GetMouseButtonDown(0))
				{		
								
					// Check if NGUI is clicked
					if(null == UICamera.hoveredObject)
					{
						// if we are hovering over axis 
						if(SGizmoController.Instance.IsOverAxis())
						{
							// show the gizmo on the last position
							ShowGizmo(lastSpawned.gameObject);
						
							ghostObject.position = ghostObject.position + new Vector3(0,-100,0);
							return;
						}
						
						if(rayHasHit)
							ghostObject.position = rayHit.point;
					
						if(currentPlacement == lastPlacement && null != lastSpawned)
						{
							ghostObject.rotation = lastSpawned.rotation;
							ghostObject.localScale = lastSpawned.localScale;
						}	
						else
						{
							ghostObject.rotation = Quaternion.identity;
							ghostObject.localScale = new Vector3(1,1,1);
						}
						
						if(rayHasHit)
						{
							{	
								// Save last spawned
								lastSpawned = Instantiate (placementPrefabs[currentPlacement], ghostObject.position, ghostObject.rotation) as Transform;
								lastSpawned.localScale = ghostObject.localScale;
								
								lastSpawned.name = string.Empty + currentPlacement;
								
								// Color it
								Color col = currentColor;
								if(currentColorNr == 0)
								{
									int randomCol = Random.Range(1, ColorArray.Length);
						
									col = ColorArray[randomCol];
								}
	
								lastSpawned.BroadcastMessage("Colorize",col);	
								
								
								lastSpawned.parent = LevelObjectsParent;
								
								// Its spawned here, show the gizmo
								// If we have gizmos disabled (true), do nothing
								if(!SGizmoController.Instance.IsHidden())
								if(null != lastSpawned)
								{
									SGizmoController.Instance.SetSelectedObject(lastSpawned);
								
								}
								lastPlacement = currentPlacement;
							}
						}
					}
				}
				
			}
			// delete
			else if(currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_DELETE)
			{
				
				// on touch down
				if (Input.GetButtonDown("Fire1") || Input.GetMouseButtonDown(0))
				{
					if (rayHasHit && rayHit.transform)
					{
						// Check that it is not the root obj, or the level obj
						if(("SceneItem" != rayHit.transform.tag))
						{
							if(rayHit.transform.parent && rayHit.transform.parent != LevelObjectsParent)
							{
								if(rayHit.transform.parent.parent && rayHit.transform.parent.parent != LevelObjectsParent)
									Destroy(rayHit.transform.parent.parent.gameObject);
								else
									Destroy(rayHit.transform.parent.gameObject);
							}
							else
							{
								Destroy(rayHit.transform.gameObject);
							}
						}
					}
				}
				
			}
			// Edit
			else if(currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_EDIT)
			{
				
				// on touch down
				if (Input.GetButtonDown("Fire1") || Input.GetMouseButtonDown(0))
				{
				
					// if we are hovering over axis 
					if(SGizmoController.Instance.IsOverAxis())
					{
						// show the gizmo on the last position
						ShowGizmo(lastSpawned.gameObject);
						return;
					}

					
					if (rayHasHit && rayHit.transform)
					{
						// Check that it is not the root obj, or the level obj
						if(("SceneItem" != rayHit.transform.tag))
						{
						
							if(rayHit.transform.parent && rayHit.transform.parent != LevelObjectsParent)
							{
								if(rayHit.transform.parent.parent && rayHit.transform.parent.parent != LevelObjectsParent)
									lastSpawned = rayHit.transform.parent.parent;
								else
									lastSpawned = rayHit.transform.parent;
							}
							else
							{
								lastSpawned = rayHit.transform;
							}
							
							
							if(null != lastSpawned)
							{
								// Set gizmo, lastspawned is the GO selected
								ShowGizmo(lastSpawned.gameObject);
								
								GUIManager.instance.SwitchHideGizmoButton(true);
							}
						}
					}
				}
			}
			else if(currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_SCREEN)
			{
			}
		}
		// Playing
		else if(playing == true)
		{
			if(currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_PUSH)
			{
				bool rayHasHit = false;
				// Enters on press, hold or release, so the start point, the target and the release
				// can each be handled on their own frame.
				if(Input.GetButton("Fire1") || Input.GetMouseButton(0) || Input.GetButtonDown("Fire1") || Input.GetMouseButtonDown(0) || Input.GetButtonUp("Fire1") || Input.GetMouseButtonUp(0))
				{
					RaycastHit rayHit;

					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast(ray,out rayHit,100))
					{
						rayHasHit = true;
					}
					
					if (Input.GetButtonDown("Fire1") || Input.GetMouseButtonDown(0))
					{
						TouchStart = Input.mousePosition;
						ObjectToPush = null;
					}
					
					if (Input.GetButton("Fire1") || Input.GetMouseButton(0))
					{
						TouchEnd = Input.mousePosition;
					
						if(rayHasHit && null == ObjectToPush)
						{
							if(rayHit.transform && "SceneItem" != rayHit.transform.tag)
							{
								if(rayHit.transform.parent && rayHit.transform.parent != LevelObjectsParent)
								{
									if(rayHit.transform.parent.parent && rayHit.transform.parent.parent != LevelObjectsParent)
									
										ObjectToPush = rayHit.transform.parent.parent;
									else
										ObjectToPush = rayHit.transform.parent;
								}
								else
								{
									ObjectToPush = rayHit.transform;
								}
							}
							
							if(null != ObjectToPush)
								Debug.Log(ObjectToPush + ObjectToPush.tag);
						}
					}
					
					if (Input.GetButtonUp("Fire1") || Input.GetMouseButtonUp(0))
					{
						TouchEnd = Input.mousePosition;
						
						if(null != ObjectToPush)
						{
							Vector3 startPoint = Camera.main.ScreenToWorldPoint(new Vector3(TouchStart.x,TouchStart.y,18f));
							Vector3 endPoint = Camera.main.ScreenToWorldPoint(new Vector3(TouchEnd.x,TouchEnd.y,18f));
							
							float theMass = ObjectToPush.gameObject.rigidbody.mass;
							ObjectToPush.gameObject.rigidbody.AddForce((endPoint-startPoint).normalized * theMass * 300f);
							
						Debug.Log("SP : " + startPoint);
						Debug.Log("EP : " + endPoint);
						Debug.Log("V : " + (endPoint-startPoint));
						}
					}
				}
			
			}
		}
	}	
}
