/*
 * Runs an on-screen transform gizmo that moves, rotates or scales a selected object by touch
 * drags. A caller gets the shared instance, passes a Transform to SetSelectedObject and calls Show
 * with a mode. Each frame, Update then runs hot keys, resizes the gizmo by camera distance and
 * picks the handle under the first touch by raycasting layer 8. While that touch is held, it hands
 * the frame to the translate, rotate or scale routine for the current mode. Handle children are
 * told apart by name, and SetMode moves unused ones out of the raycast layer. Moves and rotations
 * are applied to the gizmo and copied to the object, while scale goes only to the object.
 */
using System;
using UnityEngine;

public class SGizmoController : MonoBehaviour {

	/// <summary>
	/// Physics layer of the pickable handles; ActiveAxisDetection raycasts with the mask 1 &lt;&lt;
	/// 8 = 256, so only children on this layer can be hit.
	/// </summary>
	public const int LAYER_ID = 8;
	
	/// <summary>
	/// Bit flags tested against GizmoModeSupport; they are separate from the GIZMO_MODE enum values
	/// passed to SetMode.
	/// </summary>
	private const int GIZMO_MODE_TRANSLATE = 1<<0;              // 1 
    private const int GIZMO_MODE_ROTATE = 1<<1;                 // 2
    private const int GIZMO_MODE_SCALE = 1<<2;                  // 4  
		
    private static SGizmoController _instance;

    /// <summary>
    /// Mode last passed to SetMode; it decides which handle children are visible and pickable, and
    /// which edit routine GizmoEditing calls.
    /// </summary>
    private GIZMO_MODE m_mode;

    public float RotationSpeed = 1000f;						//  The gizmo objects rotation speed in degrees per second.

    public float SnappedRotationSpeed = 500f;				//	The gizmo objects rotation speed while snapping in degrees per second.

    public float SnappedScaleMultiplier = 4f;				//  The scale multiplier while snapping is on.

    /// <summary>
    /// With the default 1 | 2 | 4 = 7 all three modes are allowed; clearing a bit makes HotKeyProc
    /// ignore that mode's key, though Show and SetSelectedObject do not check it.
    /// </summary>
    public int GizmoModeSupport = (GIZMO_MODE_TRANSLATE | GIZMO_MODE_ROTATE | GIZMO_MODE_SCALE);	//the supported gizmo mode/flags.

    public bool EnableHotKeys = true;						// are the hot keys enabled

    public float TranslateSnapIncrement = 1.0f;				// the translation axis snap increment.

    public float RotateSnapIncrement = 5.0f;				// the rotation axis snap increment.

    public float ScaleSnapIncrement = 1.0f;					// the scale axis snap increment.
	
	private KeyCode m_hotKeyTranslate = KeyCode.W;			// change to translate mode.

    private KeyCode m_hotKeyRotate = KeyCode.E;				// change to rotate mode.

    private KeyCode m_hotKeyScale = KeyCode.R;				// change to scale mode.

    /// <summary>
    /// Toggles m_snapping.
    /// </summary>
    private KeyCode m_hotKeySnap = KeyCode.S;

    /// <summary>
    /// Hides the gizmo and clears the selection.
    /// </summary>
    private KeyCode m_hotKeyEscape = KeyCode.Escape;

    private KeyCode m_hotKeySpaceSwitch = KeyCode.V;		// the axis world/local space switch.
    
	/// <summary>
	/// Object being edited; every translate and rotate step copies the gizmo's position or rotation
	/// onto it, and Update does nothing while it is null.
	/// </summary>
	private Transform m_selectedTransform = null;

    private bool m_showGizmo = false;

    /// <summary>
    /// Axis chosen by SetActiveAxis from the hit handle's name; only ResetAxis sets it back to
    /// NONE.
    /// </summary>
    private GIZMO_AXIS m_activeAxis = GIZMO_AXIS.NONE;

    /// <summary>
    /// Handle currently hovered or dragged; its SGizmoAxisHandle gets NORMAL, HOVER or DRAG states.
    /// </summary>
    private Transform m_activeAxisTransform = null;

    /// <summary>
    /// Previous plane hit, measured from the ray origin. Vector3.zero means no earlier sample, so
    /// the first frame of a drag only records a hit and moves nothing.
    /// </summary>
    private Vector3 m_lastIntersectPosition = Vector3.zero;

    private Vector3 m_translationDelta = Vector3.zero;

    /// <summary>
    /// While true, ActiveAxisDetection keeps the current axis even if the ray leaves the handle, so
    /// a drag is not lost when the finger slides off it.
    /// </summary>
    private bool m_draggingAxis = false;					// is the axis being updated.

    /// <summary>
    /// Rotation degrees not yet applied while snapping; one value is shared by all three rotate
    /// axes.
    /// </summary>
    private float m_rotationSnapDelta = 0.0f;

