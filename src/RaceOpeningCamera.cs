/*
 * Sweeps the camera's Y rotation back and forth between two angles, easing to a stop and reversing
 * at each end. Start asks the RaceManager on the "horses" object for a course string, and a
 * recognised course sets the sweep limits, speed, start angle and position and puts the camera
 * into the speed-up phase. Each LateUpdate then moves the angle by slowBuffer times rotationSpeed,
 * starts slowing once the limit ahead is passed, lets slowBuffer fall to zero and flips direction,
 * then ramps it back to one. Pitch comes from offsetHeight, and the existing roll is kept.
 */
using UnityEngine;

public class RaceOpeningCamera : MonoBehaviour
{
    /// <summary>
    /// Values for phase: steady speed, easing down toward a reversal, and easing back up to full
    /// speed.
    /// </summary>
    private const int SPEED_CONST = -1;
    private const int SPEED_SLOWER = 0;
    private const int SPEED_FASTER = 1;

    public string course = string.Empty;
    public bool leftToRight = true;
    /// <summary>
    /// A 0 to 1 multiplier on rotationSpeed, so the per-frame angle step is rotationSpeed at full
    /// speed and zero at a turn.
    /// </summary>
    public float slowBuffer;
    /// <summary>
    /// slowBuffer changes by this much per frame, not per second, so how long a ramp takes depends
    /// on the frame rate.
    /// </summary>
    private float bufferSpeed = 0.01f;
    public float rotationSpeed = 0.15f;
    public float toRotationY = 90.0f;
    public float fromRotationY;
    public float currentRotationY;
    public float offsetHeight;
    public int phase = SPEED_CONST;
    private SuperCamera superCamera;
    private GameObject mouse;

    private void Start()
    {
        determineCourse();
        // The first LateUpdate overwrites this with currentRotationY, which differs from
        // fromRotationY for courses whose start angle is not the lower limit.
        transform.eulerAngles = new Vector3(offsetHeight, fromRotationY, transform.eulerAngles.z);
    }

    private void LateUpdate()
    {
        // If slowBuffer is still zero and phase is SPEED_CONST, for example when no course was
        // loaded and the inspector value is zero, the angle never changes.
        if (leftToRight)
        {
            currentRotationY += slowBuffer * rotationSpeed;
        }
        else
        {
            currentRotationY -= slowBuffer * rotationSpeed;
        }

        if (phase == SPEED_CONST)
        {
            // Handles either ordering of the two limits; crossing the limit ahead in the
            // direction of travel begins the slowdown.
            if (fromRotationY > toRotationY)
            {
                // With from above to, the limit reached moving right is fromRotationY and the
                // limit reached moving left is toRotationY.
                if ((!leftToRight && currentRotationY <= toRotationY) || (leftToRight && currentRotationY >= fromRotationY))
                {
                    phase = SPEED_SLOWER;
                }
            }
            else
            {
                // For example, Chukyo sweeps from 310 to 350. Moving right, the slowdown starts
                // once the angle reaches 350. After the turn, moving left, it starts again at 310.
                if ((leftToRight && currentRotationY >= toRotationY) || (!leftToRight && currentRotationY <= fromRotationY))
                {
                    phase = SPEED_SLOWER;
                }
            }
        }

        if (phase == SPEED_SLOWER)
        {
            // From a full 1.0, the ramp takes about 100 frames. At a speed of 0.35, the camera
            // drifts roughly 17 degrees past the limit, about 0.35 × 49.5, before it stops.
            slowBuffer -= bufferSpeed;
            if (slowBuffer <= 0.0f)
            {
                slowBuffer = 0.0f;
                phase = SPEED_FASTER;
                // Direction flips only once the motion has reached zero, so the reversal has no
                // jump. The speed-up phase then builds slowBuffer back to 1.
                leftToRight = !leftToRight;
            }
        }
        else if (phase == SPEED_FASTER)
        {
            slowBuffer += bufferSpeed;
            if (slowBuffer >= 1.0f)
            {
                slowBuffer = 1.0f;
                phase = SPEED_CONST;
            }
        }
        transform.eulerAngles = new Vector3(offsetHeight, currentRotationY, transform.eulerAngles.z);
    }

    private void determineCourse()
    {
        // Without a "horses" object no course is read, and every sweep field keeps its inspector
        // value.
        GameObject raceManagerCourse = GameObject.Find("horses");
        if (raceManagerCourse != null)
        {
            course = raceManagerCourse.GetComponent<RaceManager>().dynamicRetrieval();
            loadSettings();
        }
    }

