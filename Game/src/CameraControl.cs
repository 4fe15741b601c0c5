/*
 * Moves the camera by touch while MainGameScript.currentAction is ECAT_SCREEN: a one-finger drag
 * pans along x and z, and a two-finger pinch changes the height y. The position is rebuilt every
 * frame from posX, posZ and distance, so those fields, not the transform, hold the camera state.
 * Start seeds them and the static Init_Pos from the transform. The static InitPosition raises a
 * flag that the next Update acts on.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{  
    private float xSpeed = 5.0f;
    private float ySpeed = 8.0f;
    private  float pinchSpeed = 1f;
 
    /// <summary>
    /// Used as the camera's world y and nudged back toward the range minimumDistance to
    /// maximumDistance.
    /// </summary>
    private float distance = 10f;
    private float minimumDistance = -7.89f;
    private float maximumDistance = 28f;
      
    private float posZ = 0.0f;
    private float posX = 0.0f;

    /// <summary>
    /// Static, so all instances share it and the last Start to run sets it.
    /// </summary>
    private static Vector3 Init_Pos;

    Touch touch;
    /// <summary>
    /// Starts at 0, so the first pinch frame always counts as the fingers moving apart.
    /// </summary>
    float lastDist;
    float curDist;
 
    private Camera gameCamera;

    private static bool bReset = false;

    void Awake()
    {
    }

    void Start()
    {
        gameCamera = Camera.main;

        posZ = transform.position.z;
        posX = transform.position.x;
        distance = transform.position.y;

        Init_Pos = transform.position;
    }
 
    void Update()
    {
        if (MainGameScript.currentAction == MainGameScript.ECurrentAction_TYPE.ECAT_SCREEN)
        {
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    touch = Input.GetTouch(0);

                    // Pans only when the touch is not over an NGUI widget. A 50-pixel drag along
                    // screen x moves the camera 50 * 5 * 0.02 = 5 units along world x.
                    if (UICamera.hoveredObject == null)
                    {
                        posX += touch.deltaPosition.x * xSpeed * 0.02f;
                        posZ += touch.deltaPosition.y * ySpeed * 0.02f;
                    }
                }
            }

            if (Input.touchCount > 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    Touch touch0 = Input.GetTouch(0);
                    Touch touch1 = Input.GetTouch(1);

                    curDist = Vector2.Distance(touch0.position, touch1.position);

                    // The direction comes from whether the fingers moved apart; the amount comes
                    // from the distance between the two delta vectors. Deltas (10,0) and (-10,0)
                    // give 20 * 1 / 10 = 2 units of height.
                    if (curDist > lastDist)
                    {
                        distance += Vector2.Distance(touch0.deltaPosition, touch1.deltaPosition) * pinchSpeed / 10;
                    }
                    else
                    {
                        distance -= Vector2.Distance(touch0.deltaPosition, touch1.deltaPosition) * pinchSpeed / 10;
                    }
                    
                    lastDist = curDist;
                }
            }

            // This is not a hard clamp. Each frame moves it back by one pinchSpeed step, so -9
            // becomes -8 and then -7 on the next frame.
            if (distance < minimumDistance)
            {
                distance += pinchSpeed;
            }

            if (distance > maximumDistance)
            {
                distance -= pinchSpeed;
            }

            // The height is added separately.
            Vector3 finalPos = new Vector3(posX, 0f, posZ);
            Vector3 v3Position = new Vector3(0.0f, distance, 0.0f);

            Vector3 position = v3Position + finalPos;

            transform.position = position;
        }

        // Runs after the touch update, so a reset wins that frame. posZ, posX and distance are
        // resynced so the next frame does not snap back.
        if (bReset)
        {
            transform.position = Init_Pos;

            bReset = false;

            posZ = transform.position.z;
            posX = transform.position.x;
            distance = transform.position.y;
        }
    }

    /// <summary>
    /// Static, so callers need no reference. The reset happens on the next Update, even outside
    /// ECAT_SCREEN.
    /// </summary>
    public static void InitPosition()
    {
        bReset = true;
    }
}
