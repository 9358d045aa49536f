/*
 * Turns drags around an on-screen wheel into a steering value and draws the wheel turned to match.
 * Pointer input goes through OnDown, OnDrag and OnUp, which add angle changes around the wheel
 * centre to total, the wheel's turn in degrees. steer is total divided by maxRotation, and Update
 * hands its clamped value to VehicleControl.steerAmount each frame. In the editor the Horizontal
 * axis and the mouse drive it; elsewhere only the finger that began inside the wheel does. After
 * release Update walks total back toward zero, and OnGUI rotates the wheel texture by total around
 * the wheel centre.
 */
using System;
using UnityEngine;
using Object = System.Object;

public class SteeringController : MonoBehaviour
{

    public Camera orthoCamera;

    private bool flag = false;
    /// <summary>
    /// While true, Update eases total back to zero by 14 degrees a frame.
    /// </summary>
    private bool isMouseUp = false;

    public static event deledation onrotated;

    private Rect steeringRect;

    public Texture2D text;

    float stx;
    float sty;

    private Vector2 p1;
    private Vector2 p2;

    private float angleforwheelrotation;
    private float angle2;
    private float angle1;
    /// <summary>
    /// Wheel turn in degrees, positive when turned clockwise; OnDrag and OnGUI clamp it to plus or
    /// minus maxRotation.
    /// </summary>
    private float total = 0;

    private float prevtotal = 0;

    private bool isClockwise = false;
    private bool isPaused = false;

    private float steer = 0;

    public float maxRotation;

    RuntimePlatform Platform;
    RaycastHit hit = new RaycastHit();
    RaycastHit hit2 = new RaycastHit();
    /// <summary>
    /// Finger that grabbed the wheel; only this finger can drag or release it.
    /// </summary>
    private int fingerID;

    public delegate void deledation(float f);

    //scale x depending
    private float getX(float valX)
    {
        // Scales from an 800-pixel-wide layout: 40 becomes 80 on a 1600-wide screen.
        return valX / 800.0f * Screen.width;
    }
    //scale y depending
    private float getY(float valY)
    {
        // Same scaling against a 500-pixel-high layout: 330 becomes 660 on a 1000-high screen.
        return valY / 500.0f * Screen.height;
    }

    private void Pause(bool val)
    {
        isPaused = val;
    }

    // Use this for initialization
    void Start()
    {
        stx = getX(40);
        sty = getY(330);

        flag = false;

        // Both sides come from getX, so the wheel stays square: 120 / 0.75 = 160 pixels on an
        // 800-wide screen. The rect is in GUI coordinates, with y counted down from the top.
        steeringRect = new Rect(stx, sty, getX(120) / 0.75f, getX(120) / 0.75f);

      
        Platform = Application.platform;

    }

    // Update is called once per frame
    void Update()
    {

        // Publishes steer as left by earlier frames, before this frame's input is read.
        VehicleControl.steerAmount = getRotation();
        if (!isPaused)
        {
            int count = Input.touchCount;
            Ray ray = orthoCamera.ScreenPointToRay(Input.mousePosition);
            if (Platform == RuntimePlatform.WindowsEditor || Platform == RuntimePlatform.OSXEditor)
            {

                // The keyboard axis wins over the mouse: each frame adds eight times the axis
                // value to total, and the mouse-down test below runs only while the axis is zero.
                if (Input.GetAxis("Horizontal") > 0)
                {
                    isMouseUp = false;
                    total += Input.GetAxis("Horizontal") * 8;
                    steer = total / maxRotation;
                }
                else if (Input.GetAxis("Horizontal") < 0)
                {
                    isMouseUp = false;
                    total += Input.GetAxis("Horizontal") * 8;
                    steer = total / maxRotation;
                }
                else
                    if (Input.GetMouseButtonDown(0))
                    {
                        OnDown(new Vector2(Input.mousePosition.x, Input.mousePosition.y));

                    }
                    else if (!Input.GetMouseButton(0))
                        OnUp();
                // Editor mouse drags are not limited to the wheel's bounds.
                if (Input.GetMouseButton(0))
                {
                    OnDrag(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    OnUp();
                }
            }
                else
            {

                // No touches at all counts as a release and starts the return to centre.
                if (count == 0)
                {
                    OnUp();
                }

                for (int i = 0; i < Input.touchCount; i++)
                {

                    Touch touch = Input.GetTouch(i);
                    ray = orthoCamera.ScreenPointToRay(touch.position);

                    // Only a touch that starts inside the wheel grabs it, and its finger id is
                    // kept.
                    if (touch.phase == TouchPhase.Began && isInBounds(touch.position))
                    {
                        OnDown(touch.position);
                        fingerID = touch.fingerId;

                    }
                    else if (touch.phase == TouchPhase.Moved && isInBounds(touch.position) && fingerID == touch.fingerId)
                    {

                        OnDrag(touch.position);

                    }
                    else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        // Releases from other fingers leave the wheel held; -1 is stored once the
                        // tracked finger lifts.
                        if (touch.fingerId == fingerID)
                        {
                            OnUp();
                            fingerID = -1;
                        }
                    }
                }

            }

            if (isMouseUp)
            {

                // Example: total 30 steps to 16, then 2, then -12 is cut to 0 and the return
                // stops; the negative branch mirrors this.
                if (total > 0)
                {
                    total -= 14;
                    if (total < 0)
                    {
                        total = 0;
                        isMouseUp = false;
                    }

                    steer = total / maxRotation;
                }
                else if (total < 0)
                {
                    total += 14;
                    if (total > 0)
                    {
                        total = 0;
                        isMouseUp = false;
                    }
                    steer = total / maxRotation;
                }

            }
        }
    }