    private bool m_snapping = false;						// is snapping on.

    /// <summary>
    /// Only used in translate mode: true keeps the gizmo at identity rotation, false aligns it to
    /// the selected object.
    /// </summary>
    private bool m_isWorldSpace = true;

    /// <summary>
    /// Per-axis remainders of snapped scale and move input that have not yet reached a whole
    /// increment; they carry over between frames until ResetAxis.
    /// </summary>
    private Vector3 m_scaleSnapDelta = Vector3.zero;

    private Vector3 m_moveSnapDelta = Vector3.zero;

    private Vector3 m_rotateSnapDelta = Vector3.zero;
	//------------------------------------------------------
    // return the singleton instance
    public static SGizmoController Instance
    {
        // Creates the instance on first access by instantiating the "GizmoAdvanced" prefab from
        // Resources and taking this component from it. A scene copy does not register itself in
        // _instance, so this always spawns a fresh one the first time.
        get
        {
            if (_instance == null)
            {
                GameObject gizmoObject = (GameObject)Instantiate(Resources.Load("GizmoAdvanced", typeof(GameObject)));
                _instance = gizmoObject.GetComponent<SGizmoController>();
            }
            return _instance;
        }
    }

    // start is the unity start function
    void Start()
    {
        // Starts hidden so no handle renders or blocks raycasts until Show is called with a
        // selection.
        Hide();
    }

    // update is the unity update function
    public void Update()
    {
        // Nothing runs while hidden or with no selection, so hot keys also stop working after
        // Hide.
        if (!m_showGizmo || m_selectedTransform == null)
        {
            return;
        }

        // Order matters: hot keys may change mode or hide first, then the gizmo is rescaled before
        // the raycast so hit tests match the drawn size.
        HotKeyProc();
        ConstGizmoViewScale();
        ActiveAxisDetection();

        // determine if the geo is being altered
        if (m_activeAxis != GIZMO_AXIS.NONE)
        {
			// Reads the first touch directly; the active axis is only set while a touch exists,
			// see ActiveAxisDetection.
			Touch dragTouch = Input.GetTouch(0);
			// A finished or cancelled touch clears the axis, the snap remainders and the last hit,
			// so the next touch starts a fresh drag.
			if(dragTouch.phase == TouchPhase.Ended || dragTouch.phase == TouchPhase.Canceled)
			{
				ResetAxis ();
			}
			
			if(dragTouch.phase != TouchPhase.Ended && dragTouch.phase != TouchPhase.Canceled)
			{
            	m_draggingAxis = true;
           	 	GizmoEditing();
			}
        }
    }

    // determine if the user is hovering over any of the gizmo axis
    public bool IsOverAxis()
    {
        // True whenever a handle is under the touch or being dragged, even if its name did not map
        // to an axis.
        if (m_activeAxisTransform != null)
            return true;
        else
            return false;
    }

    // show the specified gizmo mode
    public void Show(GIZMO_MODE mode)
    {
        // Without a selection Show does nothing, so SetSelectedObject must be called first.
        if (m_selectedTransform == null)
        {
            return;
        }

        // Turns on every child and makes colliders solid, then SetMode below hides the children
        // that do not belong to the chosen mode.
        foreach (Transform axis in transform)
        {
            if (axis.renderer)
            {
                axis.renderer.enabled = true;
            }
            if (axis.collider)
            {
                axis.collider.isTrigger = false;
            }
        }

        SetMode(mode);
        m_showGizmo = true;
    }

    // hide the gizmo axis, disable the collider, renderer
    public void Hide()
    {
        // Colliders become triggers here; together with the disabled renderers, the handles
        // neither draw nor act as solid bodies while hidden.
        foreach (Transform axis in transform)
        {
            if (axis.renderer)
            {
                axis.renderer.enabled = false;
            }
            if (axis.collider)
            {
                axis.collider.isTrigger = true;
            }
        }

        // Clears the selection and the axis state, so a later Show needs a new SetSelectedObject.
        m_selectedTransform = null;
        m_activeAxisTransform = null;
        m_showGizmo = false;
        ResetAxis();
    }

    // is the gizmo object hidden
    public bool IsHidden()
    {
        return !m_showGizmo;
    }

    // reset the gizmo transform to match the selected object
    public void ResetTransformToSelectedObject()
    {
        if (m_selectedTransform == null)
        {
            return;
        }

        // reset the transform to match the selected object.
        transform.position = m_selectedTransform.position;
        // In translate mode the rotation is left alone so the world or local alignment chosen with
        // ToggleAxisSpace stays.
        if (m_mode != GIZMO_MODE.TRANSLATE)
        {
            transform.rotation = m_selectedTransform.rotation;
        }
    }