    private void loadSettings()
    {
        // An empty or unlisted course changes nothing, so phase stays SPEED_CONST.
        if (course.Length > 0)
        {
            switch (course)
            {
                case "Chukyo":
                    // Argument order is lower limit, upper limit, direction, speed, start angle,
                    // pitch and world position. Several courses share identical values.
                    pushSettingsData(310f, 350f, true, 0.35f, 310f, 0f, new Vector3(-81f, 15f, -385f));
                    break;
                case "Fukushima":
                    pushSettingsData(220f, 263f, true, 0.35f, 220f, 0f, new Vector3(37.0f, 15.0f, 180.0f));
                    break;
                case "Hakodate":
                    pushSettingsData(220f, 263f, true, 0.35f, 220f, 0f, new Vector3(110.0f, 15.0f, 287.0f));
                    break;
                case "Hanshin":
                    pushSettingsData(220f, 263f, true, 0.35f, 220f, 0f, new Vector3(43.0f, 15.0f, 346.0f));
                    break;
                case "Kokura":
                    pushSettingsData(220f, 263f, true, 0.35f, 220f, 0f, new Vector3(22.0f, 15.0f, 92.0f));
                    break;
                case "Kyoto":
                    pushSettingsData(220f, 263f, true, 0.35f, 220f, 0f, new Vector3(133.0f, 15.0f, 298.0f));
                    break;
                case "Longchamp":
                    pushSettingsData(220f, 263f, true, 0.35f, 220f, 0f, new Vector3(262.0f, 15.0f, 243.0f));
                    break;
                case "Meydan":
                    pushSettingsData(200f, 263f, true, 0.35f, 200f, 0f, new Vector3(-90f, 10f, 60f));
                    break;
                case "Nakayama":
                    pushSettingsData(345f, 350f, true, 0.55f, 345f, 0f, new Vector3(-161f, 5f, -269f));
                    break;
                case "Niigata":
                    pushSettingsData(220f, 263f, true, 0.35f, 220f, 0f, new Vector3(22.0f, 15.0f, 92.0f));
                    break;
                case "Sapporo":
                    pushSettingsData(220f, 263f, true, 0.35f, 220f, 0f, new Vector3(22.0f, 15.0f, 92.0f));
                    break;
                case "Tokyo":
                    pushSettingsData(300f, 350f, true, 0.55f, 300f, 0f, new Vector3(-70f, 15f, -297f));
                    break;
                case "Santaanita":
                    pushSettingsData(230f, 250f, true, 0.35f, 240f, 0f, new Vector3(190.0f, 20.0f, -12.0f));
                    break;
                case "Shatin":
                    pushSettingsData(230f, 250f, true, 0.35f, 240f, 0f, new Vector3(190.0f, 20.0f, -12.0f));
                    break;
                case "Ascot":
                    pushSettingsData(230f, 250f, true, 0.35f, 240f, 0f, new Vector3(190.0f, 20.0f, -12.0f));
                    break;
                case "Happyvalley":
                    pushSettingsData(230f, 250f, true, 0.35f, 240f, 0f, new Vector3(190.0f, 20.0f, -12.0f));
                    break;
                case "Morioka":
                    pushSettingsData(300f, 320f, true, 0.35f, 300f, 0f, new Vector3(0f, 15f, 0f));
                    break;
                case "Kawasaki":
                    pushSettingsData(300f, 320f, true, 0.35f, 300f, 0f, new Vector3(118f, 15f, -125f));
                    break;
                case "Funabashi":
                    pushSettingsData(290f, 310f, true, 0.35f, 300f, 0f, new Vector3(51f, 15f, -255f));
                    break;
                case "Oi":
                    pushSettingsData(310f, 340f, true, 0.35f, 320f, 0f, new Vector3(23f, 15f, -281f));
                    break;
                case "Urawa":
                    pushSettingsData(290f, 310f, true, 0.25f, 300f, 0f, new Vector3(54f, 12f, -119f));
                    break;
                case "Seoul":
                    pushSettingsData(290f, 310f, true, 0.25f, 300f, 0f, new Vector3(54f, 12f, -119f));
                    break;
                case "Pusan":
                    pushSettingsData(240f, 260f, true, 0.20f, 240f, 0f, new Vector3(93f, 12f, -52f));
                    break;
                case "Jeju":
                    pushSettingsData(290f, 310f, true, 0.25f, 300f, 0f, new Vector3(54f, 10f, -119f));
                    break;
            }
        }
    }


    /// <summary>
    /// Overwrites every sweep parameter and moves the object. Setting SPEED_FASTER makes the motion
    /// ramp up from the current slowBuffer instead of starting at full speed.
    /// </summary>
    private void pushSettingsData(float from, float to, bool leftToRight, float rotationSpeed, float startAngle, float offsetHeight, Vector3 startPosition)
    {
        fromRotationY = from;
        toRotationY = to;
        this.leftToRight = leftToRight;
        this.rotationSpeed = rotationSpeed;
        currentRotationY = startAngle;
        this.offsetHeight = offsetHeight;
        gameObject.transform.position = startPosition;
        this.phase = SPEED_FASTER;
    }
}