    bool isInBounds(Vector2 position)
    {

        // Touch positions count y from the bottom while the rect counts it from the top, so y is
        // flipped before the test.
        Vector2 val = new Vector2(position.x, Screen.height - position.y);
        if (steeringRect.Contains(val))
            return true;

        else
            return false;

    }

    //touch down position
    void OnDown(Vector2 touch)
    {
        isMouseUp = false;
        p1 = touch;

        // The centre uses the same y flip as isInBounds; Atan2 gives degrees from -180 to 180.
        angle1 = GetAngleOfLineBetweenTwoPoints(new Vector2((stx + steeringRect.width / 2),
            (Screen.height - sty - steeringRect.height / 2)), p1);


    }

    //touch drag position
    void OnDrag(Vector2 touch)
    {

        // Measured from p1, the point kept by the previous OnDown or OnDrag; p1 takes the current
        // point at the end, so each call compares against the call before.
        angle2 = GetAngleOfLineBetweenTwoPoints(new Vector2((stx + steeringRect.width / 2),
           Screen.height - sty - steeringRect.height / 2), p1);


        if (total > maxRotation)
            total = maxRotation;
        if (total < -maxRotation)
            total = -maxRotation;

        if (angle1 != angle2)
        {
            // Change is added only when both angles lie on the same side of the horizontal through
            // the centre, which skips the jump between 180 and -180. Example: 30 to 20 degrees
            // adds 10, and -30 to -40 also adds 10, both clockwise turns.
            if (angle1 < 0 && angle2 < 0)
            {
                total += Mathf.Abs(angle2) - Mathf.Abs(angle1);
                steer = total / maxRotation;
            }
            if (angle1 > 0 && angle2 > 0)
            {
                total += Mathf.Abs(angle1) - Mathf.Abs(angle2);
                steer = total / maxRotation;
            }

            // Equal totals count as clockwise.
            if (total >= prevtotal)
            {
                isClockwise = true;
            }
            else if (total <= prevtotal)
            {
                isClockwise = false;
            }

            prevtotal = total;


        }
        angle1 = angle2;

        p1 = touch;

    }

    //touch up 
    void OnUp()
    {
        // Sets the reference to the last dragged angle and starts the return to centre.
        angle1 = angle2;
        isMouseUp = true;



    }

    private float GetAngleOfLineBetweenTwoPoints(Vector2 p1, Vector2 p2)
    {
        float xDiff = p2.x - p1.x;
        float yDiff = p2.y - p1.y;
        return Mathf.Atan2(yDiff, xDiff) * (180 / Mathf.PI);
    }


    void OnGUI()
    {

        if (transform != null)
        {
            if (total > maxRotation)
                total = maxRotation;
            if (total < -maxRotation)
                total = -maxRotation;

            // Lower GUI.depth values draw on top, so this sits behind GUI with depth below 2.
            GUI.depth = 2;
            // Rotates the GUI matrix by total degrees around the wheel centre in GUI coordinates,
            // so no y flip is needed here.
            GUIUtility.RotateAroundPivot(total, new Vector2(stx + steeringRect.width / 2,(
               sty + steeringRect.height / 2)));

                GUI.DrawTexture(steeringRect, text);
        }
    }

    public float getRotation()
    {
        // The keyboard path can push total past maxRotation between OnGUI clamps, so steer may
        // exceed 1 before this clamp.
        return Mathf.Clamp(steer, -1, 1);
    }
}