    // reset the gizmo object transformations
    public void ResetTransformations(bool p_isResetPosition)
    {
        // With false the gizmo stays where it is and only rotation and scale are reset.
        if (p_isResetPosition)
        {
            transform.position = Vector3.zero;
        }
        transform.rotation = Quaternion.identity;
        transform.localScale = Vector3.one;

        // update the selected object transforms as well
        if (m_selectedTransform != null)
        {
            // The object takes the gizmo's position and identity rotation; its scale is set to one
            // directly because the gizmo's own scale is set by camera distance, not by edits.
            m_selectedTransform.position = transform.position;
            m_selectedTransform.rotation = transform.rotation;
            m_selectedTransform.localScale = Vector3.one;
        }
    }

    // detect the current active axis
    private void ActiveAxisDetection()
    {
        // Starts from the mouse position, but the first touch replaces it, so on touch devices the
        // touch point is what is tested.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if(Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            ray = Camera.main.ScreenPointToRay( t.position );
        }
        else if (!m_draggingAxis)
        {
            SetActiveAxis(null, null);
            return;
        }

        RaycastHit hit;
        // Only objects on layer 8 are tested; SetMode puts hidden handles on layer 2, which Unity
        // raycasts ignore, so only handles of the current mode can be picked.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LAYER_ID))
        {
            // During a drag the hit is ignored, so crossing another handle does not switch axes
            // mid-drag.
            if (!m_draggingAxis)
            {
                SetActiveAxis(hit.transform.gameObject.name, hit.transform);
            }
        }
        else if (!m_draggingAxis)
        {
            SetActiveAxis(null, null);
        }
    }

    // set the currently active axis
    private void SetActiveAxis(string p_axisName, Transform p_axisTransform)
    {
        // Handles of all three modes share one axis value, so "X_Rotate", "X_Scale" and
        // "X_Translate" all give X. A name with no case, or a null name, leaves m_activeAxis as it
        // was.
        if (p_axisName != null)
        {
            switch (p_axisName)
            {
                case "X_Rotate":
                case "X_Scale":
                case "X_Translate":
                    {
                        m_activeAxis = GIZMO_AXIS.X;
                        break;
                    }
                case "Y_Rotate":
                case "Y_Scale":
                case "Y_Translate":
                    {
                        m_activeAxis = GIZMO_AXIS.Y;
                        break;
                    }
                case "Z_Rotate":
                case "Z_Scale":
                case "Z_Translate":
                    {
                        m_activeAxis = GIZMO_AXIS.Z;
                        break;
                    }
                case "XY":
                    {
                        m_activeAxis = GIZMO_AXIS.XY;
                        break;
                    }
                case "XZ":
                    {
                        m_activeAxis = GIZMO_AXIS.XZ;
                        break;
                    }
                case "YZ":
                    {
                        m_activeAxis = GIZMO_AXIS.YZ;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        // The previous handle goes back to NORMAL when the hover is lost or moves to another
        // handle; each handle is expected to carry an SGizmoAxisHandle.
        if (m_activeAxisTransform != null && ((p_axisTransform == null) || (m_activeAxisTransform != p_axisTransform)))
        {
            
            m_activeAxisTransform.gameObject.GetComponent<SGizmoAxisHandle>().SetAxisState(AXIS_STATE.NORMAL);
        }  
        m_activeAxisTransform = p_axisTransform;

       
        if (m_activeAxisTransform != null)
        {
            // The state shows DRAG while the left mouse button or a touch counted as it is held,
            // otherwise HOVER.
            if (Input.GetMouseButton(0))
            {
                m_activeAxisTransform.gameObject.GetComponent<SGizmoAxisHandle>().SetAxisState(AXIS_STATE.DRAG);
            }else{

                m_activeAxisTransform.gameObject.GetComponent<SGizmoAxisHandle>().SetAxisState(AXIS_STATE.HOVER);

            }

        }
    }

    // set the selected object
    public void SetSelectedObject(Transform ObjectTransform)
    {
        // A null argument is ignored, so the previous selection, if any, stays.
        if (ObjectTransform == null)
        {
            return;
        }

        m_selectedTransform = ObjectTransform;
        transform.position = m_selectedTransform.position;
        // In world space the gizmo starts at identity rotation; SetMode then overrides this with
        // the object's rotation for rotate and scale modes.
        transform.rotation = (m_isWorldSpace) ? Quaternion.identity : m_selectedTransform.rotation;
        SetMode(m_mode);
    }

    // HotKeyProc the function will call when hotkeys is enabled
    private void HotKeyProc()
    {
        // At most one key is handled per frame, in the order translate, rotate, scale, snap, space
        // switch, escape; each branch returns after its key.
        if (!EnableHotKeys)
        {
            return;
        }
		
		// translate mode.
        if (Input.GetKeyDown(m_hotKeyTranslate))
        {
            // The mode key only works when its bit is set in GizmoModeSupport; the key press is
            // still consumed when it is not.
            if ((GizmoModeSupport & GIZMO_MODE_TRANSLATE) != 0)
                SetMode(GIZMO_MODE.TRANSLATE);
            return;
        }
		
		// rotate mode.
        if (Input.GetKeyDown(m_hotKeyRotate))
        {
            if ((GizmoModeSupport & GIZMO_MODE_ROTATE) != 0)
                SetMode(GIZMO_MODE.ROTATE);
            return;
        }
		
		// scale mode.
        if (Input.GetKeyDown(m_hotKeyScale))
        {
            if ((GizmoModeSupport & GIZMO_MODE_SCALE) != 0)
                SetMode(GIZMO_MODE.SCALE);
            return;
        }

        // toggle snapping
        if (Input.GetKeyDown(m_hotKeySnap))
        {
            m_snapping = !m_snapping;
            return;
        }

        // toggle axis space
        if (Input.GetKeyDown(m_hotKeySpaceSwitch))
        {
            ToggleAxisSpace();
            return;
        }

        // hide gizmo
        if (Input.GetKeyDown(m_hotKeyEscape))
        {
            // Hide clears the selection, so the next frame's Update returns early until a new
            // object is selected and shown.
            Hide();
            return;
        }
    }

    // toggles the axis between world space and local space, updates the gizmos rotation
    private void ToggleAxisSpace()
    {
        m_isWorldSpace = !m_isWorldSpace;
        // Only translate mode follows the world/local setting; in any other case the gizmo is
        // realigned to the selected object, because rotate and scale always work in local axes.
        if (m_showGizmo && m_selectedTransform != null && m_mode == GIZMO_MODE.TRANSLATE)
        {
            transform.rotation = (m_isWorldSpace) ? Quaternion.identity : m_selectedTransform.rotation;
        }
        else
        {
            transform.rotation = m_selectedTransform.rotation;
        }
    }

    // update the gizmos size to the current view
    private void ConstGizmoViewScale()
    {
        // Keeps the gizmo a constant size on screen: at distance 8 the scale is (-4, 4, 4), and at
        // 16 it is (-8, 8, 8). The negative x flips the model along its x axis.
        float distance = Mathf.Abs(Vector3.Distance(Camera.main.transform.position, transform.position));
        transform.localScale = new Vector3(-4f, 4f, 4f) * (distance / 8);
    }

    // RESET the axes and axes info
    private void ResetAxis()
    {
        // Clearing the last hit to zero makes the next drag skip its first frame's movement.
        // Clearing the remainders stops leftover snap input from carrying into the next drag.
        m_activeAxis = GIZMO_AXIS.NONE;
        m_lastIntersectPosition = Vector3.zero;
        m_rotationSnapDelta = 0.0f;
        m_scaleSnapDelta = Vector3.zero;
        m_moveSnapDelta = Vector3.zero;
        m_draggingAxis = false;
    }

    // set the current mode the gizmo is in
    private void SetMode(GIZMO_MODE mode)
    {
        m_mode = mode;
        switch (mode)
        {
            case GIZMO_MODE.ROTATE:
            case GIZMO_MODE.SCALE:
                {
                    // Rotate and scale act about the object's own axes, so the gizmo takes its
                    // rotation; translate keeps the rotation set by SetSelectedObject or
                    // ToggleAxisSpace.
                    transform.rotation = m_selectedTransform.rotation;
                    break;
                }
            default:
                {
                    break;
                }
        }

        // hide and show the gizmos main composition
        foreach (Transform axis in transform)
        {
            // Children with "Pivot" in the name are skipped, so their renderer and layer are never
            // changed by a mode switch.
            if (axis.name.Contains("Pivot"))
            {
                continue;
            }

            switch (m_mode)
            {
                case GIZMO_MODE.TRANSLATE:
                    {
                        // Translate mode also shows the two-axis plane handles, whose names
                        // contain XY, XZ or YZ.
                        if (axis.name.Contains("Translate") || axis.name.Contains("XY") || axis.name.Contains("XZ") || axis.name.Contains("YZ"))
                        {
                            axis.renderer.enabled = true;
                            axis.gameObject.layer = LAYER_ID;
                        }
                        else
                        {
                            axis.renderer.enabled = false;
                            // Layer 2 is Unity's Ignore Raycast layer, so hidden handles cannot be
                            // picked.
                            axis.gameObject.layer = 2;
                        }
                        break;
                    }
                case GIZMO_MODE.ROTATE:
                    {
                        if (axis.name.Contains("Rotate"))
                        {
                            axis.renderer.enabled = true;
							axis.gameObject.layer = LAYER_ID;
                        }
                        else
                        {
                            axis.renderer.enabled = false;
                            axis.gameObject.layer = 2;
                        }
                        break;
                    }
                case GIZMO_MODE.SCALE:
                    {
                        if (axis.name.Contains("Scale"))
                        {
                            axis.renderer.enabled = true;
							axis.gameObject.layer = LAYER_ID;
                        }
                        else
                        {
                            axis.renderer.enabled = false;
                            axis.gameObject.layer = 2;
                        }
                        break;
                    }
            }
        }
    }

    // handle translating the object with the gizmo
    private void GizmoTranslate()
    {
        Vector3 intPos = m_lastIntersectPosition;

        switch (m_activeAxis)
        {
            case GIZMO_AXIS.X:
                {
                    Vector3 movementVector;
                    Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                    float distance = 0.0f;
                    // Each axis drag is measured on a plane through the gizmo: X and Y use the
                    // plane facing the gizmo's forward, Z and XZ use the plane facing up, and YZ
                    // uses the plane facing right.
                    Plane plane = new Plane(transform.forward, transform.position);

                    if (plane.Raycast(mouseRay, out distance))
                    {
                        // The stored hit is the ray direction times the hit distance, the offset
                        // from the camera rather than a world point; only frame-to-frame
                        // differences of it are used.
                        intPos = mouseRay.direction * distance;
                        if (m_lastIntersectPosition != Vector3.zero)
                        {
                            movementVector = intPos - m_lastIntersectPosition;
							// With a touch, the plane difference is replaced by the touch's screen
							// delta times frame time. For example, (30, 0) pixels at 0.02 s gives
							// 0.6 units along the gizmo's right. With no touch, break leaves the
							// switch before the hit is stored.
							if(Input.touchCount > 0)
							{
								Touch delTouch = Input.GetTouch(0);
								movementVector = (delTouch.deltaPosition * Time.deltaTime);
							}
							else
							{
								break;
							}

                            // Snapping accumulates movement and applies only whole increments.
                            // With increment 1, inputs of 0.3 then 0.4 give 0.3, which rounds to 0
                            // and moves nothing. The total 0.7 then rounds to 1, moving one unit
                            // and leaving -0.3.
                            if (m_snapping && TranslateSnapIncrement > 0.0f)
                            {
                                m_moveSnapDelta.x += movementVector.x;
                                float snapTargetValue = (Mathf.Round(m_moveSnapDelta.x / TranslateSnapIncrement) * TranslateSnapIncrement);
                                m_moveSnapDelta.x -= snapTargetValue;
                                transform.position += transform.right * snapTargetValue;
                                m_selectedTransform.position = transform.position;
                            }
                            else
                            {
                                transform.position += transform.right * movementVector.x;
                                m_selectedTransform.position = transform.position;
                            }
                        }
                        m_lastIntersectPosition = intPos;

                    }
                    break;
                }
            case GIZMO_AXIS.Y:
                {
                    Vector3 movementVector;
                    Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                    float distance = 0.0f;
                    Plane plane = new Plane(transform.forward, transform.position);

                    if (plane.Raycast(mouseRay, out distance))
                    {
                        intPos = mouseRay.direction * distance;
                        if (m_lastIntersectPosition != Vector3.zero)
                        {
                            movementVector = intPos - m_lastIntersectPosition;
							if(Input.touchCount > 0)
							{
								Touch delTouch = Input.GetTouch(0);
								// Screen vertical delta drives the gizmo's up axis.
								movementVector = (delTouch.deltaPosition * Time.deltaTime);
							}
							else
							{
								break;
							}

                            if (m_snapping && TranslateSnapIncrement > 0.0f)
                            {
                                m_moveSnapDelta.y += movementVector.y;
                                float snapTargetValue = (Mathf.Round(m_moveSnapDelta.y / TranslateSnapIncrement) * TranslateSnapIncrement);
                                m_moveSnapDelta.y -= snapTargetValue;
                                transform.position += transform.up * snapTargetValue;
                                m_selectedTransform.position = transform.position;
                            }
                            else
                            {
                                transform.position += transform.up * movementVector.y;
                                m_selectedTransform.position = transform.position;
                            }
                        }
                        m_lastIntersectPosition = intPos;

                    }
                    break;
                }
            case GIZMO_AXIS.Z:
                {
                    Vector3 movementVector;
                    Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                    float distance = 0.0f;
                    Plane plane = new Plane(transform.up, transform.position);

                    if (plane.Raycast(mouseRay, out distance))
                    {
                        intPos = mouseRay.direction * distance;
                        if (m_lastIntersectPosition != Vector3.zero)
                        {
                            movementVector = intPos - m_lastIntersectPosition;
							if(Input.touchCount > 0)
							{
								Touch delTouch = Input.GetTouch(0);
								// Screen vertical movement drives the forward axis; the y value is
								// copied into z because only z is read below.
								movementVector = (delTouch.deltaPosition * Time.deltaTime);
								movementVector.z = movementVector.y;
							}
							else
							{
								break;
							}

                            if (m_snapping && TranslateSnapIncrement > 0.0f)
                            {
                                m_moveSnapDelta.z += movementVector.z;
                                float snapTargetValue = (Mathf.Round(m_moveSnapDelta.z / TranslateSnapIncrement) * TranslateSnapIncrement);
                                m_moveSnapDelta.z -= snapTargetValue;
                                transform.position += transform.forward * snapTargetValue;
                                m_selectedTransform.position = transform.position;
                            }
                            else
                            {
                                transform.position += transform.forward * movementVector.z;
                                m_selectedTransform.position = transform.position;
                            }
                        }
                        m_lastIntersectPosition = intPos;

                    }
                    break;
                }
            case GIZMO_AXIS.XY:
                {
                    Vector3 movementVector;
                    Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                    float distance = 0.0f;
                    Plane plane = new Plane(transform.forward, transform.position);

                    if (plane.Raycast(mouseRay, out distance))
                    {
                        intPos = mouseRay.direction * distance;
                        if (m_lastIntersectPosition != Vector3.zero)
                        {
                            // Plane handles use the plane-hit difference itself, with no touch
                            // override, and take its x and y components for movement along the
                            // gizmo's right and up.
                            movementVector = intPos - m_lastIntersectPosition;

                            if (m_snapping && TranslateSnapIncrement > 0.0f)
                            {
                                m_moveSnapDelta.x += movementVector.x;
                                float snapTargetValue = (Mathf.Round(m_moveSnapDelta.x / TranslateSnapIncrement) * TranslateSnapIncrement);
                                m_moveSnapDelta.x -= snapTargetValue;
                                m_moveSnapDelta.y += movementVector.y;
                                // Each axis keeps its own remainder, so x and y snap
                                // independently; one may step while the other still accumulates.
                                float snapTargetValueY = (Mathf.Round(m_moveSnapDelta.y / TranslateSnapIncrement) * TranslateSnapIncrement);
                                m_moveSnapDelta.y -= snapTargetValueY;
                                transform.position += transform.up * snapTargetValueY + transform.right * snapTargetValue;
                                m_selectedTransform.position = transform.position;
                            }
                            else
                            {
                                transform.position += transform.right * movementVector.x + transform.up * movementVector.y;
                                m_selectedTransform.position = transform.position;
                            }
                        }
                        m_lastIntersectPosition = intPos;

                    }
                    break;
                }
            case GIZMO_AXIS.XZ:
                {
                    Vector3 movementVector;
                    Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                    float distance = 0.0f;
                    Plane plane = new Plane(transform.up, transform.position);

                    if (plane.Raycast(mouseRay, out distance))
                    {
                        intPos = mouseRay.direction * distance;
                        if (m_lastIntersectPosition != Vector3.zero)
                        {
                            // The x and z components of the plane difference drive movement along
                            // the gizmo's right and forward.
                            movementVector = intPos - m_lastIntersectPosition;

                            if (m_snapping && TranslateSnapIncrement > 0.0f)
                            {
                                m_moveSnapDelta.x += movementVector.x;
                                float snapTargetValue = (Mathf.Round(m_moveSnapDelta.x / TranslateSnapIncrement) * TranslateSnapIncrement);
                                m_moveSnapDelta.x -= snapTargetValue;
                                m_moveSnapDelta.z += movementVector.z;
                                float snapTargetValueZ = (Mathf.Round(m_moveSnapDelta.z / TranslateSnapIncrement) * TranslateSnapIncrement);
                                m_moveSnapDelta.z -= snapTargetValueZ;
                                transform.position += transform.right * snapTargetValue + transform.forward * snapTargetValueZ;
                                m_selectedTransform.position = transform.position;
                            }
                            else
                            {
                                transform.position += transform.forward * movementVector.z + transform.right * movementVector.x;
                                m_selectedTransform.position = transform.position;
                            }
                        }
                        m_lastIntersectPosition = intPos;

                    }
                    break;
                }
            case GIZMO_AXIS.YZ:
                {
                    Vector3 movementVector;
                    Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                    float distance = 0.0f;
                    Plane plane = new Plane(transform.right, transform.position);

                   
                    if (plane.Raycast(mouseRay, out distance))
                    {

                        intPos = mouseRay.direction * distance;
                        if (m_lastIntersectPosition != Vector3.zero)
                        {
                            // The y and z components of the plane difference drive movement along
                            // the gizmo's up and forward.
                            movementVector = intPos - m_lastIntersectPosition;

                            if (m_snapping && TranslateSnapIncrement > 0.0f)
                            {
                                m_moveSnapDelta.y += movementVector.y;
                                float snapTargetValue = (Mathf.Round(m_moveSnapDelta.y / TranslateSnapIncrement) * TranslateSnapIncrement);
                                m_moveSnapDelta.y -= snapTargetValue;
                                m_moveSnapDelta.z += movementVector.z;
                                float snapTargetValueZ = (Mathf.Round(m_moveSnapDelta.z / TranslateSnapIncrement) * TranslateSnapIncrement);
                                m_moveSnapDelta.z -= snapTargetValueZ;
                                transform.position += transform.up * snapTargetValue + transform.forward * snapTargetValueZ;
                                m_selectedTransform.position = transform.position;
                            }
                            else
                            {
                                transform.position += transform.up * movementVector.y + transform.forward * movementVector.z;
                                m_selectedTransform.position = transform.position;
                            }
                        }
                        m_lastIntersectPosition = intPos;

                    }
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    // handle rotating the object with the gizmo
    private void GizmoRotate()
    {
        // The mouse axis is replaced by the first touch's horizontal pixel delta; without a touch
        // no rotation happens, and only horizontal movement rotates, whatever the axis.
        float mouseAxis = Input.GetAxis("Mouse X");

		if(Input.touchCount > 0)
		{
			Touch delTouch = Input.GetTouch(0);
			mouseAxis = delTouch.deltaPosition.x;
		}	
		else
		{
			return;
		}
		
        switch (m_activeAxis)
        {
            case GIZMO_AXIS.X:
                {
                    // Degrees per frame are delta times frame time times speed. With a delta of 2
                    // pixels at 0.02 s and snap speed 500, that is 20 degrees. With increment 5
                    // the whole 20 is applied and the remainder is 0.
                    float amount = mouseAxis * Time.deltaTime;
                    if (m_snapping && RotateSnapIncrement > 0.0f)
                    {
                        amount *= SnappedRotationSpeed;
                        m_rotationSnapDelta += amount;
                        float snapTargetValue = (Mathf.Round(m_rotationSnapDelta / RotateSnapIncrement) * RotateSnapIncrement);
                        m_rotationSnapDelta -= snapTargetValue;
                        // Multiplying on the right rotates about the gizmo's local x axis, the
                        // same space transform.Rotate uses in the unsnapped branch.
                        transform.rotation *= Quaternion.AngleAxis(snapTargetValue, Vector3.right);
                        m_selectedTransform.rotation = transform.rotation;
                    }
                    else
                    {
                        amount *= RotationSpeed;
                        transform.Rotate(Vector3.right * amount);
                        m_selectedTransform.rotation = transform.rotation;
                    }
                    break;
                }
            case GIZMO_AXIS.Y:
                {
                    float amount = mouseAxis * Time.deltaTime;
                    if (m_snapping && RotateSnapIncrement > 0.0f)
                    {
                        amount *= SnappedRotationSpeed;
                        m_rotationSnapDelta += amount;
                        float snapTargetValue = (Mathf.Round(m_rotationSnapDelta / RotateSnapIncrement) * RotateSnapIncrement);
                        m_rotationSnapDelta -= snapTargetValue;
                        transform.rotation *= Quaternion.AngleAxis(snapTargetValue, Vector3.up);
                        m_selectedTransform.rotation = transform.rotation;
                    }
                    else
                    {
                        amount *= RotationSpeed;
                        transform.Rotate(Vector3.up * amount);
                        m_selectedTransform.rotation = transform.rotation;
                    }
                    break;
                }
            case GIZMO_AXIS.Z:
                {
                    float amount = mouseAxis * Time.deltaTime;
                    if (m_snapping && RotateSnapIncrement > 0.0f)
                    {
                        amount *= SnappedRotationSpeed;
                        m_rotationSnapDelta += amount;
                        float snapTargetValue = (Mathf.Round(m_rotationSnapDelta / RotateSnapIncrement) * RotateSnapIncrement);
                        m_rotationSnapDelta -= snapTargetValue;
                        transform.rotation *= Quaternion.AngleAxis(snapTargetValue, Vector3.forward);
                        m_selectedTransform.rotation = transform.rotation;
                    }
                    else
                    {
                        amount *= RotationSpeed;
                        transform.Rotate(Vector3.forward * amount);
                        m_selectedTransform.rotation = transform.rotation;
                    }
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    // handle scaling the object with the gizmo
    private void GizmoScale()
    {
        // Scale changes only the selected object's localScale; the gizmo's own scale stays under
        // ConstGizmoViewScale.
        Vector3 intPos = m_lastIntersectPosition;

        switch (m_activeAxis)
        {
            case GIZMO_AXIS.X:
                {
                    Vector3 scaleVector;
                    Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                    float distance = 0.0f;
                    Plane plane = new Plane(transform.forward, transform.position);

                    

                    if (plane.Raycast(mouseRay, out distance))
                    {

                        intPos = mouseRay.direction * distance;
                        if (m_lastIntersectPosition != Vector3.zero)
                        {
                            scaleVector = intPos - m_lastIntersectPosition;
							
							if(Input.touchCount > 0)
							{
								Touch delTouch = Input.GetTouch(0);
								// The raw touch pixel delta is used with no frame-time factor, so
								// scale change per frame follows finger speed directly.
								scaleVector = (delTouch.deltaPosition);
							}
							else
							{
								break;
							}
							
                            // The input is first multiplied by SnappedScaleMultiplier. A delta of
                            // 0.2 times 4 gives 0.8, which rounds to 1 at increment 1, adds 1 to
                            // the x scale and leaves -0.2.
                            if (m_snapping && ScaleSnapIncrement > 0.0f)
                            {
                                scaleVector *= SnappedScaleMultiplier;
                                m_scaleSnapDelta.x += scaleVector.x;
                                float value = (Mathf.Round(m_scaleSnapDelta.x / ScaleSnapIncrement) * ScaleSnapIncrement);
                                m_scaleSnapDelta.x -= value;
                                m_selectedTransform.localScale += (Vector3.right * value);
                            }
                            else
                            {
                                m_selectedTransform.localScale += (Vector3.right * scaleVector.x);
                            }
                        }
                    }
                    // When the plane is missed, intPos still holds the last hit, so this stores
                    // the same value again.
                    m_lastIntersectPosition = intPos;

                    break;
                }
            case GIZMO_AXIS.Y:
                {
                    Vector3 scaleVector;
                    Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                    float distance = 0.0f;
                    Plane plane = new Plane(transform.forward, transform.position);

                    if (plane.Raycast(mouseRay, out distance))
                    {

                        intPos = mouseRay.direction * distance;
                        if (m_lastIntersectPosition != Vector3.zero)
                        {
                            scaleVector = intPos - m_lastIntersectPosition;
							
							if(Input.touchCount > 0)
							{
								Touch delTouch = Input.GetTouch(0);
								scaleVector = (delTouch.deltaPosition);
							}
							else
							{
								break;
							}

                            if (m_snapping && ScaleSnapIncrement > 0.0f)
                            {
                                scaleVector *= SnappedScaleMultiplier;
                                m_scaleSnapDelta.y += scaleVector.y;
                                float value = (Mathf.Round(m_scaleSnapDelta.y / ScaleSnapIncrement) * ScaleSnapIncrement);
                                m_scaleSnapDelta.y -= value;
                                m_selectedTransform.localScale += (Vector3.up * value);
                            }
                            else
                            {
                                m_selectedTransform.localScale += (Vector3.up * scaleVector.y);
                            }
                        }
                    }
                    m_lastIntersectPosition = intPos;

                    break;
                }
            case GIZMO_AXIS.Z:
                {
                    Vector3 scaleVector;
                    Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                    float distance = 0.0f;
                    Plane plane = new Plane(transform.up, transform.position);

                    if (plane.Raycast(mouseRay, out distance))
                    {

                        intPos = mouseRay.direction * distance;
                        if (m_lastIntersectPosition != Vector3.zero)
                        {
                            scaleVector = intPos - m_lastIntersectPosition;
							
							if(Input.touchCount > 0)
							{
								Touch delTouch = Input.GetTouch(0);
								// Scaling on Z follows the horizontal screen delta, copied into z
								// because only z is read below.
								scaleVector = (delTouch.deltaPosition);
								scaleVector.z = scaleVector.x;
							}
							else
							{
								break;
							}

                            if (m_snapping && ScaleSnapIncrement > 0.0f)
                            {
                                scaleVector *= SnappedScaleMultiplier;
                                m_scaleSnapDelta.z += scaleVector.z;
                                float value = (Mathf.Round(m_scaleSnapDelta.z / ScaleSnapIncrement) * ScaleSnapIncrement);
                                m_scaleSnapDelta.z -= value;
                                m_selectedTransform.localScale += (Vector3.forward * value);
                            }
                            else
                            {
                                m_selectedTransform.localScale += (Vector3.forward * scaleVector.z);
                            }
                        }
                    }
                    m_lastIntersectPosition = intPos;

                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    // handle the gizmo editing
    private void GizmoEditing()
    {
        // Editing runs only while a handle is under the touch or held, and marks it as dragged
        // every frame before dispatching by mode.
        if (m_activeAxisTransform != null)
        {
           
            m_activeAxisTransform.gameObject.GetComponent<SGizmoAxisHandle>().SetAxisState(AXIS_STATE.DRAG);
            switch (m_mode)
            {
                case GIZMO_MODE.TRANSLATE:
                    {
                        GizmoTranslate();
                        break;
                    }
                case GIZMO_MODE.ROTATE:
                    {
                        GizmoRotate();
                        break;
                    }
                case GIZMO_MODE.SCALE:
                    {
                        GizmoScale();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
    }
}
