/*
 * Moves and turns the gun model between its resting local pose and the sighting pose from GunData
 * over lerpTime seconds. startAim and exitAim record the start time and set a direction flag,
 * Update calls the two lerp helpers each frame, and the helpers clear both flags once the blend is
 * complete, which leaves the pose where it ended.
 */
using UnityEngine;

public class Sights : MonoBehaviour
{
    [SerializeField] GunData gunData;
    public float lerpTime = 0.25f;
    float timeStartedLerping;

    bool startLerpAim;
    bool stopLerpAim;

    Vector3 currentPos;
    Vector3 newPos;
    Quaternion currentRot;
    Quaternion newRot;

    void Start()
    {
        // The rest pose is captured once here, so later changes to the model's placement are not
        // picked up.
        currentPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        newPos = gunData.sightingPos;

        currentRot = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
        newRot = gunData.sightingRot;
    }

    void Update()
    {
        if (startLerpAim && !stopLerpAim)
        {
            transform.localPosition = LerpPos(currentPos, newPos, timeStartedLerping, lerpTime);
            transform.localRotation = LerpRot(currentRot, newRot, timeStartedLerping, lerpTime);
        }

        // stopLerpAim takes priority: exitAim leaves startLerpAim set, but the first block is
        // skipped while stopLerpAim is true.
        if (stopLerpAim)
        {
            transform.localPosition = LerpPos(newPos, currentPos, timeStartedLerping, lerpTime);
            transform.localRotation = LerpRot(newRot, currentRot, timeStartedLerping, lerpTime);
        }
    }

    public void startAim()
    {
        timeStartedLerping = Time.time;
        startLerpAim = true;
        stopLerpAim = false;
    }

    public void exitAim()
    {
        timeStartedLerping = Time.time;
        stopLerpAim = true;
    }

    public Vector3 LerpPos(Vector3 startPos, Vector3 endPos, float timeStartedLerping, float lerpTime = 1)
    {
        float timeSinceStarted = Time.time - timeStartedLerping;
        // Fraction of the blend done; with lerpTime 0.25, 0.1 s after the start gives 0.4, and
        // Lerp clamps anything past 1.
        float percentageComplete = timeSinceStarted / lerpTime;

        Vector3 pos = Vector3.Lerp(startPos, endPos, percentageComplete);
        if (percentageComplete >= 1.0f)
        {
            startLerpAim = false;
            stopLerpAim = false;
        }

        return pos;
    }

    public Quaternion LerpRot(Quaternion startRot, Quaternion endRot, float timeStartedLerping, float lerpTime = 1)
    {
        float timeSinceStarted = Time.time - timeStartedLerping;
        float percentageComplete = timeSinceStarted / lerpTime;

        Quaternion rot = Quaternion.Lerp(startRot, endRot, percentageComplete);
        if (percentageComplete >= 1.0f)
        {
            startLerpAim = false;
            stopLerpAim = false;
        }

        return rot;
    }
}
