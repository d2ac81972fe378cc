/*
 * Moves the player through two standing points and runs the scripted scare at the second.
 * ManageEl's door opening calls startMove() for the first leg (mMode 0), which ends by scheduling
 * the record player. startMove(speed) starts the second leg only once ShakeCrib allows going back;
 * it cancels the pending trap and lets ManageEl close the door. Arriving at the second point fades
 * the lights, then ghostAppear plays sounds, kills the player and leaves the baby doll laughing
 * under relit lamps.
 */
using UnityEngine;
using System.Collections;

public class ControlPlayer : MonoBehaviour {
    private bool isMoveTo;
    public Transform mPlayer;
    public Transform mPositionStand_1;
    public Transform mPositionStand_2;
    public Transform mPositionStand_3;
    public float mSpeedMove = 10;
    public RecordPlayer mRecordPlayer;

    private int mMode;
    public ShakeCrib mShakeCrib;
    public ControlTrap mControlTrap;

    public ManageEl mManageEl;
    public ControllDoll mControllDoll;

    public GameObject mButtonClick;

    public Transform mBabyDoll;

    public AudioClip mSoundBg;
    public AudioClip mSoundRingtone;
    public AudioClip mSoundGhostAppear;

    public UnityStandardAssets.ImageEffects.BlurOptimized mBlur1;
    public UnityStandardAssets.ImageEffects.BlurOptimized mBlur2;
    public UnityEngine.UI.Image mImgGhost;

    void Start () {
	
	}

    public void startMove()
    {
        isMoveTo = true;
    }

    /// <summary>
    /// Ignored until ShakeCrib.canMoveBack is true; stopTrap keeps ControlTrap.startTrap from
    /// firing if its 7-second wait is still running.
    /// </summary>
    public void startMove(float speed)
    {
        if (mShakeCrib.canMoveBack())
        {
            mControlTrap.stopTrap();

            isMoveTo = true;
            StartCoroutine(mManageEl.startScript());
            mSpeedMove = speed;
        }
    }

	void Update () 
    {
        if (isMoveTo)
        {
            if (mMode == 0)
            {
                // Lerp by deltaTime*speed closes a fixed share of the remaining gap each frame, so
                // the first leg slows as it nears the point; the second leg uses MoveTowards at a
                // constant speed.
                mPlayer.position = Vector3.Lerp(mPlayer.position, mPositionStand_1.position, Time.deltaTime * mSpeedMove);
                if (Vector3.Distance(mPlayer.position, mPositionStand_1.position)< 0.2f)
                {
                    isMoveTo = false;
                    mMode++;

                    Invoke("playTurnTable", 10);
                }
            }
            else if (mMode == 1)
            {
                mPlayer.position = Vector3.MoveTowards(mPlayer.position, mPositionStand_2.position, Time.deltaTime * mSpeedMove);
                if (Vector3.Distance(mPlayer.position, mPositionStand_2.position) < 0.2f)
                {
                    isMoveTo = false;
                    // Disables the button's mesh collider so it no longer takes physics hits after
                    // arrival.
                    mButtonClick.GetComponent<MeshCollider>().enabled = false ;
                    mMode++;

                    StartCoroutine(mManageEl.forceLightOffDontChangeScene(2));

                    StartCoroutine(ghostAppear());
                }
            }
        }
	}

    public IEnumerator ghostAppear()
    {
        AudioSource au = mPlayer.gameObject.GetComponent<AudioSource>() ;

        au.clip = mSoundBg;
        au.loop = false;
        au.Play();

        // Integer Random.Range excludes its upper bound, so the wait is a whole 8 to 14 seconds.
        yield return new WaitForSeconds(Random.Range(8, 15));

        au.clip = mSoundGhostAppear;
        au.loop = false;
        au.Play();

        mImgGhost.enabled = true;
        yield return new WaitForSeconds(1);
        mImgGhost.enabled = false;

        mPlayer.gameObject.GetComponent<dead>().forceDie();
        if (mBlur1 != null)
        {
            mBlur1.enabled = true;
            mBlur2.enabled = true;
        }

        yield return new WaitForSeconds(2);
        mBabyDoll.position = mPositionStand_3.position;
        mBabyDoll.rotation = Quaternion.identity;

        StartCoroutine(mManageEl.forceLightOnTime());
        Invoke("startAnimationBabyDoll", 3);
    }

    public void startAnimationBabyDoll()
    {
        AudioSource.PlayClipAtPoint(mSoundRingtone, mPlayer.position);
        StartCoroutine(mControllDoll.startLaught());
    }

    public void playTurnTable()
    {
        mRecordPlayer.playMusic();
    }
}
