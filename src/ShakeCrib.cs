/*
 * Rocks the crib and its toy and runs the crying sound's fades, which lead either to the trap or
 * to the mother's appearance. startSoundCry schedules the ghost sound and doll at 3 s and
 * fadeOutSound at 10 s; that fade shrinks the rocking and the volume, then starts
 * ControlTrap.startTrap. momReadyAppear runs the same fade but ends in momAppear, which arms
 * ControlLightOut. canGoBackElevator is set by fadeOutSound, cleared by the trap, and gates
 * ControlPlayer's return.
 */
using UnityEngine;
using System.Collections;

public class ShakeCrib : MonoBehaviour 
{
    public Transform mCrib;
    public Transform mCribToy;

    public ControllDoll mControllDoll;

    public RotateCribToy mRotateCribToy;


    private Vector3 mDirectUpCrib;
    private Vector3 mDirectRightCrib;
    private Quaternion mRCrib;

    private Vector3 mDirectUpCribToy;
    private Vector3 mDirectRightCribToy;
    private Quaternion mRCribToy;

    private bool rotateLeft = true;
    private float mTempRangeShake = 10;
    private float mRangeShake = 10;
    private float mVolumCry = 1;
    public AudioClip mSoundCry;
    public AudioClip mSoundGhostAppear;
    public AudioSource mAudioCry;

    private bool isFadeOutSoundCry;
    private bool isMomReadyAppear;

    public AudioClip mSoundTalking;

    public ControlLightOut mControlLightOut;
    public ControlTrap mControlTrap;

    float currentXRotate = 0;
    private bool canGoBackElevator;

    void Start () 
    {
        // The starting range is kept so the per-frame step can shrink in proportion as mRangeShake
        // decays.
        mTempRangeShake = mRangeShake;

        // Targets are rebuilt from these start values each frame, so the swing does not
        // accumulate.
        mRCrib = mCrib.rotation;
        mDirectUpCrib = mCrib.up;
        mDirectRightCrib = mCrib.right;

        mRCribToy = mCribToy.rotation;
        mDirectUpCribToy = mCribToy.up;
        mDirectRightCribToy = mCribToy.right;
    }

    public IEnumerator momReadyAppear()
    {
        yield return new WaitForSeconds(5);
        isMomReadyAppear = true;
        mRotateCribToy.startFadeOutSound();
    }

    public IEnumerator momAppear()
    {
        yield return new WaitForSeconds(3);
        AudioSource.PlayClipAtPoint(mSoundTalking, transform.position);
        GUIUtils.showMessage("Check the lamp!", 0.4f);
        mControlLightOut.startScript();
    }


    public void startSoundCry()
    {
        mAudioCry.clip = mSoundCry;
        mAudioCry.Play();
        Invoke("fadeOutSound", 10);
        Invoke("startSoundGhostAppear", 3);
        mRotateCribToy.startFadeOutSound();
    }

    public void startSoundGhostAppear()
    {
        mAudioCry.PlayOneShot(mSoundGhostAppear);
        StartCoroutine(mControllDoll.startRotateHead());
    }

    public void fadeOutSound()
    {
        GUIUtils.showMessage("Get back to the\nelevator now!", 0.2f);
        canGoBackElevator = true;
        isFadeOutSoundCry = true;
    }

    public bool canMoveBack()
    {
        return canGoBackElevator;
    }

    public void stopMoveBack()
    {
        canGoBackElevator = false;
    }

	void Update () 
    {
        if (isFadeOutSoundCry)
        {
            // Volume drops 0.2 per second, so from 1 the cry stops after about 5 s; mVolumCry is
            // never reset, so whichever fade runs second ends on its first frame.
            mRangeShake = Mathf.Lerp(mRangeShake, 0, Time.deltaTime * 0.5f);
            mVolumCry -= Time.deltaTime * 0.2f;

            if (mVolumCry < 0)
            {
                mAudioCry.Stop();

                StartCoroutine(mControlTrap.startTrap());
                
                isFadeOutSoundCry = false;
                return;
            }
            else
            {
                mAudioCry.volume = mVolumCry;
            }
        }

        if (isMomReadyAppear)
        {
            mRangeShake = Mathf.Lerp(mRangeShake, 0, Time.deltaTime * 0.5f);
            mVolumCry -= Time.deltaTime * 0.2f;

            if (mVolumCry< 0)
            {
                mAudioCry.Stop();

                isMomReadyAppear = false;
                StartCoroutine(momAppear());
                return;
            }
            else
            {
                mAudioCry.volume = mVolumCry;
            }
        }

        // The step is taken per frame and not scaled by deltaTime, so at 30 fps a full swing from
        // +10 to -10 degrees takes 40 frames, about 1.3 s.
        if (currentXRotate > mRangeShake)
        {
            rotateLeft = true;
        }

        if (currentXRotate < -mRangeShake)
        {
            rotateLeft = false;
        }

        if (rotateLeft)
        {
            currentXRotate -= 0.5f * (mRangeShake/mTempRangeShake);
        }
        else
        {
            currentXRotate += 0.5f * (mRangeShake / mTempRangeShake);
        }

		Quaternion R1 = Quaternion.AngleAxis (currentXRotate, mDirectUpCrib) * mRCrib;
		mCrib.rotation = Quaternion.Lerp (mCrib.rotation, R1, Time.deltaTime * 1.5f);

		// The toy swings 1.5 times the crib's angle about its own starting up axis; both lerp
		// toward their targets, which smooths the per-frame steps.
		Quaternion R2 = Quaternion.AngleAxis (currentXRotate * 1.5f, mDirectUpCribToy) * mRCribToy;
		mCribToy.rotation = Quaternion.Lerp (mCribToy.rotation, R2, Time.deltaTime * 1.5f);
	}
}
