/*
 * Springs a swinging trap on the player unless the player leaves first. ShakeCrib starts startTrap
 * once the cry fades. After a 7-second warning, and only if stopTrap was not called, it places and
 * aims the trap and sets moveTrap. Update then swings the trap to 78 degrees and ends the level.
 */
using UnityEngine;
using System.Collections;

public class ControlTrap : MonoBehaviour {
    public Transform mPlayer;
    public Transform mRoot;
    private bool moveTrap;
    private float mCurrentAngle = 0f;
    private bool isPlayTrapHit = false;

    public AudioClip mSoundTrap;
    public AudioClip mSoundTrapHit;
    public AudioClip mSoundTrapRun;
    public AudioSource mAuSource;

    public GameObject mTrap;
    public ShakeCrib mShakeCrib;
    public GvrHead mCardboardHead;

    public ManageEl mManageEl;
    private bool canStartTrap = true;

    void Start()
    {
        canStartTrap = true;
    }

    void Update()
    {
        if (moveTrap)
        {
            // At 200 degrees per second the swing takes about 0.39 s and passes 70 degrees at
            // about 0.35 s.
            mCurrentAngle = Mathf.MoveTowards(mCurrentAngle, 78, Time.deltaTime * 200);
            transform.eulerAngles = new Vector3(mCurrentAngle, transform.eulerAngles.y, transform.eulerAngles.z);   

            if (mCurrentAngle > 70 && !isPlayTrapHit)
            {
                mCardboardHead.enabled = false;
                isPlayTrapHit = true;
                mAuSource.clip = mSoundTrapHit;
                mAuSource.Play();
            }

            // forceLightOff(5) waits five seconds, then fades the lights out and loads a scene.
            if (Mathf.Abs(78 - mCurrentAngle)< 2)
            {
                moveTrap = false;
                StartCoroutine(mManageEl.forceLightOff(5));
                GUIUtils.showMessage("YOU DIE....", 0);
            }
        }
    }

    public void stopTrap()
    {
        canStartTrap = false;
    }

    public IEnumerator startTrap()
    {
        mAuSource.clip = mSoundTrap;
        mAuSource.Play();
        yield return new WaitForSeconds(7);

        if (canStartTrap)
        {
            mAuSource.clip = mSoundTrapRun;
            mAuSource.Play();

            // Clearing ShakeCrib's flag makes any later startMove(speed) do nothing.
            mShakeCrib.stopMoveBack();
            yield return new WaitForSeconds(0.5f);
            
            mTrap.SetActive(true);

            transform.position = mRoot.position + mRoot.up.normalized * 1.5f;

            // Aims along the horizontal line from the root to a point one unit in front of the
            // player, both flattened to the trap's height; -Vector3.up as the up hint turns the
            // trap upside down.
            Vector3 forwa = mPlayer.forward.normalized + mPlayer.position;
            Vector3 forwaRoot = mRoot.position;

            forwa = new Vector3(forwa.x, transform.position.y, forwa.z);
            forwaRoot = new Vector3(forwaRoot.x, transform.position.y, forwaRoot.z);
            Debug.DrawLine(forwaRoot, forwa, Color.red);

            Vector3 direct = forwa - forwaRoot;

            transform.rotation = Quaternion.LookRotation(direct, -Vector3.up);
            transform.position = transform.position + transform.forward * 0.2f;
            moveTrap = true;
        }
        else
        {
            mAuSource.Stop();
        }
    }
}
