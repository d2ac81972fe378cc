/*
 * Makes a lamp flicker out while the player looks at it, then briefly shows a ghost and hands off
 * to ManageEl. ShakeCrib arms it through startScript. While the player's facing holds, the lamp
 * cycles down to zero and back up to a target that is divided by 1.2 on each cycle. Looking away
 * restores the original intensity. Once the target drops below 0.3 the script stops itself and
 * runs MomAppear.
 */
using UnityEngine;
using System.Collections;

public class ControlLightOut : MonoBehaviour {

    public Light mLLamp;

    public float mAlpha;

    private float targetLight = 0;
    private float intensityLight;

    private bool isLookAt;
    private bool isFinishLookAt;
    public Transform mPlayer;

    private bool isOff = true;
    public GameObject mMomGhost;
    private bool isStopScript = true;
    public ManageEl mManageEl;


    void Start()
    {
        // Start caches the lamp's scene intensity as both the restore level and the first flicker
        // target.
        mAlpha = mLLamp.intensity;
        intensityLight = mAlpha;
        targetLight = mAlpha;
    }

    public void startScript()
    {
        isStopScript = false;
    }

    void Update()
    {
        if (isStopScript)
            return;

        float angle = Vector3.Angle(transform.forward, mPlayer.forward);
        float angle2= Vector3.Angle(transform.up, mPlayer.up);

        // Counts as looking at the lamp when the player's forward is nearly opposite this object's
        // forward and their up axes almost match.
        if (angle > 170 && angle2 < 5)
        {
            isLookAt = true;
        }
        else
        {
            isLookAt = false;
        }

        if (!isFinishLookAt)
        {
            if (isLookAt)
            {
                if (isOff)
                {
                    mAlpha = Mathf.MoveTowards(mAlpha, 0, Time.deltaTime * 10);
                }
                else
                {
                    mAlpha = Mathf.MoveTowards(mAlpha, targetLight, Time.deltaTime * 10);
                }


                // isOff starts true, so each cycle first fades to zero, then flips and rises to
                // targetLight, then flips back with a smaller target.
                if (mAlpha < 0.02f && isOff)
                {
                    isOff = false;
                }
                else if (Mathf.Abs(Mathf.Abs(mAlpha) - Mathf.Abs(targetLight))< 0.02f && !isOff)
                {
                    isOff = true;
                    targetLight = targetLight / 1.2f;
                }

                // With a starting intensity of 1, the target runs 0.833, 0.694 and on down to
                // 0.279, so the seventh completed rise ends the flicker.
                if (targetLight< 0.3f)
                {
                    isFinishLookAt = true;
                    isStopScript = true;
                    mLLamp.intensity = 0;
                    StartCoroutine(MomAppear());
                }
                else
                {
                    mLLamp.intensity = mAlpha;
                }
            }
            else
            {
                targetLight = intensityLight;
                mAlpha = Mathf.MoveTowards(mAlpha, targetLight, Time.deltaTime * 10);
                mLLamp.intensity = mAlpha;
            }
        }

    }

    /// <summary>
    /// Restores the lamp with the ghost shown for two seconds, then darkens it and starts
    /// ManageEl's fade-out, which loads a scene.
    /// </summary>
    IEnumerator MomAppear()
    {
        yield return new WaitForSeconds(2);
        mLLamp.intensity = intensityLight;
        mMomGhost.SetActive(true);
        yield return new WaitForSeconds(2);
        mLLamp.intensity = 0;
        mMomGhost.SetActive(false);

        StartCoroutine(mManageEl.forceLightOff(0));
    }
}
